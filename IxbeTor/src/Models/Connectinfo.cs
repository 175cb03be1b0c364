/*
 * Body of a data_12358 report. Send12358Info fills createTime with Unix seconds narrowed to int
 * and content with caller JSON text.
 */
namespace IxbeTor.Models
{
    public class Connectinfo
    {
        /// <summary>
        /// 平台上报的数据
        /// </summary>
        public string content { get; set; }

        /// <summary>
        ///厂家唯一标识 拍照时的SessionID
        /// </summary>
        public string sessionid { get; set; }

        public int createTime { get; set; }

        public string roomId { get; set; }
    }
}
