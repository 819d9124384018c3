using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZenreVex.Common
{
    /// <summary>
    /// Memory figures in megabytes: what this process uses and what the machine has free.
    /// </summary>
    public class MemoryProvider
    {
        private const double BytesInMb = 1024 * 1024;

        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX buffer);

        /// <summary>
        /// The memory committed by this process (its private bytes).
        /// </summary>
        public double GetUsedMemory()
        {
            using (var process = Process.GetCurrentProcess())
                return process.PrivateMemorySize64 / BytesInMb;
        }

        /// <summary>
        /// The physical memory of the machine that is free now.
        /// </summary>
        public double GetAvailableMemoryMb()
        {
            var status = new MEMORYSTATUSEX { dwLength = (uint)Marshal.SizeOf<MEMORYSTATUSEX>() };
            GlobalMemoryStatusEx(ref status);
            return status.ullAvailPhys / BytesInMb;
        }
    }
}
