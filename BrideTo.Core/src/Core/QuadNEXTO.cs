/*
 * Combines two arrays of up to rank two, treating a scalar or vector as a one-row matrix and
 * padding the one with fewer rows. Each argument is first reshaped to a matrix, with its row count
 * kept in c or e and its shape in ash or bsh. Take then extends the shorter one to the other's row
 * count, and Join combines the two matrices.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NEXTO, "CodeBy: Sam", "Done")]
    internal static Aval NEXTO(Apl apl, Aval avLeft, Aval avRight) {
        int[] shape;
        Aval ash;
        int c;
        switch (avLeft.Rank) {
        case 0:
            c = 1;
            ash = new Aval(new int[] { 1, 1 });
            avLeft = Prim.Reshape(apl, ash, avLeft);
            break;
        case 1:
            c = 1;
            ash = new Aval(new int[] { 1, avLeft.Nelm });
            avLeft = Prim.Reshape(apl, ash, avLeft);
            break;
        case 2:
            shape = avLeft.Shape;
            c = shape[0];
            ash = new Aval(shape);
            break;
        default:
            throw new RankError("⎕OVER: Left arg rank > 2");
        }

        Aval bsh;
        int e;
        switch (avRight.Rank) {
        case 0:
            e = 1;
            bsh = new Aval(new int[] { 1, 1 });
            avRight = Prim.Reshape(apl, bsh, avRight);
            break;
        case 1:
            e = 1;
            bsh = new Aval(new int[] { 1, avRight.Nelm });
            avRight = Prim.Reshape(apl, bsh, avRight);
            break;
        case 2:
            shape = avRight.Shape;
            e = shape[0];
            bsh = new Aval(shape);
            break;
        default:
            throw new RankError("⎕OVER: Right arg rank > 2");
        }

        if (e != c) { // make the number of rows the same in both arrays
            if (e > c) {
                // Example: with a 2-row left and a 3-row right, e is 3, so the left is taken to 3
                // rows by its column count from ash.
                avLeft = Prim.Take(apl, new Aval(new int[] { e, ash.PickInt(1) }), avLeft, true);
            }
            else {
                avRight = Prim.Take(apl, new Aval(new int[] { c, bsh.PickInt(1) }), avRight, true);
            }
        }
        return Prim.Join(apl, avLeft, avRight);
    } // End NEXTO
}
