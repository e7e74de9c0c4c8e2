/*
 * Passes the right-argument text and the left-argument replacement string to apl.NormalizeNewLine
 * and returns the result as a new Aval.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SETNEWLINES, "CodeBy: Sam")]

        internal static Aval SETNEWLINES(Apl apl, Aval avLeft, Aval avRight)
        {
            var replacment = avLeft.GetString();
            var text = avRight.GetString();

            var e = new AplEngine(null);
            return new Aval(apl.NormalizeNewLine(text, replacment));
        }
    }
}
