// Stand-in for the drawing-database runtime: its start-up entry point.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Runtime
{
    public static class RuntimeSystem
    {
        /// <summary>
        /// Locale identifier given at start-up (1033 is US English).
        /// </summary>
        public static int LocaleId { get; private set; }

        /// <summary>
        /// Starts the runtime with the given host; a later call replaces the host.
        /// </summary>
        public static void Initialize(HostApplicationServices hostApplication, int localeId)
        {
            HostApplicationServices.Current = hostApplication;
            LocaleId = localeId;
        }
    }
}
