/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. Copying and releasing are delegated,
 * by raw pointer, to Module1's CopyNativeHandle06 and ReleaseNativeHandle06.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeHandle06
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle06* @this, NativeHandle06* rhs)
    {
        Module1.CopyNativeHandle06(@this, rhs);
    }

    public static unsafe void Release(NativeHandle06* @this)
    {
        Module1.ReleaseNativeHandle06(@this);
    }
}
