/*
 * Describes one conference participant as a JSON object. Each property is mapped to a camelCase
 * key by Newtonsoft.Json's JsonProperty attribute, so renaming a C# property leaves the wire
 * format unchanged.
 */
using Newtonsoft.Json;

namespace CallService.Model
{
    public class ConfMemberInfo
    {
        /// <summary>
        /// 与会者标识类型
        /// </summary>
        [JsonProperty("idType")]
        public string IdType { get; set; }
        /// <summary>
        /// Number, NickName, Mobile and AvatarId are strings and stay null when their keys are
        /// missing from the JSON.
        /// </summary>
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("nickName")]
        public string NickName { get; set; }
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
        [JsonProperty("avatarId")]
        public string AvatarId { get; set; }
        /// <summary>
        /// 会中是否已关闭麦克风
        /// </summary>
        [JsonProperty("isCloseMic")]
        public bool IsCloseMic { get; set; }
        /// <summary>
        /// 会中是否已关闭扬声器
        /// </summary>
        [JsonProperty("isCloseSpeaker")]
        public bool IsCloseSpeaker { get; set; }
        /// <summary>
        /// 是否已关闭视频
        /// </summary>
        [JsonProperty("isCloseVideo")]
        public bool IsCloseVideo { get; set; }
        /// <summary>
        /// Like the other flags, IsPlay is a bool, so a missing "isPlay" key deserializes as false.
        /// </summary>
        [JsonProperty("isPlay")]
        public bool IsPlay { get; set; }
        /// <summary>
        /// 与会者视频流Ip
        /// </summary>
        [JsonProperty("pullStreamIp")]
        public string PullStreamIp { get; set; }
        /// <summary>
        /// 与会者视频流端口
        /// </summary>
        [JsonProperty("pullStreamPort")]
        public string PullStreamPort { get; set; }
    }
}
