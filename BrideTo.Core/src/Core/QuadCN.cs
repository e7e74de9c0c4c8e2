/*
 * Implements ⎕CN by wrapping the right argument in a CharRepr that follows the
 * CharScalarAsCharVectInCmCnCvDefFx setting, and returning its NestedArrayRepr for the left
 * argument, the nested counterpart of ⎕CM's MatrixRepr.
 */
using BrideTo.Data;
using System;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    /// <summary>
    ///     QuadCN:  ⎕CN - Convert to Nested Vector
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        ///     CN
        /// </summary>
        [DevStatus(
            Q.CN,
            "CodeBy: Blake",
            "Done"
        )]
        internal static Aval CN(Apl apl, Aval avLeft, Aval avRight)
        {
            var charRepr = new CharRepr(avRight, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
            return charRepr.NestedArrayRepr(avLeft);
        }
    }
}
