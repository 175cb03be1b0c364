/*
 * Sends user-level requests over XMPP: querying a user, reporting this PC's receive limits,
 * adding, updating and deleting contacts, fetching contacts from a version, getting a web token
 * and reporting client versions. Each method fills a request model, serializes it to compact JSON
 * with null properties left out, and passes it to XmppHelper.XmppSendUserInfo under a fixed action
 * name. None of the methods check their inputs. Each returns true when the native call reports
 * success and otherwise puts DecXmppResult's text in reason. Only the send outcome comes back, no
 * reply data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RendaLia.Enums;
using RendaLia.Models.Json;

namespace RendaLia.Helpers.XmppHelper
{
    internal class XmppUserinfoHelper
    {
        /// <summary>
        /// Number is optional and comes after the out parameter, so callers can leave it out.
        /// </summary>
        internal static bool QueryUser(bool ReqTurn,out string reason, string Number= "")
        {
            reason = string.Empty;
            string json = "";
            // With no number, the request has an empty number and no turn flag. ReqTurn is null,
            // so the ignore setting drops it and the ReqTurn argument has no effect. The empty
            // number is still written, because only nulls are dropped.
            if (string.IsNullOrEmpty(Number))
            {
                QueryUserModel model = new QueryUserModel
                {
                    Number = "",
                    ReqTurn = null
                };
                JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            }
            else
            {
                // With a number, ReqTurn goes out as a string flag; for example, QueryUser(true,
                // out r, "1001") sends number 1001 with "1", and false would send "0".
                QueryUserModel model = new QueryUserModel
                {
                    Number = Number,
                    ReqTurn = ReqTurn ? "1" : "0"
                };
                JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            }
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("query_user",json);
            if (result == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else 
            {
                reason=XmppResultHelper.DecXmppResult(result);
                return false;
            }

        }

        internal static bool UploadDeviceInfo(int recvWidth, int recvHeight, int recvFps,out string reason)
        {
            reason = string.Empty;
            string json;
            // Device is always "PC"; the three receive values go out as given, with no range
            // check.
            PCInfoModel model = new PCInfoModel
            {
                Device = "PC",
                RecvWidth = recvWidth,
                RecvHeight = recvHeight,
                RecvFps = recvFps
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("device-info",json);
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

        internal static bool AddContact(string nickName,string number,bool autoAnswer,out string reason) 
        {
            reason = string.Empty;
            string json;
            // autoAnswer becomes the string "1" or "0", the same flag format QueryUser uses for
            // ReqTurn.
            AddContactModel model = new AddContactModel
            {
                NickName = nickName,
                Number = number,
                AutoAnswer = autoAnswer ? "1" : "0"
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("contact-add", json);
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
        /// Sends both number and newNumber along with the name and the auto-answer flag, which is
        /// encoded as "1" or "0" as in AddContact.
        /// </summary>
        internal static bool UpdateContact(string nickName, string number,string newNumber,bool autoAnswer, out string reason)
        {
            reason = string.Empty;
            string json;
            UpdateContactModel model = new UpdateContactModel
            {
                NickName = nickName,
                Number = number,
                NewNumber = newNumber,
                AutoAnswer = autoAnswer ? "1" : "0"
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("contact-update", json);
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
        /// Only the number is sent; a null number is dropped from the JSON by the ignore setting.
        /// </summary>
        internal static bool DeleteContact(string Number, out string reason)
        {
            reason = string.Empty;
            string json;
            DeleteContactModel model = new DeleteContactModel
            {
                Number = Number
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("contact-delete", json);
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
        /// contactVersion is sent as given and is left out of the JSON if null.
        /// </summary>
        internal static bool GetContactBatch(string contactVersion,out string reason)
        {
            reason = string.Empty;
            string json;
            GetContactBatchModel model = new GetContactBatchModel
            {
                ContactVersion = contactVersion
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("get-contact", json);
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
        /// 获取Token
        /// </summary>
        internal static bool GetWebToken(out string reason)
        {
            reason = string.Empty;
            // This request needs no body, so content is null rather than serialized JSON.
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("get-webtoken",null);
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
        /// 客户端上传版本
        /// </summary>
        internal static bool UploadVersion(string XmppVersion,string AppVersion,out string reason)
        {
            reason = string.Empty;
            string json;
            // Both version strings are sent as given, and a null one is left out of the JSON.
            UploadVersionModel model = new UploadVersionModel
            {
                XmppVersion = XmppVersion,
                AppVersion = AppVersion
            };
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            json = JsonConvert.SerializeObject(model, Formatting.None, settings);
            XmppEnum.XMPP_RESULT result = XmppHelper.XmppSendUserInfo("version_info",json);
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
