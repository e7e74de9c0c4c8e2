/*
 * Stacks the items of a vector into one matrix by folding OVER from left to right. If a left
 * argument is given, one more OVER then places it on top of that result.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {
        [DevStatus(Q.OVERV, "CodeBy: Sam", "Done", "TestBy: Sam", null, null, null, null, null, null, 9)]
        internal static Aval OVERV(Apl apl, Aval avLeft, Aval avRight) {
            Aval res;
            Aval cur;

            switch (avRight.Rank) {
                case 0:
                    // Scalar; just return it (or join with left as scalar)
                    res = avRight;
                    break;
                case 1:
                    // An empty or one-item vector is returned as it is, without opening the item,
                    // so it is never made into a matrix here.
                    if (avRight.Shape[0] < 2) res = avRight;    // one element
                    else {
                        // Vector of items
                        res = avRight.Pick(0);
                        // Example: 'AB' 'C' 'DEF' becomes OVER(OVER('AB','C'),'DEF'), a three-row
                        // result whose rows are brought to three columns by OVER.
                        for (int i = 1; i < avRight.Shape[0]; i++) {
                            cur = avRight.Pick(i);
                            res = OVER(apl,res,cur);
                        }
                    }
                    break;
                default: // rank >= 2
                    throw new RankError("⎕OVERV: Right arg: Rank not 0 or 1");
            }
            if (avLeft != null) res=OVER(apl,avLeft,res);
            return res;
        }
    }
}
