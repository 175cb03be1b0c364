/*
 * Describes one room state change as nested classes: chg_reason and actType strings, the room's
 * status, and three arrays of participants that joined, left or changed. The three participant
 * classes repeat many field names but not their types, so a value such as isPresenter is bool in
 * Participants_Join and string in the other two. None of the arrays has an initializer, so each
 * stays null when unset.
 */
namespace XmppService.Model
{
    class RecvRoomStateChangedModel
    {
        public string chg_reason { get; set; }
        public Room_Status room_status { get; set; }
        public Participants_Join[] participants_join { get; set; }
        public Participants_leave[] participants_leave { get; set; }
        public Participants_chg[] participants_chg { get; set; }
        public string actType { get; set; }
        /// <summary>
        /// One participant whose state changed. Only this class has say, type, isPrivateChat and
        /// the three whiteBoard flags, and it mixes types: isCloseVideo and isCloseMic are bool,
        /// while isPresenter, isCloseSpeaker, isHideWin and isDriving are strings.
        /// </summary>
        public class Participants_chg
        {
            public string cliIp { get; set; }
            public string source { get; set; }
            public string number { get; set; }
            public string nickName { get; set; }
            public string avatarID { get; set; }
            public string mobile { get; set; }
            public string joinTime { get; set; }
            /// <summary>
            /// joinIdx and level are ints in all three participant classes.
            /// </summary>
            public int joinIdx { get; set; }
            public string idType { get; set; }
            public string stType { get; set; }
            public string isPresenter { get; set; }
            public bool isCloseVideo { get; set; }
            public bool isCloseMic { get; set; }
            public string isCloseSpeaker { get; set; }
            public string isHideWin { get; set; }
            public string isDriving { get; set; }
            public int level { get; set; }
            public string say { get; set; }
            public string type { get; set; }
            public bool isPrivateChat { get; set; }
            public bool isPlay { get; set; }
            /// <summary>
            /// pullStreamIp and pullStreamPort are both strings, the port included.
            /// </summary>
            public string pullStreamIp { get; set; }
            public string pullStreamPort { get; set; }
            /// <summary>
            /// Same vstreamProperty array as in Participants_Join; Participants_leave has no such
            /// array.
            /// </summary>
            public vStreamProperty[] vstreamProperty { get; set; }
            public bool whiteBoardIsOpen { get; set; }
            public bool whiteBoardSettingAllowOther { get; set; }
            public bool whiteBoardSettingShowNickName { get; set; }
        }
        /// <summary>
        /// Room-wide settings. createWay, kmsLevel, personNumMax, publisherNumMax and winMode are
        /// ints, and every is... and ...Lock flag here is a bool, unlike the string flags in the
        /// changed and left participant classes.
        /// </summary>
        public class Room_Status
        {
            public string sessionId { get; set; }
            public string roomVersion { get; set; }
            public string roomId { get; set; }
            public string roomName { get; set; }
            public string roomMode { get; set; }
            public string creator { get; set; }
            public string creatorUsername { get; set; }
            public int createWay { get; set; }
            public string password { get; set; }
            public string hostPassword { get; set; }
            public int kmsLevel { get; set; }
            public string kms_url { get; set; }
            public int personNumMax { get; set; }
            public int publisherNumMax { get; set; }
            public int winMode { get; set; }
            public string host { get; set; }
            /// <summary>
            /// cohost is a string array, so a room can list several cohosts or none, while host and
            /// presenter are single strings.
            /// </summary>
            public string[] cohost { get; set; }
            public string maxWin { get; set; }
            public string presenter { get; set; }
            public bool isHideWin { get; set; }
            public bool isCloseMic { get; set; }
            public bool isCloseInOutSound { get; set; }
            public bool hostAccessLock { get; set; }
            public bool joinLock { get; set; }
            public bool psLock { get; set; }
            public string chatPermission { get; set; }
            public string obj { get; set; }
        }
        /// <summary>
        /// One participant that joined. Every is... flag here is a bool, and only this class has
        /// isScreenOnly.
        /// </summary>
        public class Participants_Join
        {
            public string cliIp { get; set; }
            public string source { get; set; }
            public string number { get; set; }
            public string nickName { get; set; }
            public string avatarID { get; set; }
            public string mobile { get; set; }
            public string joinTime { get; set; }
            public int joinIdx { get; set; }
            public string idType { get; set; }
            public string stType { get; set; }
            public bool isPresenter { get; set; }
            public bool isCloseVideo { get; set; }
            public bool isCloseMic { get; set; }
            public bool isCloseSpeaker { get; set; }
            public bool isHideWin { get; set; }
            public bool isDriving { get; set; }
            public int level { get; set; }
            public bool isPlay { get; set; }
            public string pullStreamIp { get; set; }
            public string pullStreamPort { get; set; }
            public vStreamProperty[] vstreamProperty { get; set; }
            public bool isScreenOnly { get; set; }
        }
        /// <summary>
        /// One participant that left. It adds leaveTime, has none of the stream fields, and holds
        /// every is... flag as a string, so checks must compare text rather than booleans.
        /// </summary>
        public class Participants_leave
        {
            public string cliIp { get; set; }
            public string source { get; set; }
            public string number { get; set; }
            public string nickName { get; set; }
            public string avatarID { get; set; }
            public string mobile { get; set; }
            public string joinTime { get; set; }
            /// <summary>
            /// joinTime and leaveTime are both strings, so any duration must be parsed from them
            /// first.
            /// </summary>
            public string leaveTime { get; set; }
            public int joinIdx { get; set; }
            public string idType { get; set; }
            public string stType { get; set; }
            public string isPresenter { get; set; }
            public string isCloseVideo { get; set; }
            public string isCloseMic { get; set; }
            public string isCloseSpeaker { get; set; }
            public string isHideWin { get; set; }
            public string isDriving { get; set; }
            public int level { get; set; }
        }
    }
}
