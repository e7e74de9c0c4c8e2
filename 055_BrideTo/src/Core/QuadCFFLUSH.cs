using BrideTo.Data;
using DevStatus = BrideTo.Data.Parse.DevStatus;
using aMC = BrideTo.Data.MC;
using Q = BrideTo.Data.Parse.QuadName;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFFLUSH, "CodeBy: Morgan",
        "Done", "TestBy: Morgan")]
        internal static Aval CFFLUSH(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFFLUSH(right);
         }
    }
}
