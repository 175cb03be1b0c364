/*
 * Plain holder for a call party's nick name, number, avatar id and mobile.
 */
namespace RendaLia.Models
{
    public class P2PCallMemberSimpleInfo
    {
        public string NickName { get; set; }
        
        public string Number { get; set; }
        
        public string AvatorId { get; set; }

        public string Mobile { get; set; }
    }
}
