using System.Collections.Generic;

namespace UpdateLib
{
    /// <summary>
    /// Combines the running app's details with the newly found release. FileSize and FileMD5
    /// describe the package, and Urls may list several download addresses. This class does no
    /// validation.
    /// </summary>
    public class VersionInfo
    {
        /// <summary>
        /// 当前应用程序的运行目录 - 绝对路径
        /// </summary>
        public string CurrentAppRunDir { get; set; }

        /// <summary>
        /// 其他参数传递
        /// </summary>
        public string CurrentAppName { get; set; }

        /// <summary>
        /// 其他参数传递
        /// </summary>
        public string CurrentAppVer { get; set; }

        /// <summary>
        /// 发现的新版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 发现的新版本=> 显示的版本名
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// 发现新版本的文件大小
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// 验证文件的Md5
        /// </summary>
        public string FileMD5 { get; set; }

        /// <summary>
        /// 更新描述信息
        /// </summary>
        public string FileDesc { get; set; }

        /// <summary>
        /// 下载链接
        /// </summary>
        public List<string> Urls { get; set; }
    }
}
