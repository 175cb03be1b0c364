/*
 * Reads processor and physical-memory details from WMI through two static searchers that are built
 * once and reused on every call. GetCPUInfo collects a few processor values as strings, and
 * GetMemoryinfo reports a memory-module form-factor code.
 */
using System.Collections.Generic;
using System.Management;

namespace XmppService.XmppHelper
{
    public class CpuMemoryHelper
    {
        /// <summary>
        /// Created once for the type, so each Get() call runs the same processor query again.
        /// </summary>
        private static ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
        private static ManagementObjectSearcher searcherMemory = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");
        
        /// <summary>
        /// 获取CPU信息
        /// </summary>
        public static List<string> GetCPUInfo()
        {
            // Values from all processors go into one flat list without labels, so two processors
            // give six entries.
            List<string> list = new List<string>();
            foreach (ManagementObject obj in searcher.Get())
            {
                foreach (var property in obj.Properties)
                {
                    switch (property.Name)
                    {
                        case "Name":
                            list.Add(property.Value.ToString());
                            break;
                        case "NumberOfCores":
                            list.Add(property.Value.ToString());
                            break;
                        case "NumberOfLogicalProcessors":
                            list.Add(property.Value.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
            return list;
        }

        public static string GetMemoryinfo()
        {
            // Stays "0" when the query returns no memory modules.
            string type = "0";
            // Each module overwrites type, so the result is the FormFactor of the last module
            // enumerated.
            foreach (ManagementObject obj in searcherMemory.Get())
            {
                foreach (var property in obj.Properties)
                {
                    if(property.Name == "FormFactor")
                    {
                        type = property.Value.ToString();
                    }
                }
            }
            return type;
        }
    } 
}
