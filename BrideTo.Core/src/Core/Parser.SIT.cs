using System.Runtime.CompilerServices;
using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
    internal partial class Parser
    {
		/// <summary>
		/// The values are implicit ordinals starting at OTHER = 0, so inserting a member shifts
		/// every later value.
		/// </summary>
		internal enum SIT
		{
			/// <summary>OTHER</summary>
			OTHER,
			/// <summary>VALUE</summary>
			VALUE,
			/// <summary>NODE</summary>
			NODE,
			/// <summary>QNUM</summary>
			QNUM,
			/// <summary>KW</summary>
			KW,
			/// <summary>CC</summary>
			CC,
			/// <summary>SYM</summary>
			SYM,
			/// <summary>CHAR</summary>
			CHAR,
			/// <summary>CHARS</summary>
			CHARS,
			/// <summary>NUM</summary>
			NUM,
			/// <summary>NUMS</summary>
			NUMS,
			/// <summary>SYMS</summary>
			SYMS,
			/// <summary>STRL</summary>
			STRL,
			/// <summary>STRM</summary>
			STRM,
			/// <summary>STRR</summary>
			STRR,
		}
	}
}
