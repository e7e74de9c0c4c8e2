/*
 * Names the parser's token classes with fixed explicit values from VEOS = 1 up to VIDM = 15.
 */
using System.Runtime.CompilerServices;
using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		/// <summary>
		/// Numbering starts at 1, so default(TC), which is 0, matches no named member and can be
		/// told apart from a real class.
		/// </summary>
		internal enum TC
		{
			/// <summary>VEOS</summary>
			VEOS = 1,
			/// <summary>VGOTO</summary>
			VGOTO = 2,
			/// <summary>VLPAR</summary>
			VLPAR = 3,
			/// <summary>V2FN</summary>
			V2FN = 4,
			/// <summary>VGETS</summary>
			VGETS = 5,
			/// <summary>VRPAR</summary>
			VRPAR = 6,
			/// <summary>VID</summary>
			VID = 7,
			/// <summary>V2CON</summary>
			V2CON = 8,
			/// <summary>VJOT</summary>
			VJOT = 9,
			/// <summary>V2DOPR</summary>
			V2DOPR = 10,
			/// <summary>V2MOPR</summary>
			V2MOPR = 11,
			/// <summary>VRBR</summary>
			VRBR = 12,
			/// <summary>VSEMI</summary>
			VSEMI = 13,
			/// <summary>VLBR</summary>
			VLBR = 14,
			/// <summary>VIDM</summary>
			VIDM = 15,
		}
	}
}
