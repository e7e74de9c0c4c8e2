/*
 * FAPPEND forwards both arguments unchanged to the interpreter's legacy file layer and returns its
 * result.
 */
using BrideTo.Core;
using BrideTo.Data;
using Microsoft.VisualBasic.FileIO;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.FAPPEND, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FAPPEND(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
		{
			return apl.LegacyFiles.FAPPEND(left, right);
		}
	}
}
