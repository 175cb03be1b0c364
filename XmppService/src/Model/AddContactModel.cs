/*
 * Carries a contact to add; the Newtonsoft JsonProperty attributes set each JSON key, so Number is
 * written as mzNumber.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;

    internal class AddContactModel
    {
        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("mzNumber")]
        public string Number { get; set; }

        [JsonProperty("autoAnswer")]
        public string AutoAnswer { get; set; }
    }
}
