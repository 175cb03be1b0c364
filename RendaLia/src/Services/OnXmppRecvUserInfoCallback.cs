/*
 * Handles XMPP replies about users and contacts. The static delegate receives an action name and a
 * JSON content string and deserializes the content into a reply type chosen by the action. It
 * copies the fields it needs into an app model, re-serializes that model and publishes it as a
 * Base_DataEventArgs whose Type names the action. query_user replies are also stored in SelfData
 * or P2PData. Unknown actions do nothing, and any exception is caught and logged, so a bad reply
 * produces no event.
 */
using Newtonsoft.Json;
using MToolkit.Log;
using RendaLia.DAL;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Models.Json;
using RendaLia.Models.Json.Generalbusiness;
using RendaLia.Struct;


namespace RendaLia.Services
{
    class OnXmppRecvUserInfoCallback
    {
        internal static OnXmppRecvUserInfo userInfo = (string action, string content) =>
        {
            LogHelper.LogInfo("action------" + action);
            // Content for query_user and get-webtoken is logged as [hidden], while every other
            // action's content is logged in full. A new action whose reply should stay out of the
            // log has to be added to this test.
            LogHelper.LogInfo("content------" + (action == "query_user" || action == "get-webtoken" ? "[hidden]" : content));
            try
            {
                switch (action)
                {
                    case "query_user":
                        {
                            // Only the first userinfo entry is used. An empty or missing array
                            // throws, the catch below logs it, and nothing is published or stored.
                            UserinfoCallBackModel userinfoCallBackModel = JsonConvert.DeserializeObject<UserinfoCallBackModel>(content);
                            // Copies a subset of fields, including the password, into
                            // BaseUserinfoModel. IsSelf is true only when MySelf is exactly the
                            // string 1.
                            BaseUserinfoModel model = new BaseUserinfoModel()
                            {
                                NickName = userinfoCallBackModel.userinfo[0].NickName,
                                Number = userinfoCallBackModel.userinfo[0].Number,
                                AvatarID = userinfoCallBackModel.userinfo[0].AvatarID,
                                Email = userinfoCallBackModel.userinfo[0].Email,
                                Mobile = userinfoCallBackModel.userinfo[0].Mobile,
                                Password = userinfoCallBackModel.userinfo[0].PassWord,
                                IsSelf = userinfoCallBackModel.userinfo[0].MySelf == "1" ? true : false,
                                Jid = userinfoCallBackModel.userinfo[0].Jid
                            };
                            string json = JsonConvert.SerializeObject(model);

                            if (userinfoCallBackModel.userinfo[0].MySelf == "1")
                            {
                                // For the current user the event is published first and
                                // SelfData.Instance.SelfInfo is set after it. The stored object is
                                // the full UserinfoModel, not the trimmed copy.
                                EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.QueryUser, Content = json });
                                SelfData.Instance.SelfInfo = userinfoCallBackModel.userinfo[0];
                            }
                            else
                            {
                                // Any other user becomes the point-to-point call target, and this
                                // branch publishes no event.
                                P2PData.Instance.P2PCallObject = userinfoCallBackModel.userinfo[0];
                            }
                            break;
                        }
                    case "get-contact":
                        {
                            RecvContactsModle modle = JsonConvert.DeserializeObject<RecvContactsModle>(content);

                            ContactInfoModel contactInfoModel = new ContactInfoModel() { Version = modle.ver };
                            // Walks every contact in reply order and keeps duplicates as they are;
                            // a null contact array throws into the catch below.
                            for (int index = 0; index < modle.contact.Length; index++)
                            {
                                RecvContactsModle.Contact recvContact = modle.contact[index];
                                // The reply fields name, num, aat and avatarID map to Name,
                                // Number, AutoAnswer and AvatarId.
                                contactInfoModel.Contacts.Add(new ContactModel() { Name = recvContact.name, Number = recvContact.num, AutoAnswer = recvContact.aat, AvatarId=recvContact.avatarID });
                            }
                            string json = JsonConvert.SerializeObject(contactInfoModel);

                            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.GetContacts, Content = json });
                            break;
                        }
                    case "contact-add":
                        {
                            RecvContactAdd modle = JsonConvert.DeserializeObject<RecvContactAdd>(content);

                            // return_code becomes Result, and ver and num carry the new list
                            // version and the affected number.
                            ContactChangeInfoModel deleteContactModle = new ContactChangeInfoModel() { Result = modle.return_code, Version = modle.ver, Number = modle.num };
                            string json = JsonConvert.SerializeObject(deleteContactModle);

                            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.ContactAdd, Content = json });
                            break;
                        }
                    case "contact-update":
                        {
                            RecvContactUpdate modle = JsonConvert.DeserializeObject<RecvContactUpdate>(content);

                            // Same mapping as contact-add, plus new_num, which becomes NewNumber.
                            ContactChangeInfoModel updateContactModle = new ContactChangeInfoModel() { Result = modle.return_code, Number = modle.num, NewNumber = modle.new_num, Version = modle.ver };
                            string json = JsonConvert.SerializeObject(updateContactModle);

                            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.ContactUpdate, Content = json });
                            break;
                        }
                    case "contact-delete":
                        {
                            // Deletion replies are read with the same RecvContactAdd type as
                            // additions; only the published Type differs.
                            RecvContactAdd modle = JsonConvert.DeserializeObject<RecvContactAdd>(content);

                            ContactChangeInfoModel deleteContactModle = new ContactChangeInfoModel() { Result = modle.return_code, Version = modle.ver, Number = modle.num };
                            string json = JsonConvert.SerializeObject(deleteContactModle);

                            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.ContactDelete, Content = json });
                            break;
                        }
                    case "get-webtoken":
                        {
                            RecvWebToken modle = JsonConvert.DeserializeObject<RecvWebToken>(content);

                            // Maps return_code and vwt into WebTokenInfoModel before publishing it
                            // under GetWebToken.
                            WebTokenInfoModel webtokeninfoModle = new WebTokenInfoModel() { Result = modle.return_code, Vwt = modle.vwt };
                            string json = JsonConvert.SerializeObject(webtokeninfoModle);

                            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs() { Type = Basic_MessageEnum.GetWebToken, Content = json });
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                // Logs only the message, at info level, and does not rethrow to the caller.
                LogHelper.LogInfo(ex.Message);
            }
        };
    }
}
