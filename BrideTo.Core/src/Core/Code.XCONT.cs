/*
 * Continues execution at a statement number fixed at construction, branching with
 * EsAllow.denyPushES.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCONT : CONTINUE
        //--------------------------------------

        [DevStatus(X.XCONT, "CodeBy: Alex", "Done")]
        internal class XCONT : Code
        {
            private int NextStmt { get; }
            internal XCONT(int nextStmt, int stmtIndex) : base()
            {
                // Bit 0x40000000 is cleared before the number is stored, so 0x40000005 becomes 5;
                // numbers without that bit are unchanged.
                NextStmt = nextStmt & ~0x40000000;
                StmtIndex = stmtIndex;
            }
            internal override void Exec(Apl apl)
            {
                apl.BranchToStmt(NextStmt, EsAllow.denyPushES);
            }
            public override string ToString()
            {
                return $"{X} => {NextStmt} : Continue at next statement after doing Frame Check processing";
            }
            internal override X X => X.XCONT;
        }
    }
}
