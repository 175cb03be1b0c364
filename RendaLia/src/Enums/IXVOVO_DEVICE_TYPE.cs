namespace RendaLia.Enums
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum IXVOVO_DEVICE_TYPE
    {
        /// <summary>
        /// Values count from zero in declaration order and must stay aligned with the native side.
        /// </summary>
        IXVOVO_DEVICE_CAMERA = 0, //摄像头
        IXVOVO_DEVICE_MICPHONE,//麦克风
        IXVOVO_DEVICE_SPEAKER//扬声器
    };
}
