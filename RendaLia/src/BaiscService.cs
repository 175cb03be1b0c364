/*
 * Static front end over the XMPP SDK wrapper. Init registers the SDK callback handlers and starts
 * the SDK, and it also fills LocalPCInfoData with CPU and memory details on a background task. The
 * other methods check that their string arguments are not empty, forward to XmppHelper,
 * XmppUserinfoHelper or XmppServerInfoHelper, and report the outcome as a bool. On failure they
 * give a text reason through the out parameter, either a fixed message from a failed check or text
 * produced from the SDK result code by XmppResultHelper.DecXmppResult.
 */
using RendaLia.Enums;
using RendaLia.Helpers;
using RendaLia.Helpers.XmppHelper;
using RendaLia.Services;
using RendaLia.Struct;
using System.Threading.Tasks;

namespace RendaLia
{
    /// <summary>
    /// Every member is static, so callers use the class directly without creating an instance.
    /// </summary>
    public class BaiscService
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="reason">初始化失败原因</param>
        /// <returns></returns>
        public static bool Init(out string reason)
        {
            LogsHelper.LogInit();
            // Each handler is a method group from its own callback class. The SDK receives these
            // through XmppInitSDK, and login, call, conference, user, server and operation results
            // arrive through them, not through this method's return value.
            XmppCallbackInterface XmppCallback = new XmppCallbackInterface
            {
                onXmppLogin = OnXmppLoginCallback.xmppLogin,
                onXmppRecvCallInfo = OnXmppRecvCallInfoCallback.callInfo,
                onXmppRecvConfInfo = OnXmppRecvConInfoCallback.confInfo,
                onXmppRecvUserInfo = OnXmppRecvUserInfoCallback.userInfo,
                onXmppRecvServerInfo = OnXmppRecvServerInfoCallback.serverInfo,
                onXmppOperatorSuccess = OnXmppOperatorSuccessCallback.operatorSuccess,
                onXmppOperatorError = OnXmppOperatorErrorCallback.operatorError
            };

            // The result is checked only after the hardware task below has started, so that task
            // runs even when SDK initialisation fails.
            XmppEnum.XMPP_RESULT retCode = XmppHelper.XmppInitSDK(XmppCallback);

            // The task is neither awaited nor observed. Init can return before LocalPCInfoData is
            // filled, and an exception inside the task never reaches the caller.
            Task.Factory.StartNew(() =>
            {
                //获取Cpu信息
                System.Collections.Generic.List<string> CpuInfoList = CpuMemoryHelper.GetCPUInfo();
                // Expects the first entry to hold the model and frequency separated by '@', and
                // the second the core count; a name without '@' leaves the frequency empty, and a
                // list shorter than two throws inside the task and leaves the fields partly set.
                string[] tempStr = CpuInfoList[0].Split('@');
                // For a first entry "X @ 3.20GHz", Split('@') gives "X " and " 3.20GHz". The parts
                // are not trimmed, so the model keeps its trailing space and the frequency its
                // leading space.
                DAL.LocalPCInfoData.Instance.CpuModel = tempStr[0];
                DAL.LocalPCInfoData.Instance.CpuCores = CpuInfoList[1];
                DAL.LocalPCInfoData.Instance.CpuFrequency = tempStr.Length > 1 ? tempStr[1] : "";
                // CpuDetail is always cleared to an empty string here.
                DAL.LocalPCInfoData.Instance.CpuDetail = "";
                //获取内存信息
                string MemorySingleFrequency = CpuMemoryHelper.GetMemoryinfo();
                // The memory text is stored exactly as returned, with no parsing.
                DAL.LocalPCInfoData.Instance.Memory = MemorySingleFrequency;
            });

            // On success reason stays empty, so callers can rely on it only when the method
            // returns false.
            reason = string.Empty;
            if (retCode == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                // Turns the SDK result code into readable text for the caller.
                reason = XmppResultHelper.DecXmppResult(retCode);
                return false;
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        /// <param name="reason">反初始化失败原因</param>
        /// <returns></returns>
        public static bool UnInit(out string reason)
        {
            // UnInit does no checks of its own; it passes on whatever result code the SDK returns.
            XmppEnum.XMPP_RESULT retCode = XmppHelper.XmppUninitSDK();
            reason = string.Empty;
            if (retCode == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(retCode);
                return false;
            }
        }

        /// <summary>
        /// 调用该函数发起登陆
        /// </summary>
        /// <param name="server">xmpp服务器地址 ip address </param>
        /// <param name="port">端口</param>
        /// <param name="user">账户</param>
        /// <param name="password">密码</param>
        /// <param name="verson">当前版本号</param>
        /// <param name="reason">登录失败原因_失败后进行的操作</param>
        public static bool Login(string server, string user, string password, string verson, out string reason, int port = 0)
        {
            // The checks run in order and stop at the first empty field. With both server and user
            // empty, only the server message is returned.
            reason = string.Empty;
            if (string.IsNullOrEmpty(server))
            {
                reason = "服务器地址为空";
                return false;
            }
            if (string.IsNullOrEmpty(user))
            {
                reason = "用户名为空";
                return false;
            }
            if (string.IsNullOrEmpty(password))
            {
                reason = "密码为空";
                return false;
            }
            if (string.IsNullOrEmpty(verson))
            {
                reason = "版本号为空";
                return false;
            }

            // port is passed through unchanged, 0 when omitted, and the resource type is always
            // the Windows PC one.
            XmppEnum.XMPP_RESULT retCode = XmppHelper.XmppLogin(server, port, user, password, XmppEnum.RESOURCE_TYPE.RESOURCE_WINDOWS_PC, verson);

            if (retCode == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                // DecXmppResult 回去String结果调用
                reason = XmppResultHelper.DecXmppResult(retCode);
                return false;
            }
        }

        /// <summary>
        /// 调用该接口发起退出登陆
        /// </summary>
        /// <param name="reason">退出登录失败原因</param>
        /// <returns></returns>
        public static bool Logout(out string reason)
        {
            // Like UnInit, Logout only translates the SDK result code.
            XmppEnum.XMPP_RESULT retCode = XmppHelper.XmppLogout();
            reason = string.Empty;
            if (retCode == XmppEnum.XMPP_RESULT.XMPP_RESULT_SUCCESS)
            {
                return true;
            }
            else
            {
                reason = XmppResultHelper.DecXmppResult(retCode);
                return false;
            }
        }

        /// <summary>
        /// 查询用户
        /// </summary>
        /// <param name="reason">查询用户失败原因</param>
        /// <param name="Number">输入查询账号，为空查询自己信息</param>
        /// <returns></returns>
        public static bool QueryUser(out string reason, string Number = "")
        {
            // This assignment is overwritten by the helper's out parameter; any failure text comes
            // from XmppUserinfoHelper.
            reason = string.Empty;
            return XmppUserinfoHelper.QueryUser(true, out reason, Number);
        }

        /// <summary>
        /// 添加联系人,别人收到联系人请求
        /// </summary>
        /// <param name="nickName">备注的昵称</param>
        /// <param name="number">联系人账户</param>
        /// <param name="autoAnswer">是否同意双方成为好友，默认不同意</param>
        /// <param name="reason">添加联系人失败原因</param>
        /// <returns></returns>
        public static bool AddContact(string nickName, string number, out string reason, bool autoAnswer = false)
        {
            // The nickname is checked before the account, so with both empty the caller sees only
            // the nickname message.
            reason = string.Empty;
            if (string.IsNullOrEmpty(nickName))
            {
                reason = "昵称为空";
                return false;
            }
            if (string.IsNullOrEmpty(number))
            {
                reason = "账号为空";
                return false;
            }

            // autoAnswer defaults to false and is forwarded unchanged.
            return XmppUserinfoHelper.AddContact(nickName, number, autoAnswer, out reason);
        }

        /// <summary>
        /// 批量获取联系人
        /// </summary>
        /// <param name="contactVersion">当前本地存储联系人版本号，获取后返回的就是最新版本号。第一次输入为空，或者0</param>
        /// <param name="reason">批量获取联系人失败原因</param>
        /// <returns></returns>
        public static bool GetContactBatch(string contactVersion, out string reason)
        {
            // The version string goes through unchecked, including null or empty for a first
            // fetch.
            reason = string.Empty;
            return XmppUserinfoHelper.GetContactBatch(contactVersion, out reason);
        }

        /// <summary>
        /// 修改联系人
        /// </summary>
        /// <param name="nickName">修改后备注的联系人昵称</param>
        /// <param name="number">联系人账号</param>
        /// <param name="newNumber">新账号</param>
        /// <param name="reason">修改失败的原因</param>
        /// <param name="autoAnswer">是否默认通过，添加好友对方将不会收到联系人添加通知</param>
        /// <returns></returns>
        public static bool UpdateContact(string nickName, string number, string newNumber, out string reason, bool autoAnswer = false)
        {
            // All three fields must be non-empty. The checks stop at the first empty one, in the
            // order nickname, account, new account.
            reason = string.Empty;
            if (string.IsNullOrEmpty(nickName))
            {
                reason = "昵称为空";
                return false;
            }
            if (string.IsNullOrEmpty(number))
            {
                reason = "账号为空";
                return false;
            }
            if (string.IsNullOrEmpty(newNumber))
            {
                reason = "新号码为空";
                return false;
            }

            return XmppUserinfoHelper.UpdateContact(nickName, number, newNumber, autoAnswer, out reason);
        }

        /// <summary>
        /// 删除联系人
        /// </summary>
        /// <param name="number">账号</param>
        /// <param name="reason">原因</param>
        /// <returns></returns>
        public static bool DeleteContact(string number, out string reason)
        {
            // Only the account is checked; the helper fills reason on any later failure.
            reason = string.Empty;
            if (string.IsNullOrEmpty(number))
            {
                reason = "账号为空";
                return false;
            }

            return XmppUserinfoHelper.DeleteContact(number, out reason);
        }

        /// <summary>
        /// 获取Web Token
        /// </summary>
        /// <param name="reason">获取Web Token失败原因</param>
        /// <returns></returns>
        public static bool GetWebToken(out string reason)
        {
            // No input is needed; success or failure and its reason come from XmppUserinfoHelper.
            reason = string.Empty;
            return XmppUserinfoHelper.GetWebToken(out reason);
        }

        /// <summary>
        /// 获取系统配置
        /// </summary>
        /// <param name="number">账号</param>
        /// <param name="reason">原因</param>
        /// <returns></returns>
        public static bool GetConfiguration(string number, out string reason)
        {
            // Unlike the contact methods, number is not checked here and is passed on even when
            // empty.
            reason = string.Empty;
            return XmppServerInfoHelper.GetConfigInfo(number, out reason);
        }

        /// <summary>
        /// 获取成员信息
        /// </summary>
        /// <param name="number">注册账户</param>
        /// <param name="reason">原因</param>
        /// <returns></returns>
        public static bool GetMemberInfo(string number, out string reason)
        {
            // number is likewise passed on unchecked to XmppServerInfoHelper.
            reason = string.Empty;
            return XmppServerInfoHelper.GetMemberInfo(number, out reason);
        }

    }
}
