/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle13 and ReleaseNativeHandle13 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB, MiscellaneousBits(64)]
[NativeCppClass]
internal struct NativeHandle13
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle13* @this, NativeHandle13* rhs)
    {
        Module1.CopyNativeHandle13(@this, rhs);
    }

    public static unsafe void Release(NativeHandle13* @this)
    {
        Module1.ReleaseNativeHandle13(@this);
    }
}
