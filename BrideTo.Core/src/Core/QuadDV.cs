/*
 * Formats the right argument as text through right.ToString. It passes the left argument as the
 * count when one is given, and apl.QuadPW otherwise.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DV, "CodeBy: Max", "Done", "TestBy: Kim")]
        internal static Aval DV(Apl apl, Aval left, Aval right)
        {
            if (left is not null)
            {
                var n = left.GetInt();
                // A zero or negative left argument becomes int.MaxValue; values from 1 to 9 raise
                // DOMAIN ERROR.
                if (n <= 0)
                {
                    n = int.MaxValue;
                }
                else if (n < 10)
                {
                    throw new DomainError("Left argument must be ≥ 10");

                }
                return Aval.MakeChars(right.ToString(n));
            }
            return Aval.MakeChars(right.ToString(apl.QuadPW));
        }
    }
}
