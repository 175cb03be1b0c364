using System;

namespace CallService.Enum
{
    /// <summary>
    /// Values are fixed explicitly, so renumbering changes what peers or stored settings mean.
    /// </summary>
    public enum MemberControlEnum
    {
        LeaveRoom = 0,
        OpenVideo = 1,          //打开视频
        CloseVideo = 2,         //关闭视频
        OpenMicrophone = 3,     //打开麦克风
        CloseMicrophone = 4,    //关闭麦克风
        OpenSpeaker = 5,        //打开声音
        CloseSpeaker = 6,       //关闭声音
    }

    /// <summary>
    /// Explicit values 0 to 2; AUTO_AEC lets the system pick the mode, NONE_AEC disables
    /// cancellation.
    /// </summary>
    public enum AudioAECType
    {
        AUTO_AEC = 0, /**< 系统自动选择回声消除效果较好的模式.  */
        SOFTWARE_AEC = 1, /**< 软件回声消除模式.  */
        NONE_AEC = 2, /**< 不进行回声消除.  */
    }
    /// <summary>
    /// Ordinals follow declaration order, so inserting a member shifts every value after it.
    /// </summary>
    public enum RecordStyleEnum
    {
        StartRecord,//开始录制
        UpdateRecord,//更改录制模式
        SuspendRecord,//暂停录制
        RecoveryRecord,//恢复录制
        StopRecord,//停止录制
    }
    public enum CameraErrEnum
    {
        Camera_Captrue_Fail,
        Camera_Open_Fail,
        No_Camera
    }
    /// <summary>
    /// Each member encodes both devices at once, giving four combinations instead of two flags.
    /// </summary>
    public enum MIC_CAMERA_STATE
    {
        MIC_CAMERA_OPEN,
        MIC_OPEN_CAMERA_CLOSE,
        MIC_CLOSE_CAMERA_OPEN,
        MIC_CAMERA_CLOSE
    }
    public enum RequestVideoStreamType
    {
        Up,
        Add,
        Delete
    }

    /// <summary>
    /// Each Enable value is followed by its Disable value, and explicit numbers keep the pairs
    /// stable.
    /// </summary>
    public enum RoomControlEnum
    {
        ResetHost = 0,                                      //重置主持人
        EnableHostAccessLock = 1,                           //主持人接入锁定
        DisEnableHostAccessLock = 2,                        //关闭主持人接入锁定
        EnableJoinLock = 3,                                 //再入会议室锁定
        DisEnableJoinLock = 4,                              //关闭再入会议室锁定
        MuteAll = 5,									    //全体静音
        UnmuteAll = 6,									    //全体解除静音
        EnablePsLock = 7,									//开启会议密码锁定
        DisEnablePsLock = 8,							    //关闭会议密码锁定
        SetCoHost = 9,									    //设置联席主持人
        CancelCoHost = 10,								    //取消联席主持人
        SetPresenter = 11,								    //设置会议主讲
        CancelPresenter = 12,							    //取消会议主讲
        SetChatPermission = 13,						        //设置聊天权限
    }

    public enum WirelessShareType
    {
        VideoCall,
        Conference
    }
    /// <summary>
    /// 媒体相关枚举
    /// </summary>
    public class MediaEnum
    {
        /// <summary>
        /// 设备类型, numbered as the device lists are kept: 0 camera, 1 microphone, 2 speaker
        /// </summary>
        public enum DeviceType
        {
            Camera = 0,
            Microphone = 1,
            PlayDevice = 2
        }

        /// <summary>
        /// 降噪等级
        /// </summary>
        public enum MEDIA_NS_LEVEL
        {
            MEDIA_NS_LEVEL_LOW = 0,
            MEDIA_NS_LEVEL_MODERATE = 1,
            MEDIA_NS_LEVEL_HIGH = 2,
            MEDIA_NS_LEVEL_VERYHIGH = 3
        }

        /// <summary>
        /// 音量增益 AGC测量级别
        /// </summary>
        public enum MEDIA_AGC_LEVEL_ESTIMATOR
        {
            MEDIA_AGC_LEVEL_ESTIMATOR_RMS = 0,
            MEDIA_AGC_LEVEL_ESTIMATOR_PEAK = 1
        }

        /// <summary>
        /// 编码器类型; the first commit names none of its values
        /// </summary>
        public enum ENCODER_TYPE
        {
        }

        /// <summary>
        /// 编码模式
        /// </summary>
        public enum ENCODER_MODE
        {
            ENCODER_INNER = 0,
            ENCODER_EXTERNAL = 1
        }
    }
}
