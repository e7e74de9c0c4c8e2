/*
 * Monadic-only reversal: a left argument raises a valence error; otherwise a same-type array is
 * filled by Prim.RevLast over every element.
 */
using System;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.REVA, "CodeBy: Dana", "Done")]
        internal static Aval REVA(Apl apl, Aval left, Aval right)
        {
            Aval avRetn;

            if (left != null)
                throw new ValenceError("");

            avRetn = right.MakeLike(right.Type);
            Prim.RevLast(right, avRetn, right.Nelm);
            return avRetn;
        }

    }
}
