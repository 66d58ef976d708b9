/*
 * Holds one 64-bit field in a fixed 16-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle07 and ReleaseNativeHandle07 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeHandle07
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle07* @this, NativeHandle07* rhs)
    {
        Module1.CopyNativeHandle07(@this, rhs);
    }

    public static unsafe void Release(NativeHandle07* @this)
    {
        Module1.ReleaseNativeHandle07(@this);
    }
}
