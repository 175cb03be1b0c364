/*
 * Native cdecl callback reporting a USB add or remove as a USB_CHANGE_TYPE value.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnUsbChanged(USB_CHANGE_TYPE type);
}
