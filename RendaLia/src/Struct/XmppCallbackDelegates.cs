using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    // Callback types of XmppCallbackInterface (CallbackStructure.cs), shaped as the handlers in
    // Services/OnXmpp*Callback.cs take them; ixvovo_xmpp.dll speaks UTF-16 (Helpers/XmppHelper).

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppLogin(XmppEnum.LOGIN_STATE state, XmppEnum.LOGIN_ERROR error, string reason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvCallInfo(string action, string from, string sid, string version, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvConfInfo(string action, string room, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvUserInfo(string action, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvServerInfo(string action, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppOperatorSuccess(string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppOperatorError(string content, string reason);
}
