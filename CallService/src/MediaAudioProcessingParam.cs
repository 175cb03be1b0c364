/*
 * Holds audio processing settings as a struct with sequential layout. Its fields are private, and
 * none of its members are declared here.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using CallService.Enum;

namespace CallService
{
    /// <summary>
    /// With sequential layout, fields are marshaled in declaration order, so reordering or
    /// inserting a field shifts every later field in the marshaled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct MediaAudioProcessingParam
    {    
        /// <summary>
        /// By default, each bool field here marshals as a 4-byte Win32 BOOL, not as a one-byte
        /// value.
        /// </summary>
        private bool preAmplifier_enabled;
        private float preAmplifier_fixedGainFactor;

        private bool highPassFilter_enabled;

        private bool echoCanceller_enabled;
        private bool echoCanceller_mobileMode;

        private bool noiseSuppression_enabled;
        /// <summary>
        /// Marshaled as its underlying int: 0 is low and 3 is very high.
        /// </summary>
        private MediaEnum.MEDIA_NS_LEVEL noiseSuppression_level;

        private bool voiceDetection_enabled;

        private bool gainController1_enabled;
        private bool gainController1_mode;
        private int gainController1_targetLevelDbfs;
        private int gainController1_compressionGainDb;
        private bool gainController1_enableLimiter;
        private int gainController1_analogLevelMinimum;
        private int gainController1_analogLevelMaximum;

        private bool gainController2_enabled;
        private float gainController2_fixedDigital_gainDb;
        private bool gainController2_adaptiveDigital_enabled;
        /// <summary>
        /// Marshaled as an int: 0 selects RMS and 1 selects peak estimation.
        /// </summary>
        private MediaEnum.MEDIA_AGC_LEVEL_ESTIMATOR gainController2_adaptiveDigital_levelEstimator;
        private bool gainController2_adaptiveDigital_useSaturationProtector;
        private float gainController2_adaptiveDigital_extraSaturationMargin_db;

        private bool residualEchoDetector_enabled;

        private bool levelEstimation_enabled;
    }

   
}
