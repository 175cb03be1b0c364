using System;
using System.Collections.Generic;
using RendaLia.Enums;
using RendaLia.Models;

namespace RendaLia.EventHandlers
{
    // Event args that the callbacks of Services/, RendaLia.cs and RendaLiaDAL.cs publish and no
    // file declared; the members are the ones their publishers set.

    /// <summary>
    /// 联系人列表
    /// </summary>
    public class Base_ContactListInfoEventArg : EventArgs
    {
        public string TestInfo { get; set; }
        public List<ContactMemberInfoModel> ContactList { get; set; } = new List<ContactMemberInfoModel>();
    }

    /// <summary>
    /// 对端信息 (onCallPeer)
    /// </summary>
    public class Base_OnCallPeerEventArg : EventArgs
    {
        public string Number { get; set; }
        public string UserName { get; set; }
        public string Nick { get; set; }
    }

    /// <summary>
    /// 通话信息
    /// </summary>
    public class Base_CallInfoEventArg : EventArgs
    {
        /// <summary>
        /// Room id in a conference, peer number in a P2P call.
        /// </summary>
        public string Name { get; set; }
        public bool IsCONF { get; set; }
        public bool IsAudio { get; set; }
    }

    /// <summary>
    /// 通话时长更新, CurTime as "hh:mm:ss".
    /// </summary>
    public class Base_CallTimeUpdateEventArg : EventArgs
    {
        public string CurTime { get; set; }
    }

    /// <summary>
    /// 通话记录 (RendaLiaDAL.SendSuccessCallRecord/SendFailCallRecord); times as "hh:mm:ss".
    /// </summary>
    public class Base_CallRecordCreateEventArg : EventArgs
    {
        public bool IsCONF { get; set; }
        public bool IsIncoming { get; set; }
        public bool IsSuccess { get; set; }
        public string StartTime { get; set; }
        public string KeepTime { get; set; }
        public List<string> Numbers { get; set; } = new List<string>();
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string HostNumber { get; set; }
    }

    /// <summary>
    /// 网速/通话统计
    /// </summary>
    public class Base_CallWebSpeedEventArg : EventArgs
    {
        public string Number { get; set; }
        public string SessionId { get; set; }
        public string AudioInfo { get; set; }
        public string VideoInfo { get; set; }
        public string UpSpeed { get; set; }
        public string DownSpeed { get; set; }
        public string Info { get; set; }
    }

    /// <summary>
    /// 网络断开
    /// </summary>
    public class Base_ConectCloseEventArg : EventArgs
    {
    }

    /// <summary>
    /// 桌面共享房间已开启
    /// </summary>
    public class Base_ScreenRoomEventArgs : EventArgs
    {
        public bool IsSucess { get; set; }
    }

    /// <summary>
    /// 会议来电
    /// </summary>
    public class CONF_IncomingEventArg : EventArgs
    {
        public string Inviter { get; set; }
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string RoomMode { get; set; }
        public List<string> Participants_exist { get; set; } = new List<string>();
    }

    /// <summary>
    /// 会议来电已被本账号的其他设备接听 (IsAccept) 或拒绝
    /// </summary>
    public class CONF_IncomingAcceptByThirdEventArg : EventArgs
    {
        public bool IsAccept { get; set; }
    }

    /// <summary>
    /// 邀请结果
    /// </summary>
    public class CONF_InviteResultEventArg : EventArgs
    {
        public string Number { get; set; }
        public bool ReturnCode { get; set; }
        public RoomInviteeStatusEnum ResultCode { get; set; }
    }

    /// <summary>
    /// 受邀者拒绝或超时
    /// </summary>
    public class CONF_InviteRefuseByOtherEventArg : EventArgs
    {
        public List<string> Invitees { get; set; } = new List<string>();
        public RoomInviteRefuseReasonEnum Reason { get; set; }
    }

    /// <summary>
    /// 成员离开会议 (our own number: we were removed)
    /// </summary>
    public class CONF_LeaveRoomNoticeEventArg : EventArgs
    {
        public string Number { get; set; }
    }

    /// <summary>
    /// 成员列表需要重新排序
    /// </summary>
    public class CONF_NeedOrderMemberList : EventArgs
    {
        public bool NeedOrder { get; set; }
    }

    /// <summary>
    /// 主持人要求打开设备
    /// </summary>
    public class CONF_HostAskOpenDevice : EventArgs
    {
        public IXVOVO_DEVICE_TYPE DeviceType { get; set; }
    }

    /// <summary>
    /// 成员的设备被打开
    /// </summary>
    public class CONF_DeviceBeOpenEventArg : EventArgs
    {
        public string Number { get; set; }
        public DEVICE_TYPE type { get; set; }
        public bool Enable { get; set; }
    }

    /// <summary>
    /// 摄像头无数据
    /// </summary>
    public class CONF_CamErrEventArgs : EventArgs
    {
        public NO_CAMERA_DATA_REASON Reason { get; set; }
    }
}
