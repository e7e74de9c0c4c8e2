/*
 * Supplies ⎕CRLF, whose value is the carriage-return and line-feed text, with no state and no
 * checks on input.
 */
#region modules needing attention

#endregion

using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Apart from the interpreter, which it never reads, the method takes no argument, so ⎕CRLF
        /// is niladic.
        /// </summary>
        [DevStatus
        (
            Q.CRLF,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CRLF(Apl apl)
        {
            // Returns the shared carriage-return/line-feed text constant.
            return Aval.Const(MC.MCCRLF);
        }
    }
}
