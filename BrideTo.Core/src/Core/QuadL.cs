/*
 * ⎕L returns the constant Aval selected by MC.MCONE.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    [DevStatus(Q.L, "CodeBy: Rory", "Done", "CheckBy: Quinn", "TestBy: Tobin", ws: 9)]
    internal static Aval L(Apl apl)
    {
        return Aval.Const(MC.MCONE);
    }
}
