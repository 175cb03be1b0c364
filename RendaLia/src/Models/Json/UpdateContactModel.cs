/*
 * JSON body for changing a contact. mzNumber picks the contact, newMzNumber carries its
 * replacement number, and nickName and autoAnswer carry the new values.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class UpdateContactModel
    {
        [JsonProperty(PropertyName = "nickName")]
        public string NickName { get; set; }

        [JsonProperty(PropertyName = "mzNumber")]
        public string Number { get; set; }

        [JsonProperty(PropertyName = "newMzNumber")]
        public string NewNumber { get; set; }

        [JsonProperty(PropertyName = "autoAnswer")]
        public string AutoAnswer { get; set; }
    }
}
