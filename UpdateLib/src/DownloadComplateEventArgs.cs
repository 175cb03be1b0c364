using System;

namespace UpdateLib
{
    /// <summary>
    /// 下载完成参数
    /// </summary>
    public class DownloadComplateEventArgs : EventArgs
    {
        /// <summary>
        /// 更新包保存路径; null when the download failed
        /// </summary>
        public string UpdatePackPath { get; set; }
    }
}
