using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CallService.DAL;
using CallService.EventArgs;
using CallService.MediaHelper;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;

namespace CallService.ServiceHelper
{
    /// <summary>
    /// Hands ixvovo_media.dll the callback table of each peer connection and keeps the state its
    /// handlers read (ConferenceData.PeerConnectionInfoList). The handlers are held in static
    /// fields, so the delegates the library calls are never collected.
    /// </summary>
    internal class MediaCallBackHelper
    {
        /// <summary>
        /// The local offer or answer. In a meeting the offer goes to the room under the connection's
        /// own number; in a P2P call the offer starts a new session and the answer accepts the
        /// caller's.
        /// </summary>
        internal static OnMediaLocalSdp localSdp = (peer_connection_id, type, sdp) =>
        {
            if (CommonData.Instance.IsConference)
                XmppSendInfoHelper.Instance.AddMessage(ConferenceItem("session-initiate", type, sdp, "", peer_connection_id));
            else if (type == "offer")
            {
                var list = new List<string> { "session-initiate", type, sdp, Guid.NewGuid().ToString("N") };
                if (ShareData.Instance.IsVideoCallShare)
                    list.Add("WarelessShare");
                XmppSendInfoHelper.Instance.AddMessage(list);
            }
            else
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "session-accept", type, sdp });
        };

        internal static OnMediaIceCandidate iceCandidate = (peer_connection_id, candidate, sdp_mlineindex, sdp_mid) =>
        {
            if (CommonData.Instance.IsConference)
                XmppSendInfoHelper.Instance.AddMessage(ConferenceItem("transport-add", candidate, sdp_mlineindex.ToString(), sdp_mid, peer_connection_id));
            else
                XmppSendInfoHelper.Instance.AddMessage(new List<string> { "transport-add", candidate, sdp_mlineindex.ToString(), sdp_mid });
        };

        /// <summary>
        /// The library's buffer lasts only for the call: the subscribers get a copy, which they free
        /// (FreeHGlobal); with no subscriber it is freed here.
        /// </summary>
        internal static OnMediaArgbFrame argbFrame = (peer_connection_id, number, data_argb, size_argb, width, height, timestamp) =>
        {
            IntPtr copy = Marshal.AllocHGlobal(size_argb);
            unsafe { System.Buffer.MemoryCopy(data_argb.ToPointer(), copy.ToPointer(), size_argb, size_argb); }
            if (!EventAggregator<VideoPreviewARGBEventArg>.Instance.Publish(null, new VideoPreviewARGBEventArg
                { Number = number, Data_argb = copy, Size_argb = size_argb, Width = width, Height = height, TimeStamp = timestamp }))
                Marshal.FreeHGlobal(copy);
        };

        internal static OnMediaYuvFrame yuvFrame = (peer_connection_id, number, data_y, data_u, data_v, data_a, stride_y, stride_u, stride_v, stride_a, width, height) =>
            EventAggregator<VideoPreviewYUVEventArg>.Instance.Publish(null, new VideoPreviewYUVEventArg
            {
                Number = number, Data_Y = data_y, Data_U = data_u, Data_V = data_v, Data_A = data_a,
                Stride_Y = stride_y, Stride_U = stride_u, Stride_V = stride_v, Stride_A = stride_a, Width = width, Height = height
            });

        internal static OnMediaCallStats callStats = (peer_connection_id, audio_recv_stats, audio_send_stats, video_send_stats, video_recv_stats) =>
            EventAggregator<CallStatsEventArg>.Instance.Publish(null, new CallStatsEventArg
            {
                peer_connection_id = peer_connection_id, audio_recv_stats = audio_recv_stats, audio_send_stats = audio_send_stats,
                video_send_stats = video_send_stats, video_recv_stats = video_recv_stats
            });

        internal static OnMediaDataChannelMessage dataChannelMessage = DataChannelHelper.HandleDataChannelMessage;

        internal static OnMediaAudioLevel audioLevel = AudioProcessor.Instance.EnqueueAudioData;

        internal static OnMediaCameraErr cameraErr = (peer_connection_id, reason) =>
            EventAggregator<CameraErrEventArg>.Instance.Publish(null, new CameraErrEventArg { Reason = reason });

        internal static OnMediaIceDisconnect iceDisconnect = (peer_connection_id, type, reconnection_attempts) =>
            EventAggregator<IceDisconnectEventArg>.Instance.Publish(null, new IceDisconnectEventArg
            { PeerNumber = PeerNumber(peer_connection_id), IceDisconnectType = type, ReconnectionAttempts = reconnection_attempts });

        internal static OnMediaConnectionInfo connectionInfo = (peer_connection_id, connection_status, reconnection_attempts, is_active) =>
            EventAggregator<PeerConnectionInfoArg>.Instance.Publish(null, new PeerConnectionInfoArg
            {
                ConnectionInfo = new PeerConnectionInfoArg.ConnectionInfoClass
                {
                    PeerConnectionId = peer_connection_id, PeerNumber = PeerNumber(peer_connection_id),
                    ConnectionStatus = connection_status, ReconnectionAttempts = reconnection_attempts, IsActive = is_active
                }
            });

        public static void RegistMediaCallBack(int peerConnectionId, bool useYuv)
        {
            var list = ConferenceData.Instance.PeerConnectionInfoList;
            lock (list)
            {
                if (!list.Any(p => p.PeerConnectionId == peerConnectionId))
                    list.Add(new ConferenceData.PeerconnectionInfo { PeerConnectionId = peerConnectionId });
            }
            ConversationHelper.Media_RegistMediaCallBack(peerConnectionId, useYuv, new MediaCallbackInterface
            {
                onMediaLocalSdp = localSdp,
                onMediaIceCandidate = iceCandidate,
                onMediaArgbFrame = argbFrame,
                onMediaYuvFrame = yuvFrame,
                onMediaCallStats = callStats,
                onMediaDataChannelMessage = dataChannelMessage,
                onMediaAudioLevel = audioLevel,
                onMediaCameraErr = cameraErr,
                onMediaIceDisconnect = iceDisconnect,
                onMediaConnectionInfo = connectionInfo
            });
        }

        /// <summary>
        /// The number a connection stands for: a meeting's connection has its own in the list (the
        /// user's, or "109" + it for a share); a P2P call's is the user's.
        /// </summary>
        private static string PeerNumber(int peerConnectionId)
        {
            var list = ConferenceData.Instance.PeerConnectionInfoList;
            lock (list)
                return list.Find(p => p.PeerConnectionId == peerConnectionId)?.PeerNumber ?? SelfData.Instance.SelfInfo?.Number;
        }

        /// <summary>
        /// A meeting's item: [action, sdp type or candidate, sdp or index, mid, peer, number, room
        /// id], peer and number being the connection's number.
        /// </summary>
        private static List<string> ConferenceItem(string action, string a, string b, string c, int peerConnectionId)
        {
            string number = PeerNumber(peerConnectionId);
            return new List<string> { action, a, b, c, number, number, ConferenceData.Instance.Roominfo?.RoomId };
        }
    }
}
