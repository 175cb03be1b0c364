/*
 * Maps the JSON reply of an avatar lookup with Newtonsoft: a code, status and message envelope
 * plus an array of per-contact entries in Data.
 */
using Newtonsoft.Json;

namespace NorriNor.Models
{
    public class ContactAvatarInfoModel
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }

        [JsonProperty("data")]
        public ContactAvatarInfo[] Data { get; set; }

        /// <summary>
        /// One contact's avatar entry; AvatarId and joinPsw take their values from the keys
        /// avatarID and JoinPsw named in the attributes, not from the property names.
        /// </summary>
        public class ContactAvatarInfo
        {
            [JsonProperty("number")]
            public string Number { get; set; }

            [JsonProperty("avatarID")]
            public string AvatarId { get; set; }

            [JsonProperty("nickName")]
            public string NickName { get; set; }

            [JsonProperty("mobile")]
            public string Mobile { get; set; }

            [JsonProperty("JoinPsw")]
            public string joinPsw { get; set; }
        }
    }
}
