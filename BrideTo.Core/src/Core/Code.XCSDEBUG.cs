/*
 * Skips the rest of the current statement unless debug mode is on. Outside debug mode, Exec jumps
 * to the first code of the statement that the current statement's Next link names.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSDEBUG, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 9)]
    internal class XCSDEBUG : Code
    {
        internal XCSDEBUG()
        {
        }
        internal override void Exec(Apl apl)
        {
            if (apl.IsDebug)
                return;

            // Example: with StmtIndex 4 and stmts[4].Next equal to 7, CurrCode becomes the Leader
            // of stmts[7]'s exec code.
            CodeBlock block = apl.Si.Block;
            XStmt[] stmts = block.Stmts;
            XStmt stmt = stmts[StmtIndex];
            int nextIndex = stmt.Next;
            apl.CurrCode = stmts[nextIndex].GetExecCode().Leader;
        }
        public override string ToString() => "XCSDEBUG";
        internal override X X => X.XCSDEBUG;
    }
}
