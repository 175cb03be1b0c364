using System.Runtime.InteropServices;

namespace CallService.MediaHelper
{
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

    }
}
