namespace RendaLia.Enums
{
    /// <summary>
    /// 媒体相关枚举
    /// </summary>
    public class MediaEnum
    {
        /// <summary>
        /// 摄像头捕捉状态
        /// </summary>
        internal enum CAMERA_CAPTURE_STATE
        {
            /// <summary>
            ///  成功
            /// </summary>
            CAMERA_CAPTURE_SUCCESS = 0,
            /// <summary>
            /// 失败
            /// </summary>
            CAMERA_CAPTURE_FAIL = 1,
            /// <summary>
            /// 摄像头打开失败
            /// </summary>
            CAMERA_OPEN_FAIL = 2,
            /// <summary>
            /// 无摄像头
            /// </summary>
            NO_CAMERA = 3
        }

        /// <summary>
        ///  设备类型枚举
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// 摄像头
            /// </summary>
            Camera = 0,
            /// <summary>
            /// 麦克风
            /// </summary>
            Microphone = 1,
            /// <summary>
            /// 扬声器
            /// </summary>
            Speaker = 2
        }

        /// <summary>
        /// 音量增益 AGC测量级别
        /// </summary>
        internal enum MEDIA_AGC_LEVEL_ESTIMATOR
        {
            /// <summary>
            /// RMS
            /// </summary>
            MEDIA_AGC_LEVEL_ESTIMATOR_RMS = 0,
            /// <summary>
            /// 峰值
            /// </summary>
            MEDIA_AGC_LEVEL_ESTIMATOR_PEAK = 1
        }

        /// <summary>
        ///  音量增益 AGC模式
        /// </summary>
        internal enum MEDIA_AGC_MODE
        {
            /// <summary>
            /// 自适应-模拟
            /// </summary>
            MEDIA_AGC_MODE_ADAPTIVE_ANALOG = 0,
            /// <summary>
            /// 自适应-数字
            /// </summary>
            MEDIA_AGC_MODE_ADAPTIVE_DIGITAL = 1,
            /// <summary>
            /// 固定-数字
            /// </summary>
            MEDIA_AGC_MODE_FIXED_DIGITAL = 2
        };

        /// <summary>
        /// 降噪等级
        /// </summary>
        internal enum MEDIA_NS_LEVEL
        {
            /// <summary>
            /// 低级
            /// </summary>
            MEDIA_NS_LEVEL_LOW = 0,
            /// <summary>
            /// 中等
            /// </summary>
            MEDIA_NS_LEVEL_MODERATE = 1,
            /// <summary>
            /// 高级
            /// </summary>
            MEDIA_NS_LEVEL_HIGH = 2,
            /// <summary>
            /// 超级
            /// </summary>
            MEDIA_NS_LEVEL_VERYHIGH = 3
        }
    }
}
