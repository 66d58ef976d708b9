/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle10 and ReleaseNativeHandle10.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB]
[NativeCppClass, MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle10
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle10* @this, NativeHandle10* rhs)
    {
        Module1.CopyNativeHandle10(@this, rhs);
    }

    public static unsafe void Release(NativeHandle10* @this)
    {
        Module1.ReleaseNativeHandle10(@this);
    }
}
