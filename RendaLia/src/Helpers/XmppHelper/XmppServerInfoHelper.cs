/*
 * Asks the server, through the native XMPP server-info call, for configuration or member data of a
 * number. Both methods build the same SendServerInfoModel with version 2 and differ only in
 * business_key. Each serializes the model to compact JSON without null fields and sends it under
 * the get_info action. The method returns no data, only whether the send call succeeded.
 */
using Newtonsoft.Json;
using RendaLia.Enums;
using RendaLia.Models.Json;

namespace RendaLia.Helpers.XmppHelper
{
    internal class XmppServerInfoHelper
    {
        internal static bool GetConfigInfo(string number, out string reason)
        {
            reason = string.Empty;

            // business_key is what tells the two queries apart, since both methods use the
            // get_info action; number is not checked, and a null one is dropped from the JSON.
            SendServerInfoModel serverInfoModel = new SendServerInfoModel
            {
                Head = new SendServerInfoModel.head
                {
                    business_key = "qry_config_info",
                    ver = 2,
                },
                Content = new SendServerInfoModel.content
                {
                    mzNumber = number
                },
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(serverInfoModel, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendServerInfo("get_info",content); 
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
        /// Identical to GetConfigInfo except for the qry_member_info key.
        /// </summary>
        internal static bool GetMemberInfo(string number, out string reason)
        {
            reason = string.Empty;

            SendServerInfoModel serverInfoModel = new SendServerInfoModel
            {
                Head = new SendServerInfoModel.head
                {
                    business_key = "qry_member_info",
                    ver = 2,
                },
                Content = new SendServerInfoModel.content
                {
                    mzNumber = number
                },
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string content = JsonConvert.SerializeObject(serverInfoModel, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendServerInfo("get_info", content);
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
