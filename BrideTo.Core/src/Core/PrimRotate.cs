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
        /// Job: Shift one or more cells of data, with rotation. That means that
        /// items shifted off one end of a cell come in to the other end. This uses
        /// the QuadIO [1-origin or 0-origin].
        /// </summary>
        [DevStatus(DNF.Rotate, "CodeBy: Morgan", "Done")]
        [DevStatus(DNF.RotateFirst, "CodeBy: Morgan", "Done")]
        [DevStatus(DAF.RotateAxis, "CodeBy: Morgan", "Done")]
        internal static Aval Rotate(Apl apl, Aval larg, Aval rarg, Aval karg, bool first)
        {
            int rrank = rarg.Rank;
            int[] rshape = rarg.Shape;
            int rnelm = rarg.Nelm;

            int lrank = larg.Rank;
            var lshape = larg.Shape;
            int lnelm = larg.Nelm;

            Aval rslt;

            // Check domain before looking into axis
            if(karg == null
                    && (rrank == 0)
                    && ((lrank <= 1) && (lnelm == 1)))
            {
                // For a scalar right argument with a one-element left argument, the left argument
                // is only checked to be a numeric integer. The scalar comes back unchanged.
                if(!larg.IsNum())
                {
                    throw new DomainError();
                }
                larg.GetInt();
                return rarg;
            }

            int iaxis = FetchAxis(rarg, karg, first, apl.QuadIO);
            // At this point, the left argument can be of various shapes
            // because rank 0 or 1 arrays just degenerate into scalar rotations.
            // Therefore we must compute unless lhs is zero rank or single element
            bool degen = false;
            int pwant = lrank;
            // A scalar or one-element left argument rotates every cell by the same amount. It is
            // treated as having the rank of the right argument without the axis.
            if((lrank == 0) || ((lrank == 1) && (lnelm == 1)))
            {
                degen = true;
                pwant = rrank - 1;
                if(pwant < 0) // MINOR HACK: scalar programmed as null == (int[0])
                {
                    pwant = 0;
                }
            }
            else
            if((lrank == 1) && (lnelm == 1) && (rrank == 1))
            {
                pwant = 0;
            }

            // The left rank must be exactly one less than the right rank.
            if(!(1 == (rrank - pwant))) // at this point we need one more right rank
            {
                throw new RankError();
            }

            if(!degen)
            {
                // Every right axis except the rotation axis must match the left shape in order.
                for(int ri = 0, li = 0, ni = 0; ri < rrank; ri++)
                {
                    if(ri == iaxis)
                    {
                        ni++;
                    }
                    else
                    {
                        if(lshape[li++] != rshape[ni++])
                        {
                            throw new LengthError();
                        }
                    }
                }
            }

            if(!larg.IsNum() && lnelm > 0)
            {
                throw new DomainError();
            }

            // An empty right argument has nothing to rotate and is returned as is.
            if(rnelm == 0)
            {
                return rarg;
            }

            rslt = rarg.MakeLike();

            // Divides an array into an outer product, product, and inner product.
            int rf = iaxis;
            int r2 = rrank - iaxis;
            // size is the length of the rotation axis. pqs is the product of the later axes, which
            // is the stride between neighbouring items along that axis.
            int size = rshape[rf++];
            int pqs = 1;
            while(--r2 > 0)
            {
                pqs *= rshape[rf++];
            }

            // rotate size.. must divide right nelm cleanly !! m p q nelm
            int tresult = size * pqs;

            int interval1 = 0;
            int interval2 = 0;

            FetchCs wFcs = apl.LeftFcs;
            // We use an inverted frame because we loop by the first axis,
            // so we can increment along later axes.
            if(lnelm > 1)
            {
                wFcs.Init(larg, FetchType.I, 0, pqs, 1 - lnelm, 0);
            }
            else
            {
                wFcs.Init(larg, FetchType.I, 0, 0, 0, 0);
            }

            int q2 = lnelm / pqs;
            int first2 = q2;
            int n = rslt.Nelm;
            int afterLoop = n - 1;
            MoveCs op = new MoveCs(rarg, rslt);

            while(n > 0)
            {
                n -= size;
                // The amount is reduced modulo the axis length, so -1 and size - 1 rotate the
                // same. Example: size 5 with an amount of 7 moves by 2.
                int amountToRotate = Resid.Resiii(size, wFcs.FetchI());
                int wI1 = interval1 + (amountToRotate * pqs);
                int wI2 = interval2;

                // From the middle of the array to the end
                int loopCount = size;
                // The items from the rotation point to the end are copied first, then the items
                // from the start wrap to the end.
                while(loopCount-- > amountToRotate)
                {
                    op.Move(wI1, wI2);
                    wI1 += pqs;
                    wI2 += pqs;
                }

                // From the beginning to the middle of the array
                wI1 = interval1;
                while(loopCount-- >= 0)
                {
                    op.Move(wI1, wI2);
                    wI1 += pqs;
                    wI2 += pqs;
                }

                // now step to the next interval. Wrap around if at the end.
                interval1 += tresult;
                // The next vector along the axis starts one position later. Subtracting n - 1
                // wraps the offset back into the array.
                if(interval1 > afterLoop) interval1 -= afterLoop;  // wrap around to begin
                interval2 = interval1;

                // do we need to adjust the inverted frame value?
                if(--first2 == 0) { first2 = q2; wFcs.Inc2(); }
            }

            rslt.Flags = rarg.CatFlags;
            return rslt;
        }
    }
}
