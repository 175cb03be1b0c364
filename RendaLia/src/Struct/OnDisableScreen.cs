/*
 * Parameterless cdecl callback; native code passes no data with it.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnDisableScreen();
}
