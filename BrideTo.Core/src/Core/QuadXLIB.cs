/*
 * Hands the right argument and the session's path-case setting to FileLib.Xlib and returns its
 * result; the left argument is not used.
 */
using BrideTo.Data;
using BrideTo.Data.LX;
using BrideTo.Files;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.XLIB, "CodeBy: Dana", "Done")]
        internal static Aval XLIB(Apl apl, Aval avLeft, Aval avRight)
        {
            return Files.FileLib.Xlib(avRight, apl.aplSysState.PathCase);
        }
    }
}
