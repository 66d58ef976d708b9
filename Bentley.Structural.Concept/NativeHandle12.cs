/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle12 and ReleaseNativeHandle12.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeHandle12
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle12* @this, NativeHandle12* rhs)
    {
        Module1.CopyNativeHandle12(@this, rhs);
    }

    public static unsafe void Release(NativeHandle12* @this)
    {
        Module1.ReleaseNativeHandle12(@this);
    }
}
