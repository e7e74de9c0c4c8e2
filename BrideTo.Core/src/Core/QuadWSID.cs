/*
 * Reads ⎕WSID by deriving it from the current workspace name, and assigns it by passing the
 * argument's string to SetWsid.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSID, "CodeBy: Avery", "Done")]
        internal static Aval WSID(Apl apl) { return Aval.MakeChars(apl.GetWsid(apl.GetWsname(), false)); }

        internal static void WSID(Apl apl, Aval av)
        {
            apl.SetWsid(av.GetString());
        }
    }
}
