/*
 * Loads the RSS feed named on the command line, either in the same call or with GetRssFeedASynch
 * and a wait for NotifyLoadStatus, and prints the channel and each of its items. Exits with 0 only
 * when the reported status is Complete.
 */
using System;
using System.Threading;
using VellaVik;

namespace VellaVikExample
{
    /// <summary>Loads the RSS file or URL given on the command line and prints the channel and its items.</summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // "--async x" loads x in async mode; "a b" is a usage error; a lone "--async" is taken
            // as the feed path.
            bool async = args.Length > 1 && args[0] == "--async";
            if (args.Length == 0 || (args.Length > 1 && !async))
            {
                Console.Error.WriteLine("usage: VellaVik.Example.exe [--async] <rss file or URL>");
                return 2;
            }
            var manager = new CVellaVikFeedMgr();
            var done = new ManualResetEvent(false);
            var result = EVellaVikFeedLoadResult.Load_Unknown;
            // The handler records the status and releases the wait. In the synchronous path,
            // result stays Load_Unknown unless the event fires.
            manager.NotifyLoadStatus += r => { result = r; done.Set(); };
            IBentleyFeed feed;
            if (async)
            {
                manager.GetRssFeedASynch(args[1]);
                // Blocks with no timeout until NotifyLoadStatus is raised.
                done.WaitOne();
                feed = manager.GetBentleyFeed();
            }
            else
                feed = manager.GetRssFeedSynch(args[0]);
            Console.WriteLine("NotifyLoadStatus: " + result);
            Console.WriteLine("rss " + feed.version + ": " + feed.title + " <" + feed.link + ">");
            for (int i = 0; i < feed.Count; i++)
            {
                IBentleyFeedItem item = feed[i];
                Console.WriteLine("- " + item.title + " <" + item.link + "> " + item.pubDate);
                Console.WriteLine("  " + item.author + " [" + item.category + "] " + item.description);
            }
            return result == EVellaVikFeedLoadResult.Complete ? 0 : 1;
        }
    }
}
