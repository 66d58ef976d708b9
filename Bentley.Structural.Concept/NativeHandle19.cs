/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release pass raw
 * pointers to Module1's CopyNativeHandle19 and ReleaseNativeHandle19 routines.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64)]
[NativeCppClass, DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle19
{
    private long m_value;

    public static unsafe void CopyFrom(NativeHandle19* @this, NativeHandle19* rhs)
    {
        Module1.CopyNativeHandle19(@this, rhs);
    }

    public static unsafe void Release(NativeHandle19* @this)
    {
        Module1.ReleaseNativeHandle19(@this);
    }
}
