using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Get or set the default HTL Control URL used when the left argument is omitted on a ⎕HTLC call.
        /// </summary>
        /// <returns>The ⎕HTLCURL value used.</returns>
        [DevStatus(status: Q.HTLCURL, codeby: "Robin", sogen: "Done", testby: null, tested: null, document: null, dStatus: null, asT2: null, seqPart: null, reg: null)]
        internal static Aval HTLCURL(Apl apl)
        {
            // Returns an empty vector when no default URL is set, and then ⎕HTLC calls need an
            // explicit left argument.
            return Aval.MakeChars(HTLC_URL);
        }

        internal static void HTLCURL(Apl apl, Aval av)
        {
            // No check or normalisation is done here; trimming and the trailing slash are only
            // applied when ⎕HTLC uses the value.
            HTLC_URL = av.GetString();
        }
    }
}
