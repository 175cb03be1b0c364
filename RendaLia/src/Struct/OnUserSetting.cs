/*
 * Native cdecl callback passing user settings as a raw pointer for the handler to read.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnUserSetting(System.IntPtr info);
}
