namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// Body of /restapi/v1/user/setpsw_v2: the account (phone or e-mail), the DES-encrypted new
    /// password and the token the verification step returned.
    /// </summary>
    public class ModifyPassModel
    {
        public string phone { get; set; }

        public string psw { get; set; }

        public string token { get; set; }
    }
}
