/*
 * Native cdecl callback carrying the new all-mute flag as a four-byte BOOL.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnAllMuteChanged(bool mute);
}
