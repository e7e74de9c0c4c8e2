/*
 * FDUP forwards both arguments to the legacy file layer's FDUP and returns its result.
 */
using BrideTo.Core;
using BrideTo.Data;
using Microsoft.VisualBasic.FileIO;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.FDUP, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FDUP(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
		{
			return apl.LegacyFiles.FDUP(left, right);
		}
	}
}
