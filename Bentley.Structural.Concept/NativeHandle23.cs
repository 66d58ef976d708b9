using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Opaque 8-byte native value used as the application object handle that the mapping code reads ids
/// from.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
internal struct NativeHandle23
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle23* @this, NativeHandle23* rhs)
    {
        Module1.CopyNativeHandle23(@this, rhs);
    }

    public static unsafe void Release(NativeHandle23* @this)
    {
        Module1.ReleaseNativeHandle23(@this);
    }
}
