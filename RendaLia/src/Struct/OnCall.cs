/*
 * Native cdecl callback that reports call progress as one CALL_MESSAGE value.
 */
using RendaLia.Enums;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    //呼叫的回调函数
    public delegate void OnCall(CALL_MESSAGE type);
}
