/*
 * Maps user info JSON with short keys onto named properties, such as ah to HashValue and mzNum to
 * Number. The pst value is read into a private property and exposed only through PST, which turns
 * the text into PstEnum.
 */
using System;

namespace XmppService.Model
{
    using Newtonsoft.Json;
    using System;




    internal class UserinfoModel
    {
        [JsonProperty("ah")]
        public string HashValue { get; set; }

        [JsonProperty("avatarID")]
        public string AvatarID { get; set; }

        /// <summary>
        /// avlb is held as a string, not a bool.
        /// </summary>
        [JsonProperty("avlb")]
        public string Available { get; set; }

        [JsonProperty("contact_ver")]
        public string ContactVersion { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("jid")]
        public string Jid { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("moreInfo")]
        public string moreInfo { get; set; }

        [JsonProperty("myself")]
        public string MySelf { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("ol")]
        public string Ol { get; set; }

        [JsonProperty("mzNum")]
        public string Number { get; set; }

        [JsonProperty("psw")]
        public string PassWord { get; set; }
        [JsonProperty("connectType")]
        public string ConnectionType { get; set; }

        /// <summary>
        /// Private but marked JsonProperty, which Newtonsoft still reads and writes, so pst binds
        /// while staying hidden from callers.
        /// </summary>
        [JsonProperty("pst")]
        private string Pst { get; set; }

        public enum PstEnum
        {
            online,
            offline,
            call,
            upgrade
        }


        /// <summary>
        /// Get-only with no JsonProperty. The switch matches exact lowercase text: "call" gives
        /// call, while "Online", null or any unknown value falls through to offline.
        /// </summary>
        public PstEnum PST
        {
            get
            {
                switch (Pst)
                {
                    case "online":
                        return PstEnum.online;
                    case "call":
                        return PstEnum.call;
                    case "upgrade":
                        return PstEnum.upgrade;
                    default:
                        return PstEnum.offline;
                }
            }
        }

        /// <summary>
        /// sg and sn map to two separate properties whose names differ only in letter case.
        /// </summary>
        [JsonProperty("sg")]
        public string Signing { get; set; }

        [JsonProperty("sn")]
        public string SigNing { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("stun")]
        public string Stun { get; set; }

        [JsonProperty("turn")]
        public string Turn { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("ver")]
        public string Version { get; set; }
    }
}
