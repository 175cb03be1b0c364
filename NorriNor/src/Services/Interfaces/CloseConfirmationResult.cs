namespace NorriNor.Services.Interfaces
{
    /// <summary>
    /// 自定义弹窗测试方法类型
    /// </summary>
    public enum CloseConfirmationResult
    {
        /// <summary>
        /// The user's answer in the close confirmation dialog.
        /// </summary>
        ConfirmClose,  // 确认关闭
        CancelClose    // 取消关闭
    }
}
