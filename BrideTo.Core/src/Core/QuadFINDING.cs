/*
 * FF and FL both call Find with the same arguments and differ only in its final flag: false for
 * FF, true for FL.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
		[DevStatus(Q.FF, "CodeBy: Alex", "Done")]
		internal static Aval FF(Apl apl, Aval left, Aval right)
		{
			return Find(apl, left, right, false);
		}

		[DevStatus(Q.FL, "CodeBy: Alex", "Done")]
		internal static Aval FL(Apl apl, Aval left, Aval right)
		{
			return Find(apl, left, right, true);
		}
	}
}
