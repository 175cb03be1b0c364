using System;
using System.Collections.Generic;
using System.Threading;
using RendaLia.DAL;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Helpers;
using RendaLia.Helpers.MediaHelper;
using RendaLia.Models.Json;

namespace RendaLia
{
    /// <summary>
    /// Handles one-to-one calls through the single connection id stored in P2PData.
    /// </summary>
    public class P2PService
    {
        /// <summary>
        /// One static thread at a time feeds the remote candidates; a thread can only be started
        /// once, so P2PAnswer replaces it after it has run.
        /// </summary>
        static Thread setRemoteCandidataThread = new Thread(SetRemoteCandidataLoop);

        /// <summary>
        /// Polls every 100 ms forever and adds each queued remote candidate to the current P2P
        /// connection; it ends only when aborted.
        /// </summary>
        private static void SetRemoteCandidataLoop()
        {
            while (true)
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
        /// 点对点通话
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool P2PCall(string number)
        {
            // IsCall marks this side as the caller, which makes P2PHungup send session-terminate.
            P2PData.Instance.IsCall = true;
            CommonData.Instance.IsConference = false;

            //用呼叫查询接口替换点对点的callReq请求
            string response;
            BaiscService.QueryUser(out response, number);

            bool isGetResult = false;
            int times = 0;
            // Polls up to 20 times at 100 ms, giving about 2 seconds before returning false.
            // P2PCallObject is not reset here, so an object from an earlier call ends the wait at
            // once.
            while (isGetResult == false)
            {
                if (P2PData.Instance.P2PCallObject != null)
                {
                    isGetResult = true;
                }
                if (times == 20)
                {
                    return false;
                }
                times++;
                Thread.Sleep(100);
            }


            // The connection is only set up when State is "1" and the callee is online; otherwise
            // a local Hungup "busy" event is published and true is still returned.
            if (P2PData.Instance.P2PCallObject.State == "1" && P2PData.Instance.P2PCallObject.PST == UserInfoEnum.PstEnum.online)
            {
                string[] conns = P2PData.Instance.P2PCallObject.Turn.Split(',');
                int? p2pcallConnid = ConversationHelper.Media_CreatePeerConnection(conns[0], P2PData.Instance.P2PCallObject.Stun, conns[1], conns[2],
                    Convert.ToInt32(P2PData.Instance.P2PCallObject.ConnectionType), SelfData.Instance.SelfInfo.Number + "," + P2PData.Instance.P2PCallObject.Number, false, false);
                if (p2pcallConnid > 0)
                {
                    P2PData.Instance.PeerConntationId = (int)p2pcallConnid;            //保存peerconntation

                    //设置回调
                    MediaCallBackHelper.RegistMediaCallBack(P2PData.Instance.PeerConntationId, false);

                    DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, 0, IntPtr.Zero);
                    // The P2P path passes 0 here, where the conference upload passes 1.
                    ConversationHelper.Media_AddTracks(P2PData.Instance.PeerConntationId, 0);
                    DeviceHelper.Media_SetAudioMicrophoneDevice(P2PData.Instance.PeerConntationId, 0);
                    DeviceHelper.Media_SetAudioSpeakerDevice(P2PData.Instance.PeerConntationId, 0);
                    bool result = ConversationHelper.Media_CreateOffer(P2PData.Instance.PeerConntationId, true, true);
                    LogsHelper.WriteLog("创建Offer");
                }
                else
                {
                    return false;
                }
            }
            else
            {
                EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null, new P2P_MessageEventArgs()
                {
                    MessageType = P2P_MessageEnum.Hungup,
                    Content = "busy"
                });
            }

            return true;
        }
        /// <summary>
        /// P2P接听
        /// </summary>
        /// <returns></returns>
        public static bool P2PAnswer()
        {
            // P2PAnswerObject must be set before this call; its turn string needs at least three
            // comma-separated parts.
            CommonData.Instance.IsConference = false;

            string[] conns = P2PData.Instance.P2PAnswerObject.turn.Split(',');
            if (CommonData.Instance.CurrentStatu == CurrentStatus.Online)
            {
                int? p2panswerConnid = ConversationHelper.Media_CreatePeerConnection(conns[0], P2PData.Instance.P2PAnswerObject.stun, conns[1], conns[2],
                    Convert.ToInt32(P2PData.Instance.P2PAnswerObject.connectType), SelfData.Instance.SelfInfo.Number + "," + P2PData.Instance.P2PAnswerObject.mzNumber, false, false);
                if (p2panswerConnid > 0)
                {
                    P2PData.Instance.PeerConntationId = (int)p2panswerConnid;           //保存peerconntation

                    //设置回调
                    MediaCallBackHelper.RegistMediaCallBack(P2PData.Instance.PeerConntationId, false);

                    DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, 0, IntPtr.Zero);
                    ConversationHelper.Media_AddTracks(P2PData.Instance.PeerConntationId, 0);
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
        /// 挂断点对点通话
        /// </summary>
        /// <returns></returns>
        public static bool P2PHungup()
        {
            if (P2PData.Instance.IsCall)
                Hungup("success");
            // Abort is only valid on a started thread; on an unstarted thread it throws
            // ThreadStateException.
            setRemoteCandidataThread.Abort();
            bool b = ConversationHelper.Media_ClosePeerConnection(P2PData.Instance.PeerConntationId);
            return b;
        }
        /// <summary>
        /// 拒绝点对点通话
        /// </summary>
        /// <returns></returns>
        public static bool P2PReject()
        {
            // The callee always sends a decline, whether or not it is the caller.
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
