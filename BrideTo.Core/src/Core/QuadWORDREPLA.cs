/*
 * Reads and sets ⎕WORDREPLA, the characters WORDREPL uses for word boundaries; the setter stores
 * the value's text as a character vector, and the getter returns the stored Aval.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WORDREPLA,
            "CodeBy: Sam",
            null, null, null, null, null, null,
            null, null,
            7)]
        internal static Aval WORDREPLA(Apl apl)
        {
            return apl.QuadWORDREPLA;
        }
        internal static void WORDREPLA(Apl apl, Aval av)
        {
            apl.QuadWORDREPLA = Aval.MakeChars(av.GetString(), true);
        }
    }
}
