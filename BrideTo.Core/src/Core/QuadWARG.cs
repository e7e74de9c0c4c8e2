/*
 * Implements ⎕WARG, whose value lives in the APL32 worker: reads and sets go to it when one
 * exists, and sets are skipped during a DAM load.
 */
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Argument System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WARG, "CodeBy: Casey", "Done")]
    internal static Aval WARG(Apl apl)
    {
        APL32 apl32 = apl.A32;
        if (apl32 != null)
            return apl32.QuadGet(Q32.QWARG);

        // Without a worker, the current Si is flagged SFDAM and 0 is returned.
        apl.Si.Flags |= SiFlags.SFDAM;
        return Aval.Const(MC.MCZERO);
    }

    /// <summary>
    /// Set ⎕WARG
    /// </summary>
    internal static void WARG(Apl apl, Aval av)
    {
        if (apl.Si.IsDamLoad)
            return;

        apl.A32?.QuadSet(Q32.QWARG, av);
    }
} // Quad
