/*
 * Exposes the interpreter's WseSelf string as ⎕WSESELF: reading returns it as characters, and
 * assigning stores the argument's string form.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSESELF, "CodeBy: Casey", "Done")]
        internal static Aval WSESELF(Apl apl) => Aval.MakeChars(apl.WseSelf);

        internal static void WSESELF(Apl apl, Aval av)
        {
            string wseSelf = av.GetString();
            apl.WseSelf = wseSelf;
        }
    }
}
