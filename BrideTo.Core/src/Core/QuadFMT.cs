/*
 * ⎕FMT needs a left argument and raises a VALENCE ERROR without one. It formats using the
 * session's ⎕PP and ⎕CT, then demotes the character result through DemoteCharToZc.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FMT
    [DevStatus(Q.FMT, "CodeBy: Dana", "Done")]
    internal static Aval FMT(Apl apl, Aval left, Aval right)
    {
        if (left is null)
            ValenceError.Throw();

        return new Fmt(apl.QuadPP, apl.QuadCT, int.MaxValue, false).QuadFmt(left, right).DemoteCharToZc();
    }
    #endregion ⎕FMT
}
