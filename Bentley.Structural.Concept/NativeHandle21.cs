/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle21 and ReleaseNativeHandle21 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64), NativeCppClass, DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle21
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle21* @this, NativeHandle21* rhs)
    {
        Module1.CopyNativeHandle21(@this, rhs);
    }

    public static unsafe void Release(NativeHandle21* @this)
    {
        Module1.ReleaseNativeHandle21(@this);
    }
}
