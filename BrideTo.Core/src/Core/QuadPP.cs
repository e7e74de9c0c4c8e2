/*
 * Gets and sets apl.QuadPP. The setter accepts only integers from 1 to 17 and raises a domain
 * error otherwise, and a third overload builds the SymQuadPP symbol.
 */
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PP, "CodeBy: Dario", "Done")]
        internal static Aval PP(Apl apl)
        {
            return new Aval(apl.QuadPP);
        }

        internal static void PP(Apl apl, Aval av)
        {
            int i = Num.getis(av);
            if (1 <= i && i <= 17)
            {
                apl.QuadPP = i;
            }
            else
            {
                throw new DomainError();
            }
        }

        internal static SymQuad PP(String name, QDef qdef)
        {
            return new SymQuadPP(name, new SymDefQuadVar(qdef));
        }
    }
}
