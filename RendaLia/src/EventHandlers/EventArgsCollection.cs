using System;
using System.Collections.Generic;
using RendaLia.Enums;

namespace RendaLia.EventHandlers
{
    /// <summary>
    /// 设备信息更新
    /// </summary>
    public class Dev_DeviceInfoEventArg : EventArgs
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        public DeviceTypeEnum Type { get; set; }
        /// <summary>
        /// 设备列表
        /// </summary>
        public List<string> DeviceList { get; set; } = new List<string>();
    }

    /// <summary>
    /// 登录状态变更
    /// </summary>
    public class LoginStateChangedEventArg : EventArgs
    {
        /// <summary>
        /// 登录状态
        /// </summary>
        public XmppEnum.LOGIN_STATE State { get; set; }

        /// <summary>
        /// 错误原因
        /// </summary>
        public XmppEnum.LOGIN_ERROR Error { get; set; }

        /// <summary>
        /// Free text carried next to Error. Unlike Error, it has no fixed set of values, so branch
        /// on Error and use Reason only for display or logging.
        /// </summary>
        public string Reason { get; set; }
    }

    /// <summary>
    /// 设备启用状态通告
    /// </summary>
    public class Dev_DeviceEnableNoticeEventArg : EventArgs
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        public DeviceTypeEnum Type { get; set; }

        /// <summary>
        /// 设备启用
        /// </summary>
        public bool Enable { get; set; }
    }

    /// <summary>
    /// 视频预览数据更新
    /// </summary>
    public class Dev_VideoLocalPreviewUpdateEventArg : EventArgs
    {
		/// <summary>
		/// 类型为argb的数据
		/// </summary>
		public IntPtr Data_argb { get; set; }
		/// <summary>
		/// 数据大小
		/// </summary>
		public int Size_argb { get; set; }
		/// <summary>
		/// 宽
		/// </summary>
		public int Width { get; set; }
		/// <summary>
		/// 高
		/// </summary>
		public int Height { get; set; }

		/// <summary>
		/// 设备唯一标识
		/// </summary>
		public string Number { get; set; }

		/// <summary>
		/// 使用ImageSource的数据输出
		/// </summary>
		public System.Windows.Media.ImageSource Img { get; set; }
	}

    /// <summary>
    /// 视频预览数据更新
    /// </summary>
    public class Dev_VideoRemotePreviewUpdateEventArg : EventArgs
    {
        /// <summary>
        /// 类型为argb的数据
        /// </summary>
        public IntPtr Data_argb { get; set; }
        /// <summary>
        /// 数据大小
        /// </summary>
        public int Size_argb { get; set; }
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int Rotate { get; set; }

        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 使用ImageSource的数据输出
        /// </summary>
        public System.Windows.Media.ImageSource Img { get; set; }
    }

    /// <summary>
    /// 禁用桌面
    /// </summary>
    public class DisableScreenEventArgs : EventArgs
    {

    }

	/// <summary>
	/// 企业通讯录变更
	/// </summary>
	public class EnterpriseContactChangedEventArgs : EventArgs
	{
		/// <summary>
		/// 企业通讯录自定义数据，判定是否企业开通/关闭
		/// </summary>
		public string Info { get; set; }
	}

    /// <summary>
    /// 离开网迷
    /// </summary>
    public class LeaveNetMemberArg : EventArgs
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string Number { get; set; }
    }
    #region 点对点

    /// <summary>
    /// 发起呼叫结果
    /// </summary>
    public class P2P_CallResultEventArg : EventArgs
    {
        /// <summary>
        /// 通话媒体类型
        /// </summary>
        public MTALK_MEADIATYPE Type { get; set; }
        /// <summary>
        /// 呼叫结果
        /// </summary>
        public P2PCallResultEnum Result { get; set; }
        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// 房间密码
        /// </summary>
        public string RoomPWD { get; set; } = "";
    }

    /// <summary>
    /// 第三方设备接受通告
    /// </summary>
    public class P2P_IncomingAcceptByThirdEventArg : EventArgs
    {
        /// <summary>
        /// 第三方接受
        /// </summary>
        public bool IsAccept { get; set; }
    }

    /// <summary>
    /// 来电
    /// </summary>
    public class P2P_IncomingEventArg : EventArgs
    {
        /// <summary>
        /// 对端账号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 是否语音通话
        /// </summary>
        public bool IsAudio { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
    }

    /// <summary>
    /// 其他设备挂断
    /// </summary>
    public class P2P_HangupByOtherEventArg : EventArgs
    {
    }

    /// <summary>
    /// 视频切语音
    /// </summary>
    public class P2P_IncomingVideoToAudioByOtherEventArg : EventArgs
    {
    }

    /// <summary>
    /// 设备开关通告
    /// </summary>
    public class P2P_DeviceChangedByOtherEventArg : EventArgs
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        public DeviceTypeEnum Type { get; set; }

        /// <summary>
        /// 设备启用
        /// </summary>
        public bool Enable { get; set; }
    }

    /// <summary>
    /// P2P Message 消息
    /// </summary>
    public class P2P_MessageEventArgs : EventArgs
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public P2P_MessageEnum MessageType { get; set; }

        /// <summary>
        /// 消息承载内容
        /// </summary>
        public object Content { get; set; }
    }

    /// <summary>
    /// 转呼结果
    /// </summary>
    public class ReChange_ResultEventArg : EventArgs
    {
        /// <summary>
        /// 转呼是否成功
        /// </summary>
        public bool IsSuccess { set; get; }
    }
    #endregion


    /// <summary>
    /// 共享屏幕结果
    /// </summary>
    public class ShareScreenResult : EventArgs
    {
        /// <summary>
        /// True when screen sharing succeeded. No failure reason is carried, so a listener learns
        /// only success or failure.
        /// </summary>
        public bool IsSuccess { get; set; }
    }

    /// <summary>
    /// 视频预览YUV推送事件
    /// </summary>
    public class VideoPreviewYUVEventArg : EventArgs
    {
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public IntPtr Number { get; set; }
        /// <summary>
        /// YUV数据
        /// </summary>
        public IntPtr Data_Y { get; set; }
        /// <summary>
        /// U plane of the frame, read row by row with Stride_U. The event holds only addresses,
        /// with no lengths and no ownership. How long the memory stays valid is decided by whoever
        /// raises the event, so copy what is needed inside the handler rather than keeping the
        /// pointer afterwards.
        /// </summary>
        public IntPtr Data_U { get; set; }
        /// <summary>
        /// V plane, following the same rules as Data_U, with Stride_V.
        /// </summary>
        public IntPtr Data_V { get; set; }
        /// <summary>
        /// 透明数据
        /// </summary>
        public IntPtr Data_A { get; set; }
        /// <summary>
        /// 扫描宽度
        /// </summary>
        public int Stride_Y { get; set; }
        /// <summary>
        /// A stride is the number of bytes per row and can be larger than the visible width because
        /// of row padding. Step from row to row by stride, not by Width. For example, a Y plane 640
        /// pixels wide with Stride_Y 672 has 32 padding bytes at the end of each row.
        /// </summary>
        public int Stride_U { get; set; }
        /// <summary>
        /// Row step for Data_V.
        /// </summary>
        public int Stride_V { get; set; }
        /// <summary>
        /// Row step for Data_A, the alpha plane.
        /// </summary>
        public int Stride_A { get; set; }
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }
    }
    /// <summary>
    /// 用户信息
    /// </summary>
    public class Base_UserInfoEventArg : EventArgs
    {
		/// <summary>
		/// 账号
		/// </summary>
		public string Number { get; set; }
		/// <summary>
		/// 昵称
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// 账号类型 
		/// 0x00000000（0）：企业账户（普通账户）
		///0x00000001（1） ：家庭账户
		///0x00000002（2） ：企业管理账户（可以管理企业的账号，发布企业公告信息等）
		///0x00000004（3） ：平台管理账户（可以管理平台的账号）
		///0x10000000（4） ：运营账户
		/// </summary>
		public int Type { get; set; }
		/// <summary>
		/// 账号过期时间
		/// </summary>
		public string ValidityDateStr { get; set; }
		/// <summary>
		/// 账号过期时间
		/// </summary>
		public int ValidityMin { get; set; }

		/// <summary>
		/// 头像地址
		/// </summary>
		public string PicUri { get; set; }
		/// <summary>
		/// 登录密码
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// 手机号
		/// </summary>
		public string Mobile { get; set; }
		/// <summary>
		/// 邮箱
		/// </summary>
		public string Email { get; set; }
		/// <summary>
		/// jid
		/// </summary>
		public string Jid { get; set; }
	}
}
