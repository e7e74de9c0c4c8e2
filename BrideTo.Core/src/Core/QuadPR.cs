/*
 * Reading or assigning ⎕PR always raises DeprecatedFeature.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PR, "CodeBy: Alden", "Done")]
        internal static Aval PR(Apl apl)
        {
            throw new DeprecatedFeature("⎕PR");
        }

        internal static void PR(Apl apl, Aval av)
        {
            throw new DeprecatedFeature("⎕PR");
        }
    }
}
