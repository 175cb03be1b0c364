/*
 * Handles login state reports by logging them, then publishing the state change and, once the
 * connection is open, sending a conference request picked from ConferenceData, all on a background
 * task. Outside a conference on an SRS server it asks for the room list. Inside a conference it
 * asks to rejoin the current room, so a reconnect restores the meeting. Publish runs subscribers
 * synchronously on that task, so they finish before any request is sent.
 */
using System.Threading.Tasks;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.XmppEnum;
using XmppService.XmppHelper;

namespace XmppService.CallBackService {
    class OnXmppLoginCallback {
        public static OnXmppLogin xmppLogin = (state, error, reason) => {
            LogsHelper.WriteLog($"RecvLoginInfo:\r\nState:{ state}\r\nError:{ error}\r\nReason:{ reason}");

            Task.Factory.StartNew(() => {
                EventAggregator<LoginStateChangedEventArg>.Instance.Publish(null, new LoginStateChangedEventArg() {
                    State = state,
                    Error = error,
                    Reason = reason
                });

                if (state == LoginStateEnum.Open) {
                    if (DAL.ConferenceData.Instance.IsConferenceing == false) {
                        if (DAL.ConferenceData.Instance.IsSrsServer) XmppHelper.XmppHelper.XmppSendConfInfo("act_get_srs_rooms", "-1", DAL.LoginData.number, "");
                    }
                    else {
                        // Prefers the room id nested in room_status and falls back to the
                        // top-level one; if both are missing, nothing is sent.
                        var roomId = DAL.ConferenceData.Instance.SRSRoominfo?.roomInfo?.room_status?.roomId ?? DAL.ConferenceData.Instance.SRSRoominfo?.roomId;
                        if (!string.IsNullOrEmpty(roomId)) XmppHelper.XmppHelper.XmppSendConfInfo("act_join_srs_room_reconnect", roomId, DAL.LoginData.number, "");
                    }
                }
            });
        };
    }
}
