using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using RDotNet;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadWSEINFO class.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Get Wse info.
        /// </summary>
        /// <param name="apl">⍺</param>
        /// <returns>Wse info</returns>
        [DevStatus(Q.WSEINFO, "CodeBy: Casey")]
        internal static Aval WSEINFO(Apl apl)
        {
            // Returns a one-item vector holding the IsWse flag; IpDemote may reduce it to a simple
            // boolean vector.
            var res = new Aval(DT.Aval, 1);
            res.UnPick(0, new Aval(apl.wseInfo.IsWse));
            res.IpDemote();
            return res;
        }
    }
}
