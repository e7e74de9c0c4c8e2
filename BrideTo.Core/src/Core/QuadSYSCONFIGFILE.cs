/*
 * Returns the interpreter's Apl64ConfigPath setting as a character vector, read afresh on every
 * call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;
    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYSCONFIGFILE, "CodeBy: Alex",
                       "Done")]
        internal static Aval SYSCONFIGFILE(Apl apl)
        {
            return Aval.MakeChars(apl.Apl64ConfigPath);
        }
    }
}
