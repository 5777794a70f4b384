// Stand-in for an unidentified native platform library (NativeLib.Core.NativePlatform): memory figures of this process and machine, in bytes.
using System;
using System.Diagnostics;

namespace NativeLib.Core
{
    public static class NativePlatform
    {
        // Memory in use by this process.
        public static long MemoryUsage()
        {
            using (Process process = Process.GetCurrentProcess())
                return process.WorkingSet64;
        }

        // Memory still available to the process.
        public static long FreeMemory()
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            return Math.Max(0L, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
        }
    }
}
