using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadWSOWNER class.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Return workspace owner.
        /// </summary>
        /// <param name="apl">⍺</param>
        [DevStatus(Q.WSOWNER, "CodeBy: Drew","Done")]
        internal static Aval WSOWNER(Apl apl)
        {
            // Returns QuadWSO wrapped as it is, with no formatting.
            return new Aval(apl.QuadWSO);
        }
    }
}
