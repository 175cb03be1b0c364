/*
 * Receives user and contact replies from the native XMPP layer through the userInfo delegate.
 * Unlike the server-info callback, it handles them synchronously on the calling thread. Each
 * action's JSON is parsed into a receive model, remapped into a smaller info model, reserialized
 * to JSON and published on the BasicMessage or OptionalMessage channel of the EventAggregator. The
 * query_user path also stores the received record in SelfData or P2PData. Everything after the log
 * line sits inside one try whose empty catch swallows any parse or indexing failure, so a payload
 * that fails produces no event.
 */
using System;
using Newtonsoft;
using Newtonsoft.Json;
using XmppService.Model;
using XmppService.XmppEnum;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.DAL;
using XmppService.Model.Generalbusiness;

namespace XmppService.CallBackService
{
    internal class OnXmppRecvUserInfoCallback
    {
        /// <summary>
        /// The static field keeps this delegate referenced for the process lifetime. Its signature
        /// comes from OnXmppRecvUserInfo.
        /// </summary>
        internal static OnXmppRecvUserInfo userInfo = (action, content) =>
         {
             // The log line is written before the try, so payloads that later fail to parse are
             // still recorded.
             LogsHelper.WriteLog("RecvUserInfo:\r\nAction:" + action + "\r\nContent:" + content);
             try
             {
                 switch (action)
                 {
                     case "query_user"://查询自己的信息以及排除自己以外的人的信息
                         // Only userinfo[0] is read. An empty or null list throws, and the catch
                         // below discards the reply without any event.
                         RecvUserInfo userinfoModel = JsonConvert.DeserializeObject<RecvUserInfo>(content);
                         // A state of "-1" is published as OtherInfo with the fixed text notExits,
                         // and nothing is stored in SelfData or P2PData.
                         if (userinfoModel.userinfo[0].state == "-1")
                         {
                             EventAggregator<BasicMessageEventArgs>.Instance.Publish(null, new BasicMessageEventArgs()
                             {
                                 MessageType = BasicMessageEnum.OtherInfo,
                                 Content = "notExits"
                             }, null);
                         }
                         else
                         {
                             // xmpp_ver wins whenever it is non-null, and ver is the fallback.
                             // With xmpp_ver null and ver "2" the result is "2", while an empty
                             // xmpp_ver is kept, because ?? tests only for null.
                             string version = userinfoModel.userinfo[0].xmpp_ver ?? userinfoModel.userinfo[0].ver;
                             var baseUserinfoModel = new BaseUserinfoModel
                             {
                                 NickName = userinfoModel.userinfo[0].nickName,
                                 Number = userinfoModel.userinfo[0].mzNum,
                                 AvatarID = userinfoModel.userinfo[0].avatarID,
                                 Email = userinfoModel.userinfo[0].email,
                                 Mobile = userinfoModel.userinfo[0].mobile,
                                 Password = userinfoModel.userinfo[0].psw,
                                 InCompany = userinfoModel.userinfo[0].inCompany,
                                 Jid = userinfoModel.userinfo[0].jid,
                                 Turn = userinfoModel.userinfo[0].turn,
                                 Stun = userinfoModel.userinfo[0].stun,
                                 ContactVer = userinfoModel.userinfo[0].contact_ver,
                                 Version = version
                             };
                             // Only the exact string "1" marks the record as the user's own. "0",
                             // null or any other value takes the other-user branch below.
                             baseUserinfoModel.IsSelf = userinfoModel.userinfo[0].myself == "1" ? true : false;
                             string content2 = JsonConvert.SerializeObject(baseUserinfoModel);
                             if (userinfoModel.userinfo[0].myself == "1")//是自身
                             {
                                 // The self branch publishes the remapped BaseUserinfoModel, while
                                 // the other-user branch publishes the raw received record.
                                 // SelfInfo and OtherInfo subscribers therefore receive different
                                 // JSON shapes.
                                 EventAggregator<BasicMessageEventArgs>.Instance.Publish(null, new BasicMessageEventArgs()
                                 {
                                     MessageType = BasicMessageEnum.SelfInfo,
                                     Content = content2
                                 }, null);
                                 // SelfData keeps the raw received record, not the remapped model,
                                 // and it is set only after the event is published.
                                 SelfData.Instance.SelfInfo = userinfoModel.userinfo[0];
                             }
                             else
                             {
                                 EventAggregator<BasicMessageEventArgs>.Instance.Publish(null, new BasicMessageEventArgs()
                                 {
                                     MessageType = BasicMessageEnum.OtherInfo,
                                     Content = JsonConvert.SerializeObject(userinfoModel.userinfo[0])
                                 }, null);
                                 // Each queried other user replaces whatever P2PCallObject held
                                 // before.
                                 P2PData.Instance.P2PCallObject = userinfoModel.userinfo[0];
                             }
                         }
                         break;
                     case "get-contact"://获取联系人
                         // A reply of exactly "{}" returns straight away, so subscribers get no
                         // GetContacts event rather than an empty list.
                         if (content == "{}")
                         {
                            return;
                        }
                        var recvContactModel = JsonConvert.DeserializeObject<RecvContactsModle>(content);
                        var contantsInfo = new ContactInfoModel
                        {
                            Version = recvContactModel.ver
                        };
                        // A null contact array throws here and is swallowed by the catch, so no
                        // contacts event is sent.
                        foreach (var contact in recvContactModel.contact)
                        {
                            // Short wire names are mapped onto readable ones: num becomes Number
                            // and aat becomes AutoAnswer.
                            contantsInfo.Contacts.Add(new ContactModel
                            {
                                Name = contact.name,
                                Number = contact.num,
                                AutoAnswer = contact.aat,
                                AvatarId = contact.avatarID
                            });
                        }
                        string content3 = JsonConvert.SerializeObject(contantsInfo);
                        EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg()
                        {
                            MessageType = OptionalMessageEnum.GetContacts,
                            Content = content3
                        }, null);
                        break;
                    case "contact-add":
                        // Add replies carry return_code, ver and num. contact-delete below parses
                        // its reply with this same RecvContactAdd type.
                        RecvContactAdd recvAdd = JsonConvert.DeserializeObject<RecvContactAdd>(content);
                        ContactChangeInfoModel contactAdd = new ContactChangeInfoModel
                        {
                            Result = recvAdd.return_code,
                            Version = recvAdd.ver,
                            Number = recvAdd.num
                        };
                        string content4 = JsonConvert.SerializeObject(contactAdd);
                        EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg
                        {
                            MessageType = OptionalMessageEnum.ContactAdd,
                            Content = content4
                        }, null);
                        break;
                    case "contact-update":
                        // Update replies also carry new_num, which is copied into NewNumber
                        // alongside the old num.
                        RecvContactUpdate recvContactUpdate = JsonConvert.DeserializeObject<RecvContactUpdate>(content);
                        ContactChangeInfoModel contactUpdateModel = new ContactChangeInfoModel
                        {
                            Result = recvContactUpdate.return_code,
                            Number = recvContactUpdate.num,
                            NewNumber = recvContactUpdate.new_num,
                            Version = recvContactUpdate.ver
                        };
                        string content5 = JsonConvert.SerializeObject(contactUpdateModel);
                        EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg()
                        {
                            MessageType = OptionalMessageEnum.ContactUpdate,
                            Content = content5
                        }, null);
                        break;
                    case "contact-delete":
                        RecvContactAdd recvContactDelete = JsonConvert.DeserializeObject<RecvContactAdd>(content);
                        ContactChangeInfoModel contactDeleteModel = new ContactChangeInfoModel
                        {
                            Result = recvContactDelete.return_code,
                            Version = recvContactDelete.ver,
                            Number = recvContactDelete.num
                        };
                        string content6 = JsonConvert.SerializeObject(contactDeleteModel);
                        EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg
                        {
                            MessageType = OptionalMessageEnum.ContactDelete,
                            Content = content6
                        }, null);
                        break;
                    case "get-webtoken":
                        // Only return_code and vwt are forwarded. Any other field in the token
                        // reply is not passed on.
                        RecvWebToken recvWebToken = JsonConvert.DeserializeObject<RecvWebToken>(content);
                        WebTokenInfoModel webTokenModel = new WebTokenInfoModel
                        {
                            Result = recvWebToken.return_code,
                            Vwt = recvWebToken.vwt
                        };
                        string content7 = JsonConvert.SerializeObject(webTokenModel);
                        EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg
                        {
                            MessageType = OptionalMessageEnum.GetWebToken,
                            Content = content7
                        }, null);
                        break;
                    default:
                        break;
                }
             }
             catch (Exception)
             { }
         };
    }
}
