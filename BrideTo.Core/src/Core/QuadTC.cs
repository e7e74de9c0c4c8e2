/*
 * Returns the byte vector 8 13 10, built from a new three-element array on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TC, "CodeBy: Sam",
                         "Done")]
        internal static Aval TC(Apl apl)
        {
            return new Aval(new byte[] {8, 13, 10});
        }
        
    }
}
