/*
 * Tests CVellaVikFeedMgr, which loads an RSS feed from a file or URL into an IBentleyFeed and
 * raises NotifyLoadStatus with each load's result. Loads run synchronously and in the background.
 * Sources are a local file, a nonexistent path, a malformed file, a null address and FeedServer, a
 * small HTTP server that returns a fixed body or a 404. MessageBoxCloser presses the message boxes
 * the manager shows, so the self-test and ShowMessages tests run without a user. The last test
 * writes the COM AppID and class keys under HKEY_CLASSES_ROOT and removes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using VellaVik;
using Xunit;

namespace Tests.VellaVik
{
    public class FeedMgrTests
    {
        static readonly string Feed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "VellaVik", "feed.xml");

        /// <summary>
        /// Subscribes before any load and returns the live list, so the caller sees results in the
        /// order they were raised.
        /// </summary>
        static List<EVellaVikFeedLoadResult> Watch(CVellaVikFeedMgr mgr)
        {
            var seen = new List<EVellaVikFeedLoadResult>();
            mgr.NotifyLoadStatus += r => seen.Add(r);
            return seen;
        }

        /// <summary>
        /// The feed data holds two items, and every field of both is checked against fixed strings.
        /// </summary>
        static void AssertFeed(IBentleyFeed feed)
        {
            Assert.Equal("2.0", feed.version);
            Assert.Equal("Structural News", feed.title);
            Assert.Equal("http://example.org/news", feed.link);
            Assert.Equal("Releases and notes", feed.description);
            Assert.Equal(2, feed.Count);
            var second = feed[1];
            Assert.Equal(new[] { "First release", "http://example.org/news/1", "The first item", "ann@example.org", "Releases", "news-1", "Tue, 18 Sep 2007 18:11:10 EST" },
                new[] { feed[0].title, feed[0].link, feed[0].description, feed[0].author, feed[0].category, feed[0].guid, feed[0].pubDate });
            Assert.Equal(new[] { "Second release", "http://example.org/news/2", "The second item", "bob@example.org", "Notes", "news-2", "Wed, 19 Sep 2007 09:00:00 EST" },
                new[] { second.title, second.link, second.description, second.author, second.category, second.guid, second.pubDate });
        }

        [Fact]
        public void LoadsFeedSynchronously()
        {
            var mgr = new CVellaVikFeedMgr();
            var seen = Watch(mgr);
            var feed = mgr.GetRssFeedSynch(Feed);
            AssertFeed(feed);
            // parsedFeedString holds a trace of the parse, with ELEM, ATTR and TEXT entries for
            // elements, attributes and text.
            Assert.Contains("ELEM: channel", feed.parsedFeedString);
            Assert.Contains("ATTR: version='2.0'", feed.parsedFeedString);
            Assert.Contains("TEXT: Second release", feed.parsedFeedString);
            // Exactly one event, Complete, is raised per successful load.
            Assert.Equal(EVellaVikFeedLoadResult.Complete.ToString(), string.Join(",", seen));
            // A second load on the same manager parses the document afresh.
            AssertFeed(mgr.GetRssFeedSynch(Feed));
        }

        [Fact]
        public void ReportsEachLoadFailure()
        {
            // A fresh manager per case keeps the events of one load from mixing with another's.
            var cases = new Dictionary<string, EVellaVikFeedLoadResult>
            {
                [Path.Combine(Path.GetDirectoryName(Feed), "missing.xml")] = EVellaVikFeedLoadResult.Failed,
                [Path.Combine(Path.GetDirectoryName(Feed), "malformed.xml")] = EVellaVikFeedLoadResult.Xml_Xml_Exception_posFormat,
            };
            foreach (var c in cases)
            {
                var mgr = new CVellaVikFeedMgr();
                var seen = Watch(mgr);
                // A failed load still returns a feed, with zero items, and raises one event naming
                // the failure kind.
                Assert.Equal(0, mgr.GetRssFeedSynch(c.Key).Count);
                Assert.Equal(c.Value.ToString(), string.Join(",", seen));
            }
            using (var server = new FeedServer(null))
            {
                var mgr = new CVellaVikFeedMgr();
                var seen = Watch(mgr);
                // FeedServer built with a null body answers 404, which comes back as its own
                // result value.
                mgr.GetRssFeedSynch(server.Url);
                Assert.Equal(EVellaVikFeedLoadResult.Net_Web_Exception_pos404.ToString(), string.Join(",", seen));
            }
            var nullMgr = new CVellaVikFeedMgr();
            var nullSeen = Watch(nullMgr);
            // A null address raises URL_Is_null before the Exception is thrown, so the event is
            // already recorded.
            Assert.Throws<Exception>(() => nullMgr.GetRssFeedSynch(null));
            Assert.Equal(EVellaVikFeedLoadResult.URL_Is_null.ToString(), string.Join(",", nullSeen));
        }

        [Fact]
        public void LoadsFeedInBackground()
        {
            using (var server = new FeedServer(File.ReadAllBytes(Feed)))
            {
                var mgr = new CVellaVikFeedMgr();
                var done = new ManualResetEventSlim();
                var result = EVellaVikFeedLoadResult.Load_Unknown;
                int worker = 0;
                // The handler records the result and the raising thread, then releases the wait.
                mgr.NotifyLoadStatus += r => { result = r; worker = Thread.CurrentThread.ManagedThreadId; done.Set(); };
                mgr.GetRssFeedASynch(server.Url);
                // Up to 30 seconds are allowed for the background load.
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal(EVellaVikFeedLoadResult.Complete, result);
                // The result arrives on a thread other than the test's, showing the load ran in
                // the background.
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, worker);
                // After Complete, GetBentleyFeed returns the feed loaded in the background.
                AssertFeed(mgr.GetBentleyFeed());
            }
            // A null address is reported, and the process lives on. A plain program shows it: the test host
            // keeps a worker thread's unhandled exception from ending the process.
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NullAddressInBackground.exe");
            // The program is compiled against the feed manager's assembly into the test output
            // folder, and compilation must report no errors.
            var options = new System.CodeDom.Compiler.CompilerParameters(new[] { typeof(CVellaVikFeedMgr).Assembly.Location }, program) { GenerateExecutable = true };
            Assert.Empty(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { var m = new VellaVik.CVellaVikFeedMgr(); var e = new System.Threading.ManualResetEvent(false);" +
                " m.NotifyLoadStatus += r => { System.Console.WriteLine(r); e.Set(); }; m.GetRssFeedASynch(null);" +
                " e.WaitOne(); System.Threading.Thread.Sleep(500); System.Console.WriteLine(\"alive\"); } }").Errors);
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(30000));
                // The program must print URL_Is_null and then alive 500 ms later, and exit with 0,
                // so a null address in the background neither hangs nor ends the process.
                Assert.Equal("URL_Is_null" + Environment.NewLine + "alive" + Environment.NewLine, output);
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void SimulatedFeedSelfTestRunsToItsLastMessage()
        {
            var mgr = new CVellaVikFeedMgr();
            // This address makes the manager run its simulated-feed self-test, which shows four
            // messages in order and leaves a two-item feed.
            var shown = MessageBoxCloser.Run(() => mgr.GetRssFeedSynch("Test with simulated Feeds"));
            Assert.Equal(new[] { "collection created", "2 items added", "Test data read back succeeded", "Test load leeds simulated succeeded" }, shown);
            var feed = mgr.GetBentleyFeed();
            Assert.Equal(2, feed.Count);
            Assert.Equal("Gomer Lives!", feed[0].title);
            Assert.Equal("Elmer Fud", feed[1].author);
        }

        [Fact]
        public void ShowMessagesShowsTheLoadResult()
        {
            var mgr = new CVellaVikFeedMgr();
            var seen = Watch(mgr);
            // With messages on, the load result also appears in one message box.
            mgr.ShowMessages(true);
            var shown = MessageBoxCloser.Run(() => mgr.GetRssFeedSynch(Feed));
            Assert.Equal(new[] { "Complete" }, shown);
            Assert.Equal(EVellaVikFeedLoadResult.Complete.ToString(), string.Join(",", seen));
        }

        [Fact]
        public void RegisterFunctionWritesAppIdAndClassKeys()
        {
            // The AppID comes from the assembly's Guid attribute and the class key from the type's
            // GUID, both written in braces.
            string appId = ((System.Runtime.InteropServices.GuidAttribute)typeof(CVellaVikFeedMgr).Assembly
                .GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), false)[0]).Value;
            string clsid = "CLSID\\{" + typeof(CVellaVikFeedMgr).GUID + "}";
            try
            {
                CVellaVikFeedMgr.RegisterFunction(typeof(CVellaVikFeedMgr));
                using (var key = Registry.ClassesRoot.OpenSubKey("AppID\\{" + appId + "}"))
                {
                    // The AppID key must carry the default value VellaVik and a DllSurrogate
                    // value, and the class key must point back to the AppID.
                    Assert.Equal("VellaVik", key.GetValue(null));
                    Assert.Equal("", key.GetValue("DllSurrogate"));
                }
                using (var key = Registry.ClassesRoot.OpenSubKey(clsid))
                    Assert.Equal("{" + appId + "}", key.GetValue("AppID"));
            }
            finally
            {
                // Passing false lets cleanup pass when registration failed before creating a key.
                Registry.ClassesRoot.DeleteSubKeyTree("AppID\\{" + appId + "}", false);
                Registry.ClassesRoot.DeleteSubKeyTree(clsid, false);
            }
        }
    }

    /// <summary>Serves one body (or a 404 when null) on 127.0.0.1.</summary>
    sealed class FeedServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public FeedServer(byte[] body)
        {
            // Random.Next excludes the upper bound, so the port is between 20000 and 59999.
            int port = new Random().Next(20000, 60000);
            Url = "http://127.0.0.1:" + port + "/feed.xml";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The thread answers every request with the same status and body. Closing the listener
            // makes GetContext throw, and the empty catch turns that into the end of the loop.
            // IsBackground keeps the thread from holding the process open.
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        var context = listener.GetContext();
                        context.Response.StatusCode = body == null ? 404 : 200;
                        if (body != null)
                            context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closing the listener stops the serving thread.
        /// </summary>
        public void Dispose() { listener.Close(); }
    }

    /// <summary>Runs an action that shows message boxes on this thread and presses each box's button as a user would.</summary>
    static class MessageBoxCloser
    {
        public static List<string> Run(Action action)
        {
            var shown = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, which keeps running while
            // a modal message box waits, so the ticks fire while action is blocked in a box.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied first because clicking a button closes its form and
                // changes the collection.
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                {
                    var button = box.Controls.OfType<Button>().FirstOrDefault();
                    // Forms without a button are left alone and not recorded.
                    if (button == null)
                        continue;
                    shown.Add(MessageText(box));
                    button.PerformClick();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        static string MessageText(Form box)
        {
            // Reads the non-public msgbox_text field when the box's type has one, and otherwise
            // falls back to the form's caption.
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(box) : box.Text;
        }
    }
}
