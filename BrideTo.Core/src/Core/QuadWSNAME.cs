/*
 * Reads and assigns ⎕WSNAME as a character string, delegating storage to the interpreter's
 * GetWsname and SetWsname methods.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSNAME, "CodeBy: Avery", "Done", "TestBy: Casey")]
        internal static Aval WSNAME(Apl apl) { return Aval.MakeChars(apl.GetWsname()); }

        internal static void WSNAME(Apl apl, Aval av)
        {
            apl.SetWsname(av.GetString());
        }
    }
}
