using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //------------------
        //  XCSBTF : CONTROL STRUCTURE :: BRANCH TO EITHER if or else depending on truth of expression arg
        //------------------

        [DevStatus(X.XCSBTF, "CodeBy: Alex", "Done")]
        internal class XCSBTF() : Code()
        {
            private Code codeFalse = null;

            internal override void Exec(Apl apl)
            {
                Aval _a = null;
                try
                {
                    _a = apl.PopKeep();
                    // A null pop is not guarded here and would throw before the branch.
                    if (!_a.IsConditionTrue())                    
                    {
                        // Branch to false code
                        Debug.Assert(codeFalse is XLeader);
                        // The target must be a leader set by FixupFalse; it is null until fixup
                        // runs.
                        apl.CurrCode = codeFalse; // Branch to 'else' - Jump over these lines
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
                return "XCSBTF : Control Structure Branch True or False";
            }
            internal override X X => X.XCSBTF;
            internal override void FixupFalse(Code target)
            {
                Debug.Assert(target is XLeader);
                codeFalse = target;
            }
            internal override Code GetFalse() => codeFalse;
        }
    }
}
