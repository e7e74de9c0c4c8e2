using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    /// <summary>
    /// ⎕NARG (OBSOLETE)
    /// </summary>
    [DevStatus(Q.NARG, "CodeBy: Alex", "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
    internal static Aval NARG(Apl apl) {
        var apl32 = apl.A32;
        // The value comes from the 32-bit host when one is attached.
        if (apl32 != null) {
            // In case of native qNARG, call the 32 bit version here
            return apl32.QuadGet(Q32.QNARG);
        }
        else {
            // Without a host the frame is flagged SFDAM and 0 is returned.
            apl.Si.Flags |= SiFlags.SFDAM;
            return Aval.Const(MC.MCZERO);          // Assuming 32 bit dll is hosted in the native environment
        }
    } // NARG
    internal static void NARG(Apl apl, Aval av) {
        // Setting is skipped during a DAM load and ignored when no host is attached.
        if (apl.Si.IsDamLoad) return;

        apl.A32?.QuadSet(Q32.QNARG, av);
    }
}
