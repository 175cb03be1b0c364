/*
 * Request and reply shapes for meeting bookings: BookMeeting is serialized as the upload body, and
 * BookMeetingResult is read back from the server's JSON reply.
 */
using Newtonsoft.Json;

namespace IxbeTor.Models
{
    public class BookMeeting
    {
        /// <summary>
        /// JsonIgnore keeps reqId out of every serialized request, so it is never sent to the
        /// server.
        /// </summary>
        [JsonIgnore]
        /// <summary>
        /// 操作id用于服务端区分操作多个客户端
        /// </summary>
        public string reqId { get; set; }

        public string number { get; set; }

        public string roomName { get; set; }

        public string roomSubject { get; set; }

        /// <summary>
        /// startT and endT are plain strings and are sent without any parsing or format check.
        /// </summary>
        public string startT { get; set; }

        public string endT { get; set; }

        public string roomId { get; set; }

        public string joinPsw { get; set; }

        public string hostPsw { get; set; }

        /// <summary>
        /// 对应的预约id,微信需要新增预约，用于自带的预约系统的区分跟删除
        /// </summary>
        public string bookId { get; set; }

        /// <summary>
        /// 0不限制 1限制
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 会议终端用id分开，多个id用逗号分开，格式是number1,number2 为空就是所有设备都会用到
        /// </summary>
        public string deviceNumbers { get; set; }

        /// <summary>
        /// 欢迎图
        /// </summary>
        public string welcomePic { get; set; }

        /// <summary>
        /// 欢迎词
        /// </summary>
        public string welcomeText { get; set; }

        /// <summary>
        /// 副欢迎词
        /// </summary>
        public string welcomeTextSub { get; set; }

        /// <summary>
        /// add添加预约 , modify修改预约
        /// </summary>
        public string operateType { get; set; }

        /// <summary>
        /// 时区枚举值
        /// </summary>
        public string timeZone { get; set; }

        /// <summary>
        /// 时区ID
        /// </summary>
        public string timeZoneId { get; set; }
    }

    public class BookMeetingResult
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Status is a string; UploadBookMeeting treats the booking as successful only when
        /// Convert.ToBoolean reads it as true and Code is "200".
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("data")]
        public BookData Data { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }

        public class BookData
        {
            /// <summary>
            /// The reply's bookId lands in RoomId, which UploadBookMeeting then passes on as the
            /// event's roomId.
            /// </summary>
            [JsonProperty("bookId")]
            public string RoomId { get; set; }

            [JsonProperty("reqId")]
            public string ReqId { get; set; }
        }
    }
}
