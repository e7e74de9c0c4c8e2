using System;
using System.Runtime.CompilerServices;

namespace BrideTo.Core
{
    internal partial class Parser
	{
		/// <summary>
		/// One byte per character. The top three bits are independent class flags and the low five
		/// bits hold a number from 0 to 31. For example, LET | 5 is 133, and 133 &amp; PFNM gives 5
		/// back.
		/// </summary>
		[Flags]
		private enum VV : byte
		{
			/// <summary>is a letter</summary>
			LET = 128,
			/// <summary>is a digit</summary>
			DIG = 64,
			/// <summary>is a special char</summary>
			SPEC = 32,
			/// <summary>is a pf number, mask</summary>
			PFNM = 31,
		}
	}
}
