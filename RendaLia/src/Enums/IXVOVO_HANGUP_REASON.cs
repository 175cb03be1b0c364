namespace RendaLia.Enums
{
    /// <summary>
    /// 挂机类型
    /// </summary>
    public enum IXVOVO_HANGUP_REASON
    {
        /// <summary>
        /// Zero is a normal hang-up; only the nonzero values report a failure reason.
        /// </summary>
        IXVOVO_HANGUP_SUCCESS = 0,  //正常挂机
        IXVOVO_HANGUP_BUSY,        //忙线中
        IXVOVO_HANGUP_DECLINE,     //拒绝
        IXVOVO_HANGUP_INCOMPATIBLE_PARAMETERS      //参数不兼容
    };
}
