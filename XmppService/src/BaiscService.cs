/*
 * Static entry points for the XMPP SDK: Init wires the SDK callbacks to static handlers, starts a
 * background probe that fills LocalPCInfoData with CPU and memory details, prepares the log file
 * and then initializes the SDK. The other methods forward login, logout, presence and user queries
 * to XmppHelper or XmppUserinfoHelper. Where they return a bool, it is true only for
 * XMPP_RESULT_SUCCESS. Init is meant to run before Login, and LoginData and ConferenceData keep
 * the state these calls set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XmppService.CallBackService;
using XmppService.DAL;
using XmppService.Enum;
using XmppService.XmppHelper;
using XmppService.XmppEnum;
using XMPP_RESULT = XmppService.Enum.XmppEnum.XMPP_RESULT;

namespace XmppService
{
    /// <summary>
    /// 基础服务
    /// </summary>
    public class BaiscService
    {
        /// <summary>
        /// 初始化底层
        /// </summary>
        /// <param name="protocolEnum"></param>
        /// <returns></returns>
        public static bool Init(ProtocolEnum protocolEnum = ProtocolEnum.XMPP)
        {

            // Each SDK event is routed to one static handler, and this object is handed to
            // XmppInitSDK at the end of Init.
            XmppCallbackInterface xmppCallback = new XmppCallbackInterface
            {
                onXmppLogin = OnXmppLoginCallback.xmppLogin,
                onXmppRecvCallInfo = OnXmppRecvCallInfoCallback.callInfo,
                onXmppRecvConfInfo = OnXmppRecvConInfoCallback.confInfo,
                onXmppRecvUserInfo = OnXmppRecvUserInfoCallback.userInfo,
                onXmppRecvServerInfo = OnXmppRecvServerInfoCallback.serverInfo,
                onXmppOperatorSuccess = OnXmppOperatorSuccessCallback.operatorSuccess,
                onXmppOperatorError = OnXmppOperatorErrorCallback.operatorError
            };


            // Init does not wait for this task, so LocalPCInfoData may still be empty when Init
            // returns, and an exception inside the task does not reach the caller.
            _ = Task.Factory.StartNew(() =>
            {
                List<string> _cpuinfo = CpuMemoryHelper.GetCPUInfo();

                // The first entry is split on '@': for example, "Model @ 3.00GHz" gives the model
                // "Model " and the frequency " 3.00GHz". The list needs at least two entries
                // because index 1 is read as the core count.
                string[] cpu = _cpuinfo[0].Split('@');
                LocalPCInfoData.Instance.CpuModel = cpu[0];
                LocalPCInfoData.Instance.CpuCores = _cpuinfo[1];
                // Without an '@' the string has no frequency part, so only the model is kept.
                if (cpu.Length == 1)
                {
                    LocalPCInfoData.Instance.CpuFrequency = null;
                }
                else
                {
                    LocalPCInfoData.Instance.CpuFrequency = cpu[1];
                }
                LocalPCInfoData.Instance.CpuDetail = "";

                string memoryinfo = CpuMemoryHelper.GetMemoryinfo();
                LocalPCInfoData.Instance.Memory = memoryinfo;
            });

            // Creates the log directory and file before the SDK starts, so later WriteLog calls
            // have somewhere to append.
            LogsHelper.LogInit();

            return XmppHelper.XmppHelper.XmppInitSDK(xmppCallback) == XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>    
        /// 反初始化
        /// </summary>
        /// <returns></returns>
        public static bool UnInit()
        {
            return XmppHelper.XmppHelper.XmppUninitSDK() == XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="verson"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool Login(string server, string user, string password, string verson, int port = 0)
        {
            user = user.Replace("@","\\40");
            LoginData.number = user;
            XMPP_RESULT login_flag = XmppHelper.XmppHelper.XmppLogin(server, port, user, password, LoginResourceType.RESOURCE_WINDOWS_PC, verson);
            return login_flag == XMPP_RESULT.XMPP_RESULT_SUCCESS;
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <returns></returns>
        public static bool Logout()
        {   
          return XmppHelper.XmppHelper.XmppLogout() == XMPP_RESULT.XMPP_RESULT_SUCCESS;

        }

        /// <summary>
        /// 查询自己信息方法
        /// </summary>
        /// <returns></returns>
        public static bool QueryUser(string Number="", string shareScreen = "")
        {
            LogsHelper.WriteLog("QueryUser number:" + Number + " share:" + shareScreen);
            return XmppUserinfoHelper.QueryUser(true, Number, shareScreen);
        }

        /// <summary>
        /// 设置服务器类型
        /// </summary>
        /// <param name="isSrs"></param>
        public static void SetSrsServer(bool isSrs)
        {
            ConferenceData.Instance.IsSrsServer = isSrs;
        }

        /// <summary>
        /// 设置在线状态
        /// </summary>
        /// <param name="userState"></param>
        public static void SetUserState(UserState userState)
        {
           int flag = XmppHelper.XmppHelper.XmppSetPresence(userState);
        }

    }
}
