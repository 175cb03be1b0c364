/*
 * Native cdecl callback delivering a single ICE_CONNECTION_STATE value named chglist.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnIceConnectionChanged(ICE_CONNECTION_STATE chglist);
}
