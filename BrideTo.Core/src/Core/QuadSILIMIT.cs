/*
 * Reads and sets apl.SiLimit. The setter converts its argument with Num.getis and rejects any
 * value below 1000, so 999 is a DomainError and 1000 is accepted.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SILIMIT, "CodeBy: Kim", "Done")]
        internal static Aval SILIMIT(Apl apl)
        {
            return new Aval(apl.SiLimit);
        }

        internal static void SILIMIT(Apl apl, Aval av)
        {
            int n = Num.getis(av);
            if (n < 1000)
            {
                throw new DomainError("", []);
            }
            apl.SiLimit = n;
        }
    }
}
