/*
 * Declares the entry points of the native XMPP library, which start and stop the SDK, log in and
 * out, and send call, conference, user and server messages. Each message is an action name plus a
 * content string. Every call uses Cdecl with CharSet.Unicode, so strings go over as UTF-16. Each
 * returns an XMPP_RESULT, which callers turn into text with XmppResultHelper.DecXmppResult.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;
using RendaLia.Struct;

namespace RendaLia.Helpers.XmppHelper
{
    /// <summary>
    /// Xmpp方法内部调用
    /// </summary>
    public class XmppHelper
    {
        const string SDK_PATH = "ixvovo_xmpp.dll";

        /// <summary>
        /// Hands the callback interface to the native SDK; XmppUninitSDK is the matching shutdown
        /// call.
        /// </summary>
        [DllImport(SDK_PATH, EntryPoint = "XmppInitSDK", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppInitSDK(XmppCallbackInterface callbackInterface);

        [DllImport(SDK_PATH, EntryPoint = "XmppUninitSDK", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppUninitSDK();

        [DllImport(SDK_PATH, EntryPoint = "XmppLogin", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppLogin(string server, int port, string user, string password, XmppEnum.RESOURCE_TYPE type, string version);

        [DllImport(SDK_PATH, EntryPoint = "XmppLogout", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppLogout();

        /// <summary>
        /// XmppP2PHelper passes null content for actions that have no body, and the marshaller
        /// sends that as a null pointer.
        /// </summary>
        [DllImport(SDK_PATH, EntryPoint = "XmppSendCallInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendCallInfo(string action, string to, string sid, string content);

        [DllImport(SDK_PATH, EntryPoint = "XmppSendConfInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendConfInfo(string action, string room, string content);

        /// <summary>
        /// XmppUserinfoHelper.GetWebToken calls this with null content; the other user requests
        /// pass serialized JSON.
        /// </summary>
        [DllImport(SDK_PATH, EntryPoint = "XmppSendUserInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendUserInfo(string action, string content);

        [DllImport(SDK_PATH, EntryPoint = "XmppSendServerInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern XmppEnum.XMPP_RESULT XmppSendServerInfo(string action, string content);
    }
}
