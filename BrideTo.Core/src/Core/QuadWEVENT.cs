/*
 * Implements ⎕WEVENT the same way as ⎕WARG, except that reading without a worker flags SFDAM and
 * returns 1.
 */
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Worker Event System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WEVENT, "CodeBy: Casey", "Done")]
    internal static Aval WEVENT(Apl apl)
    {
        APL32 apl32 = apl.A32;
        if (apl32 != null)
            return apl32.QuadGet(Q32.QWEVENT);

        apl.Si.Flags |= SiFlags.SFDAM;
        return Aval.Const(MC.MCONE);
    }

    /// <summary>
    /// Set ⎕WEVENT
    /// </summary>
    internal static void WEVENT(Apl apl, Aval av)
    {
        if (apl.Si.IsDamLoad)
            return;

        apl.A32?.QuadSet(Q32.QWEVENT, av);
    }
} // Quad
