/*
 * Native cdecl callback receiving a UserSetting by value, with its strings converted from UTF-16.
 */
using RendaLia.Enums;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnExpiration(UserSetting info);
}
