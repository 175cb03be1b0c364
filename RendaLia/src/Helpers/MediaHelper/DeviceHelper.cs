/*
 * Declares native calls of the media library for local devices: listing speaker, microphone and
 * camera names, picking one of them by index for a connection, and turning video, microphone and
 * speaker on or off. A Get call fills a StringBuilder that the caller supplies and reports the
 * device total through its ref int. The matching Set call takes an index together with the
 * connection ID. The enable calls take a bool, and true turns the device on.
 */
namespace RendaLia.Helpers.MediaHelper
{
    /// <summary>
    /// No state is kept here. In the Get methods, CharSet.Unicode makes the StringBuilder a UTF-16
    /// buffer that the native side writes into in place, so the size passed must not exceed the
    /// capacity the caller gave the builder. The count is written back through ref. The Set methods
    /// declare no CharSet, which changes nothing because they take no strings.
    /// Media_SetVideoCapturer also passes a window handle as an IntPtr. The bool arguments and
    /// results are marshalled as 4-byte Win32 BOOL values.
    /// </summary>
    internal class DeviceHelper
    {
        /// <summary>
        /// 获取扬声器设备名称
        /// </summary>
        /// <param name="DeviceNames">ref SB</param>
        /// <param name="size">cout</param>
        /// <param name="Count">ref int(设备总数)</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_GetAudioSpeakerNames", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_GetAudioSpeakerNames(System.Text.StringBuilder DeviceNames, int size, ref int Count);

        /// <summary>
        /// 设置扬声器
        /// </summary>
        /// <param name="peerConnectionId">连接ID</param>
        /// <param name="index">设备索引</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetAudioSpeakerDevice", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool Media_SetAudioSpeakerDevice(int peerConnectionId, int index);

        /// <summary>
        /// 获取麦克风设备名称
        /// </summary>
        /// <param name="DeviceNames">ref SB</param>
        /// <param name="size">count</param>
        /// <param name="count">ref int(设备总数)</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_GetAudioMicrophoneNames", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_GetAudioMicrophoneNames(System.Text.StringBuilder DeviceNames, int size, ref int count);

        /// <summary>
        /// 设置麦克风
        /// </summary>
        /// <param name="peerConnectionId">连接ID</param>
        /// <param name="index">设备索引</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetAudioMicrophoneDevice", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool Media_SetAudioMicrophoneDevice(int peerConnectionId, int index);


        /// <summary>
        /// 获取视频设备名称
        /// </summary>
        /// <param name="deviceNames">ref SB</param>
        /// <param name="size">count</param>
        /// <param name="count">int 视频设备数量</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_GetVideoDevices", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_GetVideoDevices(System.Text.StringBuilder deviceNames, int size, ref int count);

        /// <summary>
        /// 设置视频设备
        /// </summary>
        /// <param name="peerConnectionId">连接ID</param>
        /// <param name="index">设备索引</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetVideoCapturer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern bool Media_SetVideoCapturer(int peerConnectionId, int index,System.IntPtr Hwnd);

        /// <summary>
        /// 设置视频静音
        /// </summary>
        /// <param name="peerConnectionId">连接ID</param>
        /// <param name="enable">True:开启/False:静音</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetVideoEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetVideoEnable(int peerConnectionId, bool enable);

        /// <summary>
        /// 设置麦克风静音
        /// </summary>
        /// <param name="peerConnetionId">连接ID</param>
        /// <param name="enable">True:开启/False:静音</param>
        /// <returns>成功/失败</returns>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetAudioEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetAudioEnable(int peerConnetionId, bool enable);

        /// <summary>
        /// 设置扬声器静音
        /// </summary>
        /// <param name="peerConnectionId">连接ID</param>
        /// <param name="enable">True:开启/False:静音</param>
        [System.Runtime.InteropServices.DllImport("ixvovo_media.dll", EntryPoint = "Media_SetSpeakerEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetSpeakerEnable(int peerConnectionId, bool enable);
    }
}
