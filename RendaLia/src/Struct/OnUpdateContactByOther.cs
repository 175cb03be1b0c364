/*
 * Native cdecl callback with a ContactUpdateInfo passed by value and an ANSI version string.
 */
using System.Runtime.InteropServices;
using RendaLia.Struct;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnUpdateContactByOther(ContactUpdateInfo contact, string contactver);
}
