/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle22 and ReleaseNativeHandle22.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB, MiscellaneousBits(64), StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeHandle22
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle22* @this, NativeHandle22* rhs)
    {
        Module1.CopyNativeHandle22(@this, rhs);
    }

    public static unsafe void Release(NativeHandle22* @this)
    {
        Module1.ReleaseNativeHandle22(@this);
    }
}
