/*
 * Branches the same way as XCONT; it differs only in its X code and in reporting IsPersist as
 * true.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCONTP : CONTINUEP
        //--------------------------------------

        [DevStatus(X.XCONTP, "CodeBy: Alex", "Done")]
        internal class XCONTP(int nextStmt, int stmtIndex) : XCONT(nextStmt, stmtIndex)
        {
            internal override X X => X.XCONTP;
            internal override bool IsPersist => true;
        }
    }
}
