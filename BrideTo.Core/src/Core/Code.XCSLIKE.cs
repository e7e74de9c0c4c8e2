/*
 * Tests one case of a :SELECT block against the value held by the enclosing SiFrameSelect. Exec
 * pops the case value and matches it as a character pattern against the frame's Arg. A match falls
 * through into the case body, and anything else jumps to codeFalse. The select frame stays on
 * apl.Si for later cases; XCSSELEND pops it.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSLIKE, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 8)]
    internal class XCSLIKE : Code
    {
        private              Code        codeFalse    = null;
        internal XCSLIKE()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameType("XCSLIKE", typeof(SiFrameSelect));
            apl.Si.CheckFrameDepth("XCSLIKE", 0);
            if (apl.Si.SiFrame is SiFrameSelect frame)
            {
                Aval   left   = frame.Arg;
                Aval   right  = apl.PopKeep();
                try
                {
                    // Only a character Arg can match. In that case the case value goes through
                    // CheckChars before Util.MatchPattern compares the two. A non-character Arg
                    // skips the match and always takes the false jump.
                    if (left.IsChars())
                    {
                        right.CheckChars();
                        if (Util.MatchPattern(left, right))
                            return;
                    }

                    System.Diagnostics.Debug.Assert(codeFalse is XLeader);
                    apl.CurrCode = codeFalse;
                }
                finally
                {
                    // The case value is released on every path, including the early return on a
                    // match.
                    right?.ReleaseRef();
                }
            }
            else
            {
                throw new SequenceError("");
            }
        }
        public override string ToString() => "XCSLIKE";
        internal override X X          => X.XCSLIKE;

        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;
    }
}
