/*
 * Native cdecl callback handing over contact data as a raw pointer.
 */
using System.Runtime.InteropServices;
using RendaLia.Struct;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnEnterpriseContactChanged(System.IntPtr info);
}
