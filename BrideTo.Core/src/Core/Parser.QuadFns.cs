/*
 * Holds one delegate per Quad call shape (monadic, dyadic, each with or without axis, plus get and
 * set) as static fields shared by every Parser.
 */
using BrideTo.Data;
using System.Runtime.CompilerServices;
using AlbeTix.Common.Helpers;
using AlbeTix.LibraryInfo;

namespace BrideTo.Core
{
    internal partial class Parser
	{
		/// <summary>
		/// Static holder for specialized Quad SimpleSymDef
		/// </summary>
		private static class QuadFns
		{
			/// <summary>
			/// Static fields like these stay null until something assigns them.
			/// </summary>
			public static Quad.Mon monFn;
			public static Quad.MonAx monAxFn;

			public static Quad.Dy dyFn;
			public static Quad.DyAx dyAxFn;

			public static Quad.Get getFn;
			public static Quad.Set setFn;
		}
	}
}
