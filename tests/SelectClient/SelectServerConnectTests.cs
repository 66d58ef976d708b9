/*
 * Checks the SelectServerConnect license client, where every license start in these tests is
 * refused with ERROR_NOT_CONFIGURED. In Tolerant mode failing calls return false or an error value
 * and leave the reason in LastError. In Strict mode most of the same calls throw, though license
 * starts still return false. The tests also check the debug log named by MS_LMDEBUGLOGFILE and
 * launching LicenseTool.exe. They run the SelectClient example under mono in a child process to
 * observe the calls that end their own process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Bentley.SelectServer.Client;
using Bentley.Structural.SelectClient;
using Xunit;

namespace Tests.SelectClient
{
    // One class, so the tests that set MS_LMDEBUGLOGFILE or start child processes never run side by side.
    public class SelectServerConnectTests
    {
        /// <summary>
        /// The product ID appears inside the expected messages below, including Missing.
        /// </summary>
        private const int ProductID = 4711;
        private const string Refused = "Not able to start license (ERROR_NOT_CONFIGURED)";
        private const string Missing = "Trying to get info for missing license 4711";
        private static readonly string OutputFolder = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void StartAutoLicenseIsRefusedAndKeepsNoLicense()
        {
            // Standard error is swapped for a StringWriter so the messages the client writes there
            // can be checked; it is restored in the finally block before any assertion on them.
            TextWriter standardError = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                // Both modes are tried, and even Strict returns false here instead of throwing.
                foreach (SelectServerConnect.Mode mode in new[] { SelectServerConnect.Mode.Tolerant, SelectServerConnect.Mode.Strict })
                {
                    using (SelectServerConnect connect = new SelectServerConnect(mode))
                    {
                        // A second refused start on the same connection reports the same error.
                        for (int call = 0; call < 2; call++)
                        {
                            Assert.False(connect.StartAutoLicense(ProductID, "1.0", "feature", 1, "Test label"));
                            Assert.Equal(Refused, connect.LastError);
                        }
                    }
                }
            }
            finally
            {
                Console.SetError(standardError);
            }
            // The refusal names the product, the feature and the error status, and the label
            // passed to StartAutoLicense appears in the closing message.
            Assert.Contains("No license for product 4711 [feature] (ERROR_NOT_CONFIGURED", captured.ToString());
            Assert.Contains("Test label will not run.", captured.ToString());
        }

        [Fact]
        public void StartAndStopManualLicense()
        {
            using (SelectServerConnect connect = new SelectServerConnect(SelectServerConnect.Mode.Tolerant))
            {
                // A 5 minute timeout reaches the license request and is refused, while 0 is
                // rejected before that with its own message.
                Assert.False(connect.StartManualLicense(ProductID, "1.0", null, 5, null));
                Assert.Equal(Refused, connect.LastError);
                Assert.False(connect.StartManualLicense(ProductID, "1.0", null, 0, null));
                Assert.Equal("License timeout must be at least 1 minute", connect.LastError);
                // Stopping without a started license reports the Missing message.
                Assert.False(connect.StopManualLicense(ProductID));
                Assert.Equal(Missing, connect.LastError);
            }
            using (SelectServerConnect connect = new SelectServerConnect(SelectServerConnect.Mode.Strict))
            {
                // Strict mode returns false for a refused manual start but throws a plain
                // Exception carrying the Missing message on the stop.
                Assert.False(connect.StartManualLicense(ProductID, "1.0", null, 5, null));
                Assert.Equal(Missing, Assert.Throws<Exception>(() => connect.StopManualLicense(ProductID)).Message);
            }
        }

        [Fact]
        public void MarkStartAndEndFeatureNeedALicenseAndAGoodGuid()
        {
            // Holds the three operations taking the feature as a string; the next array holds the
            // same three taking a Guid, with MarkFeature getting true here and false there.
            Func<SelectServerConnect, string, bool>[] byString =
            {
                (connect, feature) => connect.MarkFeature(ProductID, feature, true),
                (connect, feature) => connect.StartFeature(ProductID, feature),
                (connect, feature) => connect.EndFeature(ProductID, feature),
            };
            Func<SelectServerConnect, Guid, bool>[] byGuid =
            {
                (connect, feature) => connect.MarkFeature(ProductID, feature, false),
                (connect, feature) => connect.StartFeature(ProductID, feature),
                (connect, feature) => connect.EndFeature(ProductID, feature),
            };
            Guid feature = Guid.NewGuid();
            using (SelectServerConnect tolerant = new SelectServerConnect(SelectServerConnect.Mode.Tolerant))
            using (SelectServerConnect strict = new SelectServerConnect(SelectServerConnect.Mode.Strict))
            {
                for (int operation = 0; operation < 3; operation++)
                {
                    // A string that is not a GUID makes Tolerant return false with an error and
                    // makes Strict throw FormatException.
                    Assert.False(byString[operation](tolerant, "not a guid"));
                    Assert.NotNull(tolerant.LastError);
                    Assert.Throws<FormatException>(() => byString[operation](strict, "not a guid"));
                    // Guid.Empty makes both modes return false, Strict included.
                    Assert.False(byString[operation](tolerant, Guid.Empty.ToString()));
                    Assert.False(byString[operation](strict, Guid.Empty.ToString()));

                    // A well-formed GUID gets past parsing and fails only because no license was
                    // started, through either overload.
                    Assert.False(byString[operation](tolerant, feature.ToString()));
                    Assert.Equal(Missing, tolerant.LastError);
                    Assert.False(byGuid[operation](tolerant, feature));
                    Assert.Equal(Missing, tolerant.LastError);
                    Assert.Equal(Missing, Assert.Throws<Exception>(() => byGuid[operation](strict, feature)).Message);
                }
            }
        }

        [Fact]
        public void QueryLicenseTypeAndAvailability()
        {
            foreach (LicenseType type in Enum.GetValues(typeof(LicenseType)))
            {
                // The client converts between the two enums by casting, so each value must carry
                // the same name in both.
                Assert.Equal(type.ToString(), ((SelectLicenseType)type).ToString()); // the client casts one to the other
            }
            using (SelectServerConnect connect = new SelectServerConnect(SelectServerConnect.Mode.Tolerant))
            {
                Assert.False(connect.StartAutoLicense(ProductID, "1.0", null, 1, null));
                // After the refused start GetLicenseType returns Error with a message asking for
                // an auto license, while the product-ID form reports the Missing license.
                Assert.Equal(SelectLicenseType.Error, connect.GetLicenseType());
                Assert.StartsWith("Must Start an AutoLicense before you can call GetLicenseType()", connect.LastError);
                Assert.Equal(SelectLicenseType.Error, connect.GetLicenseTypeByProductID(ProductID));
                Assert.Equal(Missing, connect.LastError);
                // A false availability answer does not count as an error: LastError is null
                // afterwards.
                Assert.False(connect.IsLicenseAvailable(ProductID, null));
                Assert.Null(connect.LastError);
            }
            using (SelectServerConnect connect = new SelectServerConnect(SelectServerConnect.Mode.Strict))
            {
                // Strict throws for both type queries but still answers the availability check
                // with false.
                Assert.Throws<Exception>(() => connect.GetLicenseType());
                Assert.Equal(Missing, Assert.Throws<Exception>(() => connect.GetLicenseTypeByProductID(ProductID)).Message);
                Assert.False(connect.IsLicenseAvailable(ProductID, null));
            }
        }

        [Fact]
        public void DebugLogFileNamedByEnvironment()
        {
            string folder = Path.Combine(Path.GetTempPath(), "SelectClientLog_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SelectServerConnect connect;
            // The variable is set only while the connection is constructed and is cleared in
            // finally, so only this connection logs and later tests write no log.
            Environment.SetEnvironmentVariable("MS_LMDEBUGLOGFILE", Path.Combine(folder, "lm.txt"));
            try
            {
                connect = new SelectServerConnect(SelectServerConnect.Mode.Tolerant);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MS_LMDEBUGLOGFILE", null);
            }
            connect.StartAutoLicense(ProductID, "1.0", null, 1, null);
            connect.MarkFeature(ProductID, "not a guid", false);
            connect.Dispose();

            // The process ID is inserted before the extension, so lm.txt becomes lm_<pid>.txt, and
            // it must be the only file in the folder.
            string logFile = Path.Combine(folder, "lm_" + Process.GetCurrentProcess().Id + ".txt");
            Assert.Equal(new[] { logFile }, Directory.GetFiles(folder));
            string log = File.ReadAllText(logFile);
            Assert.Contains("Started Logging", log);
            Assert.Contains("StartAutoLicense: productID=4711, productVersion=1.0, productFeatures=<null>", log);
            Assert.Contains("License Status \"ERROR_NOT_CONFIGURED\" NG", log);
            Assert.Contains("MarkFeature: productID=4711, featureGUID=not a guid", log);
            // Dispose is the last entry written.
            Assert.EndsWith("Dispose" + Environment.NewLine, log);

            connect.StartAutoLicense(ProductID, "1.0", null, 1, null); // after Dispose nothing more is written
            // The log keeps its length, so the disposed connection wrote nothing.
            Assert.Equal(log.Length, File.ReadAllText(logFile).Length);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ProcessHelpers()
        {
            string toolFolder = Path.Combine(Path.GetTempPath(), "LicenseTool_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(toolFolder);
            // LicenseTool.exe is copied to a fresh folder so the marker file it writes there is
            // found without clashing with other runs.
            File.Copy(Path.Combine(OutputFolder, "LicenseTool.exe"), Path.Combine(toolFolder, "LicenseTool.exe"));
            new SelectServerConnect(SelectServerConnect.Mode.Strict).LaunchLicenseManager(toolFolder);
            string marker = Path.Combine(toolFolder, "LicenseTool.ran");
            // Polls every 100 ms for up to 300 tries, 30 seconds in all, until the marker exists
            // and ends with a newline, so a half-written file is not read.
            for (int wait = 0; wait < 300 && !(File.Exists(marker) && File.ReadAllText(marker).EndsWith(Environment.NewLine)); wait++) { Thread.Sleep(100); }
            Assert.StartsWith("LicenseTool ran as process", File.ReadAllText(marker));
            Directory.Delete(toolFolder, true);

            // CloseAppGracefully and KillProcessLater end the process that calls them: the example runs them
            string closed = RunExample("4711 --close");
            Assert.Contains("Closing the application", closed);
            Assert.DoesNotContain("Done", closed);
            string killed = RunExample("4711 --kill-after 300");
            Assert.Contains("the process is killed after 300 ms", killed);
            Assert.DoesNotContain("Done", killed);
        }

        private static string RunExample(string arguments)
        {
            // Runs the example under mono with the product ID and options; the executable path is
            // quoted.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutputFolder, "SelectClient.exe") + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true; // kept open, so only the kill ends the wait for Enter
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end before WaitForExit, so a full pipe cannot
                // stall the child while the test waits.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(30000));
                // Any exit code other than 1 is accepted.
                Assert.NotEqual(1, process.ExitCode);
                // Every run begins with the refused auto license and its error, whatever option
                // follows.
                Assert.StartsWith("StartAutoLicense(4711): False" + Environment.NewLine + "LastError: " + Refused, output);
                return output;
            }
        }
    }
}
