/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle03 and ReleaseNativeHandle03 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB]
[NativeCppClass, MiscellaneousBits(64)]
internal struct NativeHandle03
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle03* @this, NativeHandle03* rhs)
    {
        Module1.CopyNativeHandle03(@this, rhs);
    }

    public static unsafe void Release(NativeHandle03* @this)
    {
        Module1.ReleaseNativeHandle03(@this);
    }
}
