/*
 * Returns a one-element nested vector whose only item is the IsCpc flag from apl.cpcInfo, placed
 * into slot 0 with UnPick and then passed through IpDemote.
 */
#region modules needing attention

#endregion

using System.CodeDom;

using static BrideTo.Core.Q;

using AlbeTix.LibraryInfo;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CPCINFO,
            "CodeBy: Alex",
            null, null, null, null, null, null, null, null
        )]
        static internal Aval CPCINFO(Apl apl)
        {
            Aval ret = new(DT.Aval, [1]);
            ret.UnPick(0, new(apl.cpcInfo.IsCpc));
            ret.IpDemote();
            return ret;
        }
    }
}
