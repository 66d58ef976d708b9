/*
 * Declares the dual interfaces that COM and .NET clients use: the manager's four calls, and
 * read-only views of a loaded feed and its entries. CBentleyFeed and CBentleyFeedItem implement
 * the views with internal setters, so clients can read but not change what the parser stored.
 */
using System;
using System.Runtime.InteropServices;

namespace VellaVik
{
   // ***MUST use COM or visual basic won't be able to read the values
    [
        InterfaceType(ComInterfaceType.InterfaceIsDual),
        Guid("6AD2BFA6-F185-480c-996B-BC7518431B8D")
    ]

    public interface IBentleyFeed
    {
        [DispId(1)]
        int Count { get; }

        /// <summary>
        /// Valid indexes run from 0 to Count-1; larger ones throw.
        /// </summary>
        [DispId(2)]
        IBentleyFeedItem this[int Index] { get; }

        [DispId(3)]       //ver 1.2.1.0
        string version { get; }

        [DispId(4)]
        string title { get; }

        [DispId(5)]
        string description { get; }

        [DispId(6)]
        string pubDate { get; }

        [DispId(7)]
        string lastBuildDate { get; }

        [DispId(8)]
        string docs { get; }

        [DispId(9)]
        string generator { get; }

        [DispId(10)]
        string link { get; }

        [DispId(11)]
        string xmlns_blogChannel { get; }

        //7-oct-2007
        [DispId(12)]
        string rawFeedString { get; }
        /// <summary>
        /// One indented line per XML node read, built by the parser; attributes appear one level
        /// under their element.
        /// </summary>
        [DispId(13)]
        string parsedFeedString { get; }
    }


    [
        InterfaceType(ComInterfaceType.InterfaceIsDual),
        Guid("60F7A970-F8B3-4eb6-B693-3C3EEAE4CF54")
    ]
    public interface IBentleyFeedItem
    {
        [DispId(1)]
        string title
        { get; }

        [DispId(2)]
        string description
        { get; }

        [DispId(3)]
        string link
        { get; }

        [DispId(4)]
        string author
       { get; }

        [DispId(5)]
        string category
        { get; }

        [DispId(6)]
        string comments
        { get; }


        [DispId(7)]
        string guid
        { get; }

        [DispId(8)]
        string pubDate            //Tue, 18 Sep 2007 10:33:00 EST
        { get; }
    }



    [
        InterfaceType(ComInterfaceType.InterfaceIsDual),
        Guid("889A128E-CFBD-48b2-BD4C-4E88C1972FCC") 
    ]
    public interface IVellaVikFeedMgr
    {
        /// <summary>
        /// Dispatch IDs here start at 2 and match the DispId attributes on the manager's methods.
        /// </summary>
        [DispId(2)]
        IBentleyFeed GetRssFeedSynch(string URL);

        /// <summary>
        /// Returns once the worker thread is started; the outcome arrives only through the
        /// NotifyLoadStatus event, and the feed is read later with GetBentleyFeed.
        /// </summary>
        [DispId(3)]
        void GetRssFeedASynch(string URL);

        [DispId(4)]
        IBentleyFeed GetBentleyFeed();

        [DispId(5)]
        void ShowMessages(bool Show);
    }

}
