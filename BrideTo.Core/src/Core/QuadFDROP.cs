/*
 * FDROP forwards both arguments to the legacy file layer's FDROP and returns its result.
 */
using BrideTo.Core;
using BrideTo.Data;
using DynamicInterop;
using Microsoft.VisualBasic.FileIO;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.FDROP, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FDROP(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
		{
			return apl.LegacyFiles.FDROP(left, right);
		}
	}
}
