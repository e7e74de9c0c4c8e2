/*
 * Implements ⎕CM by wrapping the right argument in a CharRepr that follows the
 * CharScalarAsCharVectInCmCnCvDefFx setting, and returning its MatrixRepr for the left argument.
 */
using BrideTo.Data;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        ///     CM
        /// </summary>
        [DevStatus(
            Q.CM,
            "CodeBy: Blake",
            "Done"
        )]
        internal static Aval CM(Apl apl, Aval avLeft, Aval avRight)
        {
            var charRepr = new CharRepr(avRight, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
            return charRepr.MatrixRepr(avLeft);
        }
    }
}
