/*
 * Common message codes that use every integer from 0 to 23 exactly once across 24 members. They
 * are declared alphabetically, not by value, so any int in that range casts to a named member.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum COMMON_MESSAGE
    {
        AUDIO_ENERGY = 23,
        CALL_CHANGE_TO_AUDIO = 3,
        CALL_CLOSED = 13,
        CALL_MEDIA_CHANGE = 4,
        CALL_RECV_AUDIO_CALL = 2,
        CALL_RECV_COMMON_INFO = 11,
        /// <summary>
        /// Zero is CALL_RECV_HANGUP, so an unset field of this type reads as a hangup.
        /// </summary>
        CALL_RECV_HANGUP = 0,
        CALL_RECV_VIDEO_CALL = 1,
        COMMON_NOTIFY_INFO = 20,
        CONTACT_GET_BATCH = 7,
        CONTACT_INFO_NOTIFY = 5,
        CONTACT_UPDATA_SINGLE = 6,
        MEMBER_INFO = 14,
        MSG_SYNERGY = 19,
        RECHANGE_FAILURE = 9,
        RECHANGE_SUCCESS = 8,
        RECV_CONFERE_INFO = 17,
        ROOM_NOTIFY_INFO = 12,
        ROOM_WARN_CONFERE = 18,
        SPEECH_STIMULATON = 22,
        USB_CHANGE = 21,
        USER_ADAPTER = 15,
        USER_JID = 10,
        USER_STATUS_UPDATE = 16
    }
}
