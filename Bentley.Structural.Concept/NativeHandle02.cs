/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle02 and ReleaseNativeHandle02.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeHandle02
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle02* @this, NativeHandle02* rhs)
    {
        Module1.CopyNativeHandle02(@this, rhs);
    }

    public static unsafe void Release(NativeHandle02* @this)
    {
        Module1.ReleaseNativeHandle02(@this);
    }
}
