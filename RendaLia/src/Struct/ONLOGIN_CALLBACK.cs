/*
 * Login status callback that native code invokes as cdecl; strErr arrives as an ANSI string.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    //用户登录的状态提示
    public delegate void ONLOGIN_CALLBACK(LOGIN_MESSAGE state, string strErr);
}
