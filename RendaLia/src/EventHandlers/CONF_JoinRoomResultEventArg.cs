/*
 * Carries the result of a room join as settable properties on an EventArgs: whether it succeeded,
 * why it failed, and the room's identity, people, limits, mode and lock state.
 */
using System;

using RendaLia.Enums;

namespace RendaLia.EventHandlers
{
	public class CONF_JoinRoomResultEventArg : EventArgs
	{
	    public bool Result { get; set; }
        public string RoomId { get; set; }

        public string RoomName { get; set; }
        public string Creator { get; set; }

        public string HostNumber { get; set; }

        /// <summary>
        /// These numbers are strings, while the counts below are ints.
        /// </summary>
        public string MaxWinNumber { get; set; }
        public string PresenterNum { get; set; }

        public string CoHost { get; set; }

        public int roomMaxCount { get; set; }

        public int RoomPublisherMaxCount { get; set; }

        public ROOM_WIN_MODE RoomMode { get; set; }
        public bool IsP2pToConference { get; set; }

        /// <summary>
        /// Nothing here ties this to Result, so handlers read Result first.
        /// </summary>
        public JoinRoomFailedReasonEnum FailedReason { get; set; }
        public int CanshowVideo { get; set; }
        public bool IsDesktop { get; set; }

        public string RoomPassword { get; set; }

        public string CreateTime { get; set; }

        public string RoomTheme { get; set; }

        public bool IsScreening { get; set; }

        public bool JoinLock { get; set; }
    }
}
