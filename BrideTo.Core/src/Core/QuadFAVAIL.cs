/*
 * FAVAIL takes no arguments and returns whatever the legacy file layer reports.
 */
using BrideTo.Core;
using BrideTo.Data;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.FAVAIL, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FAVAIL(Apl apl)
		{
			return apl.LegacyFiles.FAVAIL();
		}
	}
}
