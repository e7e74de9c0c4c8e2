/*
 * Reads and sets ⎕NEVENT through the APL32 host when one is attached; without one, the read
 * returns 1 and sets SFDAM on the current state indicator entry, and the setter does nothing.
 */
using System;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NEVENT, "CodeBy: Alex", "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
    internal static Aval NEVENT(Apl apl) {
        var apl32 = apl.A32;
        if (apl32 != null) {
            //.In case of native qNEVENT, call the 32 bit version here
            return apl32.QuadGet(Q32.QNEVENT);
        }
        else {
            apl.Si.Flags |= SiFlags.SFDAM;
            return Aval.Const(MC.MCONE);
        }
    } // NEVENT
    internal static void NEVENT(Apl apl, Aval av) {
        if (apl.Si.IsDamLoad) return;

        apl.A32?.QuadSet(Q32.QNEVENT, av);
    }
}
