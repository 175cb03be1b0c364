/*
 * Shared holder for text describing the local machine's CPU and memory, stored as strings with no
 * parsing or checks.
 */
using System;

namespace XmppService.DAL {
    internal class LocalPCInfoData {
        private LocalPCInfoData() {

        }
        public string CpuModel { get; set; }
        public string CpuCores { get; set; }
        public string CpuFrequency { get; set; }
        public string CpuDetail { get; set; }
        public string Memory { get; set; }

        public static LocalPCInfoData Instance = new Lazy<LocalPCInfoData>(() => new LocalPCInfoData()).Value;
    }
}
