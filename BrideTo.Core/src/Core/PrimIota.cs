/*
 * Implements monadic iota: a single count gives a vector of consecutive integers starting at ⎕IO.
 * A vector of counts gives a nested array of that shape whose items are their own index vectors.
 * That case steps an odometer over the index vector, from the last axis with carry into earlier
 * ones.
 */
namespace BrideTo.Core;
using Data;
using static Aval;

public partial class Prim
{
    #region Iota
    [DevStatus(MNF.MonIota, "CodeBy: Morgan", "CodeBy: Casey", "Done", "TestBy: Jordan")]
    internal static Aval MonIota(Apl apl, Aval right)
    {
        if (!right.IsNum())
        {
            throw new DomainError();
        }
        if (right.Rank > 1)
        {
            throw new RankError();
        }

        if (right.Nelm == 0)
        {
            // An empty argument returns a new Aval built from the MC0RHO0 constant.
            return new Aval(Const(MC.MC0RHO0));
        }

        int[] counts = right.AsInt();
        int quadio = apl.QuadIO;
        if (counts.Length == 1)
        {
            int count = counts[0];

            var result = new Aval(DT.Int, count);
            // Short counts are filled by the MIota loop; longer ones go to the miota delegate.
            if (count < 125)
            {
                MIota(apl.QuadIO, result);
                return result;
            }

            miota.Invoke(apl.QuadIO, result);
            return result;
        }
        else
        {
            // counts is cloned for the shape, and each item below gets its own clone of val, since
            // val keeps changing.
            var resultNested = new Aval(DTX.IsNested, (int[])counts.Clone());
            int rank = counts.Length;

            int nelm = resultNested.Nelm;
            if (nelm == 0)
            {
                // A zero among the counts gives an empty result whose prototype is an Int vector
                // of length rank.
                resultNested.SetProto(new Aval(DT.Int, rank));
                return resultNested;
            }
            AvalArray avms = resultNested.AvalValues;
            int ldmx = rank - 1;
            int[] val = new int[rank];
            for (int i = 0; i < val.Length; i++) val[i] = quadio;
            int[] lastMaxVal = new int[rank];
            for (int i = 0; i < lastMaxVal.Length; i++) lastMaxVal[i] = counts[i] + quadio;
            int lastCount = lastMaxVal[ldmx];
            ref int last = ref val[ldmx];
            for (int idx = 0; idx < nelm; ++idx)
            {
                avms[idx] = new Aval((int[])val.Clone());
                // With counts 2 3 and ⎕IO 1 the items are 1 1, 1 2, 1 3, 2 1, 2 2, 2 3; after 1 3
                // the last axis resets and the axis before it steps.
                if (++last >= lastCount)
                {
                    last = quadio;
                    // iterating backwards here
                    for (int j = ldmx - 1; j >= 0; j--)
                    {
                        ref int vj = ref val[j];
                        if (++vj >= lastMaxVal[j])
                        {
                            vj = quadio;
                            continue;
                        }
                        break;
                    }
                }
            }
            return resultNested;
        }
    }

    internal static void MIota(int quadio, Aval res)
    {
        int[] rv = res.IntValues;
        for (int i = 0; i < res.Nelm; i++)
        {
            // With ⎕IO 1 and Nelm 3, this fills 1 2 3.
            rv[i] = i + quadio;
        }
    }
    #endregion Iota
}
