// Stand-in for the vendor's licence and update server, which cannot be had: starts StandInLicenseServer
// where the program's setting points (Config\ConfigLicenseServer.cfg of the current directory, so
// start it from CalsaLia's folder; without that file, 127.0.0.1 and the default ports).
using System;
using System.IO;
using System.Threading;
using ZenreVex.Config;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main()
        {
            var setting = ConfigLicenseServer.I;
            var updateFolder = Path.Combine(AppContext.BaseDirectory, "update");

            using (var server = new StandInLicenseServer(setting.ServerIp, setting.RequestPort, setting.FileRequestPort, updateFolder))
            {
                server.Start();
                Console.WriteLine($"Licence server stand-in on {setting.ServerIp}: requests on port {setting.RequestPort}, update file on port {setting.FileRequestPort} ({server.UpdateFilePath}).");
                Console.WriteLine("It refuses every licence and reports no active trial. Ctrl+C stops it.");

                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.Wait();
            }
        }
    }
}
