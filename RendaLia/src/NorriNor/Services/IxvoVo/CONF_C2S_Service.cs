/*
 * Sends conference-control commands from this client to the conference server through
 * IxvoVoSDKHelper. Nearly every method builds a small JSON payload by string concatenation and
 * passes it to MTALK_SendConfereInfo, together with a command name, the room id, the sender's
 * number and the fixed terminal tag "pc". It then logs the outcome and returns true only when the
 * SDK reports IXVOVOError_SUCCESS. Applying for a room is the one call that also changes shared
 * state: it moves the user state to a room call first and, on success, records the room in
 * RendaLiaDAL's static fields. MaskPassword keeps room passwords out of the log lines that show
 * these payloads.
 */
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaLia;
using RendaLia.Enums;
using RendaLia.Helpers;

namespace NorriNor.Services.IxvoVo
{
    /// <summary>
    /// Only static methods and no fields, so nothing is carried between calls here except what
    /// C2S_act_apply_room writes into RendaLiaDAL.
    /// </summary>
    class CONF_C2S_Service
    {
        #region 会议控制命令
        /// <summary>
        /// Rewrites the exact text "password":"&lt;pwd&gt;" into "password":"***". For content
        /// {"password":"abc"} and pwd "abc" the result is {"password":"***"}. It matches the
        /// literal layout the builders below produce, with no spaces around the colon, so any other
        /// spelling of the field passes through unchanged.
        /// </summary>
        private static String MaskPassword(String content, String pwd)
        {
            // An empty password has nothing to hide and a null content has nothing to search, so
            // both cases return the content unchanged instead of running Replace.
            if (String.IsNullOrEmpty(pwd) || content == null)
                return content;
            // Only the returned copy is masked; callers still send their original, unmasked
            // payload.
            return content.Replace("\"password\":\"" + pwd + "\"", "\"password\":\"***\"");
        }

        /// <summary>
        /// 申请会议
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="payContent">发起者号码</param>
        /// <param name="isCloseMic">关闭麦克风</param>
        /// <param name="isCloseInOutSound">关闭进出提示音</param>
        /// <param name="isHostAccessLock">主控锁</param>
        /// <param name="pwd">会议密码</param>
        /// <param name="isAudio">是否语音会议</param>
        /// <param name="isP2P">是否P2P方式创建会议</param>
        /// <returns></returns>
        public static Boolean C2S_act_apply_room(String roomId, String payContent,
            Boolean isCloseMic = false, Boolean isCloseInOutSound = false, bool isHostAccessLock = true, String pwd = "",
            Boolean isAudio = false, Boolean isP2P = false)
        {
            LogHelper.LogError("C2S_act_apply_room Begin");
            // The defaults describe a video room created the regular way. The two flags below
            // switch createWay from 1 to 2 for P2P and roomMode from "video" to "audio". kmsLevel
            // is always sent as 1.
            String sMedia = "video";
            int nKmsLevel = 1;
            String sPassword = pwd;
            int nCreateWay = 1;

            if (isP2P == true)
            {
                nCreateWay = 2;
            }

            if (isAudio == true)
            {
                sMedia = "audio";
            }

            // The user state moves to STATE_ROOM_CALL before the request goes out. It is put back
            // to STATE_ONLINE on failure, so a failed apply does not leave the user marked as in a
            // room call.
            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ROOM_CALL, null);

            // The payload is assembled by hand. creator is inserted without quotes, so payContent
            // must already be a bare JSON token such as a number. The three Boolean flags are
            // concatenated through their ToString values, and roomName repeats roomId. For roomId
            // "8001", payContent "7000" and the defaults, the text starts
            // {"createWay":1,"creator":7000,... and ends
            // ,"roomId":"8001","roomMode":"video","roomName":"8001"}.
            StringBuilder sBuider = new StringBuilder();
            //createWay :创建方式
            sBuider.Append("{\"createWay\":" + nCreateWay + ",\"creator\":" + payContent + ",\"hostAccessLock\":" + isHostAccessLock
                + ",\"isCloseInOutSound\":" + isCloseInOutSound.ToString() + ",\"isCloseMic\":" + isCloseMic.ToString() + ",\"kmsLevel\":" + nKmsLevel
                + ",\"password\":\"" + sPassword + "\",\"roomId\":\"" + roomId + "\",\"roomMode\":\"" + sMedia + "\",\"roomName\":\"" + roomId + "\"}");

            // The log line gets the masked copy, while the SDK receives the original with the real
            // password.
            LogHelper.LogError("C2S_act_apply_room content" + MaskPassword(sBuider.ToString(), sPassword));
            // roomId fills both the room argument and the sender-number argument here. The other
            // commands pass the caller's own number as sender.
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_apply_room", roomId, roomId, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                // On success this client is recorded as in a conference and as its host. Creator,
                // host and max-window fields are all set to the room id, and the password and
                // audio flag are kept for later readers of RendaLiaDAL.
                RendaLiaDAL.m_is_confere = true;
                RendaLiaDAL.m_is_confere_host = true;
                RendaLiaDAL.m_roomId = roomId;
                RendaLiaDAL.m_confere_creator = roomId;
                RendaLiaDAL.m_confere_host = roomId;
                RendaLiaDAL.m_confere_maxwin = roomId;
                RendaLiaDAL.m_confere_pwd = pwd;
                RendaLiaDAL.m_is_audio = isAudio;
                LogHelper.LogError("C2S_act_apply_room true");
                LogHelper.LogError("C2S_act_apply_room End");
                return true;
            }
            else
            {
                // Restores the online state set aside above, because the server never accepted the
                // room.
                IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                LogHelper.LogError("C2S_act_apply_room false");
                LogHelper.LogError("C2S_act_apply_room End");
                return false;
            }
        }

        /// <summary>
        /// 加入会议
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="number">发送者的号码</param>
        /// <param name="pwd">锁密码</param>
        /// <returns></returns>
        public static Boolean C2S_act_join_room(String roomId, String number, String pwd = "")
        {
            // Anything thrown while building or sending, including from the SDK wrapper, is logged
            // and turned into false, so callers only ever see a Boolean.
            try
            {
                LogHelper.LogInfo("RendaLiaDAL.m_comptureInfo: " + RendaLiaDAL.m_comptureInfo);
                StringBuilder sBuider = new StringBuilder();
                // The JSON object is opened with idType publisher, isInvitee true and the
                // password, but it is not closed here. The remaining fields and the closing brace
                // must come from RendaLiaDAL.m_comptureInfo, which is appended as-is after the
                // trailing comma.
                sBuider.Append("{\"idType\":\"publisher\",\"isInvitee\":true,\"password\":\"");
                sBuider.Append(pwd + "\",");
                sBuider.Append(RendaLiaDAL.m_comptureInfo);
                // The payload is logged both before and after sending, each time with the password
                // masked.
                LogHelper.LogInfo("content: " + MaskPassword(sBuider.ToString(), pwd));
                IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_join_room", roomId, number, "pc", sBuider.ToString());
                LogHelper.LogInfo(" MTALK_SendConfereInfo act_join_room: " + MaskPassword(sBuider.ToString(), pwd));
                if (eError == IXVOVOError.IXVOVOError_SUCCESS)
                {
                    LogHelper.LogInfo(" C2S_act_join_room true End:");
                    return true;
                }
                LogHelper.LogInfo(" C2S_act_join_room false End:");
                return false;
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// 邀请入会
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">邀请者号码</param>
        /// <param name="numbers">被邀请人名单URI账号，多个用逗号隔开,例:7000@172.16.1.1:5066,7001@172.16.1.1:5066</param>
        /// <returns></returns>
        public static Boolean C2S_act_invite_room(String roomId, String selfNumber, List<String> numbers)
        {
            LogHelper.LogInfo("C2S_act_invite_room Begin");
            // An empty list returns false before the SDK is contacted.
            if (numbers.Count == 0)
                return false;
            // Recipients become one comma-separated string, so ["7000","7001"] becomes
            // "7000,7001".
            String sNumber = String.Join(",", numbers);
            LogHelper.LogInfo("C2S_act_invite_room Content:" + sNumber.ToString());
            // The invitation goes through the SDK's Invite call with only the joined list, not
            // through MTALK_SendConfereInfo.
            IXVOVOError eError = IxvoVoSDKHelper.Invite(sNumber);
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_invite_room true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_invite_room false End");
                return false;
            }
        }

        /// <summary>
        /// 拒绝入会
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">被邀请者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_invite_refuse(String roomId, String selfNumber)
        {
            LogHelper.LogInfo("C2S_act_invite_refuse Begin:" + roomId);
            // A refusal carries an empty payload, so the command name, room id and the invitee's
            // own number are all the server receives.
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_invite_refuse", roomId, selfNumber, "pc", "");
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_invite_refuse true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_invite_refuse false End");
                return false;
            }
        }

        /// <summary>
        /// 自行离开会议
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">离会者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_leave_room(String roomId, String selfNumber)
        {
            LogHelper.LogInfo("C2S_act_leave_room Begin:" + roomId);
            // Leaving uses the same empty-payload form, with the leaver's own number as sender.
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_leave_room", roomId, selfNumber, "pc", "");
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_leave_room true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_leave_room false End");
                return false;
            }
        }

        /// <summary>
        /// 主控关闭会议
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">关闭者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_close_room(String roomId, String selfNumber)
        {
            LogHelper.LogInfo("C2S_act_close_room Begin:" + roomId);
            // Closing the whole room also sends no payload. The server tells it apart from leaving
            // only by the command name.
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_close_room", roomId, selfNumber, "pc", "");
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_close_room true End:" + roomId);
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_close_room false End:" + roomId);
                return false;
            }
        }

        /// <summary>
        /// 主控踢人出会议
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="number">被踢者号码</param>
        /// <returns></returns>
        public static Boolean C2S_cmd_leave_room(String roomId, String selfNumber, String number)
        {
            LogHelper.LogInfo("C2S_cmd_leave_room Begin:" + roomId + "Number:" + number);
            StringBuilder sBuider = new StringBuilder();
            // The target goes into toNumber, so number "9001" gives {"toNumber":"9001"}.
            // selfNumber identifies the host issuing the kick.
            sBuider.Append("{\"toNumber\":\"");
            sBuider.Append(number);
            sBuider.Append("\"}");

            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("cmd_leave_room", roomId, selfNumber, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_cmd_leave_room true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_cmd_leave_room false End");
                return false;
            }
        }

        /// <summary>
        /// 主控关闭/打开视频/麦克风/扬声器
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">登陆者号码</param>
        /// <param name="number">关闭者号码</param>
        /// <param name="type">类型 0-视频 1-扬声器 2-麦克风</param>
        /// <param name="isClose">true-关闭 false-打开</param>
        /// <returns></returns>
        public static Boolean C2S_cmd_close_open_video_mic_speaker(String roomId, String selfNumber, String number, int type, Boolean isClose)
        {
            LogHelper.LogInfo("C2S_cmd_close_open_video_mic_speaker Begin");
            StringBuilder sCmdBuilder = new StringBuilder();
            // type picks the device and isClose the direction, giving six possible command names.
            // For example, type 2 with isClose false gives "cmd_open_mic" and type 0 with isClose
            // true gives "cmd_close_video".
            if (type == 0)
            {
                // Append returns the same builder, so the assignment keeps the same instance that
                // already holds the command name.
                sCmdBuilder = isClose ? sCmdBuilder.Append("cmd_close_video") : sCmdBuilder.Append("cmd_open_video");
            }
            else if (type == 1)
            {
                sCmdBuilder = isClose ? sCmdBuilder.Append("cmd_close_speaker") : sCmdBuilder.Append("cmd_open_speaker");
            }
            else if (type == 2)
            {
                sCmdBuilder = isClose ? sCmdBuilder.Append("cmd_close_mic") : sCmdBuilder.Append("cmd_open_mic");
            }
            else
            {
                // Any type other than 0, 1 or 2 returns false without contacting the server.
                return false;
            }
            StringBuilder sBuider = new StringBuilder();
            // The payload names only the participant being changed. The device and direction
            // travel in the command name built above.
            sBuider.Append("{\"toNumber\":\"");
            sBuider.Append(number);
            sBuider.Append("\"}");
            LogHelper.LogInfo("C2S_cmd_close_open_video_mic_speaker content:" + sBuider.ToString());
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(sCmdBuilder.ToString(), roomId, selfNumber, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_cmd_close_open_video_mic_speaker true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_cmd_close_open_video_mic_speaker false End");
                return false;
            }
        }

        /// <summary>
        /// 主控关闭或开启会议音视频上下行进出提示音
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="type">类型 0-视频 1-扬声器 2-麦克风</param>
        /// <param name="isClose">true-关闭 false-打开</param>
        /// <returns></returns>
        public static Boolean C2S_act_close_open_video_mic_speaker(String roomId, String selfNumber, int type, Boolean isClose)
        {
            LogHelper.LogInfo("C2S_act_close_open_video_mic_speaker Begin:");
            StringBuilder sBuider = new StringBuilder();
            // The same type mapping as the cmd_ variant, with an act_ prefix and no target number.
            if (type == 0)
            {
                sBuider = isClose ? sBuider.Append("act_close_video") : sBuider.Append("act_open_video");
            }
            else if (type == 1)
            {
                sBuider = isClose ? sBuider.Append("act_close_speaker") : sBuider.Append("act_open_speaker");
            }
            else if (type == 2)
            {
                sBuider = isClose ? sBuider.Append("act_close_mic") : sBuider.Append("act_open_mic");
            }
            else
            {
                // Unknown types return false.
                return false;
            }
            LogHelper.LogInfo("C2S_act_close_open_video_mic_speaker roomid:" + roomId + "..." + type + ".." + sBuider);
            LogHelper.LogInfo("C2S_act_close_open_video_mic_speaker true End");
            return true;
        }

        /// <summary>
        /// 主席变更
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="number">被变更者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_preside_reset(String roomId, String selfNumber, String number)
        {
            LogHelper.LogInfo("C2S_act_preside_reset Begin:" + roomId);
            StringBuilder sBuider = new StringBuilder();
            // The new host's number is sent as {"host":"<number>"}. The sender must be the current
            // host for the server to act on it.
            sBuider.Append("{\"host\":\"");
            sBuider.Append(number);
            sBuider.Append("\"}");

            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_preside_reset", roomId, selfNumber, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_preside_reset true end");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_preside_reset false end");
                return false;
            }
        }

        /// <summary>
        /// 最多窗口变更
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="number">窗口数</param>
        /// <returns></returns>
        public static Boolean C2S_act_win_maxChg(String roomId, String selfNumber, String number)
        {
            StringBuilder sBuider = new StringBuilder();
            // maxWin is sent as a quoted string exactly as given, so "4" gives {"maxWin":"4"}.
            sBuider.Append("{\"maxWin\":\"");
            sBuider.Append(number);
            sBuider.Append("\"}");
            LogHelper.LogInfo("C2S_act_win_maxChg Begin:" + sBuider);
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_win_maxChg", roomId, selfNumber, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_win_maxChg true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_win_maxChg false End");
                return false;
            }
        }

        /// <summary>
        /// 窗口模式变更
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="mode">会议输出模式，1表示显示模式 2表示隐藏模式</param>
        /// <returns></returns>
        public static Boolean C2S_act_win_mode(String roomId, String selfNumber, int mode)
        {
            LogHelper.LogInfo("C2S_act_win_mode Begin:" + roomId);
            StringBuilder sBuider = new StringBuilder();
            // winMode goes in unquoted because mode is an int, so mode 2 gives {"winMode":2}.
            sBuider.Append("{\"winMode\":" + mode.ToString() + "}");
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_win_mode", roomId, selfNumber, "pc", sBuider.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_win_mode true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_win_mode false End");
                return false;
            }
        }

        /// <summary>
        /// 窗口隐藏显示
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="isHide">窗口隐藏状态， true表示隐藏 false表示显示</param>
        /// <returns></returns>
        public static Boolean C2S_act_win_hide_show(String roomId, String selfNumber, Boolean isHide)
        {
            // The FAILED starting value is always overwritten by one of the two branches. The flag
            // only chooses between act_win_hide and act_win_show, and both carry an empty payload.
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            LogHelper.LogInfo("C2S_act_win_hide_show Begin:" + roomId);
            if (isHide)
            {
                LogHelper.LogInfo("C2S_act_win_hide_show act_win_hide");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_win_hide", roomId, selfNumber, "pc", "");
            }
            else
            {
                LogHelper.LogInfo("C2S_act_win_hide_show act_win_show");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_win_show", roomId, selfNumber, "pc", "");
            }
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_win_hide_show ture end");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_win_hide_show false end");
                return false;
            }
        }

        /// <summary>
        /// 主控锁
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="enable">true表示使能主控锁，false表示禁用主控锁</param>
        /// <returns></returns>
        public static Boolean C2S_act_enable_disenable_hostAccessLock(String roomId, String selfNumber, Boolean enable)
        {
            LogHelper.LogInfo("C2S_act_enable_disenable_hostAccessLock Begin:" + roomId);
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            // The builder holds just the command name. enable true sends act_enable_hostAccessLock
            // and false sends act_disenable_hostAccessLock, with the "disenable" spelling passed
            // through unchanged.
            StringBuilder commomd = new StringBuilder();
            if (enable)
            {
                commomd.Append("act_enable_hostAccessLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_hostAccessLock act_enable_hostAccessLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(commomd.ToString(), roomId, selfNumber, "pc", "");
            }
            else
            {
                commomd.Append("act_disenable_hostAccessLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_hostAccessLock act_disenable_hostAccessLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(commomd.ToString(), roomId, selfNumber, "pc", "");
            }

            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_hostAccessLock true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_hostAccessLock false End");
                return false;
            }
        }

        /// <summary>
        /// 入会锁
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="isLock">true表示使能入会锁 false表示去使能入会锁</param>
        /// <returns></returns>
        public static Boolean C2S_act_enable_disenable_joinLock(String roomId, String selfNumber, Boolean isLock)
        {
            LogHelper.LogInfo("C2S_act_enable_disenable_joinLock:" + roomId);
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            // Same pattern for the join lock: true sends act_enable_joinLock and false sends
            // act_disenable_joinLock, with no payload.
            StringBuilder commomd = new StringBuilder();
            if (isLock)
            {
                commomd.Append("act_enable_joinLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_joinLock act_enable_joinLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(commomd.ToString(), roomId, selfNumber, "pc", "");
            }
            else
            {
                commomd.Append("act_disenable_joinLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_joinLock act_disenable_joinLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(commomd.ToString(), roomId, selfNumber, "pc", "");
            }
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_joinLock true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_joinLock false End");
                return false;
            }
        }

        /// <summary>
        /// 密码锁
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="isLock">true表示使能密码锁 false表示去使能密码锁</param>
        /// <returns></returns>
        public static Boolean C2S_act_enable_disable_psLock(String roomId, String selfNumber, Boolean isLock)
        {
            LogHelper.LogInfo("C2S_act_enable_disable_psLock" + roomId);
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            StringBuilder sCommomd = new StringBuilder();
            // isLock true sends act_enable_psLock and false sends act_disenable_psLock. The
            // password itself is not part of this command.
            if (isLock)
            {
                sCommomd.Append("act_enable_psLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_psLock act_enable_joinLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(sCommomd.ToString(), roomId, selfNumber, "pc", "");
            }
            else
            {
                sCommomd.Append("act_disenable_psLock");
                LogHelper.LogInfo("C2S_act_enable_disenable_psLock act_disenable_joinLock");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo(sCommomd.ToString(), roomId, selfNumber, "pc", "");
            }
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_psLock true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_psLock false End");
                return false;
            }
        }

        /// <summary>
        /// 开启关闭麦克风
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="isClose">麦克风开启关闭标志，true表示关闭麦克风，false表示是开启麦克风</param>
        /// <returns></returns>
        public static Boolean C2S_act_enable_disenable_mic(String roomId, String selfNumber, Boolean isClose)
        {
            LogHelper.LogInfo("C2S_act_enable_disenable_mic Begin:" + roomId);
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            // The flag is inverted relative to the command name: isClose false sends
            // act_enable_mic and true sends act_disenable_mic.
            if (!isClose)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_mic act_enable_mic:");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_enable_mic", roomId, selfNumber, "pc", "");
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_mic act_disenable_mic:");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_disenable_mic", roomId, selfNumber, "pc", "");
            }
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_mic true End:");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_mic false End:");
                return false;
            }
        }

        /// <summary>
        /// 开启关闭进出提示音开关
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="isOpen">进出提示音开关状态，true表示开启进出提示音开关，false表示关闭进出提示音开关</param>
        /// <returns></returns>
        public static Boolean C2S_act_enable_disenable_inOutSound(String roomId, String selfNumber, Boolean isOpen)
        {
            LogHelper.LogInfo("C2S_act_enable_disenable_inOutSound Begin:" + roomId);
            IXVOVOError eError = IXVOVOError.IXVOVOError_FAILED;
            // Unlike the mic method, the flag is not inverted: isOpen true sends
            // act_enable_inOutSound.
            if (isOpen)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_inOutSound act_enable_inOutSound");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_enable_inOutSound", roomId, selfNumber, "pc", "");
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_inOutSound act_disenable_inOutSound");
                eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_disenable_inOutSound", roomId, selfNumber, "pc", "");
            }
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_inOutSound ture End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_enable_disenable_inOutSound false End");
                return false;
            }
        }

        /// <summary>
        /// 获取会议室已开部分会议室信息列表
        /// </summary>
        /// <param name="selfNumber">发送者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_get_rooms(String selfNumber)
        {
            LogHelper.LogInfo("C2S_act_get_rooms" + selfNumber);
            // The request is not tied to a room, so the room id is given as "-1". The result only
            // says whether the SDK accepted the request; no room data is returned here.
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_get_rooms", "-1", selfNumber, "pc", "");
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_get_rooms true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_get_rooms false End");
                return false;
            }
        }

        /// <summary>
        /// 调整与会者输入输出模式
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="number">被变更者号码，可群发，多个用逗号隔开,例:9000,9001</param>
        /// <param name="type">类型 0-输出模式subscriber 1-输入输出模式publisher</param>
        /// <returns></returns>
        public static Boolean C2S_cmd_chg_idType(String roomId, String selfNumber, String number, int type)
        {
            LogHelper.LogInfo("C2S_cmd_chg_idType Begin:" + roomId);
            StringBuilder sCmdBuilder = new StringBuilder();
            // number may list several targets in one command. For example, "9000,9001" with type 0
            // gives {"toNumber":"9000,9001","idType":"subscriber"}.
            sCmdBuilder.Append("{\"toNumber\":\"");
            sCmdBuilder.Append(number);
            sCmdBuilder.Append("\",");
            sCmdBuilder.Append("\"idType\":");
            // 0 maps to subscriber (output only) and 1 to publisher (input and output).
            switch (type)
            {
                case 0:
                    sCmdBuilder.Append("\"subscriber\"");
                    break;
                case 1:
                    sCmdBuilder.Append("\"publisher\"");
                    break;
            }
            sCmdBuilder.Append("}");
            LogHelper.LogInfo("C2S_cmd_chg_idType content:" + sCmdBuilder);
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("cmd_chg_idType", roomId, selfNumber, "pc", sCmdBuilder.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_cmd_chg_idType true End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_cmd_chg_idType false End");
                return false;
            }
        }

        /// <summary>
        /// 申请发言
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <returns></returns>
        public static Boolean C2S_act_apply(String roomId, String selfNumber)
        {
            LogHelper.LogInfo("C2S_act_apply Begin:" + roomId);
            StringBuilder sCmdBuilder = new StringBuilder();
            // The payload is fixed, so a request to speak is identified by the sender's number
            // alone.
            sCmdBuilder.Append("{\"applyType\":\"speak\"}");
            LogHelper.LogInfo("C2S_act_apply content:" + sCmdBuilder);
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_apply", roomId, selfNumber, "pc", sCmdBuilder.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_apply ture End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_apply false End");
                return false;
            }
        }

        /// <summary>
        /// 申请发言回复
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="number">发言者号码</param>
        /// <param name="result">true--yes false-no</param>
        /// <returns></returns>
        public static Boolean C2S_cmd_apply(String roomId, String selfNumber, String number, bool result)
        {
            LogHelper.LogInfo("C2S_cmd_apply Begin:" + roomId);
            StringBuilder sCmdBuilder = new StringBuilder();
            // For number "9001" and result true, the payload is
            // {"applicant":"9001","applyType":"speak","result":"yes"}.
            sCmdBuilder.Append("{\"applicant\":\"");
            sCmdBuilder.Append(number);
            sCmdBuilder.Append("\",");
            sCmdBuilder.Append("\"applyType\":\"speak\",");
            sCmdBuilder.Append("\"result\":");
            // A bool has only two values, so exactly one of these branches appends the result.
            if (result == false)
                sCmdBuilder.Append("\"no\"");
            else if (result == true)
                sCmdBuilder.Append("\"yes\"");
            sCmdBuilder.Append("}");
            LogHelper.LogInfo("C2S_cmd_apply content:" + sCmdBuilder);
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("cmd_apply", roomId, selfNumber, "pc", sCmdBuilder.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_cmd_apply end true");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_cmd_apply end false");
                return false;
            }
        }

        /// <summary>
        /// 自行修改输入输出模式
        /// </summary>
        /// <param name="roomId">会议号</param>
        /// <param name="selfNumber">发送者号码</param>
        /// <param name="type">类型 0-输出模式subscriber 1-输入输出模式publisher</param>
        public static Boolean C2S_act_chg_idType(String roomId, String selfNumber, int type)
        {
            LogHelper.LogInfo("C2S_act_chg_idType Begin:" + roomId);
            StringBuilder sCmdBuilder = new StringBuilder();
            // The sender changes its own mode, so there is no toNumber. type 1 gives
            // {"idType":"publisher"}.
            sCmdBuilder.Append("{\"idType\":");
            switch (type)
            {
                case 0:
                    sCmdBuilder.Append("\"subscriber\"");
                    break;
                case 1:
                    sCmdBuilder.Append("\"publisher\"");
                    break;
            }
            sCmdBuilder.Append("}");
            LogHelper.LogInfo("C2S_act_chg_idType content:" + sCmdBuilder);
            IXVOVOError eError = IxvoVoSDKHelper.MTALK_SendConfereInfo("act_chg_idType", roomId, selfNumber, "pc", sCmdBuilder.ToString());
            if (eError == IXVOVOError.IXVOVOError_SUCCESS)
            {
                LogHelper.LogInfo("C2S_act_chg_idType ture End");
                return true;
            }
            else
            {
                LogHelper.LogInfo("C2S_act_chg_idType false End");
                return false;
            }
        }
        #endregion
    }
}
