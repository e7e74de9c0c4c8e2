/*
 * Writes a three-line NONCE ERROR banner through apl.OnOutput and returns null without throwing;
 * both arguments are ignored.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        internal static Aval TEST(Apl apl, Aval left, Aval right)
        {
            apl.OnOutput("***\r" +
                "*** NONCE ERROR: ⎕TEST not implemented in this release\r" +
                "***");

            return null;
        }
    }
}
