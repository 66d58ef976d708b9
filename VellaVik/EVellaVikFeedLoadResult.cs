/*
 * Defines the outcomes reported to COM clients and the dispatch interface through which the
 * manager raises NotifyLoadStatus after each load.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.XPath;

namespace VellaVik
{
    [
        Guid("D542D42C-4263-4a03-8703-8D4919DB9B8B"),
        ComVisible(true)
    ]
    public  enum EVellaVikFeedLoadResult
    {
        Failed,
        Complete,
        URL_Is_null,
        Timed_Out,
        Load_Unknown,
        /// <summary>
        /// Returned for any WebException during the load, not only a 404.
        /// </summary>
        Net_Web_Exception_pos404,
        Xml_Xml_Exception_posFormat,
    };
 
    [
        ComVisible(true),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
        Guid("B7E57945-030F-4f9f-BB59-72C0DA8047F1")
    ]
    public interface IRSSFeedCallback
    {
        [DispId(1)]
        void NotifyLoadStatus(EVellaVikFeedLoadResult result);
    }
}
