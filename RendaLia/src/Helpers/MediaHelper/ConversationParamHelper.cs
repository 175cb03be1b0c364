/*
 * Declares native calls of the media library that tune an existing connection: video encoder and
 * capture limits, plus reading and writing the audio processing settings held in a
 * MediaAudioProcessingParam struct.
 */
using RendaLia.Struct;

namespace RendaLia.Helpers.MediaHelper
{
    internal class ConversationParamHelper
    {
        /// <summary>
        /// The attributes below use this local copy of the library name, which is separate from the
        /// other constants and literals that name the same file.
        /// </summary>
        const string SDK_PATH = "ixvovo_media.dll";

        [System.Runtime.InteropServices.DllImport(SDK_PATH, EntryPoint = "Media_SetVideoEncoderParam", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetVideoEncoderParam(int peer_connection_id, string id, int width, int height,int fps, int bps);

        [System.Runtime.InteropServices.DllImport(SDK_PATH, EntryPoint = "Media_SetMaxCapture", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetMaxCapture(int peer_connection_id, int width, int height, int fps);

        /// <summary>
        /// The param struct is passed by ref, so the values the native side writes into it come
        /// back to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(SDK_PATH, EntryPoint = "Media_GetAudioProcessingParam", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_GetAudioProcessingParam(int peer_connection_id, ref MediaAudioProcessingParam mediaAudioProcessingParam);

        /// <summary>
        /// Unlike the getter, this passes the struct by value, so any change the native side makes
        /// to it does not reach the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(SDK_PATH, EntryPoint = "Media_SetAudioProcessingParam", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern bool Media_SetAudioProcessingParam(int peer_connection_id, MediaAudioProcessingParam config);
    }
}
