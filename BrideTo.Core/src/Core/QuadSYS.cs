/*
 * Reads ⎕SYS through apl.GetQuadSys and assigns it through apl.SetQuadSys, passing the interpreter
 * itself and true along with the new value.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYS, "CodeBy: Chris",
                          "Done",
                          "Need to resolve some **FIXME** item(s)")]
        internal static Aval SYS(Apl apl)
        {
            return apl.GetQuadSys();
        }

        internal static void SYS(Apl apl, Aval av)
        {
            apl.SetQuadSys(apl, av, true);
        }
    }
}
