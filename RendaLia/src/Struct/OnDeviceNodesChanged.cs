/*
 * Parameterless callback invoked by native code with the cdecl convention.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnDeviceNodesChanged();
}
