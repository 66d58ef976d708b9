/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle09 and ReleaseNativeHandle09 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB, MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeHandle09
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle09* @this, NativeHandle09* rhs)
    {
        Module1.CopyNativeHandle09(@this, rhs);
    }

    public static unsafe void Release(NativeHandle09* @this)
    {
        Module1.ReleaseNativeHandle09(@this);
    }
}
