/*
 * Reads and replaces the Aval held in apl.PrevOut, with replacement going through Aval.Replace.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PO, "CodeBy: Dario", "Done")]
        internal static Aval PO(Apl apl)
        {
            return apl.PrevOut;
        }

        internal static void PO(Apl apl, Aval av)
        {
           Aval.Replace(ref apl.PrevOut, av);
        }
    }
}
