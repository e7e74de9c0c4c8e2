/*
 * Runs a case-list test of a select block. Each element of the popped list is compared in turn
 * with the select frame's argument; the first match returns and leaves execution in the case body.
 * If nothing matches, which includes an empty list, execution jumps to codeFalse. If the current
 * frame is not a SiFrameSelect, SequenceError is thrown.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        // -----------------------------
        //  XCSCASELIST : CONTROL STRUCTURE :: CASELIST
        // -----------------------------

        [DevStatus(X.XCSCASELIST, "CodeBy: Alex", "Done")]
        internal class XCSCASELIST() : Code()
        {
            private Code codeFalse = null;

            internal override void Exec(Apl apl)
            {
                apl.Si.CheckFrameType("XCSCASELIST", typeof(SiFrameSelect));
                apl.Si.CheckFrameDepth("XCSCASELIST", 0);        // We assert that current frame is the frame we require

                if (apl.Si.SiFrame is SiFrameSelect siframe)
                {
                    Aval _lpick = null;
                    Aval _right = null;
                    try
                    {
                        // The whole case list is popped as one value; its elements are read with
                        // PickRef below.
                        _right = apl.PopKeep(); // B1

                        var Nelements = _right.Nelm;

                        for (var I = 0; I < Nelements; I++)
                        {
                            // PickRef reuses _lpick through ref, so one variable holds the current
                            // element. With list 1 2 3 and select argument 2, the match comes at I
                            // = 1 and the method returns.
                            if (Prim.IsMatch(apl, siframe.Arg, _right.PickRef(I, ref _lpick)))
                            {
                                //  NO BRANCH.
                                return;
                            }
                        }

                        // Branch to false code
                        // No elements of list matched - Branch past the block
                        Debug.Assert(codeFalse is XLeader);
                        // Reached only when no element matched, for example when Nelm is 0.
                        apl.CurrCode = codeFalse; // Branch to next case - Jump over these lines
                    }
                    finally
                    {
                        // Both references are released in finally, including after the early
                        // return on a match.
                        _right?.ReleaseRef();
                        _lpick?.ReleaseRef();
                    }
                }
                else
                {
                    throw new SequenceError("");
                }
            }
            public override string ToString()
            {
                return "XCSCASELIST";
            }
            internal override X X => X.XCSCASELIST;
            internal override void FixupFalse(Code target)
            {
                Debug.Assert(target is XLeader);
                codeFalse = target;
            }
            internal override Code GetFalse() => codeFalse;
        }
    }
}
