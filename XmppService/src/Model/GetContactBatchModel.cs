/*
 * Carries one contact version string under the JSON key contactVersion.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;

    internal class GetContactBatchModel
    {
        [JsonProperty("contactVersion")]
        public string ContactVersion { get; set; }
    }
}
