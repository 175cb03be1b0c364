using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// Field order defines the native layout; every field is private, so values are set only inside
    /// this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MediaAudioProcessingParam
    {
        /// <summary>
        /// Without MarshalAs these bools marshal as four-byte Windows BOOLs under the default
        /// rules.
        /// </summary>
        private bool preAmplifier_enabled;//启用一个在任何其他处理之前增加采集信号的预处理器
        private float preAmplifier_fixedGainFactor;

        /// <summary>
        /// Removes low-frequency content below about 70 Hz before the later stages.
        /// </summary>
        private bool highPassFilter_enabled;//去除70Hz以下的声音波形，手机麦克风收音杂音比较多

        private bool echoCanceller_enabled;//抗回声技术
        /// <summary>
        /// Chooses the mobile echo canceller instead of the PC one when true.
        /// </summary>
        private bool echoCanceller_mobileMode;//移动通迅网络AECM优于PC的AECEchoCanceller2

        private bool noiseSuppression_enabled;//启用噪声抑制
        private MediaEnum.MEDIA_NS_LEVEL noiseSuppression_level;

        // Enable the voice activity detector.  Even if this is disabled, the metric
        // isSpeech metric will be reported in the stats, but it will not have been
        // estimated.
        private bool voiceDetection_enabled;//声音侦测

        /// <summary>
        /// Gain controller 1 fields take effect only when this is enabled.
        /// </summary>
        private bool gainController1_enabled;//启用增益控制

        /// <summary>
        /// A bool here, although the name suggests a mode; the native side reads it as a four-byte
        /// value.
        /// </summary>
        private bool gainController1_mode;
        private int gainController1_targetLevelDbfs;//目标音量
        private int gainController1_compressionGainDb;
        private bool gainController1_enableLimiter;//增加峰值限幅器

        /// <summary>
        /// Minimum and maximum together bound the analog gain; the minimum should not exceed the
        /// maximum.
        /// </summary>
        private int gainController1_analogLevelMinimum;//限制最大和最小的增益量
        private int gainController1_analogLevelMaximum;//限制最大和最小的增益量

        /// <summary>
        /// The gain controller 2 fields below are a separate block from gain controller 1.
        /// </summary>
        private bool gainController2_enabled;
        private float gainController2_fixedDigital_gainDb;
        private bool gainController2_adaptiveDigital_enabled;
        private MediaEnum.MEDIA_AGC_LEVEL_ESTIMATOR gainController2_adaptiveDigital_levelEstimator;
        private bool gainController2_adaptiveDigital_useSaturationProtector;
        private float gainController2_adaptiveDigital_extraSaturationMargin_db;

        /// <summary>
        /// Kept for layout; removing it would shift every later field.
        /// </summary>
        private bool residualEchoDetector_enabled;//启用残余回波检测，已被废弃只作保留而已

        private bool levelEstimation_enabled;
    }
}
