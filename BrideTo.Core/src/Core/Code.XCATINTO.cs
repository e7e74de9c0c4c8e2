/*
 * Implements name,←value and name⍪←value, with first selecting ⍪. When the next instruction is
 * XEOSN it tries to append in place: through an existing SymDefVarCat, or by turning a plain
 * SymDefVar into a SymDefVarCat when CanCatInto allows. Otherwise a variable gets an ordinary
 * Join, is reassigned, and the joined value replaces the right argument on the stack; a name that
 * is not a variable is a SyntaxError. A watchpoint is checked after each successful update.
 * FindProfile chooses one of four profile slots from first and from whether an in-place append
 * would apply.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------
        //  XCATINTO : CATENATE INTO (CAT or LAM)
        //--------------

        [DevStatus(X.XCATINTO, "CodeBy: Alex", "Done")]
        internal class XCATINTO(Sym sym, bool first) : Code()
        {
            private Sym sym = sym;
            private bool first = first;

            internal override void Exec(Apl apl)
            {
                Aval _right = apl.Peek();
                SymDef symDef = sym.Def;

                // In-place appending is tried only when the next instruction is XEOSN; in every
                // other case the general path below runs.
                if (apl.CurrCode.NextCode?.X == X.XEOSN)
                {
                    // When the definition is already a SymDefVarCat, CatInto does the append, and
                    // the right argument is left on the stack untouched.
                    if (symDef is SymDefVarCat symdefvarcat)
                    {
                        // Append into previous value
                        symdefvarcat.CatInto(apl, _right, first);
                        if (apl.IsWatching)
                            apl.CheckWatchpoint(sym);
                        return;
                    }
                    else if (symDef is SymDefVar symdefvar)
                    {
                        // A variable with no value cannot be appended to and raises ValueError.
                        Aval _left = symDef.GetAval(apl);
                        if (_left == null)
                            throw new ValueError("");
                        // If CanCatInto refuses, control falls through to the basic path below,
                        // which joins again with the last Join argument set to false.
                        if (SymDefVarCat.CanCatInto(_left, _right, first))
                        {
                            // Catenate into
                            Aval appended = Prim.Join(apl, _left, _right, null, first, true);
                            // The joined value becomes a new SymDefVarCat; the old definition is
                            // released before sym.Def points at the replacement.
                            symdefvarcat = new SymDefVarCat(sym, appended); // May absorb val.
                            symDef.ReleaseRef();
                            sym.Def = symdefvarcat; // Replace definition                        

                            if (apl.IsWatching)
                                apl.CheckWatchpoint(sym);
                            return;
                        }
                    }
                }

                // Reached when there is no fast path, or when the fast path declined the append.
                if (sym.IsVar)
                {
                    // Basic assignment
                    Aval _left = symDef.GetAval(apl);
                    if (_left == null)
                        throw new ValueError("");
                    // The last argument is false here, while the in-place conversion above passes
                    // true.
                    Aval appended = Prim.Join(apl, _left, _right, null, first, false);
                    sym.SetAval(apl, appended);
                    // Replace puts the joined value in place of the right argument, so the
                    // statement yields the variable's new value.
                    apl.Replace(appended);
                    if (apl.IsWatching)
                        apl.CheckWatchpoint(sym);
                    return;
                }

                // A name that is not a variable cannot take ,← or ⍪←.
                throw new SyntaxError("");
            }
            internal override ProfileItem FindProfile(Apl apl)
            {
                var def = sym.Def;
                var rarg = apl.Peek();
                Aval lvalue;
                // A SymDefVarCat is read with PeekValue; other definitions are read with GetAval.
                if (def is SymDefVarCat symDefVarCat)
                    lvalue = symDefVarCat.PeekValue();
                else
                    lvalue = def.GetAval(apl);
                bool match = SymDefVarCat.CanCatInto(lvalue, rarg, first);
                // Bit 1 comes from first and bit 0 from match: ⍪← with a compatible value gives 2
                // + 1 = 3, while ,← that would not append in place gives 0.
                int i = (first ? 2 : 0) + (match ? 1 : 0);
                var opd = base.FindProfile(apl).FindSource(() => new ProfileItem[4]);
                // Entries that would append in place are named with the operator alone; the others
                // get "⸨Standard⸩" added.
                var op = opd[i] ?? (opd[i] = new() { Name = match ? "⸨Var⸩" + OpName : "⸨Var⸩" + OpName + "⸨Standard⸩", Type = ProfileType.Op });
                return op.Args(lvalue, rarg);
            }
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(sym);
            }
            public override string ToString()
            {
                return $"{nameof(XCATINTO)}({sym.Name}{OpName}) : Catenate into";
            }
            /// <summary>
            /// The operator text shown in ToString and in profile names.
            /// </summary>
            public string OpName => first ? "⍪←" : ",←";
            internal override X X => X.XCATINTO;
        }
    }
}
