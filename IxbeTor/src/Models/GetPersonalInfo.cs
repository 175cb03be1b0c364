/*
 * Shapes the reply for fetching a user's personal settings. Code, status, message and time wrap a
 * data object that pairs a profile (avatar id, nickname) with a room (name, id, join and host
 * passwords, history-sync flag). JsonProperty attributes bind the lowercase keys to the outer
 * class's capitalised properties, while the inner classes carry no attributes and are matched by
 * property name.
 */
namespace IxbeTor.Models
{
    public class GetPersonalInfo
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public string Code { get; set; }
        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }
        [Newtonsoft.Json.JsonProperty("msg")]
        public string Msg { get; set; }
        [Newtonsoft.Json.JsonProperty("time")]
        public string Time { get; set; }   
        [Newtonsoft.Json.JsonProperty("data")]
        public GetPersonalData Data { get; set; }
    }

    public class info
    {
        public string avatarID { get; set; }
        public string nickName { get; set; }
    }

    public class room
    {
        public string roomName { get; set; }
        public string roomId { get; set; }
        public string joinPsw { get; set; }
        public string hostPsw { get; set; }
        public bool syncHistoryConference { get; set; }
    }

    public class GetPersonalData
    {
        public info info { get; set; }
        public room room { get; set; }
    }

}
