using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using MathNet.Numerics.LinearAlgebra.Storage;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadWSEWMC contains the methods of the ManagedCode quad function.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// ManagedCode...
        /// </summary>
        /// <param name="apl">⍺</param>
        /// <returns>The evaluated quad.</returns>
        [DevStatus(Q.PROGRESS, "CodeBy: Casey")]
        internal static Aval WSEMC(Apl apl, Aval left, Aval right)
        {
            // Fires the managed-code event only inside a ⎕WSE instance. The result is always null,
            // whatever path is taken.
            if (apl.wseInfo.IsWse)
                apl.FireWseMcEvent(right);
            return null;
        }
    }
}
