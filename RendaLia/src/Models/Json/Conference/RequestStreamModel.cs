namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 监控会场 流媒体请求
    /// </summary>
    internal class RequestStreamModel
    {
        /// <summary>
        /// 取值如下：
        /// open -表示开始流媒体交换
        /// close-表示中止流媒体交换
        /// </summary>
        public string reqType { get; set; }

        /// <summary>
        /// 要监控的会场列表
        /// </summary>
        public string[] remoteVideo { get; set; }
    }
}
