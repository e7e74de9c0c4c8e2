/*
 * Computes the scalar OR primitive for pairs of bool, int and double, plus an OR reduction over a
 * packed boolean array. The scalar overloads turn numbers into bools with Prim.ToBool. The Aval
 * overloads wrap the bool-converted scalar with Aval.Const and delegate to Dyadic with DSF.OR.
 * Fast_ZiprORbb reads a source bool array laid out as nLeading by nScan by nTrailing. It sets one
 * result bit for each leading and trailing pair when any value along the scan axis is 1.
 */
using BrideTo.Data;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using static BrideTo.Core.Prim;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// This is the only public overload in the file; every other method here is internal.
        /// </summary>
        [PrimAttribute(38)] [MethodImpl(MethodImplOptions.AggressiveInlining)] public static bool ORbbb(bool left, bool right)
        {
            return left || right;
        }

        /// <summary>
        /// Because || short-circuits, ToBool(right) is not called when left is already true.
        /// </summary>
        [PrimAttribute(45)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORbib(bool left, int right)
        {
            return left || Prim.ToBool(right);
        }


        [PrimAttribute(52)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORbdb(bool left, double right)
        {
            return left || Prim.ToBool(right);
        }

        [PrimAttribute(59)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORbaaA(bool left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, Aval.Const(left), right, true);
        }

        [PrimAttribute(70)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORibb(int left, bool right)
        {
            return Prim.ToBool(left) || right;
        }

        [PrimAttribute(77)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORiib(int left, int right)
        {
            return Prim.ToBool(left) || Prim.ToBool(right);
        }

        [PrimAttribute(84)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORidb(int left, double right)
        {
            return Prim.ToBool(left) || Prim.ToBool(right);
        }

        /// <summary>
        /// The int becomes a bool before it is wrapped, matching NORiaaA, so Dyadic gets a boolean
        /// scalar.
        /// </summary>
        [PrimAttribute(91)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORiaaA(int left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, Aval.Const(Prim.ToBool(left)), right, true);
        }

        [PrimAttribute(102)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORdbb(double left, bool right)
        {
            return Prim.ToBool(left) || right;
        }

        [PrimAttribute(109)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORdib(double left, int right)
        {
            return Prim.ToBool(left) || Prim.ToBool(right);
        }

        [PrimAttribute(116)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool ORddb(double left, double right)
        {
            return Prim.ToBool(left) || Prim.ToBool(right);
        }

        [PrimAttribute(123)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORdaaA(double left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, Aval.Const(Prim.ToBool(left)), right, true);
        }




        /// <summary>
        /// The bool on the right is wrapped as is, while int and double right operands below pass
        /// through ToBool first.
        /// </summary>
        [PrimAttribute(134)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORabaA(Aval left, bool right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, left, Aval.Const(right), true);
        }



        [PrimAttribute(141)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORaiaA(Aval left, int right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, left, Aval.Const(Prim.ToBool(right)), true);
        }

        [PrimAttribute(148)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORadaA(Aval left, double right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, left, Aval.Const(Prim.ToBool(right)), true);

        }

        [PrimAttribute(155)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval ORaaaA(Aval left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.OR, left, right, true);
        }

        /// <summary>
        /// Expects r to hold nLeading*nScan*nTrailing bits in row-major order and z to hold
        /// nLeading*nTrailing bits. Bits in z are only ever set and never cleared, so z must start
        /// with every bit zero.
        /// </summary>
        internal static void Fast_ZiprORbb(Aval r, Aval z, int nLeading, int nScan, int nTrailing)
        {
            /*
               OR-reduce case: 
                  a result bit is set when at least one value along the scanned axis is 1        
            */

            BoolArray rb = r.BoolValues;

            // res0 is the next output bit. It advances once per output in both branches, so
            // results come out leading-major and trailing-minor.
            BoolWriter zb = new BoolWriter(z.BoolValues);

            int res0 = 0;

            // With one trailing element, each scanned run is contiguous, so one ScanZeros call
            // checks a whole run instead of reading it bit by bit.
            if (nTrailing == 1)
            {
                BoolCs cs = new BoolCs(rb);

                int rl = 0;
                while (nLeading-- > 0)
                {
                    // Points the scanner at the start of the current run. rl then moves forward by
                    // nScan for each leading row.
                    cs.ArgIndex = rl;
                    int nz = cs.ScanZeros(nScan);
                    // A zero count below nScan means the run holds a 1, so the result bit is set.
                    if (nz < nScan)
                        zb.Set(res0);

                    res0++;
                    rl+=nScan;
                }
            }
            else
            {
                // Elements along the scan axis lie nTrailing apart. After all columns of a block,
                // rl has moved forward by nTrailing, and nskip=(nScan-1)*nTrailing reaches the
                // next block. For example, with nScan=3 and nTrailing=4, a block is 12 bits, the
                // columns end at start+4, and adding 8 reaches start+12.
                int nstep = nScan - 1;
                int nskip = nstep*nTrailing;

                int rl = 0;
                int nl = nLeading;
                // When nScan is 0, the scan loop never runs and every result bit stays zero. nskip
                // is then -nTrailing, which undoes the column advance.
                while (--nl >= 0)
                {
                    int nt = nTrailing;
                    while (--nt >= 0)
                    {
                        // rt keeps the column start, because the scan loop moves rl down the axis.
                        int rt = rl;

                        int ns = nScan;
                        while (--ns >= 0)
                        {
                            // Stops at the first 1, since the result bit cannot change after that.
                            if (rb.GetInt(rl) != 0)
                            {
                                zb.Set(res0); 
                                break;
                                     
                            }
                            rl+=nTrailing;
                        }

                        res0++;
                        // The next column starts one element right of the previous column's start,
                        // whether or not the scan stopped early.
                        rl = rt+1;
                    }
                    rl+=nskip;
                }
            }
        }
    }


 

}
