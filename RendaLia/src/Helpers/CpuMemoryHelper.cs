/*
 * Reads hardware details through WMI queries against Win32_Processor and Win32_PhysicalMemory.
 * Both searchers are static, built once when the type is first used, and re-run by each call.
 * GetCPUInfo returns selected processor values as strings, and GetMemoryinfo returns one property
 * of the installed memory modules.
 */
namespace RendaLia.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Security.Cryptography;
    using MToolkit.Log;

    public class CpuMemoryHelper
    {
        /// <summary>
        /// Shared by every GetCPUInfo call; Get() runs the query again each time, so results
        /// reflect the current WMI data.
        /// </summary>
        static ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");

        static ManagementObjectSearcher searcherMemory = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");

        /// <summary>
        /// 获得CPUInfo
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCPUInfo()
        {
            List<string> list = new List<string>();
            // One pass per processor that WMI reports. A two-socket machine yields six list
            // entries, three per processor.
            foreach (ManagementBaseObject Mo in searcher.Get())
            {
                PropertyDataCollection properitesCPU = Mo.Properties;
                foreach (PropertyData propertyCPU in properitesCPU)
                {
                    // Writes every property to the console as Name/Type/Value, not just the
                    // collected ones.
                    Console.WriteLine(propertyCPU.Name + "/" + propertyCPU.Type + "/" + propertyCPU.Value);
                    // Values are added in the order WMI enumerates the properties, not in the
                    // order of these cases. Callers should not rely on a fixed position for name,
                    // cores or logical processors. A null Value on a matched property throws
                    // NullReferenceException from ToString.
                    switch (propertyCPU.Name)
                    {
                        case "Name":
                            list.Add(propertyCPU.Value.ToString());
                            break;
                        case "NumberOfCores":
                            list.Add(propertyCPU.Value.ToString());
                            break;
                        case "NumberOfLogicalProcessors":
                            list.Add(propertyCPU.Value.ToString());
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
            // Returned unchanged when no memory module is reported.
            string physcialMemory = "0";
            // Each module overwrites the result. With several modules, only the FormFactor code of
            // the last one enumerated comes back, as a string.
            foreach (ManagementBaseObject Mo in searcherMemory.Get())
            {
                PropertyDataCollection properitesCPU = Mo.Properties;
                foreach (PropertyData propertyCPU in properitesCPU)
                {
                    switch (propertyCPU.Name)
                    {
                        case "FormFactor":
                            physcialMemory = propertyCPU.Value.ToString();
                            break;
                        default:
                            break;
                    }
                }
            }
            return physcialMemory;
        }
    }
}
