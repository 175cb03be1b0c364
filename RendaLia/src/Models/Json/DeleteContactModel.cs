/*
 * JSON body naming a contact to delete, written under the key mzNumber.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class DeleteContactModel
    {
        [JsonProperty(PropertyName = "mzNumber")]
        public string Number { get; set; }
    }
}
