/*
 * Splits the right argument along an axis into pieces. Each 1 in a boolean left argument starts a
 * new piece, which runs to the next 1 or to the end of the axis, and items before the first 1 are
 * dropped. PENCLOSE checks and coerces the arguments and has MakeTCS build take descriptors for
 * one axis-slice. For each piece it then rewrites the axis descriptor and lets Prim.TakeCopy fill
 * a new array, using NxtOne to find where each piece starts.
 */
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Prim.DNF.Penclose, "CodeBy: Alden", "Done", "TestBy: Brisa")]
        [DevStatus(Prim.DAF.PencloseAxis, "CodeBy: Alden", "Done", "TestBy: Brisa")]
        internal static Aval PENCLOSE(Apl apl, Aval left, Aval right, Aval karg) // left-quad is contrary to APL2020
        {
            // The left argument must be a scalar or a vector; a scalar is later coerced to the
            // axis length.
            if (left.Rank > 1)
            {
                throw new RankError();
            }

            int axis = Prim.FetchAxis(right, karg, false, apl.QuadIO);
            // Lengths are compared only when both arguments are non-scalar: a 5-item left needs an
            // axis extent of 5.
            if (left.Rank != 0 && right.Rank != 0 && (left.Nelm != right.Shape[axis]))
            {
                throw new LengthError();
            }

            if (left.Type != DT.Bool)
                left = new Aval(left.AsBool());

            DT rightType = right.Type;
            int rightRank = right.Rank;

            // A scalar right argument becomes a vector as long as the left vector, or one item
            // long when the left is scalar too.
            if (rightRank == 0)
            {
                rightRank = 1;
                right = Coercion.slcoerce(apl, right, (left.Rank != 0 ? left.Shape[0] : 1));
            }

            int size = right.Shape[axis];
            if (left.Rank == 0)
            {
                left = Coercion.slcoerce(apl, left, size);// catenate trims the left arg if it runs over the right
            }

            // The count of 1s sets the result length and the loop count: left 0 1 0 0 1 1 gives
            // three pieces.
            int ones = Prim.SumBits(left.BoolValues);
            bool isEmpty = ones == 0;
            Aval choices= new Aval(DTX.IsNested, new int[] { ones });

            int rightNeeds = right.Rank;
            Aval shape = Prim.Shape(apl, right);
            shape.IntValues[axis] = 1;
            Aval isect = null;
            TakeCs[] tcs;
            int j, k, count, i, z;
            bool origemptyN;
            int[] sh;
            int[] rshape;
            TakeCs tc;

            // With no 1s, the result is an empty nested vector whose stored item is the Prim.Type
            // of a one-wide take along the axis; a null from Take or Type is returned as null.
            if (isEmpty)
            {
                isect = Prim.Take(apl, shape, right, true);
                if (isect == null)
                    return null;
                shape = isect;
                Aval ty = Prim.Type(apl, shape);
                if (ty == null)
                    return null;
                choices.AvalValues[0] = ty;
                return choices;
            }

            //else loop
            tcs = new TakeCs[rightNeeds];
            for (i = 0; i < rightNeeds; i++)
            {
                tcs[i] = new TakeCs();
            }

            MakeTCS(tcs, shape, right, ref rightNeeds, true);
            // For left 0 1 0 0 1 1, j starts at 1 and the pieces cover positions 1–3, then 4, then
            // 5.
            j = NxtOne(left, -1);
            count = right.Shape[axis];
            if (count > 0)
                count = right.Nelm / count;
            z = 0;
            // An empty nested right argument has nothing to copy, so each piece only receives its
            // first stored item.
            origemptyN = rightType == DT.Aval && right.HasNested && (right.Nelm == 0);
            while ((--ones) >= 0)
            {
                k = j;
                j = NxtOne(left, k);
                sh = new int[rightRank];
                rshape = right.Shape;
                for (i = 0; i < rightRank; i++)
                {
                    sh[i] = i == axis ? j - k : rshape[i];
                }

                isect = new Aval(rightType, sh);
                // Only the axis descriptor changes per piece, and weight is the element stride of
                // one axis step: with k 1, j 4, axis length 6 and stride w, the copy skips w,
                // takes 3w and leaves 2w.
                tc = tcs[axis];
                tc.lead = k * tc.weight;
                tc.copy = (j - k) * tc.weight;
                tc.trail = (size - j) * tc.weight;
                if(origemptyN)
                {
                    isect.AvalValues[0] = right.AvalValues[0];
                }
                else
                {
                    Prim.TakeCopy(tcs, rightNeeds, right, isect, null);
                }
                if (isect.Type == DT.Aval)
                {
                    isect.IpDemote();
                }
                choices.AvalValues[z] = isect;
                z++;
            }

            return choices;
        }


        /// <summary>
        /// Fills one TakeCs per dimension for taking shape larg from rarg: with op true, a negative
        /// size takes from the back, and with op false the size is dropped. Dimensions are walked
        /// from last to first, so weight is the product of the later right extents. The final loop
        /// folds fully copied trailing dimensions into the previous copy and lowers count, so a 3×4
        /// right with larg 1 4 ends with count 1 and copy 4.
        /// </summary>
        internal static void MakeTCS(TakeCs[] tcs_array, Aval larg, Aval rarg,
                   ref int count, bool op)
        {
            int lN;
            int[] lP;
            int rN;
            int[] rP;
            TakeCs tc, tcp = new TakeCs();
            int i, size;

            lN = larg.Nelm;
            lP = larg.IntValues;
            rN = rarg.Rank;
            rP = rarg.Shape;

            for (i = count - 1; i >= 0; i--)
            {
                tc = tcs_array[i];

                size = lP[i];
                int right = (rN == 0) ? 1 : rP[i];
                tc.lead = op ?
                   (size >= 0 ? 0 : (size + right)) :
                   (size <= 0 ? 0 : (size));
                tc.copy = op ?
                   Math.Min(Math.Abs(size), right) :
                   Math.Max(0, right - Math.Abs(size));
                tc.copied = 0;
                tc.trail = op ?
                   (size <= 0 ? 0 : (right - size)) :
                   (size >= 0 ? 0 : (Math.Abs(size)));

                if (i + 1 == lN)
                {
                    tc.weight = 1;
                    tc.zweight = 1;
                }
                else
                {
                    tc.weight = Math.Abs(rP[i + 1] * tcp.weight);
                    tc.zweight = Math.Abs(lP[i + 1] * tcp.zweight);
                }

                if (tc.lead > 0) tc.lead *= tc.weight;
                if (tc.lead < 0) tc.lead *= tc.zweight;
                if (tc.trail > 0) tc.trail *= tc.weight;
                if (tc.trail < 0) tc.trail *= tc.zweight;

                tcp = tc;
            }
            for (i = count - 1; i > 0; i--)
            {
                tc = tcs_array[i];
                if (tc.lead != 0 || tc.trail != 0)
                    return;
                tcs_array[i - 1].copy *= tc.copy;
                count--;
            }
        }


        /// <summary>
        /// Returns the index of the next 1 after posn, or Nelm if there is none; passing -1 finds
        /// the first 1.
        /// </summary>
        internal static int NxtOne(Aval arg, int posn)
        {
            BoolArray boolArr = arg.BoolValues;
            int n = arg.Nelm;
            posn++;

            while (posn != n)
            {
                if (boolArr[posn]) break;
                posn++;
            }

            return posn;
        }
    }
}
