/*
 * Reads and sets aplSysState.Ucmdfile: the getter returns it as characters, and the setter stores
 * the argument's string form.
 */
using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.UCMDFILE, "CodeBy: Kim", "Done")]
	internal static Aval UCMDFILE(Apl apl)
	{
		return Aval.MakeChars(apl.aplSysState.Ucmdfile);
	}

    internal static void UCMDFILE(Apl apl, Aval av)
    {
        apl.aplSysState.Ucmdfile = av.GetString();
    }

}
