/*
 * Sends call signalling. Each method turns its arguments into a compact JSON body with null
 * properties dropped, then passes it to XmppSendCallInfo with an action name, the peer in to, the
 * session sid and a version. The native result is reduced to a bool that is true only for
 * XMPP_RESULT_SUCCESS, so uninitialized, invalid-parameter and failed results all read as false.
 */
using Newtonsoft.Json;
using System;
using XmppService.Model;

namespace XmppService.XmppHelper
{
    using XmppService.Enum;

    class XmppP2PHelper
    {


        /// <summary>
        /// 发送点对点媒体描述
        /// </summary>
        internal static bool SendP2PInitiateSDP<T>(string to, string sid, string version, T p2PInitiateContent)
        {
            // The body type is generic, so any model serializes. With nulls ignored, an unset
            // property is left out of the JSON rather than sent as null.
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            //Invite请求
            string content = JsonConvert.SerializeObject(p2PInitiateContent, Formatting.None, settings);
            return XmppHelper.XmppSendCallInfo("session-initiate", to, sid, version, content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 发送点对点媒体描述
        /// </summary>
        internal static bool SendP2PAcceptSDP<T>(string to, string sid, string version, T p2PAccpentContent)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            string content = JsonConvert.SerializeObject(p2PAccpentContent, Formatting.None, settings);
            return XmppHelper.XmppSendCallInfo("session-accept", to, sid, version, content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 发送点对点ice候选人信息
        /// </summary>
        internal static bool SendP2PCandidate(string to, string sid, string version, P2PCandidateContentModel p2PCandidateContent)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            string content = JsonConvert.SerializeObject(p2PCandidateContent, Formatting.None, settings);
            // Writes the action, version and body to standard output ahead of the send.
            Console.WriteLine("transport-add");
            Console.WriteLine("ver=" + version);
            Console.WriteLine(content);

            return XmppHelper.XmppSendCallInfo("transport-add", to, sid, version, content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 发送点对点设备改变
        /// </summary>
        internal static bool SendP2PDeviceChanged(string to, string sid, string action, string version)
        {
            // No body is sent: content goes down as a null pointer, and the caller's action string
            // is passed through unchanged.
            return XmppHelper.XmppSendCallInfo(action, to, sid, version, null) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }
        internal static bool SendScreenState(string to, string sid, string action, string version)
        {
            // Same call shape as SendP2PDeviceChanged, with a caller-chosen action and no body.
            return XmppHelper.XmppSendCallInfo(action, to, sid, version, null) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 发送挂断
        /// </summary>
        internal static bool SendHangup(string to, string sid, string version, string hangupReason)
        {
            P2PHangupContentModel hangupContent = new P2PHangupContentModel();
            // Only reason is set; any other field of the hangup model that stays null is dropped
            // from the JSON.
            hangupContent.reason = hangupReason;
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            //挂断请求
            string content = JsonConvert.SerializeObject(hangupContent, Formatting.None, settings);
            return XmppHelper.XmppSendCallInfo("session-terminate", to, sid, version, content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }
    }
}
