/*
 * Returns aplSysState.UserPath as characters, or an empty Char vector when it is null.
 */
using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.USERPATH, "CodeBy: Dana", "Done")]
	internal static Aval USERPATH(Apl apl)
	{
		if (apl.aplSysState.UserPath == null)
			return new Aval(DT.Char, 0);
		else
			return Aval.MakeChars(apl.aplSysState.UserPath);
	}
}
