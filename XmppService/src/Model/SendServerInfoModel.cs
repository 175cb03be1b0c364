/*
 * Builds a head-and-content JSON envelope: head holds business_key and an int ver, and content
 * holds mzNumber.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;




    internal class SendServerInfoModel
    {
        [JsonProperty("head")]
        public head Head { get; set; }

        [JsonProperty("content")]
        public content Content { get; set; }

        /// <summary>
        /// Nested class names stay lowercase; only the outer properties carry JsonProperty names.
        /// </summary>
        internal class head
        {
            public string business_key  { get; set; }
            public int ver { get; set; }
        }

        internal class content
        {
            public string mzNumber { get; set; }
        }
    }

}
