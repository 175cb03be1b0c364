/*
 * Native cdecl callback receiving a MemberInfo struct that is marshalled by value.
 */
using System.Runtime.InteropServices;
using RendaLia.Struct;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnMemberInfo(MemberInfo info);
}
