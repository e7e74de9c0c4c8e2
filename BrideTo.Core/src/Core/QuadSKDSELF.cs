/*
 * Gets ⎕SKDSELF as characters from apl.SkdObject.SkdSelf and sets it from the argument's string.
 * Any exception while reading or storing the value becomes an empty DomainError.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SKDSELF, "CodeBy: Sam")]

        internal static Aval SKDSELF(Apl apl)
        {
            return Aval.MakeChars(apl.SkdObject.SkdSelf);
        }

        internal static void SKDSELF(Apl apl, Aval av)
        {
            try
            {
                apl.SkdObject.SkdSelf = av.GetString();
            }

            catch
            {
                throw new DomainError("");
            }
        }
    }
}
