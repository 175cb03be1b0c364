/*
 * Declares P/Invoke entry points into the native media library for listing and selecting speakers,
 * microphones and cameras, excluding a window from screen capture, and switching video, audio,
 * speaker and echo cancellation per peer connection. The name-listing calls take a caller-supplied
 * StringBuilder and a size, and pass the count by reference so the native side can write a value
 * back. Speaker and microphone selection each pair a synchronous extern with a wrapper. The
 * wrapper either calls the extern directly or queues it on a thread-pool task, and it discards the
 * native bool result in both cases.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using CallService;

namespace CallService.MediaHelper
{
    class DeviceHelper
    {

        #region 扬声器
        /// <summary>
        /// The Unicode charset marshals DeviceNames as a wide-character buffer that the native call
        /// can fill in place.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_GetAudioSpeakerNames")]
        internal extern static bool Media_GetAudioSpeakerNames(StringBuilder DeviceNames, int size, ref int Count);

        /// <summary>
        /// No CharSet is given, so speaker_name marshals with the DllImport default (Ansi), unlike
        /// the Unicode listing calls; the default argument passes an empty string, not null.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetAudioSpeakerDevice")]
        internal extern static bool Media_SetAudioSpeakerDeviceSync(int peerConnectionId, int index, string speaker_name = "");

        /// <summary>
        /// Defaults to fire-and-forget; pass isSync true when the caller must know the device
        /// switch has finished before continuing.
        /// </summary>
        internal static void Media_SetAudioSpeakerDevice(int peerConnectionId, int index, string speaker_name = "", bool isSync = false)
        {
            // Blocks the calling thread until the native call returns.
            if (isSync)
                Media_SetAudioSpeakerDeviceSync(peerConnectionId, index, speaker_name);
            else
            {
                // The task is neither returned nor awaited, so the caller cannot see its result or
                // exceptions, and two quick calls may reach the native side in either order.
                Task.Factory.StartNew(() =>
                {
                    Media_SetAudioSpeakerDeviceSync(peerConnectionId, index, speaker_name);
                });
            }
        }
        #endregion

        #region 麦克风
        /// <summary>
        /// Same buffer and count contract as the speaker listing, using the microphone entry point.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_GetAudioMicrophoneNames")]
        internal extern static bool Media_GetAudioMicrophoneNames(System.Text.StringBuilder DeviceNames, int size, ref int count);

        /// <summary>
        /// Like the speaker setter, mic_name uses the default Ansi marshalling and defaults to an
        /// empty string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetAudioMicrophoneDevice")]
        internal extern static bool Media_SetAudioMicrophoneDeviceSync(int peerConnectionId, int index, string mic_name = "");

        /// <summary>
        /// Same sync/async split as Media_SetAudioSpeakerDevice.
        /// </summary>
        internal static void Media_SetAudioMicrophoneDevice(int peerConnectionId, int index, string mic_name = "", bool isSync = false)
        {
            if (isSync)
                Media_SetAudioMicrophoneDeviceSync(peerConnectionId, index, mic_name);
            else
            {
                // Fire-and-forget, as on the speaker path: ordering between overlapping calls is
                // not guaranteed.
                Task.Factory.StartNew(() =>
                {
                    Media_SetAudioMicrophoneDeviceSync(peerConnectionId, index, mic_name);
                });
            }
        }
        #endregion

        #region 摄像头
        /// <summary>
        /// Unicode buffer and by-reference count, as with the audio listings.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_GetVideoDevices")]
        internal extern static bool Media_GetVideoDevices(System.Text.StringBuilder deviceNames, int size, ref int count);


        /// <summary>
        /// The window handle goes through as a raw IntPtr, and device_name defaults to null,
        /// whereas the audio setters default to "".
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetVideoCapturer")]
        internal extern static bool Media_SetVideoCapturer(int peerConnectionId, int index, IntPtr Hwnd, string device_name = null);
        #endregion

        #region 屏幕
        /// <summary>
        /// Passes a window handle for the screen-sharing path on the given peer connection.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetScreenExcludedWindow")]
        internal extern static bool Media_SetScreenExcludedWindow(int peerConnectionId, IntPtr Hwnd);
        #endregion

        /// <summary>
        /// Each bool argument and return value here uses default P/Invoke bool marshalling, which
        /// is a 4-byte Win32 BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetVideoEnable")]
        internal extern static bool Media_SetVideoEnable(int peerConnectionId, bool enable);

        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetAudioEnable")]
        internal extern static bool Media_SetAudioEnable(int peerConnetionId, bool enable);

        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetSpeakerEnable")]
        internal extern static bool Media_SetSpeakerEnable(int peerConnectionId, bool enable);

        /// <summary>
        /// The integer type is passed through unchanged; its meaning is defined on the native side.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DLLPath.SDK_PATH, CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "Media_SetAudioAec")]
        internal extern static bool Media_SetAudioAec(int peerConnectionId, int type);
    }
}
