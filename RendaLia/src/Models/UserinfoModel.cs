using Newtonsoft.Json;
using RendaLia.Enums;

namespace RendaLia.Models
{
    /// <summary>
    /// User record as sent by the server. The JSON keys are short codes, mapped to readable names
    /// here.
    /// </summary>
    public class UserinfoModel
    {
        [JsonProperty(PropertyName = "stun")]
        public string Stun { get; set; }

        [JsonProperty(PropertyName = "turn")]
        public string Turn { get; set; }

        [JsonProperty(PropertyName = "sg")]
        public string Signing { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "mzNum")]
        public string Number { get; set; }

        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        [JsonProperty(PropertyName = "avatarID")]
        public string AvatarID { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty(PropertyName = "nickName")]
        public string NickName { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "sn")]
        public string SigNing { get; set; }

        [JsonProperty(PropertyName = "jid")]
        public string Jid { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// Private and only deserialized. Read it through PST.
        /// </summary>
        [JsonProperty(PropertyName = "pst")]
        private string Pst { get; set; }

        /// <summary>
        /// Anything other than online, call or upgrade, including null, counts as offline.
        /// </summary>
        public UserInfoEnum.PstEnum PST
        {
            get
            {
                switch (Pst)
                {
                    case "online":
                        return UserInfoEnum.PstEnum.online;
                    case "call": return UserInfoEnum.PstEnum.call;
                    case "upgrade": return UserInfoEnum.PstEnum.upgrade;
                    default: return UserInfoEnum.PstEnum.offline;
                }
            }
        }



        /// <summary>
        ///  整个通讯录hash值；
        /// </summary>
        [JsonProperty(PropertyName = "ah")]
        public string HashValue { get; set; }

        [JsonProperty(PropertyName = "ol")]
        public string Ol { get; set; }

        /// <summary>
        ///  是否开启PC端呼叫；1：开启，2：关闭
        /// </summary>
        [JsonProperty(PropertyName = "avlb")]
        public string Available { get; set; }

        [JsonProperty(PropertyName = "ver")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "psw")]
        public string PassWord { get; set; }

        [JsonProperty(PropertyName = "contact_ver")]
        public string ContactVersion { get; set; }

        /// <summary>
        /// "1" marks the signed-in user, and the query_user handler tests for exactly that string.
        /// </summary>
        [JsonProperty(PropertyName = "myself")]
        public string MySelf { get; set; }

        /// <summary>  
        ///  连接类型；0：m站，1：Turn，2：UDP，3：SIP
        /// </summary>
        [JsonProperty(PropertyName = "connectType")]
        public string ConnectionType { get; set; }
    }
}
