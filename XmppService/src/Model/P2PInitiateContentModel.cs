/*
 * Fields for starting a peer call: the caller's nick name, mzNumber, mobile and avatar, stun and
 * turn entries, connect and media types, the sdp with its type, and jid, sid and version. Property
 * names are lowercase, as written here.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json.Linq;

    public class P2PInitiateContentModel
    {
        public string nickName { get; set; }
        public string mzNumber { get; set; }
        public string mobile { get; set; }
        public string stun { get; set; }
        public string turn { get; set; }
        public string  connectType { get; set; }
        public string mediaType { get; set; }
        public string sdpType { get; set; }
        public string sdp { get; set; }
        public string jid { get; set; }
        public string sid { get; set; }
        public string version { get; set; }
        public string avatarID { get; set; }
        /// <summary>
        /// videoParamA and videoParamB stay raw JObject values, so this class fixes none of their
        /// inner fields.
        /// </summary>
        public JObject videoParamA { get; set; }
        public JObject videoParamB { get; set; }
    }
}
