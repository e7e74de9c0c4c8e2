/*
 * Returns a two-element integer vector that holds the symbol-table entry count twice.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;
    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYMB, "CodeBy: Sam",
                       "Done")]
        internal static Aval SYMB(Apl apl)
        {
            int n = apl.SymTab.Count;
            return (new Aval(new int[] {n, n} ));
        }
    }
}
