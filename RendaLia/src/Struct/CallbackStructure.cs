/*
 * Declares sequential structs whose fields are delegates marshalled as native function pointers,
 * so that managed handlers can be handed to native code as callback tables. One further struct
 * carries a device-change record. In each table the field order is the binary layout: native code
 * finds each pointer by its position, so the fields must match the native declaration in both
 * order and count. Any delegate stored in these tables must stay referenced from managed code for
 * as long as native code may call it, because marshalling a delegate as a function pointer does
 * not stop the garbage collector from collecting it.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// Sequential layout gives each function pointer one pointer-sized slot in declaration order.
    /// Inserting, removing or reordering a field shifts every later slot, and native code would
    /// then call the wrong handler.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IxvovoCallBack
    {
        //user
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public ONLOGIN_CALLBACK onLogin;
        //user -end
        //video&audio
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnArgbFrame onArgbFrame;

        /// <summary>
        /// A field left null is marshalled as a null function pointer, so every handler that native
        /// code is expected to call must be assigned before the table is marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnI420Frame onI420Frame;

        //video&audio -end
        //用户状态
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCall onCall;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCallPeer onCallPeer;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCallIncoming onCallIncoming;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnHangup onHangup;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnJoinRoom onJoinRoom;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnRoomIncoming onRoomIncoming;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserAdd onUserAdd;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserRemove onUserRemove;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnInviteeAdd onInviteeAdd;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnInviteeRemove onInviteeRemove;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnInvite onInvite;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnRoomClosed onRoomClosed;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnHostChanged onHostChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnMaxWinChanged onMaxWinChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnWinModeChanged onWinModeChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnHostAccessLockChanged onHostAccessLockChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnJoinLockChanged onJoinLockChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnAllMuteChanged onAllMuteChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnInOutSoundChanged onInOutSoundChanged;
        //用户状态 -end
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnScreenLockChanged onScreenLockChanged;
        //用户操作
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCmdLeaveRoom onCmdLeaveRoom;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCmdOpenDevice onCmdOpenDevice;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserAudioEnergy onUserAudioEnergy;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnEnableScreenRoom onEnableScreenRoom;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCohostChanged onCohostChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnPresenterChanged onPresenterChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserTurnScreen onUserTurnScreen;
        //用户操作 -end
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnCameraList onCameraList;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnMicphoneList onMicphoneList;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnSpeakerList onSpeakerList;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnDeviceChanged onDeviceChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnNoCameraData onNoCameraData;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnIceConnectionChanged onIceConnectionChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnAcceptByOther onAcceptByOther;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnRefuseByOther onRefuseByOther;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnGetStats onGetStats;
    }
    /// <summary>
    /// The native record is laid out as an enum value, then a string pointer, then a 4-byte
    /// Boolean, in that order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct IxvovoDeviceChanged
    {
        /// <summary>
        /// The enum is marshalled as its underlying integer type, so the size of that type must
        /// equal the size of the native field.
        /// </summary>
        public IXVOVO_DEVICE_TYPE type;

        /// <summary>
        /// With CharSet.Unicode, LPTStr exchanges this field as a pointer to a null-terminated
        /// UTF-16 string, not as characters stored inline in the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string numbers;

        /// <summary>
        /// UnmanagedType.Bool maps to a 4-byte integer in which zero means false and any nonzero
        /// value means true.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool enable;
    }

    /// <summary>
    /// XmppCallbackInterface 结构体
    /// </summary>
    internal struct XmppCallbackInterface
    {
        /// <summary>
        /// No StructLayout attribute is given, but C# structs default to sequential layout, so
        /// field order is still the binary layout. Internal visibility keeps this table inside the
        /// assembly.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppLogin onXmppLogin;

        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvCallInfo onXmppRecvCallInfo;

       
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvConfInfo onXmppRecvConfInfo;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvUserInfo onXmppRecvUserInfo;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvServerInfo onXmppRecvServerInfo;

        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppOperatorSuccess onXmppOperatorSuccess;

        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppOperatorError onXmppOperatorError;
    };
    /// <summary>
    /// This struct also has sequential layout by default. It is a table separate from
    /// IxvovoCallBack, so adding fields here does not move any slot in the main table.
    /// </summary>
    public struct IxvovoOptionalCallBack
    {
		//用户状态
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserSetting onUserSetting;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnMemberInfo onMemberInfo;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnRecharge onRecharge;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnExpiration onExpiration;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnConfigInfo onConfigInfo;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUpdateContactByOther onUpdateContactByOther;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUpdateContact onUpdateContact;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnGetContact onGetContact;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnEnterpriseContactChanged onEnterpriseContactChanged;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUsbChanged onUsbChanged;
        /// <summary>
        /// This is a separate slot from onUsbChanged, so assigning a delegate to one leaves the
        /// other null.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnDeviceNodesChanged onDeviceNodesChanged;//USB 设备改变时回调

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnDisableScreen onDisableScreen;

       
        /// <summary>
        /// This is the last slot. A callback added at the end of the native structure would go
        /// after this field, which leaves every earlier offset unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnUserToken onUserToken;

    }
}
