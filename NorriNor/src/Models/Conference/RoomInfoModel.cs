using System.Collections.Generic;

namespace NorriNor.Models.Conference
{
    /// <summary>
    /// The room the meeting screen shows (VideoViewModel.RoomInfo): filled from the join result and
    /// kept up to date by the room state messages.
    /// </summary>
    public class RoomInfoModel
    {
        public string RoomId { get; set; }

        public string RoomName { get; set; }

        public string PWD { get; set; }

        public string Host { get; set; }

        public List<string> CoHost { get; set; } = new List<string>();

        /// <summary>
        /// Only the host (and co-hosts) may open their camera or microphone.
        /// </summary>
        public bool IsHostAccess { get; set; }

        /// <summary>
        /// The most video windows the room shows at once; 0 when the server gives none.
        /// </summary>
        public int ShowMaxCount { get; set; }
    }
}
