/*
 * Builds a two-part JSON message: a head object with business_key and ver, and a content object
 * with mzNumber. The nested classes keep their member names as JSON keys.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class SendServerInfoModel
    {
        [JsonProperty(PropertyName = "head")]
        public head Head { get; set; }
        [JsonProperty(PropertyName = "content")]
        public content Content { get; set; }

        internal class head
        {
            public string business_key { get; set; }
            public int ver { get; set; }
        }
        internal class content
        {
            public string mzNumber { get; set; }
        }
    }
}
