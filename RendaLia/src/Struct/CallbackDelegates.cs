using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    // Callback types of IxvovoCallBack and IxvovoOptionalCallBack (CallbackStructure.cs) that no
    // other file declared; each shape is the one its handler in Services/ takes. The SDK passes
    // its strings as UTF-16 (RoomUser, RoomIncoming, OnGetStats), hence CharSet.Unicode.

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnCallPeer(string username, string nick, string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnCallIncoming(IXVOVO_MEDIA_TYPE type, string number, string nick, string mobile);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnHangup(IXVOVO_HANGUP_REASON reason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnRoomIncoming(RoomIncoming info);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnInviteeAdd(string number, string mobile);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnInviteeRemove(string number, INVITEE_REMOVE_TYPE type);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnInvite(string number, bool success, INVITE_ERROR error);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnRoomClosed(string room);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnHostChanged(string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnMaxWinChanged(string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnCmdLeaveRoom(string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnCmdOpenDevice(IXVOVO_DEVICE_TYPE type);

    /// <summary>
    /// energy is "number:level;number:level".
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnUserAudioEnergy(string energy);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnCohostChanged(bool setting, string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnPresenterChanged(bool setting, string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnUserTurnScreen(string number, bool isscreen, SCREEN_SOURCE_TYPE type);

    /// <summary>
    /// list is comma separated; count is the number of devices in it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnCameraList(string list, int count);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnMicphoneList(string list, int count);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnSpeakerList(string list, int count);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnNoCameraData(NO_CAMERA_DATA_REASON reason);

    /// <summary>
    /// audioStatus and videoStatus point to UTF-16 text valid only during the call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnGetStats(CALL_STATS_TYPE type, string number, System.IntPtr audioStatus, System.IntPtr videoStatus, string sessionid);

    /// <summary>
    /// Answer to UpdateContact; Base_Init leaves this slot null.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnUpdateContact(bool success, string contactver);

    /// <summary>
    /// Answer to GetWebTroken; Base_Init leaves this slot null.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void OnUserToken(string token);
}
