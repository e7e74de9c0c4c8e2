/*
 * FERASE forwards both arguments to the legacy file layer's FERASE and returns its result.
 */
using BrideTo.Core;
using BrideTo.Data;
using Microsoft.VisualBasic.FileIO;

namespace BrideTo.Core
{
    partial class Quad
    {
		[DevStatus(Q.FERASE, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FERASE(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
		{
			return apl.LegacyFiles.FERASE(left, right);
		}
	}
}
