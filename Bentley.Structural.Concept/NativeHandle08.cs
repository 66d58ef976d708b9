/*
 * Holds one 64-bit field in a fixed 16-byte sequential struct. Copying and releasing are
 * delegated, by raw pointer, to Module1's CopyNativeHandle08 and ReleaseNativeHandle08.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct NativeHandle08
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle08* @this, NativeHandle08* rhs)
    {
        Module1.CopyNativeHandle08(@this, rhs);
    }

    public static unsafe void Release(NativeHandle08* @this)
    {
        Module1.ReleaseNativeHandle08(@this);
    }
}
