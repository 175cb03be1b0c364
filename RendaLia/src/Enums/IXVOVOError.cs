namespace RendaLia.Enums
{
    /// <summary>
    /// IxvoVo错误码
    /// </summary>
    public enum IXVOVOError
    {
        /// 成功
        IXVOVOError_SUCCESS = 0, 
        /// 未初始化
        IXVOVOError_UNINITIALIZE,
        /// 不合法的参数
        IXVOVOError_INVALID_PARAMETER,
        /// 操作失败
        IXVOVOError_FAILED
    };
}
