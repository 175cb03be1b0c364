/*
 * Details for sharing a meeting room: subject, id, password, start and end times, invite text and
 * time-zone id, all kept as strings.
 */
namespace IxbeTor.Models
{
    public class ShareRoomInfo
    {
        public string roomSubject { get; set; }
        public string roomId { get; set; }
        public string roomPwd { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string inviteSlogan { get; set; }
        public string timeZoneId { get; set; }
    }
}
