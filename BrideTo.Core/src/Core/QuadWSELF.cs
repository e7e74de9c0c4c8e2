/*
 * Reads and writes ⎕WSELF through the APL32 engine. Without that engine the getter flags the state
 * indicator with SFDAM and returns one, the same constant the parameterless overload returns.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSELF, "CodeBy: Avery", "Done", "TestBy: Casey", "CheckBy: Casey")]
        internal static Aval WSELF(Apl apl)
        {
            if (apl.A32 is not APL32 pal)
            {
                apl.Si.Flags |= SiFlags.SFDAM;
                return Aval.Const(MC.MCONE);
            }

            return pal.QuadGet(Q32.QWSELF);
        }

        internal static void WSELF(Apl apl, Aval av)
        {
            if (apl.Si.IsDamLoad) { return; }

            apl.A32?.QuadSet(Q32.QWSELF, av);
        }

        internal static Aval WSELF()
        {
            return Aval.Const(MC.MCONE);
        }
    }
}
