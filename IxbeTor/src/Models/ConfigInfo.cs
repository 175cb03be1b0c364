/*
 * Holds a single configuration value, mzNumber, kept as a string.
 */
namespace IxbeTor.Models
{
    public class ConfigInfo
    {
        /// <summary>
        /// 虚拟会议号
        /// </summary>
        public string mzNumber { get; set; }
    }
}
