using System.Collections.Generic;

namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 邀请结果 解析对象
    /// </summary>
    internal class RecvInviteResultModel
    {
        /// <summary>
        /// 受邀请者的列表
        /// </summary>
        public List<Invitee> invitees { get; set; } = new List<Invitee>();

        /// <summary>
        /// 请求结果码，取值范围如下：
        /// 0000000 - 成功
        /// 8050014 - 会议达到容量上限 请求失败
        /// 8050015 - 被邀请方都已经在会议中
        /// 8050021 - 会议状态异常
        /// 8050020 - 会议不存在
        /// 8050001 - 无权限邀请入会
        /// </summary>
        public string result_code { get; set; }

        /// <summary>
        /// 成功标志，true为邀请成功
        /// </summary>
        public bool return_code { get; set; }

        /// <summary>
        /// 会议ID
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// 被邀请人信息
        /// </summary>
        public class Invitee
        {
            /// <summary>
            /// 被邀请者账号
            /// </summary>
            public string number { get; set; }

            /// <summary>
            /// 邀请是否成功
            /// </summary>
            public bool return_code { get; set; }

            /// <summary>
            /// 会议结果码，取值如下：
            /// 9999999 - 呼叫成功
            /// 1050001 - 被邀请者不存在
            /// 1080000 - 对端不在线
            /// </summary>
            public string status { get; set; }
        }
    }
}
