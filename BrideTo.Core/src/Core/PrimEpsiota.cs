/*
 * Implements membership (∊) and index-of (⍳) for every argument type. Epsiota classifies the
 * arguments and picks a strategy: nested, character, Unicode and string data go to hpepsiota, and
 * character mixed with numbers gives an all-miss result. Other cases use first-0/first-1 positions
 * for boolean searched arrays, hashing, sorting or a byte table for large integer, float and Zc
 * data, and otherwise a nested-loop scan using the arequal comparison chosen in the switch. For ∊
 * the result is boolean and shaped like the left argument; for ⍳ it is integer and shaped like the
 * right, with ⎕IO plus the searched length meaning not found.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;
using static BrideTo.Data.Aval;
using static BrideTo.Data.Num;

namespace BrideTo.Core
{
    public partial class Prim
    {
        #region SUPPORTING METHODS
        /// <summary>
        /// The right argument is the first parameter. ⍳ needs a rank-1 left argument, and n (the
        /// count of element pairs) feeds the size thresholds of the fast paths.
        /// </summary>
        [DevStatus(DNF.Epsiota, "CodeBy: Alex", "Done", "TestBy: Alex")]
        internal static Aval Epsiota(Apl apl, Aval rightAval, Aval leftAval, char opCode)
        {
            int i;
            long n;
            bool EPSILON = opCode == '∊';
            if (opCode == '⍳' && leftAval.Rank != 1) RankError.Throw();
            int left = leftAval.Nelm;
            int right = rightAval.Nelm;
            // The product caps at Aval.MaxNelm when it overflows Int32, so the threshold tests below
            // still see a large value.
            try { n = checked(left * right); } catch { n = Aval.MaxNelm; }
            // nested, character, Unicode and string arguments go to the generic method
            var leftType = leftAval.Type;
            var rightType = rightAval.Type;

            if ((leftType is DT.Aval or DT.Char or DT.Ucs or DT.String) || (rightType is DT.Aval or DT.Char or DT.Ucs or DT.String))
                return hpepsiota(apl, leftAval, rightAval, opCode);

            // if types don't match, only possible with left epsi for the non-numeric types
            if (!(leftType == rightType))
            {
                bool lIsChar = leftAval.IsCharOrZc();
                bool rIsChar = rightAval.IsCharOrZc();

                // Here one side is character and the other numeric, so nothing can match: ∊ gives
                // all zeros and ⍳ gives the not-found index everywhere.
                if (lIsChar && !rIsChar || !lIsChar && rIsChar)
                {
                    return EPSILON ? enomatch(leftAval): inomatch(apl, leftAval, rightAval);
                }
            }

            FetchType fetchType;

            // The switch is on the type of the searched array: the right argument for ∊, the left
            // for ⍳. Each fast path is tried only above its size thresholds; otherwise arequal and
            // fetchType are set for the generic scan below.
            switch (EPSILON ? rightType : leftType)
            {
                case DT.Zc:
                    // For ∊ the switch already fixes the right type as Zc; for ⍳ this test is what
                    // requires the right argument to be Zc too.
                    if (n >= CTHRESH && left > CMIN && right > CMIN && rightType == DT.Zc)
                    {
                        // If both left and right are ZC (strings), use fast byte-based lookup
                        return chrepsi(apl, leftAval, rightAval, opCode);
                    }
                    arequal = sccnequal;
                    fetchType = FetchType.C;
                    break;
                case DT.Bool:
                    // For a boolean searched array, ∊ gives a boolean result shaped like the left
                    // argument and ⍳ an integer result shaped like the right.
                    Aval vleftAval = EPSILON ? Aval.MakeLike(leftAval, DT.Bool) : Aval.MakeLike(rightAval, DT.Int);
                    BoolEpsi(apl, leftAval, rightAval, vleftAval, EPSILON);
                    return vleftAval;
                case DT.Int:
                    if(n >= ITHRESH && left > IMIN && right > IMIN)
                    {
                        Aval result;
                        int size;
                        if (EPSILON)
                        {
                            result = Aval.MakeLike(leftAval, DT.Bool);
                            size = rightAval.Nelm;
                        }
                        else
                        {
                            result = Aval.MakeLike(rightAval, DT.Int);
                            size = leftAval.Nelm;
                        }

                         // lg is 4·2^⌊log2 size⌋ (4 when size is 0 or 1), and nstorage is four
                         // times that: 1000 searched values give lg 2048 and 8192 ints.
                         var lg = 4;
                         while ((size >>= 1) > 0) lg <<= 1;
                         var nstorage = (long)lg << 2;
                         if (nstorage > Aval.MaxNelm)
                         {
                             throw new LimitError();
                         }

                         // Storage is released in finally, so it is freed even when IntegerEpsi
                         // throws.
                         var storage = New<int>((int)nstorage);
                         try
                         {
                             IntegerEpsi(apl, leftAval, rightAval, result, EPSILON, storage, lg);
                             return result;
                         }
                         finally
                         {
                             Free<int>(storage);
                         }
                     }

                    // Below the thresholds, two integer arguments use QintEpsi; an integer
                    // searched array with a Double on the other side falls to the generic float
                    // comparison.
                    if (leftType == rightType)
                    {
                        Aval result;
                        if (EPSILON)
                        {
                            result = Aval.MakeLike(leftAval, DT.Bool);
                        }
                        else
                        {
                            result = Aval.MakeLike(rightAval, DT.Int);
                        }
                        QintEpsi(apl, leftAval, rightAval, result, EPSILON);
                        return result;
                    }

                    arequal = ffequal;
                    fetchType = FetchType.F;
                    break;
                case DT.Double:
                    if (n >= FTHRESH && left > IMIN && right > IMIN)
                    {
                        return fltepsi(apl, leftAval, rightAval, opCode);
                    }
                    arequal = ffequal;
                    fetchType = FetchType.F;
                    break;

                case DT.Aval: return NonceError.Throw();
                default:

                    // these are character variables
                    arequal = sccnequal;
                    fetchType = FetchType.C;
                    break;
            }

            // The generic scan reuses the session's LeftFcs and RightFcs cursors and the arequal
            // chosen above, costing left Nelm × right Nelm comparisons at worst.
            var leftFcs = apl.LeftFcs;
            var rightFcs = apl.RightFcs;
            var z = Aval.MakeLike(opCode == '∊' ? leftAval : rightAval, opCode == '∊' ? DT.Bool : DT.Int);

            if (opCode == '∊')
            {
                var bool_w = new BoolWriter(z);
                leftFcs.Init(leftAval, fetchType);
                rightFcs.Init(rightAval, fetchType);
                i = 0;
                var size = leftAval.Nelm;
                // For each left value the right argument is rescanned from position 0; the first
                // match sets the bit and stops, and only matches write a bit.
                while ((size -= 1) >= 0)
                {
                    leftFcs.Fetch();   
                    rightFcs.At(0);
                    var size2 = rightAval.Nelm;
                    while ((size2 -= 1) >= 0)
                    {
                        rightFcs.Fetch();
                        if (1 == arequal(leftFcs, rightFcs, apl.QuadCT))
                        {
                            bool_w.Set(i);
                            break;
                        }
                    }
                    i++;
                }
            }
            else
            {
                var zvals = z.IntValues;
                var zx = 0;
                rightFcs.Init(rightAval, fetchType);
                int quadIO = apl.QuadIO;
                var size = rightAval.Nelm;
                leftFcs.Init(leftAval, fetchType);
                while ((size -= 1) >= 0)
                {
                    rightFcs.Fetch();
                    leftFcs.At(0);

                    i = 0;
                    var notfound = true;
                    var size2 = leftAval.Nelm;
                    while ((size2 -= 1) >= 0)
                    {
                        leftFcs.Fetch();
                        if (1 == arequal(leftFcs, rightFcs, apl.QuadCT))
                        {
                            notfound = false;
                            zvals[zx++] = i + quadIO;
                            break;
                        }
                        i++;
                    }

                    // After a full scan i equals left Nelm, so a miss stores ⎕IO + Nelm: with left
                    // 5 7 9 and ⎕IO 1, 7 gives 2 and 4 gives 4.
                    if (notfound)
                        zvals[zx++] = i + quadIO;
                }
            }

            return z;
        }

        /// <summary>
        /// Sorted lookup for a Double searched array. The positions of the searched values are
        /// ordered in subScripts through the shared GcsEpsilon context (WruSort, Rankv, Ip). Each
        /// looked-up value is then binary-searched with the tolerant comparison qctcomp under ⎕CT.
        /// </summary>
        private static Aval fltepsi(Apl apl, Aval leftAval, Aval rightAval, char opcode)
        {
            bool EPSILON = opcode == '∊';

            // Initialize the global context with the appropriate sizes/comparison function
            var gcs = apl.GcsEpsilon;
            gcs.CompFn = gcs.FvComp;
            gcs.Wt = 1;
            gcs.Mgrade = 0;
            int[] subScripts;
            if(EPSILON) 
            {
                gcs.DoubleVals = rightAval.DoubleValues;
                gcs.Count = rightAval.Nelm;
                subScripts = New<int>(rightAval.Nelm);
            }
            else
            {
                gcs.DoubleVals = leftAval.DoubleValues;
                gcs.Count = leftAval.Nelm;
                subScripts = New<int>(leftAval.Nelm);
            }
            gcs.SubScripts = subScripts;
            // subScripts is seeded here before sorting; the search below reads
            // comparea[subScripts[k]] as ascending in k.
            int i = gcs.Count;
            int j = 1;
            int z = 0;
            while ((i -= 1) >= 0)
            {
                gcs.SubScripts[z++] = j++;
            }
            gcs.SubScripts[gcs.Count - 1] = gcs.Count - 1;

            // Sort the IOTA right argument, this creates a binary-searchable array
            var ret = WruSort(gcs);

            // Rank/Validate the IOTA right argument
            Rankv(ret, gcs);

            Ip(gcs.SubScripts, gcs.Count, 0);
            Aval result = Aval.MakeLike(EPSILON ? leftAval : rightAval, EPSILON ? DT.Bool : DT.Int);
            if (result is null) return null;
            var result_vals = result.IntValues;
            var result_bools = result.BoolValues;
            double[] comparea;
            var nextindex = 0;
            // apl.RightFcs here walks whichever argument is being looked up: the left for ∊, the
            // right for ⍳.
            FetchCs leftFcs = apl.RightFcs;
            if(EPSILON) 
            {
                leftFcs.Init(leftAval, FetchType.F);
                comparea = rightAval.DoubleValues;
                i = leftAval.Nelm;
                nextindex = rightAval.Nelm;
            }
            else
            {
                leftFcs.Init(rightAval, FetchType.F);
                comparea = leftAval.DoubleValues;
                i = rightAval.Nelm;
                nextindex = leftAval.Nelm;
            }

            int quadIO = apl.QuadIO;
            var q = 0;
            for (; q < i; q++)
            {
                double qval = leftFcs.FetchF();
                var low = 0;
                var high = nextindex - 1;
                var mid = 0;
                int lastFoundIndex = -1;
                while (low <= high)
                {
                    mid = (low + high) >> 1;
                    var comparison = qctcomp(qval, comparea[subScripts[mid]], apl.QuadCT);

                    // If the comparison is less than 0, the value is in the lower half of the array
                    if (comparison < 0)
                    {
                        high = mid - 1;
                    }

                     // If the comparison is greater than 0, the value is in the upper half of the array
                     else if (comparison > 0)
                    {
                        low = mid + 1;
                    }

                    // If the comparison is equal to 0, continue checking earlier or later items in the list to find the lowest index value.
                    else
                    {
                        // ∊ only needs to know that a match exists, so any mid will do.
                        if (EPSILON) lastFoundIndex = mid;
                        else
                        {
                            // Several tolerantly equal entries may sit next to mid. Both
                            // neighbours are walked within low..high and the smallest original
                            // index is kept, so duplicates report their first position. Setting
                            // low past high then ends the search.
                            comparison = mid;
                            lastFoundIndex = subScripts[comparison];    
                            while ((comparison > low) && (0 == qctcomp(qval, comparea[subScripts[comparison-1]], apl.QuadCT)))
                            {
                                comparison -= 1;
                                lastFoundIndex = Math.Min(lastFoundIndex, subScripts[comparison]);
                            }
                            comparison = mid;
                            while ((comparison < high) && (0 == qctcomp(qval, comparea[subScripts[comparison+1]], apl.QuadCT)))
                            {
                                comparison += 1;
                                lastFoundIndex = Math.Min(lastFoundIndex, subScripts[comparison]);

                            }
                            
                        }
                        low = high + 1;
                    }
                }

                if (EPSILON)
                {
                    // If the qval was found in the list, set the result as such
                    result_bools[q] = !(lastFoundIndex == -1);
                }
                else
                {
                    // If the qval was found in the list, set the result as such
                    result_vals[q] = quadIO + (lastFoundIndex == -1 ? nextindex : lastFoundIndex);
                }
            }

            Free<int>(subScripts);
            return result;
        }

        /// <summary>
        /// Nested-loop search of integer arrays with exact ==: for ∊ each larg value is sought in
        /// rarg, for ⍳ each rarg value in larg, stopping at the first match. When nothing matches,
        /// n has reached larg.Nelm, giving ⎕IO + length as the miss index.
        /// </summary>
        private static void qintepsi(Apl apl, Aval larg, Aval rarg, Aval z, bool isZEPSILON)
        {
            int n;
            bool notfound;
            int[] lvals;
            int[] rvals;
            int ll = 0;
            int rr = 0;
            if (isZEPSILON)
            {
                n = 0;
                int i = larg.Nelm;
                lvals = larg.IntValues;
                rvals = rarg.IntValues;
                var tt = z.BoolValues;
                while ((i -= 1) >= 0)
                {
                    notfound = true;
                    int j = rarg.Nelm;
                    rr = 0;
                    while (notfound && ((j -= 1) >= 0))
                    {
                        if (lvals[ll] == rvals[rr++])
                        {
                            notfound = false;
                            tt[n] = true;
                        }
                    }

                    if (notfound)
                    {
                        tt[n] = false;
                    }

                    n++;
                    ll++;
                }
            }
            else
            {
                var p = 0;
                var zvals = z.IntValues;
                rvals = rarg.IntValues;
                var quadIO = apl.QuadIO;
                int j = rarg.Nelm;
                lvals = larg.IntValues;
                while ((j -= 1) >= 0)
                {
                    ll = 0;
                    n = 0;
                    notfound = true;
                    var i = larg.Nelm;
                    while (notfound && ((i -= 1) >= 0))
                    {
                        if (rvals[rr] == lvals[ll++])
                        {
                            notfound = false;
                            zvals[p++] = n + quadIO;
                        }
                        n++;
                    }
                    if (notfound) zvals[p++] = n + quadIO;
                    rr++;
                }
            }
        }

        // With a boolean searched argument only the positions of its first 0 and first 1 matter:
        // each value looked up maps to one of them, or to "not found".
        private static void boolepsi(Apl apl, Aval l, Aval r, Aval z, bool isZEPSILON)
        {
            var comp_fetch_type = FetchType.I;
            int first0;
            int first1;
            int i;
            int lNelm;
            int rNelm;
            int quadIO;
            FetchCs rightfcs;
            int comp_ndx;
            int[] epsOut;
            BoolArray boolEpsi;
            // In the ∊ branch lNelm and rNelm hold the searched and the looked-up counts, so the
            // names do not follow the left/right arguments. For ⍳, lNelm + ⎕IO must fit in Int32
            // because it is the miss value.
            if (isZEPSILON)
            {
                bepsinit(r.BoolValues, out first0, out first1);
                lNelm = r.Nelm;
                rNelm = l.Nelm;
                switch (l.Type)
                {
                    // Boolean values fetch as type N and are compared through vi; only Double data
                    // gets a tolerant comparison in nextindex.
                    case DT.Bool: comp_fetch_type = FetchType.N; break;
                    case DT.Int: comp_fetch_type = FetchType.I; break;
                    case DT.Double: comp_fetch_type = FetchType.F; break;
                }
            }
            else
            {
                bepsinit(l.BoolValues, out first0, out first1);
                lNelm = l.Nelm;
                if (lNelm + apl.QuadIO >= 2147483648L) LimitError.Throw();
                rNelm = r.Nelm;
                switch (r.Type)
                {
                    case DT.Bool: comp_fetch_type = FetchType.N; break;
                    case DT.Int: comp_fetch_type = FetchType.I; break;
                    case DT.Double: comp_fetch_type = FetchType.F; break;
                }
            }
            quadIO = apl.QuadIO;
            rightfcs = apl.RightFcs;
            epsOut = z.IntValues;
            boolEpsi = z.BoolValues;
            rightfcs.Init(isZEPSILON ? l : r, comp_fetch_type);
            i = 0;
            while (i < rNelm)
            {
                comp_ndx = nextindex(rightfcs, comp_fetch_type, first0, first1, apl.QuadCT);
                if (isZEPSILON)
                {
                    // -1 means the value is neither 0 nor 1, or the searched array has no such
                    // bit.
                    boolEpsi[i] = (comp_ndx != -1 && comp_ndx != lNelm);
                }
                else
                {
                    // With searched 1 1 0 1, first1 is 0 and first0 is 2, so looking up 0 yields
                    // 2+⎕IO and looking up 5 yields 4+⎕IO.
                    epsOut[i] = quadIO + (comp_ndx == -1 ? lNelm : comp_ndx);
                }
                i++;
            }
        }

        // Used by boolepsi function to set up the zvals
        private static void bepsinit(BoolArray r, out int first0, out int first1)
        {
            // Stops once both positions are known; a bit value that never occurs stays -1, and an
            // empty array leaves both at -1.
            first0 = -1; first1 = -1;
            for (var i = 0;i < r.Length; i++)
            {
                if ((first0 != -1 && first1 != -1)) return;
                     if (r[i] && first1 == -1) first1 = i;
                else if (!r[i] && first0 == -1) first0 = i;
            }
        }
        
        // Used by boolepsi function to return the next index of a 0-bit or 1-bit
        private static int nextindex(FetchCs rightfcs, FetchType type, int first0, int first1, double ct)
        {
            // The cursor advances one element per call, so calls must follow the order of the
            // result.
            rightfcs.Fetch();
            if(type == FetchType.F)
            {
                // Doubles are compared with 0 and 1 by qctcomp under ⎕CT; the integer switch
                // matches only an exact 0 or 1.
                if(0 == qctcomp(0d,rightfcs.vd, ct)) return first0;
                else if(0 == qctcomp(1d,rightfcs.vd, ct)) return first1;
                return -1;
            }
            switch(rightfcs.vi)
            {
                case 0: return first0;
                case 1: return first1;
                default: return -1;

            }

        }

        /// <summary>
        /// Byte-table lookup for Zc data. The searched array's bytes are scanned once to record the
        /// first index of each of the 256 byte values, after which each looked-up byte costs one
        /// table read.
        /// </summary>
        private static Aval chrepsi(Apl apl, Aval l, Aval r, char op)
        {
            int i, j, k;
            Aval ll, rr;
            bool opEpsilon = op == '∊';

            // Create output array shaped like the argument being looked up
            Aval A = Aval.MakeLike(opEpsilon ? l : r, opEpsilon ? DT.Bool : DT.Int);
            var B = A.BoolValues;
            var C = A.IntValues;

            // Fast lookup table for 8-bit values (256 possible byte values)
            var lookupTable = New<int>(256);
            lookupTable.AsSpan().Fill(-1);

            // For ∊ l is looked up in r, and for ⍳ r is looked up in l, so rr is the searched
            // array in both cases.
            if (opEpsilon)
            {
                ll = l;
                rr = r;
            }
            else
            {
                ll = r;
                rr = l;
            }

            var ZC1 = rr.ZcValues;
            for (i = 0; i < ZC1.Length; i++)
            {
                byte ZCScan = ZC1[i];
                // Only the first occurrence is recorded, which gives ⍳ its lowest index.
                if (lookupTable[ZCScan] == -1) lookupTable[ZCScan] = i;
            }

            var ZC2 = ll.ZcValues;
            // k is the miss value, ⎕IO + the searched array's first-axis length. With searched
            // "abca" and ⎕IO 1, 'c' gives 3 and 'z' gives 5.
            k = apl.QuadIO + rr.Shape[0];
            j = apl.QuadIO;
            for (i = 0; i < ZC2.Length; i++)
            {
                byte ZCScan = ZC2[i];
                int result = lookupTable[ZCScan];

                if (opEpsilon)
                {
                    B[i] = result != -1;
                }
                else
                {
                    C[i] = result == -1 ? k : result + j;
                }
            }

            Free<int>(lookupTable);
            return A;
        }

        /// <summary>
        /// Fills an integer result shaped like the right argument with ⎕IO + the left's first-axis
        /// length, e.g. 4 for a 3-element left under ⎕IO 1.
        /// </summary>
        private static Aval inomatch(Apl apl, Aval leftAval, Aval rightAval)
        {
            
            int j;
            Aval result;
            int quadIO = apl.QuadIO;

            result = Aval.MakeLike(rightAval, DT.Int);
            if (result is null) return null;
            int k = quadIO+leftAval.Shape[0];
            j = 0;
            var nelm = result.Nelm;
            while (j < nelm) result.IntValues[j++] = k;
            return result;
        }

        /// <summary>
        /// Boolean result shaped like the left argument, with its packed bytes explicitly cleared
        /// to all zeros.
        /// </summary>
        private static Aval enomatch(Aval leftAval)
        {
            Aval result = Aval.MakeLike(leftAval, DT.Bool);
            var bitbuff = result.BoolValues;
            bitbuff.PackedBytes.AsSpan().Fill((byte)0);
            return result;
        }

        /// <summary>
        /// Exact equality of the fetched vc values; quadct is accepted only to fit the arequal
        /// signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int sccnequal(FetchCs leftfcs, FetchCs rightfcs, double quadct)
        {
            return leftfcs.vc == rightfcs.vc ? 1 : 0;
        }

        /// <summary>
        /// A negative left with a positive right returns 0 at once. Otherwise both values are
        /// mirrored so left is not negative, and the difference is tested against ⎕CT times the
        /// larger of the two. With ⎕CT 1e-14, 1 and 1+1e-15 compare equal.
        /// </summary>
        private static int ffequal(FetchCs leftfcs, FetchCs rightfcs, double quadct)
        {
            double left = leftfcs.vd;
            double right = rightfcs.vd;
            if (left < 0)
            {
                if (right > 0) return 0;
                left = -left;
                right = -right;
            }

            double ldiff = left - right;
            bool result;
            if (ldiff > 0){ result = ldiff <= quadct*left; return result ? 1 : 0; }
            result = (-ldiff <= quadct*right);
            return result ? 1 : 0;
        }

        /// <summary>
        /// General path comparing whole items with IsMatch. Large argument pairs first try the
        /// hash-based hpeifast; a null from it means that path declined, and the nested-loop scan
        /// runs instead.
        /// </summary>
        private static Aval hpepsiota(Apl apl, Aval l, Aval r, char op)
        {
            Aval leftaval, rightaval, interim, ufa, uaa, ubb, rrr;
            int i, j, k, m, n;
            bool opEpsilon = op == '∊';
            j = l.Nelm;
            k = r.Nelm;
            BoolArray bres = null;
            int[] ires = null;

            // The hash path is tried when both counts exceed PMIN and either one count exceeds 1 +
            // PTHRESH/PMIN or their product exceeds PTHRESH.
            if (j > PMIN && k > PMIN && ((j > 1 + PTHRESH / PMIN || k > 1 + PTHRESH / PMIN) || (j * k > PTHRESH)))
            {
                rrr = hpeifast(apl, l, r, opEpsilon);
                if (rrr is not null)
                {
                    return rrr;
                }
            }

            // leftaval is the array being looked up and rightaval the searched one, so for ⍳ the
            // arguments swap roles.
            if(opEpsilon) 
            {
                leftaval = l;
                rightaval = r;
                interim = MakeLike(l, DT.Bool);
                bres = interim.BoolValues;
            }
            else
            {
                leftaval = r;
                rightaval = l;
                interim = MakeLike(r, DT.Int);
                ires = interim.IntValues;

            }

            ufa = interim;
            j = leftaval.Nelm;
            k = rightaval.Nelm;
            i=0;
            while (i < j)
            {
                uaa = ipick(leftaval, i);
                if (uaa is null)
                {
                    return null;
                }

                m = 0;
                n = 0;
                while (n < k)
                {
                    ubb = ipick(rightaval, n);
                    if (ubb is null)
                    {
                        return null;
                    }
                    m = IsMatch(apl, uaa, ubb) ? 1 : 0;
                    if (0 < m)
                    {
                        if (op == '∊')
                        {
                            bres[i] = true;
                        }
                        else
                        {
                            ires[i] = n + apl.QuadIO;
                        }

                        break;
                    }

                    if (m < 0)
                    {
                        return null;
                    }
                    n+=1;
                }

                // Without a match n has run up to k, so ⍳ stores ⎕IO + searched length.
                if (!(m == 1))
                {
                    if (opEpsilon) bres[i] = false;
                    else ires[i] = n + apl.QuadIO;
                }
                i+=1;
            }
            return ufa;
        }
        
        /// <summary>
        /// Open-addressing hash lookup whose table holds indices into needle, with -1 marking an
        /// empty slot. For ∊ the loop runs over l and the table indexes r; for ⍳ the loop runs over
        /// r and the table indexes l. Needle elements are inserted lazily in index order, only
        /// until the slot probed for the current element is filled, so early matches avoid hashing
        /// the whole needle.
        /// </summary>
        private static Aval hpeifast(Apl apl, Aval l, Aval r, bool opEpsilon)
        {
            int[] storage;
            Aval ufa;
            BoolArray resbool;
            int[] resint;
            int i, j, k, n;
            bool action;
            Aval haystack, needle;

            if (opEpsilon)
            {
                haystack = l;
                needle = r;
            }
            else
            {
                haystack = r;
                needle = l;
            }

            // collisiona and collisionb count probe steps and are reset on each call.
            collisiona = 0; collisionb = 0;

            // k is 2 plus the bit length of the needle count, giving more than four slots per
            // needle element: 1000 elements give k 12 and 4096 slots. A k above HASHINC returns
            // null so the caller falls back, and tables below 256 slots are raised to 256.
            k = 2; j = needle.Nelm;
            for (; j > 0; j >>= 1) k += 1;
            if (k > HASHINC) return null;
            n = 1 << k;
            if (n < 256)
            {
                n = 256;
                k = 8;
            }

            int mask = n - 1;

            // create result
            if (opEpsilon)
            {
                ufa = Aval.MakeLike(l, DT.Bool);
                resbool = ufa.BoolValues;
                // The unused result kind points at an empty shared array, so both variables are
                // assigned.
                resint = emptyInts;
            }
            else
            {
                ufa = Aval.MakeLike(r, DT.Int);
                resbool = emptyBools;
                resint = ufa.IntValues;
            }

            storage = Aval.AllocInts(n);
            for (i = 0; i < storage.Length; i++) storage[i] = -1;
            var size = needle.Nelm;
            int nextndx = 0;
            var size2 = haystack.Nelm;

            // For each element in "haystack"
            for (i = 0; i < size2; i++)
            {
                // calculate a hash
                var suspect = ipick(haystack, i);
                var needhash = suspect.Hash((uint)mask);
                var found = -1;
                while (true)
                {
                    // add "needle" elements to the table until the probed slot is filled
                    while (storage[needhash] == -1 && nextndx < size)
                    {
                        var nextOne = ipick(needle, nextndx);
                        var haystackhash = nextOne.Hash((uint)mask);
                        // Insertion probes in steps of HASHINC, wrapped by the mask.
                        while (storage[haystackhash] != -1)
                        {
                            haystackhash = mask & (haystackhash + HASHINC);
                            collisionb += 1;
                        }

                        storage[haystackhash] = nextndx++;
                    }

                    // The probed slot is still empty with every needle element inserted, so the
                    // value is absent.
                    if (storage[needhash] == -1) break;
                    var result = needle.Pick(storage[needhash]);

                    action = IsMatch(apl, suspect, result);
                    if (action)
                    {
                        found = storage[needhash];
                        break;
                    }

                    // A stored element that does not match means the probe continues to the next
                    // slot.
                    needhash = mask & (needhash + HASHINC);
                    collisiona += 1;
                }

                if (found != -1)
                {
                    if (opEpsilon)
                    {
                        resbool[i] = true;
                    }
                    else
                    {
                        resint[i] = found + apl.QuadIO;
                    }
                }
                else
                {
                    if (opEpsilon)
                    {
                        resbool[i] = false;
                    }
                    else
                    {
                        // The miss value is ⎕IO + the needle count.
                        resint[i] = size + apl.QuadIO;
                    }
                }
            }

            Free<int>(storage);
            return ufa;
        }
        #endregion HELPER METHODS
    }
}
