/*
 * Returns a fixed nine-element byte vector built from a literal on every call; it reads no
 * interpreter or system state.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYSID, "CodeBy: Chris",
                            "Done",
                             "Need to resolve some **FIXME** item(s)")]
        internal static Aval SYSID(Apl apl)
        {
            return new Aval(new byte[] { 65, 80, 76, 78, 111, 119, 47, 54, 52 });
        }
    }
}
