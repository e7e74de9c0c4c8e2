using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// [X] CV R : the character vector representation of the right argument.
        /// The left argument, if given, is passed on to the vector representation.
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="avLeft"></param>
        /// <param name="avRight"></param>
        /// <returns></returns>
        [DevStatus(Q.CV, "CodeBy: Blake", "Done")]
        internal static Aval CV(Apl apl, Aval avLeft, Aval avRight)
        {
            // The system setting decides whether a char scalar is treated as a one-element char
            // vector, the same rule used by ⎕CM, ⎕CN, ⎕CV, ⎕DEF and ⎕FX.
            CharRepr cr = new CharRepr(avRight, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
            return cr.VectorRepr(avLeft);
        }
    }
}
