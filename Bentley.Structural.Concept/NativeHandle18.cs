/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle18 and ReleaseNativeHandle18.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeHandle18
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle18* @this, NativeHandle18* rhs)
    {
        Module1.CopyNativeHandle18(@this, rhs);
    }

    public static unsafe void Release(NativeHandle18* @this)
    {
        Module1.ReleaseNativeHandle18(@this);
    }
}
