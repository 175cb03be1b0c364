/*
 * JSON body that reports two version strings under xmppVersion and appVersion; both are null until
 * set.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class UploadVersionModel
    {
        /// <summary>
        /// XMPP的版本号
        /// </summary>
        [JsonProperty(PropertyName = "xmppVersion")]
        public string XmppVersion { get; set; }

        /// <summary>
        /// App版本号
        /// </summary>
        [JsonProperty(PropertyName = "appVersion")]
        public string AppVersion { get; set; }
    }
}
