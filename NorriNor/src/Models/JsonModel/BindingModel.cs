namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// Body of /restapi/account/bindPhoneOrEmail and unBindPhoneOrEmail: the account, the phone
    /// number or e-mail address, and the verification code when binding.
    /// </summary>
    public class BindingModel
    {
        public string mzNumber { get; set; }

        public string phone { get; set; }

        public string code { get; set; }
    }
}
