using System;
using NorriNor.Helpers;

namespace NorriNor.Models
{
    /// <summary>
    /// The program's settings: server, XMPP port and interface language. Loaded on first use from
    /// Config\SoftwareInfo.dat beside the exe; the settings screens change Instance and write it
    /// back with XmlHelper.Write.
    /// </summary>
    public class SoftwareInfoModel
    {
        private static readonly object obj = new object();

        private static SoftwareInfoModel instance;

        /// <summary>
        /// The settings read from Config\SoftwareInfo.dat, or the defaults below when that file is
        /// missing or unreadable.
        /// </summary>
        public static SoftwareInfoModel Instance
        {
            get
            {
                lock (obj)
                {
                    if (instance == null)
                    {
                        string path = AppDomain.CurrentDomain.BaseDirectory + @"Config\SoftwareInfo.dat";
                        instance = XmlHelper.Read<SoftwareInfoModel>(path) ?? new SoftwareInfoModel();
                    }
                    return instance;
                }
            }
        }

        public string SoftwareName { get; set; } = "IxvoVo";

        /// <summary>
        /// Base address of the web API ({GetSysConfigUrl}/restapi/...), and the server the login
        /// connects to.
        /// </summary>
        public string GetSysConfigUrl { get; set; } = "http://meeting.example";

        /// <summary>
        /// XMPP port; callers use 5222 when it is empty.
        /// </summary>
        public string Port { get; set; } = "5222";

        /// <summary>
        /// Interface language key, the name of its /Lang/{Language}.xaml dictionary.
        /// </summary>
        public string Language { get; set; } = "zh-cn";

        /// <summary>
        /// True when GetSysConfigUrl is a private-cloud server rather than the public service.
        /// </summary>
        public bool IsPrivate { get; set; }
    }
}
