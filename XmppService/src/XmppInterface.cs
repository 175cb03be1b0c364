/*
 * Declares the delegate types that the native XMPP library calls back through, and a struct that
 * groups one delegate of each type. Every delegate uses the Cdecl convention with UTF-16 strings,
 * and each struct field is marshaled as a raw function pointer. A struct lays out its fields
 * sequentially by default, so the field order is the native order, and reordering, adding or
 * removing a field shifts every later slot. Any delegate placed in the struct must stay referenced
 * from managed code, for example in a static field, for as long as native code may call it.
 */
using System.Runtime.InteropServices;
using XmppService.Model;
using XmppService.XmppEnum;

namespace XmppService
{
    // The callback types of the table below: the native side calls them with the same calling
    // convention and string charset as the imports in XmppHelper.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppLogin(LoginStateEnum state, LoginErrorEnum error, string reason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvCallInfo(string action, string from, string sid, string version, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvConfInfo(string action, string room, string content);

    /// <summary>
    /// Matches OnXmppRecvUserInfoCallback.userInfo, which parses its content synchronously on the
    /// calling thread.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvUserInfo(string action, string content);

    /// <summary>
    /// Matches OnXmppRecvServerInfoCallback.serverInfo, which moves its handling onto a thread-pool
    /// task.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppRecvServerInfo(string action, string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppOperatorSuccess(string content);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal delegate void OnXmppOperatorError(string content, string reason);

    /// <summary>
    /// 暴露给C#层调用的接口，包括初始化、登入登出以及方法
    /// </summary>
    internal struct XmppCallbackInterface
    {
        /// <summary>
        /// 登入登出
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppLogin onXmppLogin;

        /// <summary>
        /// 接收拜访呼叫
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvCallInfo onXmppRecvCallInfo;

        /// <summary>
        /// 接收会议消息
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvConfInfo onXmppRecvConfInfo;

        /// <summary>
        /// 获得用户信息
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvUserInfo onXmppRecvUserInfo;

        /// <summary>
        /// 获得服务器信息
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppRecvServerInfo onXmppRecvServerInfo;

        /// <summary>
        /// 成功事件
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppOperatorSuccess onXmppOperatorSuccess;

        /// <summary>
        /// 操作失败事件
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal OnXmppOperatorError onXmppOperatorError;
    }
}

namespace XmppService.Model
{
    /// <summary>
    /// 定义会议中proxy的Id类型
    /// </summary>
    public enum IDTypeEnum
    {
        /// <summary>
        /// Values follow declaration order from zero, so ROOM_ID_HOST is 1 and ROOM_ID_COHOST is 2.
        /// </summary>
        ROOM_ID_PUBLISHER = 0,
        ROOM_ID_HOST,
        ROOM_ID_COHOST
    }
}
