/*
 * Native cdecl callback with a clear-all flag, version and list pointers, and a count.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnGetContact(bool allclean, System.IntPtr contactver, System.IntPtr contactlist, int count);
}
