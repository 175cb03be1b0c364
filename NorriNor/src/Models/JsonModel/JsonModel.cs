/*
 * Declares data-only classes made of public auto-properties, whose names mix camel case and snake
 * case exactly as written. The largest group forms one tree: RecvJoinRoomResultModel holds
 * myself_info, coturn, resolution and roomInfo, and roomInfo in turn holds room_status plus arrays
 * of invitees and participants_exist. OssConfModel, RecvRegSucModel, ShareScreenResult,
 * MediaChangedRep and ReSetPswRep are small independent records.
 */
using System.Security.Policy;

namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// All values are strings. expiration is kept as raw text, and nothing here parses or checks
    /// it.
    /// </summary>
    public class OssConfModel
    {
        public string status { get; set; }

        public string securityToken { get; set; }

        public string accessKeySecret { get; set; }

        public string accessKeyId { get; set; }

        public string expiration { get; set; }

        public string bucket { get; set; }

        public string domain { get; set; }
    }
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly, unlike most classes here.
    /// result_code is a string, while return_code is a bool.
    /// </summary>
    class RecvJoinRoomResultModel
    {
        public string idType { get; set; }
        public bool isCloseMic { get; set; }
        public Myself_Info myself_info { get; set; }
        public int level { get; set; }
        public string result_code { get; set; }
        public int joinIdx { get; set; }
        public Coturn coturn { get; set; }
        public bool return_code { get; set; }
        public Resolution resolution { get; set; }
        /// <summary>
        /// rCreateTime is kept as a string, like the joinTime fields in the member classes.
        /// </summary>
        public string rCreateTime { get; set; }
        public Roominfo roomInfo { get; set; }
    }

    public class Myself_Info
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
    }

    public class Coturn
    {
        public int connectType { get; set; }
        public string turn { get; set; }
        public string stun { get; set; }
    }

    public class Resolution
    {
        public string width { get; set; }
        public string height { get; set; }
    }

    public class Roominfo
    {
        /// <summary>
        /// These arrays stay null unless assigned; no empty default is set.
        /// </summary>
        public Invitee[] invitees { get; set; }
        public Participants_Exist[] participants_exist { get; set; }
        public Room_Status room_status { get; set; }
    }

    /// <summary>
    /// Holds the settings, limits and identities of one room. cohost is an array of strings, and
    /// both password fields are plain strings.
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
        public string[] cohost { get; set; }
        public string maxWin { get; set; }
        public string presenter { get; set; }
        public bool isHideWin { get; set; }
        public bool isCloseMic { get; set; }
        public bool isCloseInOutSound { get; set; }
        public bool hostAccessLock { get; set; }
        public bool joinLock { get; set; }
        public bool psLock { get; set; }
    }

    public class Invitee
    {
        public string number { get; set; }
        public string nickName { get; set; }
        public string idType { get; set; }
        public bool isCloseVideo { get; set; }
        public bool isCloseMic { get; set; }
        public bool isCloseSpeaker { get; set; }
        public bool isHideWin { get; set; }
    }

    public class Participants_Exist
    {
        public string number { get; set; }
        public string nickName { get; set; }
        public string avatarID { get; set; }
        public string stType { get; set; }
        public string idType { get; set; }
        public bool isPresenter { get; set; }
        public int joinIdx { get; set; }
        public string joinTime { get; set; }
        public bool isCloseVideo { get; set; }
        public bool isCloseMic { get; set; }
        public bool isCloseSpeaker { get; set; }
        public bool isHideWin { get; set; }
    }

    /// <summary>
    /// mznum is a long, while mzNum in RecvSelfInfoModel is a string.
    /// </summary>
    public class RecvRegSucModel
    {
        public string result { get; set; }
        public long mznum { get; set; }
        public string username { get; set; }
    }

    /// <summary>
    /// Also internal, since it has no access modifier.
    /// </summary>
    class ShareScreenResult
    {
        public bool Result { get; set; }
        public string Number { get; set; }
    }

    /// <summary>
    /// type and remove_or_recover are free-form strings; no set of allowed values is enforced here.
    /// </summary>
    public class MediaChangedRep
    {
        public string type { get; set; }
        public string remove_or_recover { get; set; }
    }

    public class ReSetPswRep
    {
        public string result { get; set; }
        public string info { get; set; }
        public string token { get; set; }
    }
}
