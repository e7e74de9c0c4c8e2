/*
 * Transient holder for a settable list of function-key definitions; the list starts null.
 */
using AlbeTix.Common.Session;
using System.Collections.Generic;

namespace AlbeTix.Common.Fakes
{
    [RegisterAs(Lifespan.Transient)]
    public class PfDefns : IPfDefns
    {
        public List<IPfDefn> pfDefnsList { get; set; }
    }
}
