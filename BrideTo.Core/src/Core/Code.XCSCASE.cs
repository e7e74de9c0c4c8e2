/*
 * Runs one case test of a select block. The popped value is compared with the argument stored in
 * the current SiFrameSelect: a match lets execution fall into the case body, and a mismatch jumps
 * to codeFalse, the XLeader supplied through FixupFalse. If the current frame is not a
 * SiFrameSelect, SequenceError is thrown. The popped value is always released.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------
        //  XCSCASE : CONTROL STRUCTURE :: CASE
        //--------------------------------

        [DevStatus(X.XCSCASE, "CodeBy: Alex", "Done")]
        internal class XCSCASE() : Code()
        {
            private Code codeFalse = null;

            internal override void Exec(Apl apl)
            {
                // Both frame checks run before the pattern test; depth 0 means the select frame
                // must be the current frame.
                apl.Si.CheckFrameType("XCSCASE", typeof(SiFrameSelect));
                apl.Si.CheckFrameDepth("XCSCASE", 0);        // We assert that current frame is the frame we require

                if (apl.Si.SiFrame is SiFrameSelect siframe)
                {
                    Aval _a = null;
                    try
                    {
                        _a = apl.PopKeep();
                        // Uses Prim.IsMatch: with a select argument of 3, a case value of 3 falls
                        // through into the body.
                        if (Prim.IsMatch(apl, siframe.Arg, _a))
                        {
                            //  NO BRANCH.
                        }
                        else
                        {
                            // Branch to false code
                            Debug.Assert(codeFalse is XLeader);
                            // codeFalse is null until FixupFalse sets it, so the fixup must have
                            // run before this executes.
                            apl.CurrCode = codeFalse; // Branch to next case - Jump over these lines
                        }
                    }
                    finally
                    {
                        // Reduce ref to expression
                        _a?.ReleaseRef();
                    }
                }
                else
                {
                    throw new SequenceError("");
                }
            }

            public override string ToString()
            {
                return "XCSCASE";
            }

            internal override X X => X.XCSCASE;
            internal override void FixupFalse(Code target)
            {
                Debug.Assert(target is XLeader);
                codeFalse = target;
            }
            internal override Code GetFalse() => codeFalse;
        }
    }
}
