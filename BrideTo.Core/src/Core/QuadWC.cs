/*
 * Implements ⎕WC as three worker loop counts (inner, outer, after), read as a vector and pushed to
 * a running worker when set.
 */
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Worker Cycle System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WC, "CodeBy: Casey")]
    internal static Aval WC(Apl apl)
    {
        int[] ai = [ apl.WcInnerLoopCount, apl.WcOuterLoopCount, apl.WcAfterLoopCount ];
        return new Aval(ai);
    }

    internal static void WC(Apl apl, Aval av)
    {
        if (av.Rank > 1)
            throw new RankError();

        int n = av.Nelm;
        if (n == 0) return;

        int[] ai = av.AsInt();

        int wc1 = apl.WcInnerLoopCount;
        int wc2 = apl.WcOuterLoopCount;
        int wc3 = apl.WcAfterLoopCount;

        // Cases fall through from the last given item to the first, so one to three items set the
        // leading counts and negatives keep the current count: 5 ¯1 7 sets inner 5 and after 7,
        // leaving outer unchanged.
        switch (n)
        {
            case 3:
                int wc = ai[--n];
                if (wc >= 0)
                    wc3 = wc;
                goto case 2;
            case 2:
                wc = ai[--n];
                if (wc >= 0)
                    wc2 = wc;
                goto case 1;
            case 1:
                wc = ai[--n];
                if (wc >= 0)
                    wc1 = wc;
                break;
            default:
                throw new LengthError();
        }

        apl.WcInnerLoopCount = wc1;
        apl.WcOuterLoopCount = wc2;
        apl.WcAfterLoopCount = wc3;

        if (apl.IsA32Running)
            apl.A32.SetWC();
    }
} // Quad
