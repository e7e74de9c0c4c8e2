using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Set/Vr or Edit/Load for defined functions and operators and variables
/// </summary>
internal partial class Quad
{
    /// <summary>
    /// Delegates entirely to the shared get/set helper, passing its own identifier so the helper
    /// can tell the callers apart.
    /// </summary>
    [DevStatus(Q.VSET, "CodeBy: Alex", "Done")]
    internal static Aval VSET(Apl apl, Aval left, Aval right)
    {
        return QdVGetSet(apl, left, right, Q.VSET);
    }
} // partial Class Quad
