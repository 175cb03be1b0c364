using System.Runtime.InteropServices;
using CallService.MediaHelper;

namespace CallService.ServiceHelper
{
    /// <summary>
    /// Screen-capture controls of the native media library.
    /// </summary>
    internal class ShareScreenHelper
    {
        //暂停或恢复屏幕采集
        [DllImport(DLLPath.SDK_PATH, EntryPoint = "Media_SetScreenEnable", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool Media_SetScreenEnable(int peer_connection_id, bool enable);

        //按屏幕名称选择采集的屏幕
        [DllImport(DLLPath.SDK_PATH, EntryPoint = "Media_SetScreenSourceId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool Media_SetScreenSourceId(int peer_connection_id, string screen_name);
    }
}
