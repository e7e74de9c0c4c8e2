/*
 * Reports Windows platform flags and memory figures read from the WMI Win32_OperatingSystem class;
 * total visible memory is queried once and cached, while free memory is queried on every call.
 */
using System;
using System.Management;
using AlbeTix.Common;
using BrideTo.Base;

namespace BrideTo.OsInfo.Windows
{
    [RegisterAs(Lifespan.Singleton)]
    public class OsInfo:IOsInfo
    {
        private ulong? _totalVisibleMemory;
        public bool IsWindows => true;
        public bool IsMacOs => false;
        public bool IsLinux => false;
        public ulong TotalVisibleMemory
        {
            get
            {
                // The first read queries WMI and stores the result, even a zero, so later reads
                // skip the query.
                _totalVisibleMemory ??= GetTotalVisibleMemory();
                return _totalVisibleMemory.Value;
            }
        }

        public ulong GetFreePhysicalMemory()
        {
            var mos = new ManagementClass("Win32_OperatingSystem");
            foreach (var pi in mos.GetInstances())
            {
                // Only the first returned instance is read; the value is in kilobytes, as WMI
                // reports it.
                return Convert.ToUInt64(pi.GetPropertyValue("FreePhysicalMemory"));
            }

            return 0;
        }

        public ulong GetTotalVisibleMemory()
        {
            var mos = new ManagementClass("Win32_OperatingSystem");
            foreach (var pi in mos.GetInstances())
            {
                return Convert.ToUInt64(pi.GetPropertyValue("TotalVisibleMemorySize"));
            }
            return 0;
        }
    }
}
