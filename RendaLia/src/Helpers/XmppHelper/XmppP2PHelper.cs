/*
 * Builds and sends the signalling messages of a one-to-one call over XMPP: session start and
 * accept with SDP content, ICE candidates, device and screen state changes, and hang-up. Each
 * method first checks the recipient JID and the session ID; if either is null or empty, it sets a
 * reason and returns false without sending. Otherwise it serializes any content to compact JSON
 * with null properties dropped and passes it to XmppHelper.XmppSendCallInfo under a fixed or
 * caller-given action name. A non-success result becomes text through
 * XmppResultHelper.DecXmppResult, so reason is empty exactly when the method returns true.
 */
using Newtonsoft.Json;
using RendaLia.Enums;
using RendaLia.Models.Json;

namespace RendaLia.Helpers.XmppHelper
{
    internal class XmppP2PHelper
    {
        /// <summary>
        /// 发起呼叫
        /// </summary>
        internal static bool SendP2PInitiateSDP<T>(string to, string sid,T p2PInitiateContent, out string reason) 
        {
            // Set first so that reason holds a value on every return path, as an out parameter
            // requires.
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "被邀请者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            // For a reference type T this blocks a null body; when T is a value type the
            // comparison is always false, so the check never stops the send.
            if (p2PInitiateContent == null)
            {
                reason = "内容为空";
                return false ;
            }
            // NullValueHandling.Ignore leaves unset properties out of the JSON instead of writing
            // them as null, and Formatting.None keeps the JSON on one line.
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(p2PInitiateContent, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo("session-initiate", to, sid, content);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else 
            {
                // Maps the failure code to text; for example, XMPP_RESULT_UNINITIALIZE gives the
                // not-initialized message, which callers can log or show.
                reason= XmppResultHelper.DecXmppResult(result);
                return false; 
            }
            
        }

        /// <summary>
        /// Same checks and JSON handling as SendP2PInitiateSDP, but the content goes out under the
        /// session-accept action.
        /// </summary>
        internal static bool SendP2PAcceptSDP<T>(string to, string sid,T p2PAccpentContent, out string reason) 
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "接收者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            if (p2PAccpentContent == null)
            {
                reason = "内容为空";
                return false;
            }
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(p2PAccpentContent, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo("session-accept", to, sid, content);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(result);
                return false;
            }
        }

        /// <summary>
        /// Sends one ICE candidate under transport-add; the content type is fixed to
        /// P2PCandidateContentModel rather than generic, so the null check here always applies.
        /// </summary>
        internal static bool SendP2PCandidate(string to, string sid, P2PCandidateContentModel p2PCandidateContent, out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "接收者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            if (p2PCandidateContent == null)
            {
                reason = "内容为空";
                return false;
            }
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(p2PCandidateContent, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo("transport-add", to, sid, content);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(result);
                return false;
            }
        }

        /// <summary>
        /// Sends a bare notice whose meaning lies only in the caller's action string; no content is
        /// serialized, and action is passed to the native call without any check.
        /// </summary>
        internal static bool SendP2PDeviceChanged(string to, string sid, string action, out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "接收者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo(action, to, sid, null);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(result);
                return false;
            }
        }

        /// <summary>
        /// Same shape as SendP2PDeviceChanged: only the caller-chosen action and the two IDs are
        /// sent, with null content.
        /// </summary>
        internal static bool SendScreenState(string to, string sid, string action, out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "接收者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo(action, to, sid, null);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(result);
                return false;
            }
        }

        internal static bool SendHangup(string to, string sid, string hangupReason, out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(to))
            {
                reason = "接收者Jid为空";
                return false;
            }
            if (string.IsNullOrEmpty(sid))
            {
                reason = "邀请者Sid为空";
                return false;
            }
            // Wraps the hang-up text in a model; if hangupReason is null, the ignore setting drops
            // that property from the JSON.
            P2PHangupContentModel hangupContent = new P2PHangupContentModel
            {
                reason = hangupReason
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(hangupContent, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendCallInfo("session-terminate", to, sid, content);
            // The log entry is written whatever the result, so it records an attempt to send
            // rather than a delivery.
            LogsHelper.WriteLog("send session-terminate");
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(result);
                return false;
            }
        }
    }
}
