/*
 * Builds server queries. Each method wraps the given number in a SendServerInfoModel with a head
 * (business key and ver 2) and a content part, serializes it without nulls and sends it under the
 * "get_info" action. The two methods differ only in business key, qry_config_info versus
 * qry_member_info. The bool shows only whether the native send returned XMPP_RESULT_SUCCESS, not
 * any answer data.
 */
using Newtonsoft.Json;
using XmppService.Model;

namespace XmppService.XmppHelper
{
    using XmppService.Enum;

    class XmppServerInfoHelper
    {
        /// <summary>
        /// 获取转发服务器地址分配
        /// </summary>
        internal static bool GetConfigInfo(string number)
        {
            SendServerInfoModel sendMsgInfo = new SendServerInfoModel();
            SendServerInfoModel.head headModel = new SendServerInfoModel.head();
            headModel.business_key = "qry_config_info";
            headModel.ver = 2;
            SendServerInfoModel.content contentModel = new SendServerInfoModel.content();
            // A null number stays null and, with nulls ignored, is left out of the body.
            contentModel.mzNumber = number;
            sendMsgInfo.Head = headModel;
            sendMsgInfo.Content = contentModel;
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            string content = JsonConvert.SerializeObject(sendMsgInfo, Formatting.None, settings);
            return XmppHelper.XmppSendServerInfo("get_info", content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 获取服务器成员信息
        /// </summary>
        internal static bool GetMemberInfo(string number)
        {
            SendServerInfoModel sendMsgInfo = new SendServerInfoModel();
            SendServerInfoModel.head headModel = new SendServerInfoModel.head();
            // This key is the only difference from GetConfigInfo; the head, ver and content are
            // built the same way.
            headModel.business_key = "qry_member_info";
            headModel.ver = 2;
            SendServerInfoModel.content contentModel = new SendServerInfoModel.content();
            contentModel.mzNumber = number;
            sendMsgInfo.Head = headModel;
            sendMsgInfo.Content = contentModel;
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            string content = JsonConvert.SerializeObject(sendMsgInfo, Formatting.None, settings);
            return XmppHelper.XmppSendServerInfo("get_info", content) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }
    }
}
