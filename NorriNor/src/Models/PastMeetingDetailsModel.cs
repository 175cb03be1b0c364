using System.Collections.Generic;

namespace NorriNor.Models
{
    /// <summary>
    /// The answer of the web API calls of the past meetings: status true is success, msg the
    /// server's message.
    /// </summary>
    public class BaseModel
    {
        public bool status { get; set; }

        public string msg { get; set; }
    }

    /// <summary>
    /// The cloud's past meetings newer than the joinTime asked for (CommonKey.SyncPastMeetings).
    /// </summary>
    public class SyncPastMeetingsInfo : BaseModel
    {
        public List<SyncPastMeeting> data { get; set; }

        public class SyncPastMeeting
        {
            public string SessionId { get; set; }

            public string RoomId { get; set; }

            public long JoinTime { get; set; }

            public string Subject { get; set; }

            public string Initiator { get; set; }
        }
    }

    /// <summary>
    /// The details of one past meeting (CommonKey.PastMeetingDetails): who took part, and when.
    /// Times are Unix times in milliseconds.
    /// </summary>
    public class PastMeetingDetailsModel : BaseModel
    {
        public PastMeetingDetails data { get; set; }

        public class PastMeetingDetails
        {
            public long StartTime { get; set; }

            public long EndTime { get; set; }

            public List<Participant> Participants { get; set; }
        }

        public class Participant
        {
            public string Number { get; set; }

            public string NickName { get; set; }

            public long JoinTime { get; set; }

            public long LeaveTime { get; set; }
        }
    }
}
