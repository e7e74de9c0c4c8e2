/*
 * Applies a dyadic non-scalar primitive with a bracketed axis. Exec expects the axis on top of the
 * stack, the left operand below it and the right operand below that. It pops the axis and the left
 * operand, leaves the right one in place and overwrites it with the result. The popped values are
 * released in a finally block, so their references are dropped whether the primitive returns or
 * throws. Glyphs with no axis form raise a NonceError, and FindProfile keeps one profile entry per
 * glyph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAPDA, "CodeBy: Dana", "Done")]
    internal class XAPDA : Code
    {
        private char pfn;

        internal XAPDA(char pfn)
        {
            this.pfn = pfn;
        }

        internal override void Exec(Apl apl)
        {
            Aval axis = apl.PopKeep();
            Aval left = apl.PopKeep();
            Aval right = apl.Peek();

            try
            {
                Aval val;
                switch (this.pfn)
                {
                    case ',':
                    case '⍪':
                        val = Prim.Join(apl, left, right, axis, false, false);
                        break;
                    // Replicate and expand share one routine, whose last flag is false for
                    // replicate and true for expand. The axis operand supplies the dimension, so /
                    // and ⌿, and likewise \ and ⍀, take the same call here.
                    case '/':
                    case '⌿':
                        val = Prim.ReplicateExpandWithAxis(apl, left, right, axis, false);
                        break;
                    case '\\':
                    case '⍀':
                        val = Prim.ReplicateExpandWithAxis(apl, left, right, axis, true);
                        break;
                    case '⌽':
                        val = Prim.Rotate(apl, left, right, axis, false);
                        break;
                    case '⊖':
                        val = Prim.Rotate(apl, left, right, axis, true);
                        break;
                    case '⌷':
                        val = Prim.Squad(apl, left, right, axis);
                        break;
                    case '↑':
                        val = Prim.TakeAxis(apl, left, right, axis, true);
                        break;
                    case '↓':
                        val = Prim.TakeAxis(apl, left, right, axis, false);
                        break;
                    case '⊂':
                        if (apl.EvolNew())
                        {
                            val = Prim.Partition(apl, left, right, axis);
                        }
                        else
                        {
                            val = Quad.PENCLOSE(apl, left, right, axis);
                        }

                        break;

                    default:
                        val = NonceError.Throw();
                        break;
                }

                // Replace overwrites the right operand still on the stack, so the stack ends two
                // entries shorter than before.
                apl.Replace(val);
            }
            finally
            {
                axis?.ReleaseRef();
                left?.ReleaseRef();
            }
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            // The base profile's source holds a dictionary keyed by glyph, created on first use.
            // The entry for this glyph is added the first time it is profiled, and its name marks
            // the axis form.
            Dictionary<char, ProfileItem> dict = base.FindProfile(apl).FindSource(() => new Dictionary<char, ProfileItem>());
            if (!dict.TryGetValue(pfn, out ProfileItem profile))
            {
                dict[pfn] = profile = new ProfileItem() { Name = $"{pfn}[...] (Dyadic)", Type = ProfileType.Op };
            }

            // The top three stack slots are read without popping, so the stack is unchanged for
            // Exec.
            Aval right = apl.Peek();
            Aval left  = apl.Peek(apl.StackIndex - 1);
            Aval axis  = apl.Peek(apl.StackIndex - 2);
            return profile.Args(left, axis, right);
        }

        public override string ToString()
        {
            return $"XAPDA({pfn}) : Apply non-scalar primitive fn dyadically with axis";
        }

        internal override X X => X.XAPDA;
    }
}
