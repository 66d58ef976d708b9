/*
 * Holds the fields of one RSS entry as strings, exactly as read from the feed text, with no date
 * or URL parsing. The manager sets them through the internal setters while parsing, one element at
 * a time, and outside the assembly they are read through IBentleyFeedItem.
 */
namespace VellaVik
{
    public class CBentleyFeedItem : IBentleyFeedItem
    {
        /// <summary>
        /// Unlike the channel's fields these start as null, so a getter returns null for any
        /// element the entry did not contain.
        /// </summary>
        private string strAuthor;
        private string strCategory;
        private string strComment;
        private string strDescription;
        private string strLink;
        private string strTitle;
        /// <summary>
        /// Stored verbatim; no date conversion is done, so parsing and format checks are left to
        /// the reader.
        /// </summary>
        private string strPubDate;            //Tue, 18 Sep 2007 10:33:00 EST
        /// <summary>
        /// Text of the entry's guid element; nothing here checks it for uniqueness, and the test
        /// data gives both entries the same value.
        /// </summary>
        private string strguid;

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
        public string author
        {
            get
            {
                return this.strAuthor;
            }
            internal set
            {
                this.strAuthor = value;
            }
        }
        public string category
        {
            get
            {
                return this.strCategory;
            }
            internal set
            {
                this.strCategory = value;
            }
        }
        public string comments
        {
            get
            {
                return this.strComment;
            }
            internal set
            {
                this.strComment = value;
            }
        }
        public string guid
        {
            get
            {
                return this.strguid;
            }
            internal set
            {
                this.strguid = value;
            }
        }
        public string pubDate            //Tue, 18 Sep 2007 10:33:00 EST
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


    }
}
