/*
 * The catalog's fake for the RNet component; RNET ignores its arguments and calls
 * NonceError.Throw.
 */
using BrideTo.Data;
using AlbeTix.Common;

namespace AlbeTix.Core.Interfaces.Fakes
{
    [RegisterAs(Lifespan.Singleton)]
    public class RNetToolsFake : IRNetTools
    {
        public Aval RNET(object apl, Aval left, Aval right)
        {
            NonceError.Throw();
            return null;
        }
    }
}
