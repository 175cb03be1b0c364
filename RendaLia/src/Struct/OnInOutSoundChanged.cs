/*
 * Native cdecl callback carrying the new in/out sound flag as a BOOL.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnInOutSoundChanged(bool sound);
}
