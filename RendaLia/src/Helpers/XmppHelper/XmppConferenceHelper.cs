/*
 * Serialises a conference payload to compact JSON, sends it to the room with
 * XmppHelper.XmppSendConfInfo, and turns any non-success result into readable text through
 * XmppResultHelper.
 */
using RendaLia.Enums;
using RendaLia.Models.Json.Conference;
using Newtonsoft.Json;

namespace RendaLia.Helpers.XmppHelper
{
    class XmppConferenceHelper<T> where T : new()
    {
        /// <summary>
        /// 发送会议指令
        /// </summary>
        /// <param name="action">"session-initiate" "transport-add"..</param>
        /// <param name="roomId">会议号码</param>
        /// <param name="content">报文(SDP ICE .. Class)</param>
        public static bool SendConferenceInfo(string action, string roomId, T content, out string reason)
        {
            // Stays empty on success and is filled only on the failure branch.
            reason = string.Empty;

            // Null properties are omitted, so unset optional fields never reach the wire. A null
            // content object as a whole still serialises to the literal null.
            JsonSerializerSettings s = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
            };
            string cont = JsonConvert.SerializeObject(content,Formatting.None,s);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendConfInfo(action, roomId, cont);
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
