#region modules needing attention

#endregion


using static BrideTo.Core.Q;

using AlbeTix.WreTools;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CSE,
            "CodeBy: Robin",
            "CodeBy: Alex",
            "Done",
            null, null, null, null, null, null
        )]
        static internal Aval CSE(Apl apl, Aval left, Aval right)
        {
            // All behaviour of ⎕CSE is delegated to the ⎕CSE plug-in that the host hands this
            // interpreter, with its options.
            return apl.CseTools.Cse(left, right);
        }
    }
}
