/*
 * A single background thread takes one queued outgoing signalling message per 100 ms pass. Each
 * message is a list of strings whose first element names the action. Outside a conference, actions
 * go to P2PSendInfoHelper. Inside one, they are wrapped in a typed model and sent to the room with
 * XmppConferenceHelper, using the room id read from ConferenceData at send time. Producers call
 * AddMessage on the shared Instance, and the queue and worker share one static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaLia.Enums;
using RendaLia.DAL;
using System.Windows;
using RendaLia.Models.Json;
using RendaLia.Models.JSON;
using System.Threading;
using RendaLia.Models.Json.Conference;
using Newtonsoft.Json;
using RendaLia.Helpers.XmppHelper;

namespace RendaLia.Helpers
{
    class XmppSendInfoHelper
    {
        /// <summary>
        /// Runs once, when Instance is built, so there is exactly one worker thread. The loop has
        /// no exit, and the thread lives until the process ends.
        /// </summary>
        private XmppSendInfoHelper()
        {
            Thread t = new Thread(new ThreadStart(() =>
            {
                while (true)
                {
                    // The sleep happens outside the lock, so AddMessage is not blocked while
                    // waiting. Only one message leaves per pass, so a burst of ten messages takes
                    // about a second to drain.
                    Thread.Sleep(100);
                    // The whole send runs while holding obj, so an AddMessage call made meanwhile
                    // waits until that send returns.
                    lock (obj)
                    {
                        if (needToSendinfo.Count > 0)
                        {
                            List<string> message = needToSendinfo.Dequeue();
                            // The mode is checked when a message is sent, not when it is queued. A
                            // message queued before IsConference changes is routed by the new
                            // mode.
                            if (!CommonData.Instance.IsConference)
                            {
                                // An action not listed in the switch for the current mode is
                                // dequeued and dropped without being sent.
                                switch (message[0])
                                {
                                    case "session-initiate":
                                        P2PSendInfoHelper.SendInitateInfo(message);
                                        break;
                                    case "transport-add":
                                        P2PSendInfoHelper.SendCandidata(message);
                                        break;
                                    case "session-accept":
                                        P2PSendInfoHelper.SendAccept(message);
                                        break;
                                    case "session-terminate":
                                        P2PSendInfoHelper.SendHungup(message);
                                        break;
                                    case "open-video":
                                    case "open-mic":
                                    case "open-speaker":
                                    case "close-video":
                                    case "close-mic":
                                    case "close-speaker":
                                        // Device and screen changes pass only the action name; any
                                        // further list elements are not used.
                                        P2PSendInfoHelper.SendDeviceChange(message[0]);
                                        break;
                                    case "screen_start":
                                    case "screen_stop":
                                        P2PSendInfoHelper.SendScreenChange(message[0]);
                                        break;
                                }
                            }
                            else
                            {
                                string reason;
                                switch (message[0])
                                {
                                    case "session-initiate":
                                        // Expects the SDP text at index 2 and the peer number at
                                        // index 4 of the message list.
                                        XmppConferenceHelper<SendSDPModel>.SendConferenceInfo("session-initiate", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, new SendSDPModel() { peerNumber = message[4], sdp = message[2] }, out reason);
                                        break;
                                    case "transport-add":
                                        // Index 4 holds a peer-connection id as text. It is parsed
                                        // with Convert.ToInt32 and matched in
                                        // PeerconnectionMapping to find the peer number. Indexes 1
                                        // to 3 carry the candidate, the m-line index and the mid.
                                        string peerid = ConferenceData.Instance.PeerconnectionMapping.FirstOrDefault(x => x.PeerConnectionId == Convert.ToInt32(message[4])).PeerNumber;
                                        XmppConferenceHelper<SendCandidataModel>.SendConferenceInfo("transport-add", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, new SendCandidataModel() { peerNumber = peerid, candidateStr = message[1], sdpMLineIndex = message[2], sdpMid = message[3] }, out reason);
                                        break;
                                    case "act_req_pg":
                                        // Index 1 is a comma-separated video list, so "a,b"
                                        // becomes ["a","b"]; index 2 is the request type.
                                        XmppConferenceHelper<RequestStreamModel>.SendConferenceInfo("act_req_pg", ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, new RequestStreamModel() { reqType = message[2], remoteVideo = message[1].Split(new char[] { ',' }) }, out reason);
                                        break;
                                    case "act_invite_room":
                                        ConfInviteModel entity = new ConfInviteModel();
                                        // Every element after the action is an invitee number. For
                                        // example, ["act_invite_room","1001","1002"] adds two
                                        // invitees.
                                        foreach (string number in message.Skip(1))
                                        {
                                            entity.invitees.Add(new Invite() { number = number });
                                        }
                                        XmppConferenceHelper<ConfInviteModel>.SendConferenceInfo(message[0], ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, entity, out reason);
                                        break;
                                    case "act_leave_room":
                                    case "act_close_room":
                                    case "act_open_video":
                                    case "act_close_video":
                                    case "act_open_mic":
                                    case "act_close_mic":
                                    case "act_open_speaker":
                                    case "act_close_speaker":
                                        // These actions carry no payload, so the content
                                        // serialises to null.
                                        XmppConferenceHelper<object>.SendConferenceInfo(message[0], ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, null, out reason);
                                        break;
                                    case "act_preside_reset":
                                    case "act_enable_hostAccessLock":
                                    case "act_disenable_hostAccessLock":
                                    case "act_enable_joinLock":
                                    case "act_disenable_joinLock":
                                    case "act_enable_mic":
                                    case "act_disenable_mic":
                                    case "act_enable_psLock":
                                    case "act_disenable_psLock":
                                    case "act_cohost_set":
                                    case "act_cohost_cancel":
                                    case "act_presenter_set":
                                    case "act_presenter_cancel":
                                        // Index 1 already holds JSON. It is parsed into the typed
                                        // model and re-serialised, which drops any null fields.
                                        XmppConferenceHelper<ConferenceManageService.RoomControlContent>.SendConferenceInfo(message[0], ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, JsonConvert.DeserializeObject<ConferenceManageService.RoomControlContent>(message[1]), out reason);
                                        break;

                                    case "cmd_leave_room":
                                    case "cmd_open_video":
                                    case "cmd_close_video":
                                    case "cmd_open_mic":
                                    case "cmd_close_mic":
                                    case "cmd_open_speaker":
                                    case "cmd_close_speaker":
                                        // Member commands follow the same pattern: index 1 JSON is
                                        // parsed into MemberControlContent and then sent.
                                        XmppConferenceHelper<ConferenceManageService.MemberControlContent>.SendConferenceInfo(message[0], ConferenceData.Instance.Roominfo.roomInfo.room_status.roomId, JsonConvert.DeserializeObject<ConferenceManageService.MemberControlContent>(message[1]), out reason);
                                        break;

                                }
                            }
                        }
                    }
                }
            }));
            // Marked as a background thread so the endless loop does not keep the process alive at
            // shutdown.
            t.IsBackground = true;
            t.Start();
        }
        /// <summary>
        /// Value is read at once in the static initializer, so the instance and its thread are
        /// created when the type is first initialised, not on first use of Instance.
        /// </summary>
        public static readonly XmppSendInfoHelper Instance = new Lazy<XmppSendInfoHelper>(() => new XmppSendInfoHelper()).Value;

        /// <summary>
        /// Holds references to the caller's lists. A list changed after AddMessage is sent in its
        /// changed form.
        /// </summary>
        private Queue<List<string>> needToSendinfo = new Queue<List<string>>();

        /// <summary>
        /// Static lock guarding the per-instance queue. Since only one instance exists, the two
        /// always pair up.
        /// </summary>
        private static Object obj = new Object();

        /// <summary>
        /// Callers must put the action name first in the list. The layout of the remaining elements
        /// depends on the action, as the worker's switch shows.
        /// </summary>
        public void AddMessage(List<string> message)
        {
            lock (obj)
            {
                this.needToSendinfo.Enqueue(message);
            }
        }

        public Queue<P2PCandidateContentModel> P2PAnswerCandidatas = new Queue<P2PCandidateContentModel>();
    }
}
