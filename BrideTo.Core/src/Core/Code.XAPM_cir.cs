/*
 * Runs the idiom v/⍳⍴⍵ as a single step when v holds a boolean vector. It expects to be followed
 * by ⍳, a variable fetch and compress. When the variable and the array on the stack fit, it jumps
 * ahead and produces ⎕WHERE of v. Otherwise it computes ⍴ as a plain XAPM.
 */
using System;
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAPM_cir, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
    internal class XAPM_cir : XAPM
    {
        internal XAPM_cir() : base('⍴')
        {
        }

        internal override void Exec(Apl apl)
        {
            Debug.Assert(pfn == '⍴');
            Code nCode = NextCode;
            // These assertions check the code sequence ⍴, ⍳, XFV, / that the shortcut relies on.
            // In release builds Debug.Assert calls are not evaluated.
            Debug.Assert((nCode as XAPM)?.pfn == '⍳');
            nCode = nCode.NextCode;
            Debug.Assert(nCode           is XFV);
            nCode = nCode.NextCode;
            Debug.Assert(((XAPD)nCode)?.pfn == '/');

            XFV xfv1 = NextCode.NextCode as XFV;
            Sym sym  = xfv1.sym;
            // The shortcut needs v to be a boolean rank-1 array, and ⍵ to be either v itself or a
            // vector of the same length, so that ⍳⍴⍵ and v line up. For example, v = 1 0 1 1 with
            // a 4-element ⍵ gives the positions of the 1s, 1 3 4 in origin 1.
            if (sym.IsVar)
            {
                Aval pdefn = sym.GetAval(apl);
                if (pdefn != null
                    && pdefn.Type == DT.Bool
                    && pdefn.Rank == 1)
                {
                    Aval omega = apl.Peek();
                    if (pdefn == omega
                        || (omega.Rank == 1 && omega.Nelm == pdefn.Nelm)
                        )
                    {
                        // CurrCode is pointed at the compress code that follows the variable
                        // fetch, so the ⍳ and fetch steps are bypassed.
                        apl.CurrCode = xfv1.NextCode;
                        Aval val = Quad.WHERE(apl, null, pdefn);
                        apl.Replace(val);
                        return;
                    }
                }
            }

            base.Exec(apl);
        }

        public override string ToString()
        {
            return "XAPM_cir() : Apply compress-iota-rho idiom (then skip next three xcodes)";
        }

        internal override X X => X.XAPM_cir;
    }
}
