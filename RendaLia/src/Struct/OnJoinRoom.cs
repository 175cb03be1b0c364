/*
 * Native cdecl callback with a join result flag, a ROOM_ERROR code and a raw status pointer.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnJoinRoom(bool success, ROOM_ERROR error, System.IntPtr status);
}
