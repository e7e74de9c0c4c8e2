/*
 * Gets and sets the boolean PathCase flag in apl.aplSysState; the setter accepts only a value of
 * type Bool and raises DomainError for any other type.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.PATHCASE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9)]
        internal static Aval PATHCASE(Apl apl) {
            return new Aval(apl.aplSysState.PathCase);
        }

        internal static void PATHCASE(Apl apl, Aval av) {
            switch (av.Type) {
                case DT.Bool:
                    apl.aplSysState.PathCase = av.GetBool();
                    break;
                default:
                    throw new DomainError("");
            }
        }
    }
}
