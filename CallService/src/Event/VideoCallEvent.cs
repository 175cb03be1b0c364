/*
 * Handles P2P call signalling that arrives as VideoCallMessageEventArgs. An accepted answer SDP is
 * applied to the peer connection stored in P2PData, remote ICE candidates are applied at once or
 * buffered depending on call direction, and incoming call info is stored. The other message types
 * are no-ops here, including the Answer event this handler publishes itself. Regist and UnRegist
 * attach and detach the handler.
 */
using CallService.DAL;
using CallService.EventArgs;
using CallService.MediaHelper;
using CallService.Model;
using CallService.ServiceHelper;
using Newtonsoft.Json;
using System;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.Model;
using XmppService.XmppEnum;

namespace CallService.Event
{
    class VideoCallEvent
    {
        public static void Regist()
        {
            EventAggregator<VideoCallMessageEventArgs>.Instance.Subscribe(VideoCallMessage);
        }

        private static void VideoCallMessage(object arg1, VideoCallMessageEventArgs arg2)
        {
            switch (arg2.MessageType)
            {
                case VideoCallMessageEnum.Answer:
                    break;
                case VideoCallMessageEnum.Hungup:
                    break;
                case VideoCallMessageEnum.InControl:
                    break;
                case VideoCallMessageEnum.AnswerWaitingTimeout:
                    break;
                case VideoCallMessageEnum.Offer:
                    break;
                case VideoCallMessageEnum.AcceptSDP:
                    // The SDP type and text are applied to the connection whose id
                    // CreatePeerConnectionByP2P stored in P2PData.
                    var answerModel = JsonConvert.DeserializeObject<P2PAnswerSDPModel>(((object)arg2.Content).ToString());
                    var success = ConversationHelper.Media_SetRemoteDescription(P2PData.Instance.PeerConntationId, answerModel.sdpType, answerModel.sdp);
                    XmppService.LogsHelper.WriteLog("P2P Call SetRemoteDescription " + (success ? "success" : "failure\u200C"));
                    // On failure a normal call is hung up, but in share mode only the
                    // IceDisconnect event goes out, carrying the local number and
                    // SetRemoteDescriptionFailed.
                    if (!success)
                    {
                        if (!ShareData.Instance.IsVideoCallShare)
                            VideoCallService.VideoHungup(true);
                        EventAggregator<IceDisconnectEventArg>.Instance.Publish(null,
                            new IceDisconnectEventArg()
                            {
                                PeerNumber = SelfData.Instance.SelfInfo.Number,
                                IceDisconnectType = IceDisconnectEventArg.DisconnectType.SetRemoteDescriptionFailed
                            });
                    }
                    else
                    {
                        // On success outside share mode, the peer's details from P2PData plus the
                        // session id from the answer are sent as JSON in an Answer message.
                        if (!ShareData.Instance.IsVideoCallShare)
                        {
                            var memberInfo = new P2PCallMemberSimpleInfo()
                            {
                                Number = P2PData.Instance.P2PCallObject.mzNum,
                                NickName = P2PData.Instance.P2PCallObject.nickName,
                                AvatorId = P2PData.Instance.P2PCallObject.avatarID,
                                Mobile = P2PData.Instance.P2PCallObject.mobile,
                                Sid = answerModel.sid
                            };
                            var json = JsonConvert.SerializeObject(memberInfo);
                            EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null,
                                new VideoCallMessageEventArgs() { MessageType = VideoCallMessageEnum.Answer, Content = json });
                        }
                    }
                    break;
                case VideoCallMessageEnum.AcceptCandidata:
                    var candidate = JsonConvert.DeserializeObject<P2PCandidateContentModel>(((object) arg2.Content).ToString());
                    // IsCall is set true by the outgoing path in UserInfoEvent and false by
                    // AcceptIncomingInfo; when false, candidates are handed to
                    // P2PData.AddAnswerCandidata instead of the connection.
                    if (P2PData.Instance.IsCall)
                    {
                        ConversationHelper.Media_AddIceCandidate(P2PData.Instance.PeerConntationId, candidate.sdp, Convert.ToInt32(candidate.index), candidate.mid);
                        Console.WriteLine("(主动拨打)创建远端Candidata");
                    }
                    else
                    {
                        P2PData.Instance.AddAnswerCandidata(candidate);
                    }
                    break;
                case VideoCallMessageEnum.AcceptIncomingInfo:
                    // Storing incoming info also switches IsCall off, so later candidates take the
                    // buffered branch.
                    P2PData.Instance.P2PAnswerObject = JsonConvert.DeserializeObject<P2PInitiateContentModel>(((object)arg2.Content).ToString());
                    P2PData.Instance.IsCall = false;
                    break;
            }
        }
        
        public static void UnRegist()
        {
            EventAggregator<VideoCallMessageEventArgs>.Instance.Unsubscribe(VideoCallMessage);
        }
    }
}
