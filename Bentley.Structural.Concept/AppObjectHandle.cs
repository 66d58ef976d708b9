/*
 * Holds one 64-bit field in a fixed 8-byte sequential struct. CopyFrom and Release hand raw
 * pointers to Module1's AppObjectHandle copy and release routines. ManagedAppModelData turns such
 * pointers into uids.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
internal struct AppObjectHandle
{
    private long m_value;

    public static unsafe void CopyFrom(AppObjectHandle* @this, AppObjectHandle* rhs)
    {
        Module1.CopyAppObjectHandle(@this, rhs);
    }

    public static unsafe void Release(AppObjectHandle* @this)
    {
        Module1.ReleaseAppObjectHandle(@this);
    }
}
