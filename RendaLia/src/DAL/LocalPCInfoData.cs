/*
 * Process-wide singleton holding CPU and memory details as plain strings. Each property is null
 * until something assigns it, and no parsing or units are applied here.
 */
using System;

namespace RendaLia.DAL
{
    class LocalPCInfoData
    {
        public static LocalPCInfoData Instance = new Lazy<LocalPCInfoData>(() => new LocalPCInfoData()).Value;
        private LocalPCInfoData() { }
        public string CpuModel { get;set;}
        public string CpuCores { get; set; }
        public string CpuFrequency { get; set; }
        public string CpuDetail { get; set; }
        public string Memory { get; set; }
    }
}
