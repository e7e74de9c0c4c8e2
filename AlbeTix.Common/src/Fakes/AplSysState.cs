/*
 * Transient-registered subclass that keeps the portable session state's defaults and behaviour
 * unchanged.
 */
using AlbeTix.Common.Session;

namespace AlbeTix.Common.Fakes
{
    [RegisterAs(Lifespan.Transient)]
    public class AplSysState : PortableAplSysState
    {
    }
}
