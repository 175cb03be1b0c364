namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示给自己发送的主控指令
    /// </summary>
    public enum HostCommandEnum
    {
        //请求离开会议
        RequestLeaveRoom = 0,

        //请求打开摄像头
        RequestOpenCam,

        //请求关闭摄像头
        RequestCloseCam,

        //请求打开麦克风
        RequestOpenMic,

        //请求关闭麦克风
        RequestCloseMic,

        //请求打开扬声器
        RequestOpenSpeaker,

        //请求关闭扬声器
        RequestCloseSpeaker
    }
}
