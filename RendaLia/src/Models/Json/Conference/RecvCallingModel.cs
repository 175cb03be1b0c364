namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 呼叫会议响应
    /// </summary>
    internal class RecvCallingModel
    {
        /// <summary>
        /// 0-普通会议，1-认证会议
        /// </summary>
        public int kmsLevel { get; set; }

        /// <summary>
        /// 会议号的类型 Conference
        /// </summary>
        public string idType { get; set; }

        /// <summary>
        /// 初始受邀者账号集合
        /// </summary>
        public string[] invitees { get; set; }

        /// <summary>
        /// 会议模式
        /// spk 传音模式
        /// srs 共享模式
        /// </summary>
        public string roomMode { get; set; }

        /// <summary>
        /// 是否是点对点会议
        /// </summary>
        public bool isP2P { get; set; }

        /// <summary>
        /// 邀请者账号
        /// </summary>
        public string inviter { get; set; }

        /// <summary>
        /// 邀请者Jid
        /// </summary>
        public string inviterJid { get; set; }

        /// <summary>
        /// 已经成功的参与者的账号集合
        /// </summary>
        public string[] participants_exist { get; set; }

        /// <summary>
        /// 点对点模式下，Coturn节点配置信息
        /// </summary>
        public Coturn coturn { get; set; }

        /// <summary>
        /// 会议ID
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// 会议名称
        /// </summary>
        public string roomName { get; set; }

        /// <summary>
        /// Relay settings for this call. connectType is a string here, while Coturn in
        /// RecvJoinroomInfo uses an int.
        /// </summary>
        public class Coturn
        {
            /// <summary>
            /// Text form of the connection type.
            /// </summary>
            public string connectType { get; set; }
            public string turn { get; set; }
            public string stun { get; set; }
        }
    }
}
