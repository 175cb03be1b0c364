/*
 * Declares the native entry points of the media library that build a peer-to-peer media
 * connection. Media_CreatePeerConnection returns an int that its doc comment calls the connection
 * ID, and every other method here takes that value as peer_connection_id. The other methods use it
 * to add tracks, create an offer or answer, apply the remote SDP, add ICE candidates and close the
 * connection. All calls use the Cdecl convention and report success as a bool.
 */
using RendaLia.Struct;

namespace RendaLia.Helpers.MediaHelper
{
    /// <summary>
    /// Every member is a static extern, so the class holds no state, and the native side owns each
    /// connection behind its ID. Every method that takes strings uses CharSet.Ansi, so turn_urls,
    /// sdp, candidate and the other text go over as 8-bit ANSI, not UTF-16; text outside the system
    /// code page may not survive. The bool parameters and bool results use default marshalling, a
    /// 4-byte Win32 BOOL, which the native signatures must match. Each attribute names the library
    /// file as a literal, so renaming the file means editing every declaration.
    /// </summary>
    internal class ConversationHelper
    {
        /// <summary>
        /// 创建连接
        /// </summary>
        /// <param name="turn_urls">TURN服务器地址</param>
        /// <param name="stun_url">STUN服务器地址</param>
        /// <param name="username">用户名</param>
        /// <param name="credential">密码</param>
        /// <param name="conn_type">连接类型</param>
        /// <param name="peer_number">Id</param>
        /// <returns>PeerConnectionID</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_CreatePeerConnection", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern int Media_CreatePeerConnection(string turn_urls, string stun_url, string username, string credential, int conn_type, string peer_number,bool isConference,bool isScreen);

        /// <summary>
        /// 添加音视频流
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <param name="multi_stream">0:单视频流 １：多视频流</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_AddTracks", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_AddTracks(int peer_connection_id, int multi_stream);

        /// <summary>  
        /// 创建Offer
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <param name="audio_enable">是否可以语音</param>
        /// <param name="video_enable">是否可以视频</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_CreateOffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_CreateOffer(int peer_connection_id, bool audio_enable, bool video_enable);


        /// <summary>
        /// 创建Answer
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_CreateAnswer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern bool Media_CreateAnswer(int peer_connection_id);


        /// <summary>
        /// 远端SDP描述
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <param name="type">offer/answer</param>
        /// <param name="sdp">SDP描述</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetRemoteDescription", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern bool Media_SetRemoteDescription(int peer_connection_id, string type, string sdp);


        /// <summary>
        /// 添加Candidate
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <param name="candidate">candidate</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_AddIceCandidate", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern bool Media_AddIceCandidate(int peer_connection_id, string candidate, int sdp_mlineindex, string sdp_mid);

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <param name="peer_connection_id">连接ID</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_ClosePeerConnection", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_ClosePeerConnection(int peer_connection_id);

    }
}
