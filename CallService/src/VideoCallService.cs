using System;
using System.Collections.Generic;
using System.Threading;
using CallService.DAL;
using CallService.MediaHelper;
using CallService.ServiceHelper;
using XmppService;
using XmppService.Helpers;
using XmppService.Model;

namespace CallService
{
    /// <summary>
    /// One-to-one video calls: dialling, answering, rejecting and hanging up. The signalling goes
    /// through XmppService's send queue, the media through the native media helpers.
    /// </summary>
    public class VideoCallService
    {
        static Thread setRemoteCandidataThread = new Thread(SetRemoteCandidataLoop);
        static volatile bool isAnswering = false;

        private static void SetRemoteCandidataLoop()
        {
            while (isAnswering)
            {
                Thread.Sleep(100);
                P2PCandidateContentModel remoteCandidata = P2PData.Instance.GetAnwserCandidatas();
                if (remoteCandidata != null)
                {
                    LogsHelper.WriteLog("(来电)设置远端Candidata");
                    // The candidate index arrives as text and is converted to int; a value that is
                    // not numeric throws inside this thread.
                    ConversationHelper.Media_AddIceCandidate(P2PData.Instance.PeerConntationId, remoteCandidata.sdp, Convert.ToInt32(remoteCandidata.index), remoteCandidata.mid);
                }
            }
        }

        /// <summary>
        /// Dials a number: the user lookup is sent, and its reply (UserInfoEvent) checks the
        /// callee's state and builds the connection and the offer.
        /// </summary>
        public static bool VideoCall(string number, string avatar)
        {
            // IsCall marks this side as the caller, which makes VideoHungup send session-terminate.
            P2PData.Instance.IsCall = true;
            P2PData.Instance.P2PCallObject = null;
            // A share looked up or ended before leaves no state that turns the callee's reply
            // into a share answer.
            ShareData.Instance.ClearShareData();
            CommonData.Instance.IsConference = false;
            XmppSendInfoHelper.Instance.IsConference = false;
            if (SelfData.Instance.SelfInfo != null && !string.IsNullOrEmpty(avatar))
                SelfData.Instance.SelfInfo.AvatarID = avatar;

            //用呼叫查询接口替换点对点的callReq请求
            return BaiscService.QueryUser(number);
        }

        /// <summary>
        /// Answers the incoming call whose offer is in P2PAnswerObject.
        /// </summary>
        public static bool VideoAnswer()
        {
            // P2PAnswerObject must be set before this call; its turn string needs at least three
            // comma-separated parts.
            CommonData.Instance.IsConference = false;
            XmppSendInfoHelper.Instance.IsConference = false;

            string[] conns = P2PData.Instance.P2PAnswerObject.turn.Split(',');
            if (CommonData.Instance.CurrentStatu == CurrentStatus.Online)
            {
                int p2panswerConnid = ConversationHelper.Media_CreatePeerConnection(conns[0], P2PData.Instance.P2PAnswerObject.stun, conns[1], conns[2],
                    Convert.ToInt32(P2PData.Instance.P2PAnswerObject.connectType), SelfData.Instance.SelfInfo.Number + "," + P2PData.Instance.P2PAnswerObject.mzNumber, false, false);
                if (p2panswerConnid > 0)
                {
                    P2PData.Instance.PeerConntationId = p2panswerConnid;           //保存peerconntation
                    CommonData.Instance.CurrentStatu = CurrentStatus.P2Ping;

                    //设置回调
                    MediaCallBackHelper.RegistMediaCallBack(P2PData.Instance.PeerConntationId, false);

                    DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, 0, IntPtr.Zero, null);
                    ConversationHelper.Media_AddTracks(P2PData.Instance.PeerConntationId, 0, 0);
                    DeviceHelper.Media_SetAudioMicrophoneDevice(P2PData.Instance.PeerConntationId, 0);
                    DeviceHelper.Media_SetAudioSpeakerDevice(P2PData.Instance.PeerConntationId, 0);
                    // The remote offer must be applied before CreateAnswer, so the answer can be
                    // built from it.
                    ConversationHelper.Media_SetRemoteDescription(P2PData.Instance.PeerConntationId, P2PData.Instance.P2PAnswerObject.sdpType,
                        P2PData.Instance.P2PAnswerObject.sdp);

                    ConversationHelper.Media_CreateAnswer(P2PData.Instance.PeerConntationId);

                    //启动线程设置候选地址
                    if (setRemoteCandidataThread.ThreadState != ThreadState.Unstarted)
                    {
                        setRemoteCandidataThread = new Thread(SetRemoteCandidataLoop);
                    }
                    // A background thread does not keep the process alive when the app exits.
                    setRemoteCandidataThread.IsBackground = true;
                    isAnswering = true;
                    setRemoteCandidataThread.Start();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Ends the call. With sendHungup the peer is told with session-terminate "success"; it is
        /// false when the peer already ended the call.
        /// </summary>
        public static bool VideoHungup(bool sendHungup = true)
        {
            if (sendHungup)
                Hungup("success");
            isAnswering = false;
            P2PData.Instance.ClearAnswerCandidatas();
            CommonData.Instance.CurrentStatu = CurrentStatus.Online;
            ConferenceData.Instance.PeerConnectionInfoList.RemoveAll(p => p.PeerConnectionId == P2PData.Instance.PeerConntationId);
            bool b = ConversationHelper.Media_ClosePeerConnection(P2PData.Instance.PeerConntationId);
            return b;
        }

        /// <summary>
        /// Declines the incoming call.
        /// </summary>
        public static bool P2PReject()
        {
            // The callee always sends a decline, whether or not it is the caller.
            XmppSendInfoHelper.Instance.IsConference = false;
            Hungup("decline");
            bool b= ConversationHelper.Media_ClosePeerConnection(P2PData.Instance.PeerConntationId);
            return b;
        }
        private static void Hungup(string reason)
        {
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { "session-terminate", reason });
        }
    }
}
