/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle05 and ReleaseNativeHandle05 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB, MiscellaneousBits(64)]
[NativeCppClass]
internal struct NativeHandle05
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle05* @this, NativeHandle05* rhs)
    {
        Module1.CopyNativeHandle05(@this, rhs);
    }

    public static unsafe void Release(NativeHandle05* @this)
    {
        Module1.ReleaseNativeHandle05(@this);
    }
}
