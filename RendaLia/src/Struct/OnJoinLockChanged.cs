/*
 * Native cdecl callback carrying the room's new join-lock flag as a BOOL.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnJoinLockChanged(bool islock);
}
