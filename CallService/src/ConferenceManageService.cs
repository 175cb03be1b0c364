/*
 * Sends host and member control requests for a conference. Each public method maps an enum value
 * to an action name and builds a small JSON body. Before sending, it passes the name through
 * SrsAction, which reads the shared ConferenceData.Instance.IsSrsServer flag at that moment. It
 * then queues the name and body together on XmppSendInfoHelper.Instance. Nothing is returned, so a
 * request that the server refuses is not seen here.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using CallService.DAL;
using CallService.Enum;
using XmppService.Helpers;

namespace CallService
{
    /// <summary>
    /// 会议管理：会议室设置、会议成员功能设置（开启、关闭某些功能）
    /// </summary>
    public class ConferenceManageService
    {
        /// <summary>
        /// 会议主持人 向服务器发送设置请求
        /// </summary>
        /// <param name="roomControlEnum"></param>
        /// <param name="number">主持人转移和预成员 请添加账号</param>
        public static void RoomControl(RoomControlEnum roomControlEnum, string number = "")
        {
            // An enum value with no case leaves head as "", and that empty name still goes through
            // SrsAction unchanged and is queued.
            string head = "";
            // This default content has both properties null, so the cases that keep it (the locks,
            // mute, psLock) serialize to "{}" under the null-ignoring settings below.
            RoomControlContent rcc = new RoomControlContent();
            switch (roomControlEnum)
            {
                //主持人转移【type：host】
                case RoomControlEnum.ResetHost:
                    head = "act_preside_reset";
                    // Only host transfer fills host; a null number drops the key and sends "{}",
                    // while "" keeps it and sends {"host":""}.
                    rcc = new RoomControlContent { host = number };
                    break;
                //开启会议锁【type：hostAccessLock】
                case RoomControlEnum.EnableHostAccessLock:
                    head = "act_enable_hostAccessLock";
                    break;
                //取消会议锁【type：hostAccessLock】
                case RoomControlEnum.DisEnableHostAccessLock:
                    head = "act_disenable_hostAccessLock";
                    break;
                //开启锁定会议【type：joinLock】
                case RoomControlEnum.EnableJoinLock:
                    head = "act_enable_joinLock";
                    break;
                //取消锁定会议【type：joinLock】
                case RoomControlEnum.DisEnableJoinLock:
                    head = "act_disenable_joinLock";
                    break;
                //全体静音【type：mic】
                case RoomControlEnum.MuteAll:
                    head = "act_enable_mic";
                    break;
                //取消全体静音【type：mic】
                case RoomControlEnum.UnmuteAll:
                    head = "act_disenable_mic";
                    break;
                //允许本人特别展示【type：psLock】
                case RoomControlEnum.EnablePsLock:
                    head = "act_enable_psLock";
                    break;
                //不允许本人特别展示【type：psLock】
                case RoomControlEnum.DisEnablePsLock:
                    head = "act_disenable_psLock";
                    break;
                //设置参会成员为联席主持人【type：cohost】
                case RoomControlEnum.SetCoHost:
                    head = "act_cohost_set";
                    // The co-host, presenter and chat-permission cases all carry the target
                    // account in obj rather than host.
                    rcc = new RoomControlContent { obj = number };
                    break;
                //取消联席主持人【type：cohost】
                case RoomControlEnum.CancelCoHost:
                    head = "act_cohost_cancel";
                    rcc = new RoomControlContent { obj = number };
                    break;
                //设置参会成员为特别展示人【type：presenter】
                case RoomControlEnum.SetPresenter:
                    head = "act_presenter_set";
                    rcc = new RoomControlContent { obj = number };
                    break;
                //取消本人为特别展示人【type：presenter】
                case RoomControlEnum.CancelPresenter:
                    head = "act_presenter_cancel";
                    rcc = new RoomControlContent { obj = number };
                    break;
                //设置聊天权限【type：chatPermission】
                case RoomControlEnum.SetChatPermission:
                    head = "act_chat_permission";
                    rcc = new RoomControlContent { obj = number };
                    break;
                default:
                    break;
            }
            // With NullValueHandling.Ignore a property left null is left out of the JSON instead
            // of being written as null.
            var setting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string body = JsonConvert.SerializeObject(rcc, Formatting.None, setting);
            // The list order matters: the action name is first and the JSON body second. The SRS
            // form is chosen when the message is queued, so it follows the flag's value at that
            // moment.
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { SrsAction(head), body });
        }

        /// <summary>
        /// Property names are lower-case because they become the JSON keys sent on the wire.
        /// </summary>
        /// <summary>
        /// On an SRS server the action names carry "_srs" before their last part, as
        /// act_cohost_srs_set or cmd_open_srs_video; the speaker commands have no SRS form.
        /// </summary>
        private static string SrsAction(string head)
        {
            // The underscore check keeps Substring from getting -1 on a name with no '_', such as
            // the empty head from an unmatched enum value.
            if (!ConferenceData.Instance.IsSrsServer || head.Contains("speaker") || head.LastIndexOf('_') < 0)
                return head;
            int last = head.LastIndexOf('_');
            // For "act_cohost_set", last is the index of the final '_', giving "act_cohost" +
            // "_srs" + "_set" = "act_cohost_srs_set".
            return head.Substring(0, last) + "_srs" + head.Substring(last);
        }

        /// <summary>
        /// Body for RoomControl: host is filled only by ResetHost, and obj by the co-host,
        /// presenter and chat-permission cases.
        /// </summary>
        internal class RoomControlContent
        {
            public string host { get; set; }
            public string obj { get; set; }
        }

        /// <summary>
        /// 会议成员：发起设置请求
        /// </summary>
        /// <param name="memberControlEnum">主持人设置参会成员音视频属性</param>
        /// <param name="Number">要设置的的成员账号</param>
        public static void MemberControl(MemberControlEnum memberControlEnum, string Number)
        {
            // Any enum value without a case sends "" as the action name.
            string head = "";
            switch (memberControlEnum)
            {
                case MemberControlEnum.LeaveRoom:
                    head = "cmd_leave_room";
                    break;
                case MemberControlEnum.OpenVideo:
                    head = "cmd_open_video";
                    break;
                case MemberControlEnum.CloseVideo:
                    head = "cmd_close_video";
                    break;
                case MemberControlEnum.OpenMicrophone:
                    head = "cmd_open_mic";
                    break;
                case MemberControlEnum.CloseMicrophone:
                    head = "cmd_close_mic";
                    break;
                case MemberControlEnum.OpenSpeaker:
                    head = "cmd_open_speaker";
                    break;
                case MemberControlEnum.CloseSpeaker:
                    head = "cmd_close_speaker";
                    break;
                default:
                    break;
            }
            // toNumber is set for every command, leaving the room included, and it is always the
            // target member's account.
            MemberControlContent mcc = new MemberControlContent { toNumber = Number };
            // Default serializer settings are used here, so a null Number is written as
            // {"toNumber":null}, unlike the null-dropping body in RoomControl.
            string body = JsonConvert.SerializeObject(mcc);
            // On an SRS server "cmd_leave_room" becomes "cmd_leave_srs_room", while both speaker
            // commands are sent unchanged.
            XmppSendInfoHelper.Instance.AddMessage(new List<string> { SrsAction(head), body });
        }

        /// <summary>
        /// Serialized body for MemberControl, holding the single key toNumber.
        /// </summary>
        internal class MemberControlContent
        {
            public string toNumber { get; set; }
        }

    }
}
