/*
 * Models the reply to updating personal info. The outer code, status, message and time are bound
 * through JsonProperty, and data carries a request id and an avatar id. This Data is a
 * namespace-level class, separate from the nested RecvBookRoomInfo.Data.
 */
namespace IxbeTor.Models
{
    public class SetPersonalInfoResult
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public string Code { get; set; }
        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }
        [Newtonsoft.Json.JsonProperty("msg")]
        public string Msg { get; set; }
        [Newtonsoft.Json.JsonProperty("time")]
        public string Time { get; set; }
        public Data data { get; set; }

    }

    public class Data
    {
        public string ReqId { get; set; }
        public string AvatarId { get; set; }
    }
}
