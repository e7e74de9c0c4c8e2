/*
 * Applies a monadic non-scalar primitive with an axis. Exec expects the axis on top of the stack
 * and the operand just below it. It pops the axis, computes the result from both, overwrites the
 * operand slot and releases the axis in a finally block. Split (↓) and mix (↑) run only when
 * apl.EvolNew() is false; otherwise they raise a NonceError, as any unlisted glyph does.
 * FindProfile records the axis and the operand under a per-glyph profile.
 */
using System;
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAPMA, "CodeBy: Dana", "Done")]
    internal class XAPMA : Code
    {
        private char pfn;

        internal XAPMA(char pfn)
        {
            this.pfn = pfn;
        }

        internal override void Exec(Apl apl)
        {
            // The popped axis is released in the finally block on every path, including the
            // NonceError paths.
            Aval axis  = apl.PopKeep();
            Aval right = apl.Peek();

            try
            {
                Aval val;
                switch (pfn)
                {
                    case '⊃':
                        val = Prim.DiscAxis(apl, right, axis);
                        break;
                    case '⊖':
                        val = Prim.Reverse(apl, right, axis, false);
                        break;
                    case '⌽':
                        val = Prim.Reverse(apl, right, axis, true);
                        break;
                    case '↓':
                    {
                        if (apl.EvolNew())
                        {
                            val = NonceError.Throw();
                        }
                        else
                        {
                            val = Quad.SPLIT(apl, null, right, axis);
                        }
                        break;
                    }
                    case '↑':
                    {
                        if (apl.EvolNew())
                        {
                            val = NonceError.Throw();
                        }
                        else
                        {
                            val = Quad.MIX(apl, null, right, axis);
                        }
                        break;
                    }
                    case '⊂':
                        val = Prim.Enclaxis(apl, right, axis);
                        break;
                    case ',':
                        val = Prim.RavelAxis(apl, right, axis);
                        break;
                    default:
                        val = NonceError.Throw();
                        break;
                }

                // Unlike XAPM, this step does not call lafvek after the replace.
                apl.Replace(val);
            }
            finally
            {
                axis?.ReleaseRef();
            }
        }
        
        internal override ProfileItem FindProfile(Apl apl)
        {
            Dictionary<char, ProfileItem> dict = base.FindProfile(apl).FindSource(() => new Dictionary<char, ProfileItem>());
            if (!dict.TryGetValue(pfn, out ProfileItem profile))
            {
                dict[pfn] = profile = new ProfileItem() { Name = $"{pfn}[...] (Monadic)", Type = ProfileType.Op };
            }

            Aval right = apl.Peek();
            // The axis is read one slot below the top and the operand from the top, without
            // popping either.
            Aval axis  = apl.Peek(apl.StackIndex - 1);
            return profile.Args(null, axis, right);
        }

        public override string ToString()
        {
            return $"XAPMA({pfn}) : Apply monadic non-scalar primitive with axis";
        }

        internal override X X => X.XAPMA;
    }
}
