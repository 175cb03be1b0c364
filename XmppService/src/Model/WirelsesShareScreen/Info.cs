/*
 * Json.NET maps the keys shareScreen, canP2P and roomID onto these properties, the same keys that
 * Moreinfo binds.
 */
using Newtonsoft.Json;

namespace XmppService.Model.WirelsesShareScreen
{
    internal class Info
    {
        [JsonProperty("shareScreen")]
        public string ShareScreen { get; set; }

        [JsonProperty("canP2P")]
        public string CanP2P { get; set; }

        [JsonProperty("roomID")]
        public string RoomID { get; set; }
    }
}
