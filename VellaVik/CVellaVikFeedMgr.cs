using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Net;
using System.Xml.XPath;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;


namespace VellaVik
{
    /// <summary>
    /// Raised once per completed load attempt with its outcome. On the background path it runs on
    /// the worker thread, not on the caller's thread.
    /// </summary>
    public delegate void NotifyLoadStatusDelegate(EVellaVikFeedLoadResult result);

    /// <summary>
    /// The ProgId, the Guid and the DispIds below are what automation clients bind to. Changing any
    /// of them breaks clients that are already registered.
    /// </summary>
    [
        ProgId("VellaVikFeed.VellaVikFeed"),
        Guid("556EC753-6355-4c85-A13C-A28617036BF9"),
        ComVisible(true),
        ClassInterface(ClassInterfaceType.AutoDispatch),
        ComSourceInterfaces(typeof(IRSSFeedCallback)),
    ]
    public class CVellaVikFeedMgr : IVellaVikFeedMgr
    {
        private string strFeedURL;
        private CBentleyFeed m_Feed;
        /// <summary>
        /// Parser state; each read of a document starts it again from NotHandled.
        /// </summary>
        private FeedItemEnums CurrentFeedItemEnum;
        private bool ShowMessageBoxes;
        public event NotifyLoadStatusDelegate NotifyLoadStatus;        


        //construct the object
        public CVellaVikFeedMgr() : base()        // added Winter 2007
        {
            this.strFeedURL = "";
        }

        /// <summary>
        /// Blocks until the load ends. Failures are reported through the event and leave a partly
        /// filled or empty feed, rather than raising an exception.
        /// </summary>
        [DispId(2)]
        public IBentleyFeed GetRssFeedSynch( string URL)
        {
            // Stored in a field that the async path also writes, so overlapping calls share it.
            this.strFeedURL = URL;
   
            LoadRssFeed();

            return m_Feed;
            
        }

        /// <summary>
        /// Shared body of both paths. A null address raises the event and then throws; on the
        /// worker thread the background start catches that exception.
        /// </summary>
        private void LoadRssFeed()
        {
            if (null != this.strFeedURL)
            {
                // This exact text triggers the in-memory test data instead of a network load, and
                // in that case the event is not raised.
                if (this.strFeedURL.Equals("Test with simulated Feeds"))
                {
                    this.TestLoadFeed();
                }
                else
                {
                    //Establish the feed object and retrieve the feed regardless of sync or async
                    //NOTE THAT ITEMS IN THE COLLECTION ARE NOT DEEP COPIES, jsut pointers

                    # region load the feed by obtaining the feed object
                    EVellaVikFeedLoadResult loadResult = this.LoadFeed(strFeedURL);


                    // The message box shows only when a handler is attached, so ShowMessages alone
                    // gives nothing on the success path.
                    if (this.NotifyLoadStatus != null)
                    {
                        if (this.ShowMessageBoxes == true)
                        {
                            MessageBox.Show(loadResult.ToString());
                        }

                        this.NotifyLoadStatus(loadResult);
                    }

                    #endregion
                }
            }
            else
            {
                if (this.NotifyLoadStatus != null)
                {
                    if (this.ShowMessageBoxes == true)
                    {
                        MessageBox.Show("NotifyLoadStatus(EVellaVikFeedLoadResult.URL_Is_null)");
                    }
                    this.NotifyLoadStatus(EVellaVikFeedLoadResult.URL_Is_null);
                }
                // Thrown even after the event has fired, so a handler sees URL_Is_null before the
                // throw reaches the caller.
                throw new System.Exception("URL is null");

            }
        }

        //async start a thread
        [DispId(3)]
        public void GetRssFeedASynch(string URL)
        {
            //save the parameters
            this.strFeedURL = URL;

            // Only creating and starting the thread is guarded here. The load reports its own
            // outcome through the event, so an error inside LoadRssFeed (a null address) ends
            // only the worker thread and not the whole process.
            try
            {
                //Kick off the thread in the management class...not in the DLL or it caused Being hung at close
                Thread myThread = new Thread(delegate() { try { LoadRssFeed(); } catch (System.Exception) { } });
                myThread.Start();
            }
            catch (System.Exception error)
            {
                if (this.NotifyLoadStatus != null)
                {
                    if (this.ShowMessageBoxes == true)
                    {
                        MessageBox.Show(error.Message);
                    }
                    this.NotifyLoadStatus(EVellaVikFeedLoadResult.Failed);
                   
                }
                throw new System.Exception(error.Message);
            }


        }


        /// <summary>
        /// Returns the most recent feed object. It is null before any load and may be half filled
        /// while a background load is still running.
        /// </summary>
        [DispId(4)]
        public IBentleyFeed GetBentleyFeed()
        {
            return m_Feed;
        }
        [DispId(5)]
        public void ShowMessages(bool Show)
        {
            // Used to display errors in a message box. Useful under *.Net 3.0 environments if the DLL isn't loading correctly
            this.ShowMessageBoxes = Show;
        }

        public string FeedURL
        {
            get
            {
                return strFeedURL;
            }
        }


        # region
        // ==================================================	
        //
        // THIS IS THE MAIN ACTIVITY OF THIS PROGRAM  ----------------> 
        // LoadFeed
        //	
        // DESCRIPTION:
        //		Does the preliminary work of loading, and calls parser to parse feed,
        //      then finalizes the headers into the current feed.  
        // NOTES:
        //      Note that there are a great number of error catches.  Syntax, offline, bad URLs, etc.
        // ----------------------------------------------------------	
        #endregion

        private EVellaVikFeedLoadResult LoadFeed(string URL)
        {
            // Each load replaces the whole feed object, so earlier references held by clients keep
            // the old data.
            try
            {
                m_Feed = new CBentleyFeed();

                //preserve the text for doc purposes
                this.GetFeedText(URL);
            }
            catch (WebException Web_Error)
            {
                if(this.ShowMessageBoxes == true)
                {
                    MessageBox.Show(Web_Error.Message);
                }

                // Any WebException maps here, including timeouts and refused connections, not just
                // a missing page.
                return EVellaVikFeedLoadResult.Net_Web_Exception_pos404;
            }
            catch (XmlException Xml_Error)
            {
                if (this.ShowMessageBoxes == true)
                {
                    MessageBox.Show(Xml_Error.Message);
                }

                return EVellaVikFeedLoadResult.Xml_Xml_Exception_posFormat;
            }

            catch (Exception Error)
            {
                if (this.ShowMessageBoxes == true)
                {
                    MessageBox.Show(Error.Message);
                }

                return EVellaVikFeedLoadResult.Failed;
            }
            // Complete means the document was read to the end; it does not mean any entries were
            // found.
            return EVellaVikFeedLoadResult.Complete;
        }
        # region

        // ==================================================	
        //
        //	 Utility Function to Indent for various Nodes
        //	
        // DESCRIPTION:
        //  Depending on the Node type, create the necessary blanks to indent. i.e. syntactical indentation
        // ----------------------------------------------------------	
        # endregion

        private string GetIndent(int nIndent)
        {
            string sReturn = "";

            while (nIndent-- > 0)
            {
                sReturn += "  ";
            }

            return sReturn;
        }

        #region
        // ==================================================	
        //
        // Get_FeedText
        //	
        // DESCRIPTION:
        //		Reads the feed at the URL, fills the feed and its items, and stores
        //      an indented listing of the nodes in parsedFeedString
        # endregion

        private void GetFeedText(string url)
        {
            string sOutput = "";

            XmlTextReader r = new XmlTextReader(url);
            // A null resolver stops the reader from fetching external DTDs or entities.
            r.XmlResolver = null;
            int nIndent = 0;
            bool bWithText = true;

            //NOTE: IF THE STRUCTURE OF THE FEED DIFFERS CODE WILL NEED TO BE MODIFIED TO RECOGNIZE IT
            CBentleyFeedItem item = null;
            this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
            // The reader is closed however the read ends, also on a network or XML error.
            using (r)
            while (r.Read())
            {
                // The parsed listing gets a line break for every node except end tags and
                // unhandled node kinds.
                bWithText = true;
                switch (r.NodeType)
                {
                #region  parse an xml input file into nodes
                    case XmlNodeType.CDATA:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("CDATA: {0}", r.Value);

                        // A CDATA channel description is saved when the state is still
                        // rss_description; a plain-text one is saved by the Text handler.
                        if (this.CurrentFeedItemEnum == FeedItemEnums.rss_description_Enum)
                        {
                            this.m_Feed.description = r.Value;
                            this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                            item = null;
                        }
                        break;
                    case XmlNodeType.Comment:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("COMMENT: {0}", r.Value);

                        break;
                    case XmlNodeType.DocumentType:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("DOCTYPE: {0}={1}", r.Name, r.Value);
                        break;
                    case XmlNodeType.Element:
                        sOutput += GetIndent(nIndent);

                        sOutput += string.Format("ELEM: {0}", r.Name);

                        //Turn on parsing as soon as an item node is encountered, ignore others
                        if (true == r.Name.Equals("item"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.Item_Enum;

                            //store away the current item and create a new one
                            if (item != null)
                            {
                                m_Feed.Add(ref item);
                                item = null;
                            }

                        }

                        //Turn off Parsing and / or switch the state for different parse descriptors
                        else if (this.CurrentFeedItemEnum != FeedItemEnums.NotHandled_Enum)
                        {
                            //create the current item on the fly if this is the first node setting up 
                            //beyong the default channel header
                            if ((this.CurrentFeedItemEnum < FeedItemEnums.rss_channel_title_Enum) && (item == null))
                            {
                                item = new CBentleyFeedItem();
                            }

                            if (true == r.Name.Equals("title"))
                            {
                                // Inside items the state is never rss_channel, so this title
                                // always becomes the item title.
                                if (this.CurrentFeedItemEnum != FeedItemEnums.rss_channel_Enum)
                                {
                                    this.CurrentFeedItemEnum = FeedItemEnums.Title_Enum;
                                }
                                else
                                {
                                    this.CurrentFeedItemEnum = FeedItemEnums.rss_channel_title_Enum;
                                }
                            }
                            else if (true == r.Name.Equals("description"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Description_Enum;
                            else if (true == r.Name.Equals("link"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Link_Enum;
                            else if (true == r.Name.Equals("category"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Category_Enum;
                            else if (true == r.Name.Equals("guid"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Guid_Enum;
                            else if (true == r.Name.Equals("pubDate"))
                                this.CurrentFeedItemEnum = FeedItemEnums.PubDate_Enum;
                            else if (true == r.Name.Equals("author"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Author_Enum;
                            else if (true == r.Name.Equals("comments"))
                                this.CurrentFeedItemEnum = FeedItemEnums.Comments_Enum;
                            // The text of any other child of an item belongs to no field.
                            else if (item != null)
                                this.CurrentFeedItemEnum = FeedItemEnums.Text_Enum;
                        }
                        else if (true == r.Name.Equals("rss"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_Enum;
                        }
                        else if (true == r.Name.Equals("channel"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_channel_Enum;
                        }
                        else if (   (this.CurrentFeedItemEnum == FeedItemEnums.rss_channel_Enum) && 
                                    (true == r.Name.Equals("title")))
                        {
                                this.CurrentFeedItemEnum = FeedItemEnums.rss_channel_title_Enum;
                        }
                        else if (true == r.Name.Equals("link"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_link_Enum;
                        }
                        else if (true == r.Name.Equals("description"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_description_Enum;
                        }
                        else if (true == r.Name.Equals("pubDate"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_pubDate_Enum;
                        }
                        else if (true == r.Name.Equals("lastBuildDate"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_lastBuildDate_Enum;
                        }
                        else if (true == r.Name.Equals("docs"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_docs_Enum;
                        }
                        else if (true == r.Name.Equals("generator"))
                        {
                            this.CurrentFeedItemEnum = FeedItemEnums.rss_generator_Enum;
                        }


                        // Attributes are listed one level deeper than their element. nIndent goes
                        // back down at EndElement, or here for an empty element, which has none.
                        ++nIndent;
                        while (r.MoveToNextAttribute())
                        {
                            sOutput += Environment.NewLine;
                            sOutput += GetIndent(nIndent);
                            sOutput += string.Format("ATTR: {0}='{1}'", r.Name, r.Value);
                            // The first attribute on <rss> is taken as the version, whatever its
                            // name.
                            if (this.CurrentFeedItemEnum == FeedItemEnums.rss_Enum)
                            {
                                this.m_Feed.version = r.Value;
                                this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                item = null;
                            }
                            else if (this.CurrentFeedItemEnum == FeedItemEnums.rss_channel_Enum)
                            {
                                this.CurrentFeedItemEnum = FeedItemEnums.rss_channel_title_Enum;
                            }
                        }
                        r.MoveToElement();
                        if (r.IsEmptyElement)
                            --nIndent;

                        break;
                    case XmlNodeType.EndElement:
                        --nIndent;
                        bWithText = false;
                        break;
                    case XmlNodeType.EntityReference:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("ENTITY: {0}", r.Name);
                        break;
                    case XmlNodeType.ProcessingInstruction:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("INSTR: {0}={1}", r.Name, r.Value);
                        break;
                    case XmlNodeType.Text:


                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("TEXT: {0}", r.Value);

                        // Text goes to the current entry whenever one exists, into the field of
                        // the last element; text inside an unrecognised child (Text) is dropped.
                        if (item != null)
                        {
                            switch (this.CurrentFeedItemEnum)
                            {
                                //Order the same as in enum
                                //note that value is no longer escaped since we are doing unicode
                                //and apparently there is a problem with it screwing up the format and not retrieving the
                                //correct web page, e.g. %20 
                                case FeedItemEnums.Title_Enum:
                                    item.title = r.Value;
                                    break;
                                case FeedItemEnums.Description_Enum:
                                    item.description = r.Value;
                                    break;
                                case FeedItemEnums.Link_Enum:
                                    item.link = r.Value;
                                    break;
                                case FeedItemEnums.Category_Enum:
                                    item.category = r.Value;
                                    break;
                                case FeedItemEnums.Guid_Enum:
                                    item.guid = r.Value;
                                    break;
                                case FeedItemEnums.PubDate_Enum:
                                    item.pubDate = r.Value;
                                    break;
                                case FeedItemEnums.Author_Enum:
                                    item.author = r.Value;
                                    break;
                                case FeedItemEnums.Comments_Enum:
                                    item.comments = r.Value;
                                    break;
                                case FeedItemEnums.Text_Enum:
                                    break;
                            }
                        }
                        else
                        {
                            // Each channel value is taken once; the state then resets to
                            // NotHandled so later text is ignored until the next recognised
                            // element.
                            switch (this.CurrentFeedItemEnum)
                            {
                                case FeedItemEnums.rss_channel_title_Enum:
                                    this.m_Feed.title = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_description_Enum:
                                    this.m_Feed.description = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_link_Enum:
                                    this.m_Feed.link = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_pubDate_Enum:
                                    this.m_Feed.pubDate = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_lastBuildDate_Enum:
                                    this.m_Feed.lastBuildDate = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_docs_Enum:
                                    this.m_Feed.docs = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                                case FeedItemEnums.rss_generator_Enum:
                                    this.m_Feed.generator = r.Value;
                                    this.CurrentFeedItemEnum = FeedItemEnums.NotHandled_Enum;
                                    item = null;
                                    break;
                            }
                        }

                        break;
                    case XmlNodeType.XmlDeclaration:
                        sOutput += GetIndent(nIndent);
                        sOutput += string.Format("DECL: {0}={1}", r.Name, r.Value);
                        break;
                    default:
                        bWithText = false;
                        break;
                }
                #endregion

            #region write the parsed output to a string
                if (bWithText == true)
                {
                    sOutput += Environment.NewLine;
                }
            #endregion


            }

            // Stores the final entry, which no following <item> would otherwise flush.
            if (item != null)
            {
                m_Feed.Add(ref item);
                item = null;
            }

            // Set only after a full read. On an exception the feed keeps whatever entries were
            // already added, and this stays "".
            this.m_Feed.parsedFeedString = sOutput;
        }


        ////----------------------------------------------------------
        ////FOR DEBUGGING - MATERIAL FROM THE TESTFORM
        ////------------------------------------------
        #region

        private bool TestLoadFeed()
        {
            m_Feed = new CBentleyFeed();


            MessageBox.Show("collection created");
            CBentleyFeedItem item = m_Feed.Add();
  
            if (item != null)
            {
                item.author = "Gomer Pile";
                item.category = "RSS"; //category
                item.comments = "First test feed item"; //comments

                item.description ="Click on me the first feed item test description"; //description  
                item.link = "http:\\gomer.pile.com"; //link
                item.title = "Gomer Lives!"; //title

                item.guid = "guid";
                item.pubDate = "Tue, 18 Sep 2007 18:11:10 EST";
            }
            else
            {
                MessageBox.Show("Test feed items creation failed - could not create 1st item");
                 {
                    throw new System.Exception("Test feed items creation failed - could not create 1st item");
                }
            }

            CBentleyFeedItem item2 = m_Feed.Add();
            if (item2 != null)
            {
                item2.author = "Elmer Fud";
                item2.category = "RSS";
                item2.comments = "Second test feed item";

                item2.description ="Click on me the second feed item test description";
                item2.link = "http:\\elmer.fud.com";
                item2.title = "Elmer Lives!";

                item2.guid = "guid";
                item2.pubDate = "Tue, 18 Sep 2007 18:11:10 EST";
            }

            else
            {
                MessageBox.Show("Test feed items creation failed - could not create 2nd item");
                 {
                    throw new System.Exception("Test feed items creation failed - could not create 2nd item");
                }
            }



            // Guards the two Add calls: any count other than 2 means the collection did not grow
            // as expected.
            if (this.m_Feed.Count != 2)
             {
                throw new System.Exception("Test feed items creation failed - count incorrect");
            }

            MessageBox.Show("2 items added");

            item = (CBentleyFeedItem)m_Feed[0];
            if (item != null)
            {
                if ((item.author.Equals("Gomer Pile")) &&
                    (item.category.Equals("RSS")) &&
                    (item.comments.Equals("First test feed item")) &&
                    (item.description.Equals("Click on me the first feed item test description")) &&
                    (item.link.Equals("http:\\gomer.pile.com")) &&
                    (item.title.Equals("Gomer Lives!")))
                {
                    item = (CBentleyFeedItem)m_Feed[1];
                    if ((item.author.Equals("Elmer Fud")) &&
                        (item.category.Equals("RSS")) &&
                        (item.comments.Equals("Second test feed item")) &&
                        (item.description.Equals("Click on me the second feed item test description")) &&
                        (item.link.Equals("http:\\elmer.fud.com")) &&
                        (item.title.Equals("Elmer Lives!")))
                    {
                        MessageBox.Show("Test data read back succeeded");
                    }
                    else
                    {
                        MessageBox.Show("2nd item data check failed");
                        throw new System.Exception("2nd item data check failed");
                    }
                }
                else
                {
                    MessageBox.Show("1st item data check failed");
                    throw new System.Exception("1st item data check failed");
                }
            }

            MessageBox.Show("Test load leeds simulated succeeded");

            return true;
        }
        #endregion


        /// <summary>
        /// Runs during COM registration. It gives the class an AppID with an empty DllSurrogate, so
        /// the DLL can be hosted out of process by the system surrogate.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterFunction(Type t)
        {
            // Get the App ID value we want to set. It must be the same value as specified when registering the interop assembly for COM
            Object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), true);
            // Reads the assembly-level Guid attribute. If none is present, attributes is empty and
            // this index throws, failing registration.
            string appID = ((GuidAttribute)attributes[0]).Value;

            // Create a class instance to retrieve its GUID, and from that the AppID key name we need to create
            CVellaVikFeedMgr vellaVikFeedMgr = new CVellaVikFeedMgr();
            string classGuidString = vellaVikFeedMgr.GetType().GUID.ToString();


            RegistryKey appIDKey = Registry.ClassesRoot.CreateSubKey("AppID\\{" + appID + "}");
            appIDKey.SetValue(null, "VellaVik");
            appIDKey.SetValue("DllSurrogate", "", RegistryValueKind.String);
            appIDKey.Close();

            RegistryKey classGuidKey = Registry.ClassesRoot.CreateSubKey("CLSID\\{" + classGuidString + "}");

            // Set the AppID value for this class
            classGuidKey.SetValue("AppID", "{" + appID + "}");
            classGuidKey.Close();
        }
    }
}
