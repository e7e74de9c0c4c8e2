/*
 * Applies a dyadic scalar primitive, one of the Prim.DSF functions. Exec pops the top operand,
 * leaves the second on the stack and overwrites it with Prim.Dyadic's result, with the
 * conformability check turned on. Profiles are stored in an array indexed by the enum value.
 * CanMergeConst lets the parser fold two preceding constants for +, − and ×.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XASPD, "CodeBy: Dana", "Done")]
    internal class XASPD : Code
    {
        /// <summary>
        /// This field is protected so XASPDA can apply the same primitive after building an
        /// expanded operand.
        /// </summary>
        protected Prim.DSF dsfn;

        internal XASPD(Prim.DSF dsfn)
        {
            this.dsfn = dsfn;
        }

        internal override void Exec(Apl apl)
        {
            Aval omega = apl.PopKeep();
            Aval alpha = apl.Peek();
            
            try
            {
                // The operands are passed with the popped top value first and the remaining stack
                // value second.
                var result = Prim.Dyadic(apl, dsfn, omega, alpha, CheckConformability: true);
                apl.Replace(result);
            }
            finally
            {
                omega.ReleaseRef();
            }
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            ProfileItem[] items = base.FindProfile(apl).FindSource(() => new ProfileItem[21]);
            ProfileItem profile = items[(int)dsfn];
            if (profile == null)
            {
                items[(int)dsfn] = profile = new ProfileItem() { Name = $"{ToChar(dsfn)} (Dyadic)", Type = ProfileType.Op };
            }

            Aval left  = apl.Peek();
            Aval right = apl.PeekRight();
            return profile.Args(left, right, null);
        }

        public override string ToString()
        {
            return $"XASPD({dsfn}) : Apply dyadic scalar primitive";
        }
        
        internal override X X => X.XASPD;

        /// <summary>
        /// Only PLUS, MINUS and TIMES fold, and only when CheckPrevConst(2) finds two constants
        /// before this code. Every other function returns 0.
        /// </summary>
        internal override int CanMergeConst(Parser.Wae wae)
        {
            switch (dsfn)
            {
                case Prim.DSF.PLUS:
                case Prim.DSF.MINUS:
                case Prim.DSF.TIMES:
                {
                    if (wae.CheckPrevConst(2))
                    {
                        return 2;
                    }

                    return 0;
                }
            }
            return 0;
        }
    }
}
