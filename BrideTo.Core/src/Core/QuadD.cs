using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Specs:
    /// ⎕D ←→ ⎕A[⍳10]
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// D ←→ A [⍳10]
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.D, "CodeBy: Casey", "Done", "CheckBy: Alex", "TestBy: Dana")]
        internal static Aval D(Apl apl)
        {
            return Aval.Const(MC.MC_QD);            
        }    
    }
}
