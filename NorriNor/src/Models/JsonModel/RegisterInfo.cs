namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// Body of /restapi/v1/user/reg_v2: account, DES-encrypted password, nickname, area code
    /// without "+", avatar as a base64 data URL, and the token of the verification step.
    /// </summary>
    public class RegisterInfo
    {
        public string Phone { get; set; }

        public string Password { get; set; }

        public string NickName { get; set; }

        public string AreaCode { get; set; }

        public string Icon { get; set; }

        public string Token { get; set; }
    }
}
