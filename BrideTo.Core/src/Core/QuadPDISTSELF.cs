/*
 * Reads and sets the default ⎕PDist object name in apl.PDistObject.PDistSelf. Unlike ⎕ODBCSELF,
 * the setter does not turn a failure of GetString into a DomainError.
 */
using static System.Net.Mime.MediaTypeNames;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.PDISTSELF, "CodeBy: Sam", null, null, null, null, null, null, null, null, 9)]
        internal static Aval PDISTSELF(Apl apl) {
            return Aval.MakeChars(apl.PDistObject.PDistSelf, true);
        }

        internal static void PDISTSELF(Apl apl, Aval av) {
            apl.PDistObject.PDistSelf = av.GetString();
        }
    }
}
