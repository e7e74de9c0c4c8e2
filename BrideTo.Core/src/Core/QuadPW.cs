/*
 * Gets and sets the print width in apl.QuadPW, where int.MaxValue stands for a user-assigned 0.
 * SetPW serves both user assignment and width updates coming from the session.
 */
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PW, "CodeBy: Dario", "Done")]
        internal static Aval PW(Apl apl)
        {
            // The stored int.MaxValue for a user-assigned 0 is reported back as 0.
            int pw = apl.QuadPW;
            if (pw == int.MaxValue)
                pw = 0;
            return new Aval(pw);
        }

        internal static void PW(Apl apl, Aval av)
        {
            SetPW(apl, Num.getis(av), false);
        }

        internal static SymQuad PW(String name, QDef qdef)
        {
            return new SymQuadPW(name, new SymDefQuadVar(qdef));
        }

        public static void SetPW(Apl apl, int pw, bool fromSession)
        {
            // Session updates are raised to at least 30, so 20 becomes 30, and are ignored while
            // the user's 0 is in force.
            if (fromSession)
            {
                if (apl.QuadPW == int.MaxValue)                        // Ignore PW value from session if PW has been set to ZILDE by the user.
                    return;
                if (pw < 30)
                    pw = 30;
                apl.QuadPW = pw;
            }
            else // Not from session
            {
                // User values are 30 or more, 0, or -1 for the history results pane width with a
                // floor of 30; anything else raises a domain error.
                if (pw >= 30)
                {
                    apl.QuadPW = pw;
                }
                else if (pw == 0)
                {
                    apl.QuadPW = int.MaxValue;                      // ⎕PW ← 0 ⍝ ZILDE
                }
                else if (pw == -1)
                    apl.QuadPW = Math.Max(30, apl.OnGetHistoryResultsPaneWidth());
                else
                {
                    throw new DomainError();
                }
            }
        }
    }
}
