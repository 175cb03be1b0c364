/*
 * Native cdecl callback giving a pointer to count device-change entries.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnDeviceChanged(System.IntPtr chglist, int count);
}
