/*
 * Identity of one party in a call: nick name, number, avatar, mobile and sid, plus an IsDevice
 * flag.
 */
namespace XmppService.Model
{
    class P2PCallMemberSimpleInfo
    {
        public string NickName { get; set; }
        public string Number { get; set; }
        public string AvatorId { get; set; }
        public string Mobile { get; set; }
        public string Sid { get; set; }
        public bool IsDevice { get; set; }
    }
}
