/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle04 and ReleaseNativeHandle04.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB]
[NativeCppClass, MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle04
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle04* @this, NativeHandle04* rhs)
    {
        Module1.CopyNativeHandle04(@this, rhs);
    }

    public static unsafe void Release(NativeHandle04* @this)
    {
        Module1.ReleaseNativeHandle04(@this);
    }
}
