/*
 * ⎕LX returns apl.QuadLX as characters; the setter checks for character data before storing it.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    [DevStatus(Q.LX, "CodeBy: Quinn", "Done", ws: 10)]
    internal static Aval LX(Apl apl)
    {
        return Aval.MakeChars(apl.QuadLX, true);
    }

    internal static void LX(Apl apl, Aval av)
    {
        av.CheckChars();
        apl.QuadLX = av.GetString();
    }
}
