using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenreVex.Telemetry
{
    public class FingerPrintProvider
    {
        /// <summary>
        /// A hash of facts about the machine that stay the same from run to run: its name, its
        /// processor and processor count, and whether the system is 64-bit. The same machine always
        /// gives the same 64 hex digits.
        /// </summary>
        public string GetFingerPrint()
        {
            var facts = string.Join("|",
                Environment.MachineName,
                Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"),
                Environment.ProcessorCount,
                Environment.Is64BitOperatingSystem);

            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(facts)));
        }
    }
}
