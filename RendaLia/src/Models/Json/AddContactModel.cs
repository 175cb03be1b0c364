/*
 * JSON body for adding a contact; Newtonsoft.Json writes the properties as nickName, mzNumber and
 * autoAnswer.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class AddContactModel
    {
        [JsonProperty(PropertyName = "nickName")]
        public string NickName { get; set; }

        [JsonProperty(PropertyName = "mzNumber")]
        public string Number { get; set; }

        [JsonProperty(PropertyName = "autoAnswer")]
        public string AutoAnswer { get; set; }
    }
}
