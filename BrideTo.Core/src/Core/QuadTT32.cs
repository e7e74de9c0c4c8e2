/*
 * Returns the stored apl.BrideTo32Time value converted to a double scalar.
 */
using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.TT32, "CodeBy: Kim", "Done")]
	internal static Aval TT32(Apl apl)
	{
		return new Aval((double)apl.BrideTo32Time); 
	}
}
