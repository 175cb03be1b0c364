/*
 * Sends contact and account requests. Each method fills a request model, serializes it to compact
 * JSON with null properties omitted, and passes it to XmppSendUserInfo under an action name such
 * as "query_user" or "contact-add". A true result means only that the native call returned
 * XMPP_RESULT_SUCCESS.
 */
using Newtonsoft.Json;
using System;
using XmppService.Model;

namespace XmppService.XmppHelper
{
    using XmppService.Enum;

    class XmppUserinfoHelper
    {


        /// <summary>
        /// 查询用户
        /// </summary>
        /// <param name="ReqTurn">兼容非SRS会议</param>
        /// <param name="Number">为空表示查询用户自己的账号信息</param>
        /// <param name="shareScreen">联系人无线投屏标识</param>
        internal static bool QueryUser(bool ReqTurn, string Number = "", string shareScreen = "")
        {
            string json = "";

            QueryUserModel q;
            // shareScreen is only tested for emptiness, so any non-empty value selects the
            // screen-share branch below.
            if (String.IsNullOrEmpty(shareScreen))
            {
                if (String.IsNullOrEmpty(Number))
                {
                    // Own-account query. ReqTurn is null, so the null-ignoring settings omit it,
                    // and the ReqTurn argument is not used on this path.
                    q = new QueryUserModel()
                    {
                        Number = "",
                        ReqTurn = null
                    };
                }
                else
                {
                    // Example: Number "1001" with ReqTurn true and no shareScreen sends Number
                    // "1001" and ReqTurn "1"; with ReqTurn false it sends "0".
                    q = new QueryUserModel()
                    {
                        Number = Number,
                        ReqTurn = (ReqTurn ? "1" : "0")
                    };
                }
            }
            else
            {
                // Screen-share query. ReqTurn and ShareScreen are both forced to "1" whatever the
                // ReqTurn argument or the exact shareScreen text, and Number is sent even if
                // empty.
                q = new QueryUserModel()
                {
                    Number = Number,
                    ReqTurn = "1",
                    ShareScreen = "1"
                };
            }
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            json = JsonConvert.SerializeObject(q, Formatting.None, settings);
            //查询
            return XmppHelper.XmppSendUserInfo("query_user", json) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 添加联系人
        /// </summary>
        internal static bool AddContact(string nickName, string number)
        {
            string json;
            // AutoAnswer is always "0" here; callers cannot set it.
            AddContactModel acm = new AddContactModel()
            {
                NickName = nickName,
                Number = number,
                AutoAnswer = "0"
            };

            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            json = JsonConvert.SerializeObject(acm, Formatting.None, settings);
            //添加联系人
            return XmppHelper.XmppSendUserInfo("contact-add", json) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 修改联系人
        /// </summary>
        internal static bool UpdateContact(string nickName, string number, string newNumber)
        {
            string json;
            // Both the old number and newNumber are sent, and a null newNumber is dropped from the
            // JSON. AutoAnswer is again fixed at "0".
            UpdateContactModel acm = new UpdateContactModel()
            {
                NickName = nickName,
                Number = number,
                NewNumber = newNumber,
                AutoAnswer = "0"
            };

            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            json = JsonConvert.SerializeObject(acm, Formatting.None, settings);
            //修改联系人
            return XmppHelper.XmppSendUserInfo("contact-update", json) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 删除联系人
        /// </summary>
        internal static bool DeleteContact(string Number)
        {
            string json;
            // Only the number is set, so a null Number produces a body with no number in it.
            DeleteContactModel acm = new DeleteContactModel()
            {
                Number = Number
            };

            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            json = JsonConvert.SerializeObject(acm, Formatting.None, settings);
            //删除联系人
            return XmppHelper.XmppSendUserInfo("contact-delete", json) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 获取联系人列表
        /// </summary>
        internal static bool GetContactBatch(string contactVersion)
        {
            string json;
            // A null contactVersion is left out of the body instead of being sent as null.
            GetContactBatchModel acm = new GetContactBatchModel()
            {
                ContactVersion = contactVersion
            };

            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            json = JsonConvert.SerializeObject(acm, Formatting.None, settings);
            return XmppHelper.XmppSendUserInfo("get-contact", json) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 获取webtoken
        /// </summary>
        internal static bool GetWebToken()
        {
            // No body is built: content is null, which reaches native code as a null pointer.
            return XmppHelper.XmppSendUserInfo("get-webtoken", null) == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }
    }
}
