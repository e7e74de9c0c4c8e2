/*
 * FCREATE passes its left and right arguments straight to the legacy file layer and returns its
 * result.
 */
using BrideTo.Core;
using BrideTo.Data;
using Microsoft.VisualBasic.FileIO;
using System.ComponentModel.DataAnnotations;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.FCREATE, "CodeBy: Chris", "Done")]
		internal static BrideTo.Data.Aval FCREATE(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
		{
			return apl.LegacyFiles.FCREATE(left, right);
		}
	}
}
