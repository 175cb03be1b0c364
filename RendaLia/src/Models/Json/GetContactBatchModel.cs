/*
 * JSON body that sends a contact list version under the key contactVersion.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class GetContactBatchModel
    {
        /// <summary>
        /// 版本号
        /// </summary>
        [JsonProperty(PropertyName = "contactVersion")]
        public string ContactVersion { get; set; }
    }
}
