using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		/// <summary>
		/// Used by "cpTestStream".
		/// </summary>
		private enum CPD
		{
			/// <summary>Either</summary>
			QQQ,
			/// <summary>A Token</summary>
			T,
			/// <summary>A Token followed by a newline simple or compound</summary>
			Tn,
			/// <summary>A Token, T, followed by a newline simple or compound, n</summary>
			Tnn,
			/// <summary>A Token, T, followed by a newline simple or compound, n, followed by a Token</summary>
			Tnt,
			/// <summary>A Token, T, followed by a Token, t, followed by a newline simple or compound, n</summary>
			Ttn,
			/// <summary>A newline simple or compound followed by a Token, T, followed by a newline simple or compound, n</summary>
			tTn,
			/// <summary>A Newline, N followed by a Token, T</summary>
			nT,
			/// <summary>A Newline, N followed by a Token, T followed by a Newline, N</summary>
			nTn,
			/// <summary>A Newline, N with an optional Newline, N followed by Token, T followed by a Newline, N</summary>
			nnTn,
			/// <summary>
			/// A Left Brace, L followed by a Newline, N.
			/// </summary>
			LN,
			/// <summary>A Left Brace, L followed by a Newline simple or compound, n, followed by a Right Brace, N</summary>
			LnN,
			/// <summary>An optional Right Brace, R followed by a Token, N, followed by a Left Brace, L</summary>
			RtNt,
			/// <summary>An optional Right Brace, R followed by a Newline, n</summary>
			RN,
			/// <summary>Two tokens, T</summary>
			Tt,
			/// <summary>A token followed by any newlines followed by another Token</summary>
			Tntn,
			/// <summary>A newline followed by a Token, T followed by any Newlines</summary>
			tnTn,
			/// <summary>Three tokens</summary>
			Ttt,
			/// <summary>Token, Newline, Token</summary>
			tTt,
			/// <summary>Token, Newlines, Newlines, Token</summary>
			nTtnn,
			/// <summary>Left Brace, Newline, Right Brace, Newline</summary>
			LnNn,
			/// <summary>Left Brace, Token</summary>
			LtN,
			/// <summary>Left Brace, Token, Newlines</summary>
			LtNt,
			/// <summary>Newline, Token Newline</summary>
			tntT,
		}
	}
}
