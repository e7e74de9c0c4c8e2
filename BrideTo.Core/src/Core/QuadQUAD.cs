/*
 * Quad output: assigning passes the value to apl.OnOutput, while reading quad through this method
 * always throws a SystemError.
 */
namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.QUAD, "CodeBy: Dana", "Done")]
        internal static Aval QUAD(Apl apl)
        {
            throw new SystemError("Quad.QUAD should not be called");
        }

        internal static void QUAD(Apl apl, Aval av)
        {
            apl.OnOutput(av);
        }
    }
}
