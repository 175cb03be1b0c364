/*
 * Contact update payload; Number is written as mzNumber and NewNumber as newMzNumber, so both the
 * old and the new number are sent.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;

    internal class UpdateContactModel
    {
        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("mzNumber")]
        public string Number { get; set; }

        [JsonProperty("newMzNumber")]
        public string NewNumber { get; set; }

        [JsonProperty("autoAnswer")]
        public string AutoAnswer { get; set; }
    }
}
