using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //----------------------
        //  XCSCATCH
        //----------------------

        [DevStatus(X.XCSCATCH, "CodeBy: Alex", "Done")]
        internal class XCSCATCH() : Code()
        {
            private Code codeFalse = null;

            internal override void Exec(Apl apl)
            {
                Aval _a = null;
                try
                {
                    _a = apl.PopKeep();

                    bool match;
                    // A numeric argument is treated as a truth condition; any other value is
                    // pattern-matched against the error's first line (⎕EM).
                    if (_a.IsNum())
                    {
                        match = _a.IsConditionTrue();
                    }
                    else
                    {
                        match = Util.MatchPattern(Quad.EM(apl), _a);
                    }

                    if (match)
                    {
                        // OK
                    }
                    else
                    {
                        // Branch to else - skipping case
                        Debug.Assert(codeFalse is XLeader);
                        // On a miss, control skips to the leader of the next catch clause.
                        apl.CurrCode = codeFalse; // Branch to next case - Jump over these lines
                    }
                }
                finally
                {
                    // Reduce ref to expression
                    _a?.ReleaseRef();
                }
            }
            public override string ToString()
            {
                return "XCSCATCH";
            }
            internal override void FixupFalse(Code target)
            {
                Debug.Assert(target is XLeader);
                codeFalse = target;
            }
            internal override X X => X.XCSCATCH;
        }
    }
}
