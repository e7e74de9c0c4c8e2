using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		/// <summary>
		/// The implicit ordinals start at LeftParen = 0; openers and closers are declared next to
		/// each other.
		/// </summary>
		internal enum TokenPairing
		{
			/// <summary> "(" </summary>
			LeftParen,
			/// <summary> ")" </summary>
			RightParen,
			/// <summary> "[" </summary>
			LeftBracket,
			/// <summary> "]" </summary>
			RightBracket,
			/// <summary> "{" </summary>
			LeftBrace,
			/// <summary> "}" </summary>
			RightBrace,
			/// <summary> "{" </summary>
			LeftString,
			/// <summary> "{" </summary>
			MidString,
			/// <summary> "}" </summary>
			RightString,
			/// <summary> ";" </summary>
			Semi,
		}
	}
}
