namespace NorriNor.Controls.Base
{
    /// <summary>
    /// 验证类型
    /// </summary>
    public enum ValidType
    {
        /// <summary>
        /// Kind of input a field is checked against.
        /// </summary>
        Phone,
        Email
    }
}
