using System;
using System.Runtime.InteropServices;
using CallService.Enum;
using CallService.EventArgs;

namespace CallService.MediaHelper
{
    // The callback types of the table below: the native side calls them for one peer connection,
    // with the same calling convention and string charset as the imports that take sdp and
    // candidates.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaLocalSdp(int peer_connection_id, string type, string sdp);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaIceCandidate(int peer_connection_id, string candidate, int sdp_mlineindex, string sdp_mid);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaArgbFrame(int peer_connection_id, string number, IntPtr data_argb, int size_argb, int width, int height, uint timestamp);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaYuvFrame(int peer_connection_id, IntPtr number, IntPtr data_y, IntPtr data_u, IntPtr data_v, IntPtr data_a,
        int stride_y, int stride_u, int stride_v, int stride_a, int width, int height);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaCallStats(int peer_connection_id, string audio_recv_stats, string audio_send_stats, string video_send_stats, string video_recv_stats);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaDataChannelMessage(int peer_connection_id, IntPtr msg, int msg_size, bool msg_binary);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaAudioLevel(int peer_connection_id, int audio_level, string number);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaCameraErr(int peer_connection_id, CameraErrEnum reason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaIceDisconnect(int peer_connection_id, IceDisconnectEventArg.DisconnectType type, int reconnection_attempts);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate void OnMediaConnectionInfo(int peer_connection_id, int connection_status, int reconnection_attempts, bool is_active);

    /// <summary>
    /// 一个peerconnection的媒体回调 (Media_RegistMediaCallBack)
    /// </summary>
    internal struct MediaCallbackInterface
    {
        /// <summary>
        /// 本地sdp (offer或answer)
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaLocalSdp onMediaLocalSdp;

        /// <summary>
        /// 本地候选
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaIceCandidate onMediaIceCandidate;

        /// <summary>
        /// ARGB视频帧
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaArgbFrame onMediaArgbFrame;

        /// <summary>
        /// YUV视频帧 (useYuv)
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaYuvFrame onMediaYuvFrame;

        /// <summary>
        /// 通话统计
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaCallStats onMediaCallStats;

        /// <summary>
        /// datachannel消息
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaDataChannelMessage onMediaDataChannelMessage;

        /// <summary>
        /// 音量
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaAudioLevel onMediaAudioLevel;

        /// <summary>
        /// 摄像头错误
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaCameraErr onMediaCameraErr;

        /// <summary>
        /// Ice断开
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaIceDisconnect onMediaIceDisconnect;

        /// <summary>
        /// 连接状态
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnMediaConnectionInfo onMediaConnectionInfo;
    }

    internal class ConversationHelper
    {
		//创建ICE saemon，目前是xomwebrtc
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_CreatePeerConnection", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int Media_CreatePeerConnection(string turn_urls, string stun_url, string username, string credential, int conn_type, string peer_number,bool isConference,bool isScreen);

		//添加本地媒体流audio&video track
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_AddTracks", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int Media_AddTracks(int peer_connection_id, int multi_stream, int mic_camera_state);

		//发送come davice request
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_CreateOffer", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_CreateOffer(int peer_connection_id, bool audio_enable, bool video_enable);

		//接受online device request，复查sdp，将local sdp传回
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_CreateAnswer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_CreateAnswer(int peer_connection_id);

		//将remote sdp 传入
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SetRemoteDescription", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SetRemoteDescription(int peer_connection_id, string type, string sdp);

		//添加远端网路地址——候选 
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_AddIceCandidate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_AddIceCandidate(int peer_connection_id, string candidate,int sdp_mlineindex,string sdp_mid);

		//关闭ICE saemon
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_ClosePeerConnection", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_ClosePeerConnection(int peer_connection_id);

		//同时呼叫，流暂停
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_MultiStreamControl", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_MultiStreamControl(int peer_connection_id, int id, bool enable);

		//异常设备挂断
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_RecordCrash", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void Media_RecordCrash();

		// add datachannel
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_AddDataChannel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_AddDataChannel(int peer_connection_id);

		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SendDataViaDataChannel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SendDataViaDataChannel(int peer_connection_id, string data);

        [DllImport("ixvovo_media.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool Media_SendMouseEnable(int peer_connection_id, bool enable);

		//注册peerconnection的媒体回调
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_RegistMediaCallBack", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_RegistMediaCallBack(int peer_connection_id, bool useYuv, MediaCallbackInterface callbackInterface);

    }
}
