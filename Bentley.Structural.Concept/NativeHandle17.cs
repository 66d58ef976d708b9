/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle17 and ReleaseNativeHandle17 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeHandle17
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle17* @this, NativeHandle17* rhs)
    {
        Module1.CopyNativeHandle17(@this, rhs);
    }

    public static unsafe void Release(NativeHandle17* @this)
    {
        Module1.ReleaseNativeHandle17(@this);
    }
}
