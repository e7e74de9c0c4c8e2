/*
 * Dispatches a dyadic non-scalar APL primitive, picked by its glyph, to the Prim or Quad routine
 * that computes it. It also decides whether the parser may fold constants into a reshape. Exec is
 * static: it takes the interpreter, the glyph and both operands and returns the result, instead of
 * reading the operands from the stack itself. Membership, index-of, matrix divide and without pass
 * the operands in swapped order, right before left. An unknown glyph raises a SyntaxError.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAPD, "CodeBy: Dana", "Done")]
    internal partial class XAPD : Code
    {
        /// <summary>
        /// Each glyph maps to one routine. Glyphs that share a routine differ only by a flag: ⍪ and
        /// , by first, ⊖ and ⌽ by first, and ↑ and ↓ by the Take flag. The result is returned to
        /// the caller, which handles the operands' lifetime.
        /// </summary>
        internal static Aval Exec(Apl apl, char pfn, Aval left, Aval right)
        {
            switch (pfn)
            {
                case '⍪':
                    return Prim.Join(apl, left, right, null, first: true, into: false);
                case ',':
                    return Prim.Join(apl, left, right, null, first: false, into: false);
                case '⌽':
                    return Prim.Rotate(apl, left, right, null, first: false);
                case '≡':
                    return Prim.Match(apl, left, right);
                case '≢':
                    return Prim.NotMatch(apl, left, right);
                case '⊖':
                    return Prim.Rotate(apl, left, right, null, first: true);
                case '⍴':
                    return Prim.Reshape(apl, left, right);
                case '⊃':
                    return Prim.Pick(apl, left, right);
                case '⍉':
                    return Prim.Transpose(apl, left, right);
                case '↑':
                    return Prim.Take(apl, left, right, true);
                case '↓':
                    return Prim.Take(apl, left, right, false);
                case '∊':
                {
                    // This is a fast path for membership of a single value. When right has exactly
                    // one element and both sides have type DT.Zc, each left element is compared
                    // with that value directly instead of going through Epsiota.
                    if (right.Nelm == 1
                        && left.Type == DT.Zc
                        && right.Type == DT.Zc)
                    {
                        var leftValues = left.ZcValues;
                        var rightValue = right.ZcValues[0];
                        // The result has left's shape and boolean type. BoolWriter sets bit i for
                        // each match, so left values a b a against right a set positions 0 and 2.
                        var aval       = left.MakeLike(DT.Bool);
                        var writer     = new BoolWriter(aval.BoolValues);

                        for (var i = 0; i < leftValues.Length; i++)
                        {
                            if (leftValues[i] == rightValue)
                                writer.Set(i);
                        }

                        return aval;
                    }

                    // Every other membership case, like index-of below, passes right before left
                    // to Epsiota along with the glyph.
                    return Prim.Epsiota(apl, right, left, pfn);
                }
                case '⍳':
                    return Prim.Epsiota(apl, right, left, pfn);
                case '/':
                    return Prim.ReplicateLastAxis(apl, left, right);
                case '⌿':
                    return Prim.ReplicateFirstAxis(apl, left, right);
                case '\\':
                    return Prim.ExpandLastAxis(apl, left, right);
                case '⍀':
                    return Prim.ExpandFirstAxis(apl, left, right);
                case '⍋':
                case '⍒':
                    return Prim.Grade(apl, left, right, pfn);
                case '?':
                    return Prim.Deal(apl, left, right);
                case '⍕':
                    return Prim.Thorn(apl, left, right);
                case '⌹':
                    return Prim.DyDomino(apl, right, left);
                case '⊥':
                    return Prim.Baseval(apl, left, right);
                case '⊤':
                    return Prim.Encode(apl, left, right);
                case '⊂':
                    // apl.EvolNew() chooses Prim.Partition, otherwise Quad.PENCLOSE is used. XAPDA
                    // makes the same choice with an axis.
                    if (apl.EvolNew())
                    {
                        return Prim.Partition(apl, left, right, null);
                    }
                    else
                    {
                        return Quad.PENCLOSE(apl, left, right, null);
                    }
                case '~':
                    return Prim.Without(apl, right, left);
                case '⍷':
                    return Prim.Find(apl, left, right);
                case '⌷':
                    return Prim.Squad(apl, left, right, null);
            }

            // This is reached only when no case matched the glyph.
            throw new SyntaxError("");
        }

        public override string ToString()
        {
            return $"XAPD({pfn}) : Apply non-scalar primitive fn dyadically";
        }

        internal override X X => X.XAPD;

        /// <summary>
        /// Returns 2 only for ⍴, and only when CheckPrevConst(2) holds and the folded result is
        /// small enough. All other glyphs, and any doubtful shape, give 0 and leave the work to run
        /// time.
        /// </summary>
        internal override int CanMergeConst(Parser.Wae wae)
        {
            switch (pfn)
            {
                case '⍴':
                    if (wae.CheckPrevConst(2))
                    {
                        // Constant 0 supplies the shape values and constant 1 the data being
                        // reshaped. The shape's element count is the rank of the result.
                        var foo  = wae.GetPrevConst(0);
                        var bar  = wae.GetPrevConst(1);
                        var rank = foo.Nelm;

                        // The shape values are multiplied together. Checked arithmetic makes an
                        // overflow throw, and the catch turns that into 0, as it does for any
                        // exception from PickInt. An empty shape leaves the product at 1, a
                        // scalar.
                        var shapesProduct = 1;
                        for (int i = 0; i < rank; i++)
                        {
                            try
                            {
                                var val = foo.PickInt(i);
                                if (val < 0)
                                {
                                    return 0; // Bail if axis values aren't viable (we like to throw errors at exec time).
                                }
                                shapesProduct = checked(shapesProduct * val);
                            }
                            catch
                            {
                                return 0;
                            }
                        }
                        // Folding happens only if the result adds at most MaxConstExtra elements
                        // to the data constant. For example, shape 3 4 with 2 data elements gives
                        // 12 − 2 = 10, which is allowed when MaxConstExtra is 10 or more.
                        if (shapesProduct - bar.Nelm <= wae.apl.Properties.MaxConstExtra)
                        {
                            return 2;
                        }
                    }

                    return 0;
            }

            return 0;
        }
    }
}
