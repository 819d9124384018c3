using System;
using System.Diagnostics;
using System.IO;
using Gurock.SmartInspect;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// Starts, stops and checks the bundled PostgreSQL server through its pg_ctl, for a data
    /// directory.
    /// </summary>
    public static class PgBundledServerHelper
    {
        /// <summary>
        /// The folder of the bundled server's programs.
        /// </summary>
        public static string PgsqlBinDirectory => Path.Combine(Directories.Root, "pgsql", "bin");

        /// <summary>
        /// Whether a server runs from the data directory ("pg_ctl status" exits with 0).
        /// </summary>
        public static bool IsServerActive(string dataDirectory, Session log)
        {
            return RunLogged(log, "status", "-D", dataDirectory) == 0;
        }

        /// <summary>
        /// Starts the server of the data directory on the port and returns once it accepts
        /// connections. The server writes its log to pg_ctl.log in the data directory.
        /// </summary>
        public static void StartServer(string dataDirectory, int port)
        {
            // pg_ctl's output is not read: on Windows the started server can hold the pipe open.
            using (var process = Process.Start(CreateStartInfo("start", "-w", "-D", dataDirectory,
                       "-l", Path.Combine(dataDirectory, "pg_ctl.log"), "-o", "-p " + port)))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"pg_ctl start exited with code {process.ExitCode} for {dataDirectory}");
            }
        }

        /// <summary>
        /// Stops the server of the data directory and waits until it has stopped.
        /// </summary>
        public static void StopServer(string dataDirectory, Session log)
        {
            RunLogged(log, "stop", "-D", dataDirectory);
        }

        private static int RunLogged(Session log, params string[] arguments)
        {
            var startInfo = CreateStartInfo(arguments);
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                log.LogMessage($"pg_ctl {string.Join(" ", arguments)} exited with code {process.ExitCode}: {output}{error.Result}");
                return process.ExitCode;
            }
        }

        private static ProcessStartInfo CreateStartInfo(params string[] arguments)
        {
            var startInfo = new ProcessStartInfo(Path.Combine(PgsqlBinDirectory, "pg_ctl"))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            foreach (var argument in arguments)
                startInfo.ArgumentList.Add(argument);
            return startInfo;
        }
    }
}
