/*
 * Dispatches XMPP call-signalling actions for one-to-one calls, keeping shared call state in the
 * P2PData singleton and republishing most actions as P2P_MessageEventArgs. A session-initiate
 * stores the caller's offer, the sender's jid and the session id, and marks this side as not the
 * caller (IsCall false). A session-accept applies the remote SDP to the peer connection. A
 * transport-add candidate is applied at once when IsCall is true and queued otherwise. Device and
 * screen actions become DeviceChange and ScreenChange messages, and any other action is ignored.
 */
using System;
using System.Linq;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Models.Json;
using RendaLia.DAL;
using RendaLia.Helpers;
using Newtonsoft.Json;
using RendaLia.Models.Json.P2P;
using MToolkit.Log;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnXmppRecvCallInfoCallback
    {
        /// <summary>
        /// No thread is started, so JSON parsing and media calls run on whichever thread invokes
        /// the delegate; only session-terminate catches exceptions, so a failed deserialize in the
        /// other branches propagates to that caller.
        /// </summary>
        internal static OnXmppRecvCallInfo callInfo = (string action, string from, string sid, string version, string content) =>
        {
            switch (action)
            {
                case "session-initiate":
                    LogsHelper.WriteLog("收到来电消息");
                    // The offer is stored first and its jid is then replaced with from, so the
                    // stored object holds the sender's address instead of any jid in content.
                    P2PData.Instance.P2PAnswerObject = JsonConvert.DeserializeObject<P2PInitiateContentModel>(content);
                    P2PData.Instance.P2PAnswerObject.jid = from;
                    P2PData.Instance.P2PSid = sid;
                    // IsCall false is what routes later transport-add candidates into the queue
                    // instead of to the media connection.
                    P2PData.Instance.IsCall = false;
                    // The Incoming event carries the caller's number, nickname and mobile from the
                    // offer with an empty avatar id, serialized as JSON into Content.
                    P2PCallMemberSimpleInfo info = new P2PCallMemberSimpleInfo()
                    {
                        Number = P2PData.Instance.P2PAnswerObject.mzNumber,
                        NickName = P2PData.Instance.P2PAnswerObject.nickName,
                        AvatorId = string.Empty,
                        Mobile = P2PData.Instance.P2PAnswerObject.mobile
                    };
                    string con = JsonConvert.SerializeObject(info);
                    EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null,
                        new P2P_MessageEventArgs() { MessageType = P2P_MessageEnum.Incoming, Content = con });
                    break;
                case "transport-add":

                    // When IsCall is true, the candidate goes straight to the connection named by
                    // PeerConntationId; otherwise it is stored with AddAnswerCandidata, as happens
                    // after a received session-initiate.
                    if (P2PData.Instance.IsCall)
                    {
                        P2PCandidateContentModel candidataModel = JsonConvert.DeserializeObject<P2PCandidateContentModel>(content);
                        LogsHelper.WriteLog("recv---transport-add");
                        MediaHelper.ConversationHelper.Media_AddIceCandidate(
                            P2PData.Instance.PeerConntationId,
                            candidataModel.sdp, Convert.ToInt32(candidataModel.index),
                            candidataModel.mid);
                        LogsHelper.WriteLog("(主动拨打)创建远端Candidata");
                    }
                    else
                    {
                        P2PData.Instance.AddAnswerCandidata(JsonConvert.DeserializeObject<P2PCandidateContentModel>(content));
                    }
                    break;
                case "session-accept":

                    // The answer SDP is set as the remote description before the Answer event is
                    // published, so subscribers run after it has been applied.
                    P2PAnswerSDPModel answerModel = JsonConvert.DeserializeObject<P2PAnswerSDPModel>(content);
                    MediaHelper.ConversationHelper.Media_SetRemoteDescription(P2PData.Instance.PeerConntationId, 
                        answerModel.sdpType, answerModel.sdp);

                    // Unlike the Incoming event, this one takes number, nickname, avatar id and
                    // mobile from P2PCallObject.
                    P2PCallMemberSimpleInfo info1 = new P2PCallMemberSimpleInfo()
                    {
                        Number =  P2PData.Instance.P2PCallObject.Number,
                        NickName = P2PData.Instance.P2PCallObject.NickName,
                        AvatorId = P2PData.Instance.P2PCallObject.AvatarID,
                        Mobile = P2PData.Instance.P2PCallObject.Mobile
                    };
                    string con1 = JsonConvert.SerializeObject(info1);
                    EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null,
                        new P2P_MessageEventArgs() { MessageType = P2P_MessageEnum.Answer, Content = con1 });
                    break;
                case "session-terminate":
                    // The hang-up reason text is passed on to the UI as the event content; content
                    // that cannot be parsed passes an empty reason.
                    P2PHungupReason reson = null;
                    try
                    {
                        reson = JsonConvert.DeserializeObject<P2PHungupReason>(content);
                    }
                    catch (Exception ex)
                    {
                        LogsHelper.WriteLog("session-terminate:" + ex.Message);
                    }
                    // A parsed object whose reason is null also gives an empty Content.
                    EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null,
                        new P2P_MessageEventArgs() { MessageType = P2P_MessageEnum.Hungup, Content = reson?.reason ?? "" });
                    LogsHelper.WriteLog("对方已挂断");
                    break;
                // All six device actions share one branch; GetP2PDeviceChangedModel derives the
                // device and its state from the action text.
                case "open-video":
                case "open-mic":
                case "open-speaker":
                case "close-video":
                case "close-mic":
                case "close-speaker":
                    string con3 = JsonConvert.SerializeObject(GetP2PDeviceChangedModel(action));
                    EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null,
                        new P2P_MessageEventArgs() { MessageType = P2P_MessageEnum.DeviceChange, Content = con3});
                    break;
                case "screen_start":
                case "screen_stop":
                    // Content is given a bool here, true for screen_start and false for
                    // screen_stop, instead of the JSON string used in the other branches.
                    EventAggregator<P2P_MessageEventArgs>.Instance.Publish(null,
                        new P2P_MessageEventArgs() { MessageType = P2P_MessageEnum.ScreenChange, Content = action == "screen_start"});
                    break;

            }
        };

        /// <summary>
        /// State is true only when the action contains "open"; the device is "Cam" if it contains
        /// "video", else "Mic" if it contains "mic", else "Speaker". For example, "close-mic" gives
        /// Mic/false and "open-speaker" gives Speaker/true.
        /// </summary>
        private static P2PDeviceChangedModel GetP2PDeviceChangedModel(string action)
        {
            bool state = false;
            string deviceType = "";

            if (action.Contains("open"))
            {
                state = true;
            }
            if (action.Contains("video"))
            {
                deviceType = "Cam";
            }
            else if (action.Contains("mic"))
            {
                deviceType = "Mic";
            }
            else
            {
                deviceType = "Speaker";
            }
            return new P2PDeviceChangedModel() { DeviceType = deviceType, State = state};
        }
    }
}
