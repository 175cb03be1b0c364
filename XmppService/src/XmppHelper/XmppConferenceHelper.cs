/*
 * Sends a conference action for a room over XMPP, with a typed payload serialized to compact JSON.
 * When no sender number is passed, the local user's number from SelfData is used, and the call
 * waits until that data has loaded.
 */
using Newtonsoft.Json;
using System;
using XmppService.DAL;
using XmppService.Enum;
using XmppService.Helpers;
using XmppService.Model.Conference;

namespace XmppService.XmppHelper
{
    internal class XmppConferenceHelper<T> where T : new()
    {
        public static bool SendConferenceInfo(string action, string roomId, T content,string number = "")
        {
            // Null members are dropped, so an object whose members are all null serializes to "{}"
            // and is then sent as an empty string.
            var result = JsonConvert.SerializeObject(content, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            if (result == "{}")
                result = "";
            if (String.IsNullOrEmpty(number))
            {
                if(SelfData.Instance.SelfInfo == null)
                {
                    // Polls every 100 ms with no timeout, so the calling thread blocks until
                    // SelfInfo is set.
                    while(SelfData.Instance.SelfInfo == null)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                // True only when the send reports XMPP_RESULT_SUCCESS.
                return XmppHelper.XmppSendConfInfo(action, roomId, SelfData.Instance.SelfInfo.mzNum, result) == XmppService.Enum.XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
            }
            else
            {
                return XmppHelper.XmppSendConfInfo(action, roomId, number, result) == XmppService.Enum.XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
            }
        }
    }

}
