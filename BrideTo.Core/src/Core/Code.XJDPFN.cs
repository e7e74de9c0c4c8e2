/*
 * Computes an outer product for one stored dyadic scalar primitive in a single step, handing both
 * operands to the scalar extension engine instead of looping per cell. FindProfile keeps one
 * profile entry per primitive in a shared array.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XJDPFN - Dyadic primitive outer product.
    /// </summary>
    [DevStatus(BrideTo.Core.X.XJDPFN, "CodeBy: Jordan", "Done")]
    internal class XJDPFN : Code
    {
        private Prim.DSF Dsf { get; }

        internal XJDPFN(Prim.DSF dsf)
        {
            Dsf = dsf;
        }

        /// <summary>
        /// Computes the outer product of the stored dyadic primitive via the scalar extension engine.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            // The popped operand is released in the finally block, so its reference is dropped
            // even when outerp throws; the other operand stays on the stack and is overwritten by
            // the result.
            Aval? right = apl.PopKeep();
            Aval left = apl.Peek();
            try {
                Aval z = apl.Scex.outerp(Dsf,right,left);
                apl.Replace(z);
            } finally {
                right?.ReleaseRef();
            }
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            ProfileItem[] source = base.FindProfile(apl).FindSource<ProfileItem[]>(() => new ProfileItem[21]);
            // The slot index is the DSF ordinal within the 21 slots; each entry is created on
            // first use and reused afterwards.
            ProfileItem? item = source[(int)Dsf] ??= new ProfileItem { Name = $"∘.{ToChar(Dsf)} (Dyadic)", Type = ProfileType.Op };
            Aval arg = apl.Peek();
            Aval larg = apl.PeekRight();
            return item.Args(arg, larg);
        }

        public override string ToString()
        {
            return $"XJDPFN({Dsf}) : Primitive Outer-Product";
        }

        internal override X X => X.XJDPFN;
    }
}
