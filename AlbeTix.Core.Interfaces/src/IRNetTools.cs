/*
 * Contract for RNET, implemented by AlbeTix.RNet.RNetTools or by RNetToolsFake, as the catalog
 * lists them.
 */
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    public interface IRNetTools
    {
        Aval RNET(object apl, Aval left, Aval right);
    }
}
