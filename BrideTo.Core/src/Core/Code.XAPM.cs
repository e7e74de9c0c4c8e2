/*
 * Applies a monadic non-scalar primitive chosen by its glyph. Exec reads the operand on top of the
 * stack, computes the result with a Prim, Quad or IndexFns routine, overwrites that slot with it
 * and then calls lafvek. Several glyphs depend on apl.EvolNew(): ↓ becomes a SyntaxError or
 * Quad.SPLIT, ∊ becomes Quad.Enlist or Prim.Type, and ↑ becomes IndexFns.FirstDisclose or
 * Quad.MIX. Execute (⍎) is the one case that returns early.
 */
using System;
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAPM, "CodeBy: Dana", "Done")]
    internal class XAPM : Code
    {
        /// <summary>
        /// The glyph is internal rather than private because XAPM_cir reads it, both for itself and
        /// for the code that follows it.
        /// </summary>
        internal char pfn;

        internal XAPM(char pfn)
        {
            this.pfn = pfn;
        }

        internal override void Exec(Apl apl)
        {
            Aval right = apl.Peek();
            Aval val;
            switch (this.pfn)
            {
                case ',':
                    val = Prim.Ravel(apl, right);
                    break;
                case '↓':
                {
                    if (apl.EvolNew())
                    {
                        val = SyntaxError.Throw();
                    }
                    else
                    {
                        val = Quad.SPLIT(apl, null, right, null);
                    }

                    break;
                }
                case '∊':
                {
                    if (apl.EvolNew())
                    {
                        val = Quad.Enlist(apl, null, right);
                    }
                    else
                    {
                        val = Prim.Type(apl, right);
                    }
                    break;
                }
                case '⊃':
                    val = Prim.DiscloseT(apl, right);
                    break;
                case '≡':
                    val = Prim.Depth(apl, right);
                    break;
                case '⍕':
                    val = Prim.Thorn(apl, null, right);
                    break;
                case '⊂':
                    val = Prim.Enclose(apl, right);
                    break;
                case '⍴':
                    val = Prim.Shape(apl, right);
                    break;
                case '↑':
                {
                    if (apl.EvolNew())
                    {
                        val = IndexFns.FirstDisclose(right);
                    }
                    else
                    {
                        val = Quad.MIX(apl, null, right, null);
                    }
                    break;
                }
                case '⍉':
                    val = Prim.Transpose(apl, null, right);
                    break;
                case '⍳':
                    val = Prim.MonIota(apl, right);
                    break;
                case '⌽':
                    val = Prim.Reverse(apl, right, null, false);
                    break;
                // Execute returns before Replace and lafvek, so neither is applied after
                // Prim.Execute.
                case '⍎':
                    Prim.Execute(apl, right);
                    return;
                case '⊖':
                    val = Prim.Reverse(apl, right, null, true);
                    break;
                // Grade up and grade down share Prim.Grade, which receives the glyph itself and a
                // null left operand.
                case '⍋':
                case '⍒':
                    val = Prim.Grade(apl, null, right, this.pfn);
                    break;
                case '⌹':
                    val = Prim.MonDomino(apl, right);
                    break;
                case '∪':
                    val = Prim.Unique(apl, right);
                    break;
                case '<':
                    val = Prim.EnString(apl, right);
                    break;
                case '>':
                    val = Prim.DeString(apl, right);
                    break;
                default:
                    // Any other glyph is a syntax error, raised before the stack is changed.
                    throw new SyntaxError("");
            }

            // The operand slot is overwritten, so a monadic call leaves the stack depth unchanged.
            apl.Replace(val);
            apl.lafvek();
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            // Profiles are kept per glyph in a dictionary stored on the base profile and created
            // on first use. The entry's name marks the monadic form.
            Dictionary<char, ProfileItem> dict = base.FindProfile(apl).FindSource(() => new Dictionary<char, ProfileItem>());
            if (!dict.TryGetValue(pfn, out ProfileItem profile))
            {
                dict[pfn] = profile = new ProfileItem() { Name = $"{pfn} (Monadic)", Type = ProfileType.Op };
            }

            Aval right = apl.Peek();
            // Only the right operand is recorded, and it goes in the middle argument slot of Args.
            return profile.Args(null, right, null);
        }

        public override string ToString()
        {
            return $"XAPM({pfn}) : Apply monadic non-scalar primitive";
        }

        internal override X X => X.XAPM;
    }
}
