using NorriNor.Models;

namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The open details window is to show another past meeting.
    /// </summary>
    public class LoadNewMeetingDetails : System.EventArgs
    {
        public string Subject { get; set; }

        public string FirstJoinTime { get; set; }

        public string SessionId { get; set; }

        public string RoomId { get; set; }

        public bool IsCloudRecord { get; set; }

        public PastMeetingDetailsModel Detail { get; set; }
    }
}
