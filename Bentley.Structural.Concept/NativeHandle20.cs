/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle20 and ReleaseNativeHandle20.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle20
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle20* @this, NativeHandle20* rhs)
    {
        Module1.CopyNativeHandle20(@this, rhs);
    }

    public static unsafe void Release(NativeHandle20* @this)
    {
        Module1.ReleaseNativeHandle20(@this);
    }
}
