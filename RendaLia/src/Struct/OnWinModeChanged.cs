using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// Native cdecl callback delivering the new ROOM_WIN_MODE value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnWinModeChanged(ROOM_WIN_MODE mode);
}
