using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FN
    /// <summary>
    /// Returns the name of the current defined function, including operators.
    /// </summary>
    /// <param name="apl">The current apl session.</param>
    /// <returns>An Aval with the name of the current executing function, or 0 (zero) if not in a function.</returns>
    [DevStatus(Q.FN, "CodeBy: Dana", "Done")]
    internal static Aval FN(Apl apl)
    {
        Si si = apl.Si;

        // Frames whose type is FNIMM, FNEX, FNELX or FNALX are skipped. The name comes from the
        // nearest FNDEF frame.
        while (true)
        {
            switch (si.Type)
            {
                case SiType.FNDEF:
                    return Aval.MakeChars(si.Block.BlockName.Name);
                case SiType.FNIMM:
                case SiType.FNEX:
                case SiType.FNELX:
                case SiType.FNALX:
                    si = si.PrevSi;
                    continue;
                default:
                    // Reaching any other frame type first means no defined function is running,
                    // and 0 is returned.
                    return Aval.Const(MC.MCZERO);
            };
        }
    }
    #endregion ⎕FN
}
