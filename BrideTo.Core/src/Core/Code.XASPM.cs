/*
 * Applies a scalar primitive monadically to the value on top of the stack and puts the result in
 * that same slot. It also keeps a per-primitive profiling entry and tells the parser when the
 * operation can be merged with a constant.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XASPM : APPLY SCALAR PRIM MONADIC
        //--------------------------------------

        [DevStatus(X.XASPM, "CodeBy: Alex", "Partially done but **MORE** to do")]
        internal class XASPM(Prim.MSF msfn) : Code()
        {
            internal override void Exec(Apl apl)
            {
                // Peek rather than pop: the argument stays in its slot, and Replace overwrites
                // that slot with the result.
                Aval _a = apl.Peek();
                Aval z = Prim.Monadic(apl, msfn, _a);
                apl.Replace(z);
            }
            internal override ProfileItem FindProfile(Apl apl)
            {
                // Profile entries are kept per source in a 13-slot array indexed by (int)msfn, so
                // every msfn value must be below 13.
                var opd = base.FindProfile(apl).FindSource(() => new ProfileItem[13]);
                // The entry for this primitive is created only the first time and is reused after
                // that.
                var op = opd[(int)msfn] ?? (opd[(int)msfn] = new() { Name = Code.ToChar(msfn) + " (Monadic)", Type = ProfileType.Op });
                var a = apl.Peek();
                return op.Args(null, a);
            }
            public override string ToString()
            {
                return $"{nameof(XASPM)}({msfn}) : Apply scalar primitive fn monadically";
            }
            internal override X X => X.XASPM;
            /// <summary>
            /// In C# the when guard covers the whole or-pattern, so PLUS, MINUS and TIMES return 1
            /// only when CheckPrevConst(1) holds; every other case returns 0.
            /// </summary>
            internal override int CanMergeConst(Parser.Wae wae) =>
                msfn switch
                {
                    Prim.MSF.PLUS or Prim.MSF.MINUS or Prim.MSF.TIMES when wae.CheckPrevConst(1) => 1,
                    _ => 0
                };
        }
    }
}
