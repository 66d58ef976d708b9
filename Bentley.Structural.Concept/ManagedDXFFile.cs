/*
 * Holds one static DwgHost: initialize creates it, terminate drops it, and the private constructor
 * prevents instances.
 */
using Bentley.Structural.Concept;

internal class ManagedDXFFile
{
    private ManagedDXFFile()
    {}

    public static void initialize()
    {
        s_dwgHost = new DwgHost();
    }

    public static void terminate()
    {
        s_dwgHost = null;
    }

    private static DwgHost s_dwgHost;
} // class ManagedDXFFile
