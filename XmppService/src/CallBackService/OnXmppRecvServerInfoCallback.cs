/*
 * Receives server notices from the native XMPP layer through the serverInfo delegate, logs each
 * one, and then hands the work to a thread-pool task so the native callback returns at once.
 * Inside the task, the action string picks a handler. Configuration and address-book notices are
 * republished verbatim as OptionalMessageEventArg. Synergy payloads are parsed as JSON and turned
 * into login, self-info, password, room-book or video-call events on the matching EventAggregator
 * channel. The handlers share no state, and each publish passes null as both the first and the
 * third argument.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using XmppService.DAL;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Model;
using XmppService.Model.Generalbusiness;
using XmppService.XmppEnum;

namespace XmppService.CallBackService
{
    internal class OnXmppRecvServerInfoCallback
    {
        /// <summary>
        /// The static field keeps this delegate referenced for the whole process. Its parameters
        /// come from OnXmppRecvServerInfo, whose strings are marshaled as UTF-16.
        /// </summary>
        internal static OnXmppRecvServerInfo serverInfo = (action, content) =>
         {
             // Logging runs on the calling thread before the task starts, so every notice is
             // logged even when its handler later throws inside the task.
             LogsHelper.WriteLog("RecvServiceInfo:\r\nAction:" + action + "\r\nContent:" + content);
             // The task is never awaited, so anything a handler throws faults the task and never
             // reaches the native caller.
             Task.Factory.StartNew(() =>
             {
                 switch (action)
                 {
                     // notice_member_info, like any unmatched action, is logged above but
                     // publishes nothing.
                     case "notice_member_info":
                         break;
                     case "notice_config_info":
                         GetConfigInfo(content);
                         break;
                     case "notice_addrbook_chg":
                         GetNoticeRBookInfo(content);
                         break;
                     case "synergy":
                         GetP2PThirdPartyDealInfo(content);
                         break;
                     default:
                         break;
                 }
             });
         };

        internal static void GetMemberInfo()
        {
        }

        internal static void GetP2PThirdPartyDealInfo(string content)
        {
            RecvThirdPartyDealModel recvThirdPartyDealModel = JsonConvert.DeserializeObject<RecvThirdPartyDealModel>(content);
            // Actions are compared case-sensitively. logOff is reported as a Closed login with
            // error Cancel and an empty reason.
            if (recvThirdPartyDealModel.action == "logOff")
            {
                EventAggregator<LoginStateChangedEventArg>.Instance.Publish(null, new LoginStateChangedEventArg
                {
                    State = LoginStateEnum.Closed,
                    Error = LoginErrorEnum.Cancel,
                    Reason = ""
                }, null);
            }
            else if (recvThirdPartyDealModel.action == "userInfoChange")
            {
                // Only the first non-empty field is published, checked in the order nickName,
                // joinPsw, avatarID. A payload carrying both a nickName and an avatarID yields one
                // NickName event, and no Avator event follows.
                if (!string.IsNullOrEmpty(recvThirdPartyDealModel.nickName))
                {
                    EventAggregator<SelfInfoChangeEventArg>.Instance.Publish(null, new SelfInfoChangeEventArg
                    {
                        MessageType = SelfInfoTypeEnum.NickName,
                        Content = recvThirdPartyDealModel.nickName
                    }, null);
                }
                else if (!string.IsNullOrEmpty(recvThirdPartyDealModel.joinPsw))
                {
                    EventAggregator<SelfInfoChangeEventArg>.Instance.Publish(null, new SelfInfoChangeEventArg
                    {
                        MessageType = SelfInfoTypeEnum.ConfPws,
                        Content = recvThirdPartyDealModel.joinPsw
                    }, null);
                }
                else if (!string.IsNullOrEmpty(recvThirdPartyDealModel.avatarID))
                {
                    EventAggregator<SelfInfoChangeEventArg>.Instance.Publish(null, new SelfInfoChangeEventArg
                    {
                        MessageType = SelfInfoTypeEnum.Avator,
                        Content = recvThirdPartyDealModel.avatarID
                    }, null);
                }
            }
            else if (recvThirdPartyDealModel.action == "passwordChanged")
            {
                EventAggregator<PasswordChangedEventArg>.Instance.Publish(null, new PasswordChangedEventArg(), null);
            }
            else if (recvThirdPartyDealModel.action == "exitCompany")
            {
                // exitCompany ends here without publishing any event.
                return;
            }
            else if (recvThirdPartyDealModel.action == "roomBookChanged")
            {
                EventAggregator<RoomBookChangedEventArgs>.Instance.Publish(null, new RoomBookChangedEventArgs(), null);
            }
            else
            {
                // Any other action, including a null one, is treated as a third-party call
                // decision, and only the accept field is forwarded.
                EventAggregator<VideoCallMessageEventArgs>.Instance.Publish(null, new VideoCallMessageEventArgs
                {
                    MessageType = VideoCallMessageEnum.ThirdPartyDeal,
                    Content = recvThirdPartyDealModel.accept
                }, null);
            }
        }

        internal static void GetConfigInfo(string config)
        {
            EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg()
            {
                MessageType = OptionalMessageEnum.GetConfiguration,
                Content = config
            }, null);
        }
        
        internal static void GetNoticeRBookInfo(string content)
        {
            EventAggregator<OptionalMessageEventArg>.Instance.Publish(null, new OptionalMessageEventArg()
            {
                MessageType = OptionalMessageEnum.GetNoticeRBook,
                Content = content
            }, null);
        }
    }
}
