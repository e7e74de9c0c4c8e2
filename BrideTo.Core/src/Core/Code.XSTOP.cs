/*
 * Implements a stop point that halts a statement the first time it is reached and lets it through
 * the next time.
 */
namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSTOP, "CodeBy: Alex", "Done")]
    internal class XSTOP : Code
    {
        internal XSTOP() { }

        internal override void Exec(Apl apl)
        {
            Si si = apl.Si;
            // A second arrival at the same statement clears StoppedAt to -1 and carries on.
            // Otherwise the run ends with STOP_SI, and CurrCode is reset to this statement's
            // Leader, so a resumed run enters here again and passes.
            if (StmtIndex == si.StoppedAt)
            {
                si.StoppedAt = -1;
            }
            else
            {
                apl.Abend = Data.E.STOP_SI;
                si.StoppedAt = StmtIndex;
                apl.CurrCode = Leader;
                apl.ExRunning = false;
            }
        }

        public override string ToString()
        {
            return "XSTOP";
        }

        internal override X X { get { return X.XSTOP; } }

        internal override bool IsPrefix => true;
    }
}
