/*
 * Holds one parsed RSS channel: its header strings and an ordered list of entries. The manager's
 * GetFeedText creates a fresh instance for each load, fills the headers through the internal
 * setters as it reads channel elements, and appends each finished entry with Add(ref item);
 * TestLoadFeed instead takes entries from Add() and fills them afterwards. Outside the assembly
 * the object is read-only through IBentleyFeed: Count and the indexer expose the entries in the
 * order they were added.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace VellaVik
{
    public class CBentleyFeed:IBentleyFeed
    {
        /// <summary>
        /// Entries in insertion order; the list stores references, so an entry filled in after
        /// Add() returns still shows its later values.
        /// </summary>
        private List<CBentleyFeedItem>  FeedItems;
        /// <summary>
        /// Every header field starts as an empty string rather than null, so a feed that lacks an
        /// element reports "" for it.
        /// </summary>
        private string strVersion ="";
        private string strTitle ="";
        private string strDescription="";
        private string strPubDate="";
        private string strLastBuildDate="";
        private string strDocs="";
        private string strGenerator="";
        private string strLink="";
        private string strXmlns_blogChannel="";
        private string strRawFeedString="";
        private string strParsedFeedString="";
        
    //construct the object
        internal CBentleyFeed() : base()        // added Winter 2007
        {
            this.FeedItems = new List<CBentleyFeedItem>();
        }
        /// <summary>
        /// version
        /// </summary>
        public string version      //6-Oct-2007 added ver 1.2.1.0
        {
            get 
            {
                return this.strVersion;
            }
            internal set
            {
                this.strVersion = value;
            }
        }
        public string title
        {
            get 
            {
                return this.strTitle;
            }
            internal set
            {
                this.strTitle = value;
            }
        }
        public string description
        {
            get
            {
                return this.strDescription;
            }
            internal set
            {
                this.strDescription = value;
            }
        }
        public string pubDate
        {
            get
            {
                return this.strPubDate;
            }
            internal set
            {
                this.strPubDate = value;
            }
        }
        public string lastBuildDate
        {
            get
            {
                return this.strLastBuildDate;
            }
            internal set
            {
                this.strLastBuildDate = value;
            }
        }
        public string docs
        {
            get
            {
                return this.strDocs;
            }
            internal set
            {
                this.strDocs = value;
            }
        }
        public string generator
        {
            get
            {
                return this.strGenerator;
            }
            internal set
            {
                this.strGenerator = value;
            }
        }
        public string link
        {
            get
            {
                return this.strLink;
            }
            internal set
            {
                this.strLink = value;
            }
        }
        public string xmlns_blogChannel
        {
            get
            {
                return this.strXmlns_blogChannel;
            }
            internal set
            {
                this.strXmlns_blogChannel = value;
            }
        }
        public string rawFeedString
        {
            get
            {
                return this.strRawFeedString;
            }
            internal set
            {
                this.strRawFeedString = value;
            }
        }
        public string parsedFeedString
        {
            get
            {
                return this.strParsedFeedString;
            }
            internal set
            {
                this.strParsedFeedString = value;
            }
        }
   
        public int Count
        {
            get {
                return this.FeedItems.Count;
            }
        }
      
        public IBentleyFeedItem  this[int Index]
        {
            get 
            {
                // Only the upper bound is checked here: an Index at or past Count, e.g. 2 on a
                // two-entry feed, throws with the message "Index2 > FeedItemCount2"; a negative
                // Index falls through to the list, which throws its own out-of-range exception.
                if (Index < this.FeedItems.Count)
                {
                    return this.FeedItems[Index];
                }
                else
                {
                    string strError = string.Format("Index{0} > FeedItemCount{1}", Index, this.FeedItems.Count);
                    throw new System.Exception(strError);
                }
            }

        }

        /// <summary>
        /// Creates an empty entry, appends it, and hands back the same reference so the caller can
        /// fill it in place, as TestLoadFeed does.
        /// </summary>
        internal CBentleyFeedItem Add()
        {
            CBentleyFeedItem item = new CBentleyFeedItem();
            this.FeedItems.Add(item);
            return item;
        }

       
        //May 2007
        internal void Add(ref CBentleyFeedItem item)
        {
            // A null entry is ignored, so the list never holds null; the ref parameter is not
            // reassigned here, so the caller clears its own variable afterwards.
            if (item == null) 
                return;
            
            this.FeedItems.Add(item);
        }
    }

}
