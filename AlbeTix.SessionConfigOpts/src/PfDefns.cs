/*
 * Holds the function-key definitions as a settable list of IPfDefn that starts empty.
 */
using AlbeTix.Common;
using AlbeTix.Common.Session;

using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AlbeTix.SessionConfigOpts
{
    [RegisterAs(Lifespan.Singleton)]
    public class PfDefns : IPfDefns
    {

        public List<IPfDefn> pfDefnsList { get; set; } = new List<IPfDefn>();

    }
}
