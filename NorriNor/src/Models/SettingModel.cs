


namespace NorriNor.Models

{
    /// <summary>
    /// Process-wide device and window settings held in static members, so every reader shares one
    /// copy.
    /// </summary>
    public class SettingModel

    {

        /// <summary>
        /// 是否打开视频设备
        /// </summary>
        public static bool IsOpenVideoDevice = true;

        /// <summary>
        /// 视频设备索引
        /// </summary>
        public static int VideoDeviceIndex = 0;

        /// <summary>
        /// 是否打开音频扬声器
        /// </summary>
        public static bool IsOpenAudioSpeaker = true;

        /// <summary>
        /// 默认音频扬声器设备索引
        /// </summary>
        public static int AudioSpeakerIndex = 0;

        /// <summary>
        /// 是否打开音频麦克风
        /// </summary>
        public static bool IsOpenAudioMicrophone = true;

        /// <summary>
        /// 默认音频麦克风设备索引
        /// </summary>
        public static int AudioMicrophoneIndex = 0;

        /// <summary>

        /// 声像图小屏下标

        /// </summary>

        public static int ScreenIndex { get; set; }



        /// <summary>

        /// 进入会议窗口模式 0, 悬浮小屏；1, 悬浮正常；2, 普通窗口

        /// </summary>

        public static int ConferenceWinMode { get; set; }

    }

}
