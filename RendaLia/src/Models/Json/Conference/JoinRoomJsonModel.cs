/*
 * Two request shapes for joining a room, with lower-camel property names in JSON style.
 * JoinSRSRoomJsonModel repeats JoinRoomJsonModel field for field and adds isPlay. Both carry a
 * LocalDEeviceModel that describes the client machine with string values plus a string array of
 * CPU details.
 */
namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 入会消息Json转换类
    /// </summary>
    internal class JoinRoomJsonModel
    {
        public string kms { get; set; }
        public string roomId { get; set; }
        public string password { get; set; }
        public string nickName { get; set; }

        /// <summary>
        /// 入会静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 入会关视频
        /// </summary>
        public bool isCloseVideo { get; set; }

        public string avatarID { get; set; }
        public LocalDEeviceModel cliInfs { get; set; }

        public string vnum { get; set; }
    }

    internal class JoinSRSRoomJsonModel
    {
        public string kms { get; set; }
        public string roomId { get; set; }
        public string password { get; set; }
        public string nickName { get; set; }

        /// <summary>
        /// 入会静音
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 入会关视频
        /// </summary>
        public bool isCloseVideo { get; set; }

        /// <summary>
        /// The only field JoinSRSRoomJsonModel has beyond JoinRoomJsonModel. The two classes share
        /// no base type, so a field added to one must be added to the other by hand.
        /// </summary>
        public bool isPlay { get; set; }


        public string avatarID { get; set; }
        public LocalDEeviceModel cliInfs { get; set; }

        public string vnum { get; set; }
    }

    public class LocalDEeviceModel
    {
        public string source { get; set; }
        public string cpu_model { get; set; }
        public string cpu_num { get; set; }
        public string cpu_freq { get; set; }
        public string[] cpu_detail { get; set; }
        public string mem { get; set; }
    }
}
