/*
 * Monadic only, which a debug assertion checks; the result comes from Aval.PrimType of the right
 * argument.
 */
using System.Diagnostics;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.TYPE, "CodeBy: Kim", "Done")]
	internal static Aval TYPE(Apl apl, Aval left, Aval right)
	{
		Debug.Assert(left == null);

		return Aval.PrimType(right);
	}
}
