/*
 * Native cdecl callback receiving one APP_SOURCE_TYPE value identifying the source.
 */
using RendaLia.Enums;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnRefuseByOther(APP_SOURCE_TYPE source);
}
