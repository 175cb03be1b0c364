namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// Host-driven change to members' media exchange type.
    /// </summary>
    internal class RecvMemberShareResultModel
    {
        /// <summary>
        /// 改变原因 主持人操作
        /// </summary>
        public string chg_reason { get; set; }

        /// <summary>
        /// Kind of action that caused the change.
        /// </summary>
        public string actType { get; set; }

        /// <summary>
        /// 被改变者的信息
        /// </summary>
        public Participants_Chg[] participants_chg { get; set; }

        /// <summary>
        /// One affected member and the stType it was changed to.
        /// </summary>
        public class Participants_Chg
        {
            /// <summary>
            /// 账号
            /// </summary>
            public string number { get; set; }

            /// <summary>
            /// 改变的参数
            /// </summary>
            public string stType { get; set; }
        }
    }
}
