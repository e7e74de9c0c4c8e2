/*
 * Returns from the current block. The value at the top of apl.ValueStack, read without popping, is
 * assigned to the block's declared result name. Execution then branches to the block's HeadLine
 * with EsAllow.denyPushES.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSRETURN, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSRETURN : Code
    {
        internal XCSRETURN()
        {
        }

        internal override void Exec(Apl apl)
        {
            Aval aval = apl.ValueStack[apl.StackIndex];
            Si si = apl.Si;
            CodeBlock block = si.Block;
            Sym resName = block.ResName;
            // A block without a result name has nowhere to put a value, so a NonceError is raised
            // before any assignment.
            if (resName is null)
                throw new NonceError("Cannot return value without declared result");
            if (aval is not null)
            {
                resName.SetAval(apl, aval);
            }
            else
            {
                if (resName.IsQuad)
                    throw new NonceError("Cannot return ⎕NOVALUE with system variable declared as result");
                resName.Erase();
            }

            apl.BranchToLine(block.HeadLine, EsAllow.denyPushES);
        }
        public override string ToString() => "XCSRETURN";
        internal override X X          => X.XCSRETURN;
    }
}
