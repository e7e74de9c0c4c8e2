using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.EX, "CodeBy: Alex", "Done")]
		internal static BrideTo.Data.Aval EX(Apl apl, BrideTo.Data.Aval avLeft, BrideTo.Data.Aval avRight)
		{
			// Only the monadic form is handled.
			if (avLeft != null)
				throw new BrideTo.Data.NonceError("");
			List<Sym> syms = apl.ParseNames(avRight);
			if (syms.Count == 0)
				//All NOOP, return 0
				return BrideTo.Data.Aval.Const(MC.MCZERO);
			//Since never track further actions in table, must always reserve an element for each name.
			BrideTo.Data.Aval avRes = new BrideTo.Data.Aval(DT.Bool, syms.Count);
			BrideTo.Data.BoolArray data = avRes.BoolValues;
			int i = 0;
			foreach (Sym sym in syms)
			{
				if (sym != null)
				{
					data[i] = sym.Erase();
				}
				++i;
			}
			return avRes;
		}
	}
}
