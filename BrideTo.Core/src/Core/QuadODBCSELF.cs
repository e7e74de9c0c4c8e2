/*
 * Reads and sets the default ⎕ODBC connection name kept in apl.odbcObject.OdbcSelf, which ⎕ODBC
 * falls back to when it has no left argument.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.ODBCSELF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9)]
        internal static Aval ODBCSELF(Apl apl) {
            return Aval.MakeChars(apl.odbcObject.OdbcSelf, true);
        }

        internal static void ODBCSELF(Apl apl, Aval av) {
            try {
                apl.odbcObject.OdbcSelf = av.GetString();
            } catch {
                throw new DomainError("");
            }
        }
    }
}
