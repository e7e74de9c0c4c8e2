/*
 * Reports the valence the running function was called with: 0, 1 or 2.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.VALENCE, "CodeBy: Lee", "Done")]
	internal static Aval VALENCE(Apl apl)
	{
		return new Aval(GetCallingValence(apl.Si));
	}

	/// <summary>
	/// Walks back through PrevSi to the first Eot entry and returns 0 if an FNEOS entry comes
	/// first. Otherwise FnVal of that entry decides, and an ambivalent function (3) becomes 2 or 1
	/// according to SFDYADIC.
	/// </summary>
	static int GetCallingValence(Si curr)
	{
		for ( ; curr.Type != SiType.Eot; curr = curr.PrevSi)
		{
			if (curr.Type == SiType.FNEOS) return 0;
		}
		int fnVal = FnVal(curr);

		switch (fnVal)
		{
			case 3: return (curr.Flags.HasFlag(SiFlags.SFDYADIC)) ? 2 : 1; 
		}

		return fnVal;
	}


	/// <summary>
	/// Methods count as monadic; an unknown kind raises SystemError.
	/// </summary>
	internal static int FnVal(Si localSi)
	{
		CodeBlock localCs = localSi.Block;

		switch(localCs.Kind)
		{
			case SymKind.Nilad: return 0;
			case SymKind.Monad: case SymKind.Method: return 1;
			case SymKind.Dyad: return 2;
			case SymKind.Ambi: return 3;
			default: throw new SystemError("Quad.FnVar unexpected kind");
		}
	}
}
