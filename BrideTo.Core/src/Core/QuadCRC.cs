/*
 * Computes a CRC of the right argument through a CrcContext built from the optional left argument.
 */
#region modules needing attention

#endregion

using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CRC,
            "CodeBy: Robin",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CRC(Apl apl, Aval left, Aval right)
        {
            int initial = -1;
            int kind = 3;
            int option = 1;
            if (left != null)
            {
                if (left.Rank > 1)
                {
                    throw new RankError("");
                }
                // The left argument is a scalar or vector of one to three integers, taken in order
                // as initial value, kind and option; any not given keep the defaults -1, 3 and 1.
                // Example: left 0 7 gives initial 0, kind 7, option 1.
                int[] args = left.AsInt();
                if (args.Length < 1 || args.Length > 3)
                {
                    throw new LengthError("");
                }
                if (args.Length == 3)
                {
                    option = args[2];
                }
                if (args.Length >= 2)
                {
                    kind = args[1];
                }
                initial = args[0];
            }
            CrcContext crcContext = new CrcContext(kind, option);
            int calc = crcContext.Calc(right, initial);
            return new Aval(calc);
        }
    }
}
