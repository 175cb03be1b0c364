/*
 * Names the contact to delete; Number is written under the JSON key mzNumber.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;

    internal class DeleteContactModel
    {
        [JsonProperty("mzNumber")]
        public string Number { get; set; }
    }
}
