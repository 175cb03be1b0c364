namespace NorriNor.Models.Conference
{
    /// <summary>
    /// Kinds of meeting member that the member list treats apart, by name.
    /// </summary>
    public enum MemberTypeEnum
    {
        /// <summary>
        /// 无线投屏
        /// </summary>
        WirelessShare,
    }
}
