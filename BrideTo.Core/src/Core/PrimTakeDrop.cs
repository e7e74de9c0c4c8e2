/*
 * Takes or drops elements of an array, chosen by the take flag, with one left element per axis of
 * the right argument, or any number of them for a scalar right argument. The left argument is
 * checked and turned into an int vector, and from it the result's element count and shape are
 * worked out: absolute counts for take, shortened axis lengths for drop. TakeInit sets up one
 * TakeCs record per axis. A fill cell is prepared only when some axis needs it, and TakeCopy then
 * moves the data into the new Aval. Empty results return early, and a nested empty result gets the
 * right argument's prototype.
 */
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Primitive implementations. A Primitive work on items (Avals). It has no
    /// knowledge of the stack, nor tokens. It has no knowledge of nets.
    /// </summary>
    public partial class Prim
    {
        /// <summary>
        /// Job: Take or Drop arguments
        /// </summary>
        [DevStatus(DNF.Take, "CodeBy: Morgan", "Done")]
        [DevStatus(DNF.Drop, "CodeBy: Morgan", "Done")]
        internal static Aval Take(Apl apl, Aval larg, Aval rarg, bool take)
        {
            const int maxcell = Prim.CELLP;

            int lrank = larg.Rank;
            int rrank = rarg.Rank;
            int lnelm = larg.Nelm;

            if(lrank > 1)
            {
                throw new RankError();
            }

            // A scalar right argument accepts a left argument of any length and gains that many
            // axes, as rerank shows below.
            if(rrank != lnelm && rrank != 0)
            {
                throw new LengthError();
            }

            if(lnelm > maxcell)
            {
                throw new LimitError();
            }

            int[] tkib;

            // Boolean and double counts go through AsInt; any other type is a DomainError unless
            // the left argument is empty.
            tkib = larg.Type switch
            {
                DT.Int => larg.IntValues,
                DT.Bool or DT.Double => larg.AsInt(),
                _ => lnelm > 0 ? throw new DomainError() : new int[0]
            };

            int rerank;
            if(lrank == 0)
            {
                rerank = 1; // Type 0 must become type 1
            }
            else
            {
                if(rrank == 0)
                {
                    rerank = lnelm;
                }
                else
                {
                    rerank = rrank;
                }
            }
            int[] rshape = rarg.Shape;
            int tkn = 1; //tincan
            try
            {
                for(int x = 0; x < lnelm; x++)
                {
                    if(take)
                    {
                        // For take, the element count is the product of absolute counts, e.g. 2
                        // and -3 give 6; an OverflowException from the product is reported as
                        // LimitError.
                        tkn = Num.wmulle(tkn, ((tkib[x] < 0) ? -tkib[x] : tkib[x]));
                    }
                    else
                    {
                        if(rrank == 0)
                        {
                            // Dropping any nonzero amount from a scalar empties the result.
                            if(tkib[x] != 0)
                            { tkn = 0; }
                        }
                        else
                        {
                            // Drop keeps max(0, length - |count|) on each axis; e.g. dropping 7
                            // from a length-5 axis leaves 0, so the result is empty.
                            tkn = Num.wmulle(tkn, Math.Max(0, rshape[x] - ((tkib[x] < 0) ? -tkib[x] : tkib[x])));
                        }
                    }
                }
            }
            catch(OverflowException)
            {
                throw new LimitError();
            }

            // An empty left argument with a scalar right argument returns the right argument as it
            // is.
            if(lnelm == 0 && rrank == 0)
            {
                return rarg;
            }

            int cspn = Math.Max(lnelm, rarg.Rank);
            TakeCs[] cs = new TakeCs[cspn];
            for(int i = 0; i < cspn; i++)
            {
                cs[i] = new TakeCs();
            }

            // cspn is passed by ref, so TakeInit may change it, and the later loops over cs use
            // the value it leaves.
            TakeInit(cs, larg, tkib, rarg, ref cspn, take);

            FillCs fillCell = null;
            // A fill cell is prepared only for a non-empty take where some TakeCs has a negative
            // lead or trail.
            if(take && tkn > 0)
            {
                for(int x = 0; x < cspn; x++)
                {
                    if((cs[x].lead < 0) || (cs[x].trail < 0))
                    {
                        fillCell = FillCs.Init(rarg);
                        break;
                    }
                }
            }

            DT typ = rarg.Type;

            int[] shape = new int[rerank];
            for(int x = 0; x < rerank; x++)
            {
                if(take)
                {
                    shape[x] = (tkib[x] < 0) ? -tkib[x] : tkib[x];
                }
                else
                {
                    if(rrank == 0)
                    {
                        shape[x] = (tkib[x] != 0)
                                    ? 0
                                    : 1;
                    }
                    else
                    {
                        shape[x] = Math.Max(0, rshape[x] - ((tkib[x] < 0) ? -tkib[x] : tkib[x]));
                    }
                }
            }
            Aval rslt = new Aval(typ, shape);

            // With no elements there is nothing to copy; a nested result only takes the right
            // argument's prototype, and it is demoted when SetProto returns true.
            if(tkn == 0) // is the result empty?
            {
                if(typ == DT.Aval)
                {
                    if(rslt.SetProto(rarg.GetProto()))
                    {
                        rslt = Aval.Demote(rslt);
                    }
                }
                return rslt;
            }
            TakeCopy(cs, cspn, rarg, rslt, fillCell);
            // A nested result is passed through Aval.Demote before it is returned.
            if(typ == DT.Aval)
            {
                rslt = Aval.Demote(rslt);
            }
            return rslt;
        } // Take
    }
}
