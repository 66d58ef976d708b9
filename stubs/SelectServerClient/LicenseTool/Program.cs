// Stand-in for LicenseTool.exe, the licence manager that SelectServerConnect.LaunchLicenseManager starts from the
// licence server's folder. It only shows that it ran: it writes a line to standard output and appends one to the
// marker file LicenseTool.ran beside itself.
using System;
using System.Diagnostics;
using System.IO;

namespace LicenseTool
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string line = string.Format("LicenseTool ran as process {0} at {1}", Process.GetCurrentProcess().Id, DateTime.Now.ToString("o"));
            Console.WriteLine(line);
            // Started as "<folder>\LicenseTool.exe": under Mono the backslash stays in the assembly's path, so turn it round
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            File.AppendAllText(Path.Combine(folder, "LicenseTool.ran"), line + Environment.NewLine);
            return 0;
        }
    }
}
