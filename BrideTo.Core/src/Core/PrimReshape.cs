/*
 * Builds the result of reshape. The left argument, a scalar or vector, gives the new shape, and
 * the right argument's elements are taken in row order to fill it, cut short or repeated
 * cyclically as needed. The shape is cloned from the left argument, and its product gives the
 * element count; an empty left argument yields a scalar with one element. When the shape does not
 * change, the right argument itself is returned, so callers may get back the very same object.
 * Each element type has its own copy loop, and booleans work on packed bits.
 */
using System;
using static BrideTo.Data.Num;
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        [DevStatus(DNF.Reshape, "CodeBy: Devon", "Done", "TestBy: Quinn")]
        internal static Aval Reshape(
          Apl apl,
          Aval left,
          Aval right)
        {
            // Only a scalar or vector left argument can list a shape; a matrix or higher raises
            // RankError.
            if (left.Rank > 1)
                throw new RankError();

            // Calculate new shape and just hold it as a number of elements
            int newRank = left.Nelm;
            int[] newShape;
            int newNelm;
            if (newRank > 0) {
                // Cloning keeps the result's shape separate from the left argument's data; for
                // example, a left argument of 2 3 gives newNelm 6.
                newShape = (int[])left.AsInt().Clone();
                newNelm = Aval.ProdShape(newShape);
            } else {
                newShape = new int[0];  // zilde
                newNelm = 1;    // One prototypical element
            }

            int i;
            int j;
            bool rgrade = false;

            int rNelm = right.Nelm;
            // Equal counts mean no truncation or cycling is needed. If the shape also matches
            // element by element, the right argument is returned as is; otherwise its elements are
            // copied once, in order.
            if (rNelm == newNelm) {
                // Check for no shape change
                if (newRank == right.Rank) {
                    bool noshapechange = true;
                    int[] rShape = right.Shape;
                    for (i = 0; i < newRank; i++) {
                        if (rShape[i] != newShape[i]) {
                            noshapechange = false;
                            break;
                        }
                    }

                    if (noshapechange) {
                        return right;
                    }
                }
            } else {
                // Prepare to pick elements from r to fill new array z
                rgrade = newNelm < rNelm;
                // When fewer elements are wanted, rNelm is cut to newNelm so the first copy loop
                // takes only a prefix; reshaping five items to shape 2 copies two. Asking for
                // elements from an empty right argument raises LengthError, since there is nothing
                // to repeat.
                if (rgrade) {
                    rNelm = newNelm;
                } else if (0 < newNelm && 0 == rNelm) {
                    throw new LengthError();
                }
            }

            DT type = right.Type;
            Aval z = new Aval(type, newShape);

            switch (type) {
                case DT.Zc: {
                        byte[] rset, zset;
                        rset = right.ZcValues;
                        zset = z.ZcValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        // This loop repeats the prefix already written: j trails i by rNelm, so
                        // each new slot copies the one rNelm places earlier. For right 1 2 3 and
                        // newNelm 7, z becomes 1 2 3 1 2 3 1. The same pattern serves every
                        // non-boolean type.
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.Char: {
                        char[] rset, zset;
                        rset = right.CharValues;
                        zset = z.CharValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.Ucs: {
                        uint[] rset, zset;
                        rset = right.UcsValues;
                        zset = z.UcsValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.String: {
                        string[] rset, zset;
                        rset = right.StringValues;
                        zset = z.StringValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.Bool:
                    {
                        // rNelm is reset to the full source count, undoing any truncation above. A
                        // single bit fills every packed word with all ones or all zeros at once;
                        // otherwise the full source length and z.Nelm are handed to
                        // BoolCs.Reshape.
                        rNelm = right.Nelm;
                        if (1 == rNelm) {
                            Span<ulong> zlongs = z.BoolValues.PackedLongs;
                            zlongs.Fill((ulong)(right.BoolValues[0] ? -1L : 0L));
                        } else {
                            BoolCs cs3 = new BoolCs(right);
                            cs3.ResetArg();
                            BoolCs cs4 = new BoolCs(z);
                            cs4.Reshape(cs3, rNelm, z.Nelm);
                        }
                        break;
                    }

                case DT.Int: {
                        int[] rset, zset;
                        rset = right.IntValues;
                        zset = z.IntValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.Double: {
                        double[] rset, zset;
                        rset = right.DoubleValues;
                        zset = z.DoubleValues;

                        for (i = 0; i < rNelm; i++) {
                            zset[i] = rset[i];
                        }
                        for (j = 0; i < newNelm; i++, j++) {
                            zset[i] = zset[j];
                        }
                    }
                    break;
                case DT.Aval: {
                        AvalArray rset, zset;
                        rset = right.AvalValues;
                        zset = z.AvalValues;
                        // With no result elements the copy loops would write nothing, so slot 0 is
                        // set from PrimType of the right argument's first item instead.
                        if (newNelm == 0) {
                            // Empty result keeps the prototype
                            zset[0] = Aval.PrimType(rset[0]);
                        } else {
                            for (i = 0; i < rNelm; i++) {
                                zset[i] = rset[i];
                            }
                            for (j = 0; i < newNelm; i++, j++) {
                                zset[i] = zset[j];
                            }
                        }
                        // IpDemote runs on every nested result, empty or not, after its slots are
                        // filled.
                        z.IpDemote();
                    }
                    break;
                default:
                    // Any other element type is not handled and raises NonceError.
                    throw new NonceError();
            }

            return z;
        }
    }
}
