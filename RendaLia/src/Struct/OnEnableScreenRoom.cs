/*
 * Native cdecl callback whose only argument is a BOOL success flag.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnEnableScreenRoom(bool success);
}
