/*
 * JSON body written by Newtonsoft.Json with the keys device, recvWidth, recvHeight and recvFps.
 * The three numeric values are ints, so any of them left unset is sent as 0 rather than omitted.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class PCInfoModel
    {
        /// <summary>
        /// 工具；MP-minipc、ME-mediacenter、Other 
        /// </summary>
        [JsonProperty(PropertyName = "device")]
        public string Device { get; set; }

        /// <summary>
        /// 呼叫接收天际媒体宽度
        /// </summary>
        [JsonProperty(PropertyName = "recvWidth")]
        public int RecvWidth { get; set; }

        /// <summary>
        /// 呼叫接收天际媒体高度
        /// </summary>
        [JsonProperty(PropertyName = "recvHeight")]
        public int RecvHeight { get; set; }

        /// <summary>
        /// 呼叫接收天际媒体帧率
        /// </summary>
        [JsonProperty(PropertyName = "recvFps")]
        public int RecvFps { get; set; }
    }
}
