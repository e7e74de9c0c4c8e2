/*
 * Pairs a Parser with an int start position for a string; Auto layout lets the runtime reorder the
 * fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideTo.Core
{
    internal partial class Parser
	{
		[StructLayout(LayoutKind.Auto)]
		private struct StringStart
		{
			public Parser parser;
			public int startString;
		}
	}
}
