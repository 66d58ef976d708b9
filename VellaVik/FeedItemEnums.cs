/*
 * Parser states used by the manager while reading a feed.
 */
namespace VellaVik
{
        enum FeedItemEnums
        {
            NotHandled_Enum = 0,
            Item_Enum = 1,
            Title_Enum = 2,
            Description_Enum = 3,
            Link_Enum = 4,
            Author_Enum = 5,
            Category_Enum = 6,
            Comments_Enum = 7,
            Guid_Enum = 8,
            PubDate_Enum = 9,
            Text_Enum = 10,
            rss_Enum =11,
            /// <summary>
            /// The numeric order matters: the parser creates a new entry only while the state is
            /// below this value, so states 1 to 11 qualify and the channel states from 12 up do
            /// not.
            /// </summary>
            rss_channel_title_Enum =12,
            rss_channel_Enum = 13,
            rss_link_Enum  = 14,
            rss_description_Enum = 15,
            rss_pubDate_Enum = 16,
            rss_lastBuildDate_Enum = 17,
            rss_docs_Enum = 18,
            rss_generator_Enum = 19
        };
    }
