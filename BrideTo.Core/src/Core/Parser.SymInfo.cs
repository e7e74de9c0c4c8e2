/*
 * Pairs a Parser with a SymKind; Auto layout lets the runtime reorder the fields.
 */
using System.Runtime.InteropServices;
using BrideTo.Data;
using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		[StructLayout(LayoutKind.Auto)]
		private struct SymInfo
		{
			public Parser parser;
			public SymKind kind;
		}
	}
}
