using System;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core;

internal partial class Quad {

    /// <summary>
    /// ⎕NSELF (OBSOLETE) - APL32 is expected to be hosted in the native environment
    /// </summary>
    [DevStatus(Q.NSELF, "CodeBy: Alex", "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
    internal static Aval NSELF(Apl apl) {
        var apl32 = apl.A32;
        // Uses the 32-bit host when one is attached; otherwise the frame is flagged SFDAM and 1 is
        // returned.
        if (apl32 != null) {
            //.In case of native qNSELF, call the 32 bit version here
            return apl32.QuadGet(Q32.QNSELF);
        }
        else {
            apl.Si.Flags |= SiFlags.SFDAM;
            return Aval.Const(MC.MCONE);      //.Assuming 32 bit dll is hosted in the native environment
        }
    } // NSELF
    internal static void NSELF(Apl apl, Aval av) {
        // Setting is skipped during a DAM load and ignored when no host is attached.
        if (apl.Si.IsDamLoad) return;

        apl.A32?.QuadSet(Q32.QNSELF, av);
    }
    /// <summary>
    /// This overload with no arguments always returns 0.
    /// </summary>
    internal static Aval NSELF() {
        return Aval.Const(MC.MCZERO);
    }
}
