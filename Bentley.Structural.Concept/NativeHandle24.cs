/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle24 and ReleaseNativeHandle24 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
internal struct NativeHandle24
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle24* @this, NativeHandle24* rhs)
    {
        Module1.CopyNativeHandle24(@this, rhs);
    }

    public static unsafe void Release(NativeHandle24* @this)
    {
        Module1.ReleaseNativeHandle24(@this);
    }
}
