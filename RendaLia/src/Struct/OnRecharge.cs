/*
 * Native cdecl callback whose only argument is a single BOOL flag.
 */
using RendaLia.Enums;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnRecharge(bool info);
}
