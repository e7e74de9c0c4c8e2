/*
 * Returns the directory of the first command-line argument, the running program's path, as a
 * character array.
 */
using BrideTo.Data;
using System;
using System.Linq;
using System.IO;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.EXEPATH, "CodeBy: Sam", "Done")]
		internal static BrideTo.Data.Aval EXEPATH(Apl apl)
		{
			string folder = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs().First());
			return BrideTo.Data.Aval.MakeChars(folder, true);
		}
	}
}
