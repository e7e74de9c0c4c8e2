/*
 * Binds a Token to the TokenPairing kind it stands for; both are set once in the constructor and
 * are read-only after that.
 */
using BrideTo.Data;
using System.Runtime.CompilerServices;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		internal class TokenPair
		{
			internal TokenPair(Token token, TokenPairing pairing)
			{
				Token = token;
				Pairing = pairing;
			}

			internal Token Token { get; }
			internal TokenPairing Pairing { get; }

		}
	}
}
