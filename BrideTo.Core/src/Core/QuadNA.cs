using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    /// <exception cref="LengthError"></exception>
    /// <exception cref="RankError"></exception>
    /// <exception cref="DomainError"></exception>
    [DevStatus(Q.NA, "CodeBy: Chris", "Done")]
    internal static Aval NA(Apl apl, Aval left, Aval right) {
        NaArgs cd;
        cd.apl = apl;
        cd.right = right;

        cd.left = left;
        if (cd.left == null) {
            // With no left argument, NaSpecAtScope runs with scope 0.
            return NaSpecAtScope(0, ref cd);
        }
        else if (cd.left.IsNum()) {
            // A numeric left argument is read as a scope.
            return NaSpecAtScope(Quad.ParseScope(cd.apl, cd.left), ref cd);
        }
        else {
            if (!cd.left.IsChar())
                throw new DomainError();
            if (cd.left.Rank > 1)
                throw new RankError();
            // An empty character left argument takes the NaIsExternal path; any other takes NaDefineInWs.
            return cd.left.Nelm == 0
                    ? NaIsExternal(ref cd)
                    : NaDefineInWs(ref cd);
        }
    } // end of NA
}
