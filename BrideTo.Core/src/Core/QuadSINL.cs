/*
 * Works like ⎕SI but builds the stack in SiMode.ShowNames, returning the lines as a character
 * matrix of width 1024.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SINL, "CodeBy: Lee", "Done", "TestBy: Ray")]

        internal static Aval SINL(Apl apl)
        {
            var siStack = new SiBuilder(apl).Build(SiMode.ShowNames, 0, 0, 1024, false);
            return Aval.MakeCharMat(siStack);
        }
    }
}
