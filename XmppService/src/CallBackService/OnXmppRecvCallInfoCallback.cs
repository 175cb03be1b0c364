/*
 * Turns incoming peer-to-peer call signalling into VideoCallMessageEventArgs events. The action
 * string picks a case, which may parse the JSON content, update P2PData and the XmppSendInfoHelper
 * flags, and publish one or two messages synchronously to subscribers. Every action is logged
 * first. Parse failures in the initiate, accept and terminate cases are caught and logged rather
 * than thrown to the caller.
 */
using Newtonsoft.Json;
using System;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;
using XmppService.Model;
using XmppService.XmppEnum;
using XmppService.XmppHelper;

namespace XmppService.CallBackService {
    class OnXmppRecvCallInfoCallback {
        internal static OnXmppRecvCallInfo callInfo = (action, from, sid, version, content) => {
            LogsHelper.WriteLog($"RecvCallInfo:\r\nAction:{action}\r\nFrom:{from}\r\nSid:{sid}\r\nVersion:{version}\r\nContent:{content}");
            switch (action) {
                case "session-initiate":
                    try {
                        // An incoming offer puts this side in a peer-to-peer call and out of
                        // conference mode first, so subscribers to the events below already see
                        // those flags set.
                        XmppSendInfoHelper.Instance.IsConference = false;
                        XmppSendInfoHelper.Instance.IsP2Ping = true;
                        // The offer is kept with the sender's jid, sid and version for later
                        // replies; if content parses to null, the next line throws, and the catch
                        // logs it without publishing anything.
                        DAL.P2PData.Instance.P2PAnswerObject = JsonConvert.DeserializeObject<P2PInitiateContentModel>(content);
                        DAL.P2PData.Instance.P2PAnswerObject.jid = from;
                        DAL.P2PData.Instance.P2PAnswerObject.sid = sid;
                        DAL.P2PData.Instance.P2PAnswerObject.version = version;

                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                            MessageType = VideoCallMessageEnum.AcceptIncomingInfo,
                            Content = content


                        });
                        // IsCall false marks this side as the callee for this sid.
                        DAL.P2PData.Instance.P2PSid = sid;
                        DAL.P2PData.Instance.IsCall = false;

                        // Summary for the incoming-call prompt; a sender jid ending in STB or TV
                        // marks the caller as a device, so a jid ending in TV gives IsDevice true.
                        P2PCallMemberSimpleInfo callMemberSimpleInfo = new P2PCallMemberSimpleInfo() {
                            Number = DAL.P2PData.Instance.P2PAnswerObject.mzNumber,
                            NickName = DAL.P2PData.Instance.P2PAnswerObject.nickName,
                            AvatorId = DAL.P2PData.Instance.P2PAnswerObject.avatarID,
                            Mobile = DAL.P2PData.Instance.P2PAnswerObject.mobile,
                            Sid = sid,
                            IsDevice = from.EndsWith("STB")
                        };
                        if (from.EndsWith("TV")) {
                            callMemberSimpleInfo.IsDevice = true;
                        }

                        var json = JsonConvert.SerializeObject(callMemberSimpleInfo);
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                            MessageType = VideoCallMessageEnum.Incoming,
                            Content = json


                        });
                    }
                    catch (Exception ex) {
                        LogsHelper.WriteLog($"session-initiate:{ex.Message}");
                    }
                    break;
                case "transport-add":
                    // Candidates are forwarded as raw JSON without being parsed or stored.
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.AcceptCandidata,
                        Content = content


                    });
                    break;
                case "session-accept":
                    try {
                        // The answer is re-serialized with the sid attached, and the answering jid
                        // is stored on P2PCallObject, which must already be set; otherwise the
                        // exception is logged and AcceptSDP is not published.
                        var sdp = JsonConvert.DeserializeObject<P2PAnswerSDPModel>(content);
                        sdp.sid = sid;
                        DAL.P2PData.Instance.P2PCallObject.jid = from;
                        EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                            MessageType = VideoCallMessageEnum.AcceptSDP,
                            Content = JsonConvert.SerializeObject(sdp)


                        });
                    }
                    catch (Exception ex) {
                        LogsHelper.WriteLog($"session-accept:{ex.Message}");
                    }
                    break;
                case "session-terminate":
                    // Content that cannot be parsed leaves the reason empty, and the hang-up is
                    // still published and IsP2Ping cleared.
                    P2PHungupReason reason = null;
                    try {
                        reason = JsonConvert.DeserializeObject<P2PHungupReason>(content);
                    }
                    catch (Exception ex) {
                        LogsHelper.WriteLog($"session-terminate:{ex.Message}");
                    }
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.Hungup,
                        Content = reason?.reason ?? ""


                    });
                    // Cleared after publishing, so Hungup subscribers still see IsP2Ping as true.
                    XmppSendInfoHelper.Instance.IsP2Ping = false;
                    break;
                case "open-video":
                case "open-mic":
                case "open-speaker":
                case "close-video":
                case "close-mic":
                case "close-speaker":
                    // Each device action becomes a device type and an on/off state, so close-mic
                    // gives Mic and false.
                    var c = JsonConvert.SerializeObject(GetP2PDeviceChangedModel(action));
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.DeviceChange,
                        Content = c


                    });
                    break;
                case "screen_start":
                case "screen_stop":
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.ScreenChange,
                        Content = action.Contains("start")


                    });
                    break;
                case "screen_pause":
                    // Pause reports false and continue reports true as a ScreenStateChange,
                    // separate from the start/stop ScreenChange.
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.ScreenStateChange,
                        Content = false


                    });
                    break;
                case "screen_continue":
                    EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs() {
                        MessageType = VideoCallMessageEnum.ScreenStateChange,
                        Content = true


                    });
                    break;
                // Actions not listed are only logged.
                default:
                    break;
            }
        };
        /// <summary>
        /// Derives the change from substrings: any action containing open is true, video maps to
        /// Cam, mic maps to Mic, and anything else maps to Speaker, so open-speaker gives Speaker
        /// and true.
        /// </summary>
        static P2PDeviceChangedModel GetP2PDeviceChangedModel(string action) {
            var state = false;
            var type = "";
            if (action.Contains("open")) {
                state = true;
            }
            if (action.Contains("video")) {
                type = "Cam";
            }
            else if (action.Contains("mic")) {
                type = "Mic";
            }
            else {
                type = "Speaker";
            }

            return new P2PDeviceChangedModel { DeviceType = type, State = state };
        }
    }
}
