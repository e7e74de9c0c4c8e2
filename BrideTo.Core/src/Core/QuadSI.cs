/*
 * Returns the state-indicator stack as a character matrix, built by SiBuilder in normal mode with
 * skip 0, count 0 and width 1024.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class
        Quad
    {
	[DevStatus(Q.SI, "CodeBy: Lee", "Done", "TestBy: Sam")]

	internal static Aval SI(Apl apl)
        {
            var siStack = new SiBuilder(apl).Build(SiMode.Normal, 0, 0, 1024, false);
            return Aval.MakeCharMat(siStack);
        }
    }
}
