/*
 * A plain data holder with no logic for the outcome of joining a room: a Result flag, room
 * identity, host and presenter numbers, capacity limits, password, theme and state flags, and a
 * failure reason string.
 */
namespace RendaLia.Models
{
    public class JoinRoomResultModel
    {
        public bool Result { get; set; }

        public string RoomId { get; set; }

        public string RoomName { get; set; }

        public string Creator { get; set; }

        public string HostNumber { get; set; }

        public string PresenterNum { get; set; }

        public string[] CoHost { get; set; }

        public int RoomMaxCount { get; set; }

        public int RoomPublisherMaxCount { get; set; }

        public bool IsP2pToConference { get; set; }

        public int CanshowVideo { get; set; }

        public string RoomPassword { get; set; }

        public string CreateTime { get; set; }

        public string RoomTheme { get; set; }

        public bool IsScreening { get; set; }

        public bool JoinLock { get; set; }

        public string JoinFailureReason { get; set; }
    }
}
