/*
 * Lazily obtains the IIsmApi from IsmEntryPoint on the first GetApi call and caches it statically.
 */
using Bentley.Structural.Ism.Api_4_0;

internal struct IsmApi
{
    private static IIsmApi s_ismApi = null; ///< IISM object model API

    static public IIsmApi GetApi()
    {
        if (s_ismApi == null)
        {
            s_ismApi = IsmEntryPoint.GetIsmApi();
        }
        return s_ismApi;
    }
}
