/*
 * Implements encode: each value of the right argument is broken into digits in the mixed radix
 * given by each column of the left argument. Encode settles the result type and shape and walks
 * radix columns and right values with FetchCs cursors. It calls repguts once per right value to
 * write one column of digits. If repguts reports integer overflow, Encode rebuilds the whole
 * result in floating point, and resfff supplies the floating residue. Comparison tolerance is
 * forced to zero during the work and restored afterwards.
 */
using BrideTo.Data;
using static BrideTo.Data.Aval;
using static BrideTo.Data.Num;

namespace BrideTo.Core
{
    public partial class Prim
    {
        [DevStatus(DNF.Encode, "CodeBy: Alex", "Done", "TestBy: Sam", "TestBy: Alex")]
        internal static Aval Encode(Apl apl, Aval left, Aval right)
        {
            // The integer fetch is kept only when both arguments are Bool or Int; a Double on
            // either side switches to floating point, and any other type is a domain error.
            var fetchType = left.Type switch
            {
                DT.Bool or DT.Int => FetchType.I,
                DT.Double => FetchType.F,
                _ => throw new DomainError()
            };
            switch (right.Type)
            {
                case DT.Bool:
                case DT.Int:
                    break;
                case DT.Double:
                    fetchType = FetchType.F;
                    break;
                default:
                    throw new DomainError();
            }
            var leftRank = left.Rank;
            var rightRank = right.Rank;
            if (leftRank == 0)
            {
                // a scalar radix is an exact residue
                var quadCT = apl.QuadCT;
                // QuadCT is restored in finally, so an error raised by the residue still leaves
                // the session setting as it was.
                try
                {
                    apl.QuadCT = 0.0;
                    return Dyadic(apl, DSF.RESIDUE, left, right, true);
                }
                finally
                {
                    apl.QuadCT = quadCT;
                }
            }

            // The result shape is the left shape followed by the right shape: left 3 2 with right
            // 4 gives 3 2 4. A rank beyond CELLP, or a negative element product from ProdShape, is
            // a limit error.
            var rank = leftRank + rightRank;
            if (rank > CELLP) throw new LimitError();
            if (ProdShape(new[] { left.Nelm, right.Nelm }) < 0) throw new LimitError();

            var shape = new int[rank];
            var zx = 0;
            var src = left.Shape;
            for (var x = 0; x < leftRank; x++) shape[zx++] = src[x];
            src = right.Shape;
            for (var x = 0; x < rightRank; x++) shape[zx++] = src[x];

            var leftFcs = new FetchCs();
            var rightFcs = new FetchCs();
            var zFcs = new FetchCs();
            while (true)
            {
                var z = new Aval(fetchType == FetchType.I ? DT.Int : DT.Double, shape);
                // An empty result returns here, which also covers a zero-length first left axis
                // before it is used as a divisor below.
                if (z.Nelm == 0) return z;

                // Each left column of radixLength radices is read from its last row upward (stride
                // -columns), and digits are written from the last result plane upward in matching
                // steps.
                var radixLength = left.Shape[0];
                var columns = left.Nelm / radixLength;
                var rightNelm = right.Nelm;
                var start = (radixLength - 1) * columns;
                leftFcs.Init(left, fetchType, start, -columns, 1, 0);
                start = (radixLength - 1) * columns * rightNelm;
                zFcs.Init(z, fetchType, start, -(columns * rightNelm), 1 + start + columns * rightNelm, 0);

                var overflow = false;
                while (!overflow && (columns -= 1) >= 0)
                {
                    rightFcs.Init(right, fetchType);
                    // leftX is restored after each right value, so every right value is encoded
                    // with the same radix column.
                    var leftX = leftFcs.x;
                    var count = rightNelm;
                    while ((count -= 1) >= 0)
                    {
                        if (repguts(apl, fetchType, radixLength, leftFcs, rightFcs, zFcs) != 0)
                        {
                            overflow = true;
                            break;
                        }
                        leftFcs.x = leftX;
                        zFcs.Inc2();
                    }
                    if (!overflow) leftFcs.Inc2();
                }
                if (!overflow) return z;

                // integer overflow: start again in floating point
                fetchType = FetchType.F;
            }
        }

        /// <summary>
        /// Writes n digits of one value, least significant first, with pRightfcs.vi or vd holding
        /// the remaining quotient. Encoding 5 with radices 2 2 2 gives remainders 1, 0, 1 as the
        /// value goes 5, 2, 1, 0. A zero radix stores the whole remaining value in its position and
        /// fills every earlier position with 0. Returns 1 only when int.MinValue ÷ -1 would
        /// overflow; otherwise returns 0.
        /// </summary>
        internal static int repguts(Apl apl, FetchType f, long n, FetchCs pLeftfcs, FetchCs pRightfcs, FetchCs pZfcs)
        {
            var stillzero = false;
            if (f == FetchType.I)
            {
                var vi = pRightfcs.FetchI();
                while ((n -= 1) >= 0)
                {
                    if (stillzero) vi = 0;
                    else
                    {
                        var denom = pLeftfcs.FetchI();
                        if (denom == 0)
                        {
                            stillzero = true;
                            vi = pRightfcs.vi;
                        }
                        else
                        {
                            if (pRightfcs.vi == int.MinValue && denom == -1) return 1;
                            var mod = pRightfcs.vi / denom;
                            int num = pRightfcs.vi % denom;
                            // The remainder is moved to the sign of the radix to give floor
                            // division. For -7 with radix 3, C# gives quotient -2 and remainder
                            // -1, which are corrected to -3 and 2.
                            if (((0 < denom) && (num < 0)) || ((denom < 0) && (0 < num)))
                            {
                                num += denom;
                                --mod;
                            }

                            vi = num;
                            pRightfcs.vi = mod;
                        }
                    }

                    pZfcs.i[pZfcs.x] = vi;
                    pZfcs.Inc();
                }
            }
            else
            {
                var vd = pRightfcs.FetchF();

                var quadCT = apl.QuadCT;
                try
                {
                    // With QuadCT zero, resfff skips its tolerant near-integer test, so each digit
                    // is an exact residue.
                    apl.QuadCT = 0.0;
                    while ((n -= 1) >= 0)
                    {
                        if (stillzero) vd = 0.0;
                        else
                        {
                            var denom = pLeftfcs.FetchF();
                            if (denom == 0.0)
                            {
                                stillzero = true;
                                vd = pRightfcs.vd;
                            }
                            else
                            {
                                vd = resfff(denom, pRightfcs.vd, apl);
                                // The remaining value becomes (value − digit) ÷ radix for the
                                // next, more significant position.
                                pRightfcs.vd -= vd;
                                pRightfcs.vd = Check(pRightfcs.vd);
                                pRightfcs.vd /= denom;
                                pRightfcs.vd = Check(pRightfcs.vd);
                            }
                        }

                        pZfcs.d[pZfcs.x] = vd;
                        pZfcs.Inc();
                    }
                }
                finally
                {
                    apl.QuadCT = quadCT;
                }
            }

            return 0;
        }

        /// <summary>
        /// Floating residue of b modulo a, with the result taking the sign of a; a zero modulus
        /// returns b unchanged. When QuadCT is nonzero and b/a lies within tolerance of an integer
        /// or of zero, the result is 0.
        /// </summary>
        internal static double resfff(double a, double b, Apl apl)
        {
            if (a == 0.0) return b;
            double wholepart;
            double r = b / a;
            wmodf(r, out wholepart);
            if (r < 0.0) wholepart -= 1.0;
            double ct = apl.QuadCT;
            var tempresult = 0.0;
            if (0.0 != ct && ((0 == qctcomp(wholepart, r, ct) || 0 == qctcomp(wholepart + 1.0, r, ct)) ||
                              (-ct <= r && r <= ct)))
            {
                return 0.0;
            }

            tempresult = b - (wholepart * a);
            tempresult = Check(tempresult);
            if ((a < 0.0 && tempresult > 0.0) || (a > 0.0 && tempresult < 0.0))
            {
                tempresult += a;
                tempresult = Check(tempresult);
            }

            // A result equal to a is a full period and is reported as 0.
            if (tempresult == a) tempresult = 0.0;
            return tempresult;
        }
    }
}
