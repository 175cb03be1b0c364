/*
 * Peer details sent as JSON content of an Answer video-call message.
 */
namespace CallService.Event
{
    internal class P2PCallMemberSimpleInfo
    {
        public string NickName { get; set; }
        public string Number { get; set; }
        public string AvatorId { get; set; }
        public string Mobile { get; set; }
        public string Sid { get; set; }
    }
}
