using System.Collections.Generic;
using NorriNor.Models;

namespace NorriNor.Services
{
    /// <summary>
    /// What the current (or coming) call is: a point-to-point call with a number, a room joined or
    /// created with its password and the camera and microphone wanted, or a screen shared to a
    /// number. The screens set it before they call down, and the meeting screen reads it back when
    /// the call starts.
    /// </summary>
    public static class CallingInfoService
    {
        private static bool isP2P;
        private static bool isVideo;
        private static bool isDesktop;
        private static bool isShare;
        private static string number = "";
        private static string name = "";
        private static string roomId = "";
        private static string password = "";
        private static bool isOpenMic = true;
        private static bool isOpenCamera = true;

        /// <summary>
        /// The room is joined only to share a screen, with no camera or microphone.
        /// </summary>
        public static bool IsScreenOnly { get; set; }

        /// <summary>
        /// A room is joined, so the meeting screen shows the room's information.
        /// </summary>
        public static bool IsNeedRoomInfo { get; private set; }

        /// <summary>
        /// The members of the room an invitation comes from, and those still invited.
        /// </summary>
        public static List<ContactItemModel> Members { get; } = new List<ContactItemModel>();

        public static List<ContactItemModel> WaitMember { get; } = new List<ContactItemModel>();

        /// <summary>
        /// Joining room with password, the microphone and camera open or not; screenOnly joins
        /// only to share a screen.
        /// </summary>
        public static void JoinRoom(string room, string pwd, bool openMic, bool openCamera, bool screenOnly)
        {
            isP2P = false;
            isShare = false;
            roomId = room ?? "";
            password = pwd ?? "";
            number = roomId;
            name = "";
            isOpenMic = openMic;
            isOpenCamera = openCamera;
            IsScreenOnly = screenOnly;
            IsNeedRoomInfo = true;
        }

        /// <summary>
        /// Starting a meeting now: in the user's own room, or in a new one ("0") that the server
        /// numbers.
        /// </summary>
        public static void CreateRoom(bool usePersonalNumber)
        {
            var user = UserInfoDPLService.GetCurrentInfoModel();
            JoinRoom(usePersonalNumber ? user?.Number : "0", "", true, user == null || user.IsStartVideo, false);
        }

        /// <summary>
        /// Sharing the screen to number (a contact or a meeting-room device).
        /// </summary>
        public static void Share(string shareNumber, string shareName, bool closeMic, bool closeCamera)
        {
            isP2P = false;
            isShare = true;
            number = shareNumber ?? "";
            name = shareName ?? "";
            roomId = "";
            password = "";
            isOpenMic = !closeMic;
            isOpenCamera = !closeCamera;
            IsScreenOnly = false;
            IsNeedRoomInfo = false;
        }

        /// <summary>
        /// A point-to-point call with number (called or calling).
        /// </summary>
        public static void SetP2PParameter(string p2pNumber, string p2pName, bool video)
        {
            isP2P = true;
            isShare = false;
            isVideo = video;
            number = p2pNumber ?? "";
            name = p2pName ?? "";
            roomId = "";
            password = "";
            IsScreenOnly = false;
            IsNeedRoomInfo = false;
        }

        /// <summary>
        /// The point-to-point call goes on as a screen share.
        /// </summary>
        public static void P2PConvertShare()
        {
            isShare = true;
        }

        public static void SetIsP2P(bool p2p)
        {
            isP2P = p2p;
        }

        public static bool IsP2P()
        {
            return isP2P;
        }

        public static bool IsVideo()
        {
            return isVideo;
        }

        public static bool IsShare()
        {
            return isShare;
        }

        public static void SetIsDesktop(bool desktop)
        {
            isDesktop = desktop;
        }

        public static bool IsDesktop()
        {
            return isDesktop;
        }

        public static string GetNumber()
        {
            return number;
        }

        public static string GetName()
        {
            return name;
        }

        public static string GetRoomId()
        {
            return roomId;
        }

        public static string GetPassword()
        {
            return password;
        }

        public static bool IsOpenMic()
        {
            return isOpenMic;
        }

        public static bool IsOpenCamera()
        {
            return isOpenCamera;
        }

        /// <summary>
        /// The number of the point-to-point call, or "" when there is none.
        /// </summary>
        public static string GetCallingNumberForP2P()
        {
            return isP2P ? number : "";
        }

        /// <summary>
        /// The contact being called, from the contacts when known.
        /// </summary>
        public static ContactItemModel GetCallNumInfo()
        {
            return ContactPoolModel.GetInstance().GetContactByNumber(number) ?? new ContactItemModel(name, number, false);
        }

        /// <summary>
        /// A share's room is not kept for the next join.
        /// </summary>
        public static void ClearRoomIdAndPWD()
        {
            roomId = "";
            password = "";
        }
    }
}
