using CallService.Enum;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace CallService.MediaHelper
{
    internal class ConversationParamHelper
    {
        private const string SDK_PATH = "ixvovo_media.dll";
        //修改视频采集的参数——这个函数比较特殊，对应接口源码已经屏蔽，不建议使用
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SetVideoEncoderParam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SetVideoEncoderParam(int peer_connection_id, int id, int width, int height, int fps, int bps);

		//修改相机的采集参数
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SetCameraCaptureParam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void Media_SetCameraCaptureParamSync(int peer_connection_id, int width, int height, int fps);

        [DllImport("ixvovo_media.dll", EntryPoint = "Media_GetCameraCaptureParam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Media_GetCameraCaptureParam(int peer_connection_id, ref int width, ref int height, ref int fps);

        //设备切换
        [DllImport("ixvovo_media.dll", EntryPoint = "Media_SetMaxCapture", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SetMaxCapture(int peer_connection_id, int width, int height, int fps);

		///获取高级音频的参数
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_GetAudioProcessingParam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_GetAudioProcessingParam(int peer_connection_id, ref MediaAudioProcessingParam mediaAudioProcessingParam);

		///设置高级音频的参数（NS，AGC、)
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SetAudioProcessingParam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SetAudioProcessingParam(int peer_connection_id, MediaAudioProcessingParam config);

		/// <summary>
		/// opengl实现分辨率缩放
		/// 编码模式的切换
		/// ENCODER_INNER
		/// ENCODER_EXTERNAL
		/// </summary>
		[DllImport("ixvovo_media.dll", EntryPoint = "Media_SetEncoder", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		internal static extern bool Media_SetEncoder(int peer_connection_id, MediaEnum.ENCODER_TYPE encoder_type, MediaEnum.ENCODER_MODE encoder_mode);
        internal static void Media_SetCameraCaptureParam(int peer_connection_id, int width, int height, int fps, bool isSync = false)
        {
            if (isSync)
                Media_SetCameraCaptureParamSync(peer_connection_id, width, height, fps);
            else
            {
                Task.Factory.StartNew(() =>
                {
                    Media_SetCameraCaptureParamSync(peer_connection_id, width, height, fps);
                });
            }
        }
	}
}
