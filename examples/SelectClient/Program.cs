// Example start of the licence client: starts an automatic licence for the product id given on the command line and
// prints the result and LastError (the licence-server stand-in refuses every start). On a refusal, --close ends the
// program through CloseAppGracefully, and --kill-after <milliseconds> arms KillProcessLater and waits for Enter.
using System;
using Bentley.Structural.SelectClient;

namespace SelectClientExample
{
    internal static class Program
    {
        private const string ProductVersion = "1.0";
        private const int LicenseTimeIncrement = 1;

        private static int Main(string[] args)
        {
            int productID;
            if (args.Length < 1 || !int.TryParse(args[0], out productID))
            {
                Console.Error.WriteLine("usage: SelectClient.exe <productId> [--close | --kill-after <milliseconds>]");
                return 2;
            }

            SelectServerConnect connect = new SelectServerConnect(SelectServerConnect.Mode.Tolerant);
            bool started = connect.StartAutoLicense(productID, ProductVersion, null, LicenseTimeIncrement, "SelectClient example");
            Console.WriteLine("StartAutoLicense({0}): {1}", productID, started);
            Console.WriteLine("LastError: {0}", connect.LastError ?? "<none>");

            if (!started && args.Length > 1 && args[1] == "--close")
            {
                Console.WriteLine("Closing the application");
                Console.Out.Flush();
                SelectServerConnect.CloseAppGracefully();
            }
            else if (!started && args.Length > 2 && args[1] == "--kill-after")
            {
                SelectServerConnect.KillProcessLater(int.Parse(args[2]));
                Console.WriteLine("Press Enter to leave; the process is killed after {0} ms", args[2]);
                Console.Out.Flush();
                Console.ReadLine();
            }

            connect.Dispose();
            Console.WriteLine("Done");
            return started ? 0 : 1;
        }
    }
}
