/*
 * Wraps the reason text given when a peer call hangs up.
 */
namespace RendaLia.Models.Json.P2P
{
    internal class P2PHungupReason
    {
        /// <summary>
        /// 通话记录或提示原因的字符串
        /// </summary>
        public string reason { get; set; }
    }
}
