/*
 * A plain container for one account's profile fields: identifiers, contact details, a Password
 * string and two flags. It has no logic, and ContactVer is stored as text.
 */
namespace NorriNor.Models.JsonModel.BasicMessage
{
    public class RecvSelfInfoModel
    {
        public string Number { get; set; }
        public string mzNum { get; set; }
        public string NickName { get; set; }
        public string AvatarID { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsSelf { get; set; }
        public bool InCompany { get; set; }
        public string ContactVer { get; set; }
        public string Jid { get; set; }
    }
}
