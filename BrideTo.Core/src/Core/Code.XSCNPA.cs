/*
 * Holds the primitive function Pfn of a scan with axis, set once by the constructor.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XSCNPA, "CodeBy: Morgan", "Done")]
	internal partial class XSCNPA : Code
	{
		Prim.DSF Pfn { get; }

		internal XSCNPA(Prim.DSF pfn)
		{
			Pfn = pfn;
		}
	}
}
