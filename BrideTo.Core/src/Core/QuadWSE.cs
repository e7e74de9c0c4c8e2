/*
 * Runs ⎕WSE through the engine's WSE object and passes the current self name; the call is refused
 * inside a WSE instance.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSE, "CodeBy: Blake")]
        internal static Aval WSE(Apl apl, Aval avLeft, Aval avRight)
        {
            if (apl.wseInfo.IsWse)
                throw new DomainError("⎕WSE is not available in a ⎕WSE instance");
            return apl.wseObject.Value.QuadWSE(apl.WseSelf, avLeft, avRight);
        }

    }
}
