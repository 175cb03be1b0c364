/*
 * Forwards outgoing peer-to-peer call signalling through XmppP2PHelper, logging each send first.
 * The recipient comes from the shared P2PData singleton. When IsCall is true, messages go to
 * P2PCallObject.Jid; otherwise they go to P2PAnswerObject.jid. The list-based methods never read
 * element 0 and take SDP or candidate fields from later positions. Every send's response code is
 * discarded, so nothing here reports a failed send to the caller.
 */
namespace RendaLia.Helpers
{
    using System.Collections.Generic;
    using RendaLia.Enums;
    using RendaLia.EventHandlers;
    using RendaLia.DAL;
    using RendaLia.Helpers;
    using RendaLia.Models.Json;
    using RendaLia.Helpers.XmppHelper;
    using Newtonsoft.Json;

    internal class P2PSendInfoHelper
    {
        #region 发送P2P相关消息

        /// <summary>
        /// Builds the call offer from the local user's profile in SelfData and from the STUN, TURN
        /// and connection type stored on P2PCallObject. Needs at least four elements. message[1] is
        /// the SDP type and message[2] the SDP text. message[3] goes in the argument position where
        /// the other sends pass P2PSid. A shorter list throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SendInitateInfo(List<string> message)
        {
            LogsHelper.WriteLog("发送发起P2P通话请求");
            string rspCode;
            XmppP2PHelper.SendP2PInitiateSDP(
                P2PData.Instance.P2PCallObject.Jid,
                message[3],
                new P2PInitiateContentModel()
                {
                    nickName = SelfData.Instance.SelfInfo.NickName,
                    mzNumber = SelfData.Instance.SelfInfo.Number,
                    mobile = SelfData.Instance.SelfInfo.Mobile,
                    stun = P2PData.Instance.P2PCallObject.Stun,
                    turn = P2PData.Instance.P2PCallObject.Turn,
                    connectType = P2PData.Instance.P2PCallObject.ConnectionType,
                    mediaType = "stream",
                    sdpType = message[1],
                    sdp = message[2],
                    avatarID = SelfData.Instance.SelfInfo.AvatarID
                },
                out rspCode);
        }

        /// <summary>
        /// Both branches send the same candidate; only the recipient differs. message[1] is the SDP
        /// line, message[2] the index and message[3] the mid, so the list must carry the index
        /// before the mid.
        /// </summary>
        internal static void SendCandidata(List<string> message)
        {
            LogsHelper.WriteLog("发送P2PCandidata");
            string rspCode;
            if (P2PData.Instance.IsCall)
            {
                XmppP2PHelper.SendP2PCandidate(
                    P2PData.Instance.P2PCallObject.Jid,
                    P2PData.Instance.P2PSid,
                    new P2PCandidateContentModel()
                    {
                        sdp = message[1],
                        mid = message[3],
                        index = message[2]
                    },
                    out rspCode);
            }
            else
            {
                XmppP2PHelper.SendP2PCandidate(
                    P2PData.Instance.P2PAnswerObject.jid,
                    P2PData.Instance.P2PSid,
                    new P2PCandidateContentModel()
                    {
                        sdp = message[1],
                        mid = message[3],
                        index = message[2]
                    },
                    out rspCode);
            }
        }

        /// <summary>
        /// Always addresses P2PAnswerObject, whatever IsCall says, and needs P2PSid to be set
        /// already. message[1] is the SDP type and message[2] the SDP text.
        /// </summary>
        internal static void SendAccept(List<string> message)
        {
            LogsHelper.WriteLog("发送P2P应答消息");
            string rspCode;
            XmppP2PHelper.SendP2PAcceptSDP(
                P2PData.Instance.P2PAnswerObject.jid,
                P2PData.Instance.P2PSid,
                new P2PAccpentContentModel()
                {
                    mediaType = "stream",
                    sdpType = message[1],
                    sdp = message[2]
                },
                out rspCode
                );
        }

        /// <summary>
        /// message[1] is passed through as the hangup payload, so the list needs at least two
        /// elements.
        /// </summary>
        internal static void SendHungup(List<string> message)
        {
            LogsHelper.WriteLog("发送P2P挂断消息");
            string rspCode;
            if (P2PData.Instance.IsCall)
            {
                XmppP2PHelper.SendHangup(
                    P2PData.Instance.P2PCallObject.Jid,
                    P2PData.Instance.P2PSid,
                    message[1],
                    out rspCode);
            }
            else
            {
                XmppP2PHelper.SendHangup(
                    P2PData.Instance.P2PAnswerObject.jid,
                    P2PData.Instance.P2PSid,
                    message[1],
                    out rspCode);
            }
        }

        /// <summary>
        /// Unlike the list-based methods, the whole string is sent unchanged as the payload.
        /// </summary>
        internal static void SendDeviceChange(string message)
        {
            LogsHelper.WriteLog("发送P2P设备变更消息");
            string rspCode;
            if (P2PData.Instance.IsCall)
            {
                XmppP2PHelper.SendP2PDeviceChanged(
                    P2PData.Instance.P2PCallObject.Jid,
                    P2PData.Instance.P2PSid,
                    message,
                    out rspCode);
            }
            else
            {
                XmppP2PHelper.SendP2PDeviceChanged(
                    P2PData.Instance.P2PAnswerObject.jid,
                    P2PData.Instance.P2PSid,
                    message,
                    out rspCode);
            }
        }

        /// <summary>
        /// Picks the recipient the same way as SendDeviceChange and sends the string unchanged as
        /// the screen state.
        /// </summary>
        internal static void SendScreenChange(string message)
        {
            LogsHelper.WriteLog("发送P2P投屏变更消息");
            string rspCode;
            if (P2PData.Instance.IsCall)
            {
                XmppP2PHelper.SendScreenState(
                    P2PData.Instance.P2PCallObject.Jid,
                    P2PData.Instance.P2PSid,
                    message,
                    out rspCode);
            }
            else
            {
                XmppP2PHelper.SendScreenState(
                    P2PData.Instance.P2PAnswerObject.jid,
                    P2PData.Instance.P2PSid,
                    message,
                    out rspCode);
            }
        }
        #endregion
    }
}
