/*
 * Returns a new random GUID as an uppercase, brace-wrapped, hyphenated character vector, passed
 * through DemoteCharToZc.
 */
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.GUID, "CodeBy: Sam", "Done", dateOfCode: 10)]
        //Offer ⎕GUID system function. Monadic.
        internal static Aval GUID(Apl apl)
        {
            Aval ret = new Aval(Guid.NewGuid().ToString("B").ToUpper().ToCharArray());
            return ret.DemoteCharToZc();
        }
    }
}
