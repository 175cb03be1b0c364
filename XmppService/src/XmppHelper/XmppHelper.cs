/*
 * Declares entry points of the native library named by SDK_PATH for initializing, logging in and
 * out, sending call, conference, contact and server messages, checking server support and setting
 * presence. Every import uses Unicode marshaling and the Cdecl calling convention, so .NET strings
 * travel as UTF-16 and a null string reaches native code as a null pointer. Most imports return
 * XMPP_RESULT, which callers compare with XMPP_RESULT_SUCCESS. XmppIsSupportCall and
 * XmppSetPresence instead return a plain int and are public, while the rest are internal.
 */
using System.Runtime.InteropServices;

namespace XmppService.XmppHelper
{
    using XmppService.Enum;

    public class XmppHelper
    {
        /// <summary>
        /// The DLL is looked up by this file name through the normal native library search when an
        /// import is first called, so a missing file shows up then as a DllNotFoundException.
        /// </summary>
        private const string SDK_PATH = "ixvovo_xmpp.dll";

        #region "全局方法"

        //SDK初始化
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppInitSDK(XmppCallbackInterface callbackInterface);

        //SDK释放
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppUninitSDK();

        #endregion

        #region "登录/注销"

        /// <summary>
        /// 登录xmpp服务器
        /// </summary>
        /// <param name="server">服务器域名或者IP</param>
        /// <param name="user">用户的自然号，普通号码，webrtc号码</param>
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppLogin(string server, int port, string user, string password, XmppService.XmppEnum.LoginResourceType type, string version);

        /// <summary>
        /// 注销登录
        /// </summary>
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppLogout();

        #endregion

        #region "点对点"

        /// <summary>
        /// Carries one call action: action names the step, and the JSON body goes in content, which
        /// may be null.
        /// </summary>
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendCallInfo(string action, string to, string sid, string version, string content);

        #endregion

        #region "会议"

        //创建会议发送
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendConfInfo(string action, string room, string number, string content);

        #endregion

        #region "客户端服务"

        //联系人操作
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendUserInfo(string action, string content);

        #endregion

        #region "服务器服务"
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendServerInfo(string action, string content);

        #endregion

        #region "工具方法"

        //查看是否支持该服务器
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int XmppIsSupportCall(string version);

        //设置应用层状态
        [DllImport(SDK_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int XmppSetPresence(XmppService.XmppEnum.UserState userState);

        #endregion
    }
}
