using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    /// <exception cref="LengthError"></exception>
    /// <exception cref="RankError"></exception>
    /// <exception cref="DomainError"></exception>
    [DevStatus(Q.NA, "CodeBy: Chris", "Done")]
    internal static Aval NA(Apl apl, Aval left, Aval right) {
        cd cd;
        cd.apl = apl;
        cd.right = right;

        cd.left = left;
        if (cd.left == null) {
            // With no left argument, mk runs with scope 0.
            return mk(0, ref cd);
        }
        else if (cd.left.IsNum()) {
            // A numeric left argument is read as a scope.
            return mk(Quad.ParseScope(cd.apl, cd.left), ref cd);
        }
        else {
            if (!cd.left.IsChar())
                throw new DomainError();
            if (cd.left.Rank > 1)
                throw new RankError();
            // An empty character left argument takes the mm path; any other takes ml.
            return cd.left.Nelm == 0
                    ? mm(ref cd)
                    : ml(ref cd);
        }
    } // end of NA
}
