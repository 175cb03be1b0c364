using System;

namespace UpdateLib
{
    /// <summary>
    /// 下载进度变化参数
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 当前进度（百分比）
        /// </summary>
        public int CurrentValue { get; set; }
    }
}
