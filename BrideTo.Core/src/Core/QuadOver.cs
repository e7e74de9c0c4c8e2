/*
 * Stacks two arrays of rank 0 to 2 top over bottom. Each side is first made a matrix, a scalar as
 * 1×1 and a vector as a one-row matrix. The side with fewer columns is then widened with Take to
 * match the other, and Prim.Join combines the two matrices. A null left argument returns the right
 * one unchanged.
 */
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {
        [DevStatus(Q.OVER, "CodeBy: Sam", "CodeBy: Lee", "Done", "TestBy: Sam", null, null, null, null, null, 10)]
        internal static Aval OVER(Apl apl, Aval avLeft, Aval avRight) {
            if (avLeft == null) {
                return avRight;
            }
            int rowsL;
            int cols;
            Aval shape;
            // A rank 2 left argument keeps its shape; a rank above 2 is a RankError.
            switch (avLeft.Rank) {
                case 0:
                    rowsL = 1;
                    cols = 1;
                    shape = new Aval([1, 1]);
                    avLeft = Prim.Reshape(apl, shape, avLeft);
                    break;
                case 1:
                    cols = avLeft.Nelm;
                    rowsL = 1;
                    shape = new Aval([1, cols]);
                    avLeft = Prim.Reshape(apl, shape, avLeft);  // mix would be better
                    break;
                case 2:
                    int[] shapeL = avLeft.Shape;
                    cols = shapeL[1];
                    rowsL = shapeL[0];
                    shape = new Aval([shapeL[0], cols]);    // use same data as Left
                    break;
                default:
                    throw new RankError("⎕OVER: Left arg rank > 2");
            }

            // Ensure columns match
            int colsR;
            int rowsR;
            switch (avRight.Rank) {
                case 0:
                    rowsR = 1;
                    colsR = 1;
                    shape = new Aval([1, 1]);
                    avRight = Prim.Reshape(apl, shape, avRight);
                    break;
                case 1:
                    colsR = avRight.Nelm;
                    rowsR = 1;
                    shape = new Aval([1, colsR]);
                    avRight = Prim.Reshape(apl, shape, avRight);  // mix would be better
                    break;
                case 2:
                    int[] shapeR = avRight.Shape;
                    colsR = shapeR[1];
                    rowsR = shapeR[0];
                    shape = new Aval([shapeR[0], colsR]);
                    break;
                default:
                    throw new RankError("⎕OVER: Right arg rank > 2");
            }
            // Example: left 'AB' becomes 1×2 and right 'CDE' becomes 1×3. Since colsR 3 exceeds
            // cols 2, left is taken to 1×3, so both reach Join with three columns. Row counts are
            // never changed, only column counts.
            if (colsR != cols) {
                if (colsR > cols) {
                    avLeft = Prim.Take(apl, new Aval([rowsL, colsR]), avLeft, true);
                } else {
                    shape.IntValues[1] = cols;
                    avRight = Prim.Take(apl, new Aval([rowsR, cols]), avRight, true);
                }
            }
            return Prim.Join(apl, avLeft, avRight, null, true, false);
        }
    }
}
