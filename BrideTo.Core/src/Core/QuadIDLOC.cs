#define TRAP_BADDATA
#define TRAP_NULLCHARS
using BrideTo.Data;
using BrideTo.WreTools;
using System;
using System.Collections.Generic;

namespace BrideTo.Core  // File: QuadIDLOC.cs
{
using Q64 = Func<Apl, Aval, Aval, Aval>;

partial class Quad
{
	[DevStatusAttribute(Q.IDLOC, "CodeBy: Alex", "Done")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval IDLOC(Apl apl, Aval left, Aval right)
	{
		// The result has one row per name and one column per local level plus one for the global
		// level.
		if (right.Rank > 2) throw new RankError();

		int il = 1;
		Si si = apl.Si;
		// Each stack frame that has locals adds a column. The walk stops at the FNEOS frame, which
		// must be reachable.
		do // counting Idenifiers depth in the call stack
		{
			if (si.Locs != null) il++;
			si = si.PrevSi;
		} while (si.Type != SiType.FNEOS);
		List<Sym> syms = apl.ParseNames(right, ParseNameFlags.Throw | ParseNameFlags.AllowQuad);
		int nsyms = syms.Count;
		switch (right.Type)
		{
			case DT.Char:
			case DT.Zc:
			case DT.Ucs:
				break;
			default:
				// A non-character right argument is accepted only when empty, and then it means no
				// names.
				if (right.Nelm == 0) nsyms = 0; else throw new DomainError();
				break;
		}
		if (nsyms == 0) // IDLOC(names(char array or string))=NUL results to empty integer array
		{
			// With no names the result is an empty 0-by-il matrix.
			return new Aval(DT.Int, new int[] { 0, il });
		}
		// The row and column product is checked before allocating. A negative value means the
		// multiply overflowed.
		int nsymsil = Num.wmulle(nsyms, il);
		if (nsymsil < 0) return null;
		Aval res = new Aval(DT.Int, new int[] { nsyms, il });
		int[] ir = res.IntValues;
		int idx = 0, i;
		// FILL LOCAL LEVELS
		if (syms.Count == 0)
		{
			for (i = 0; i < il; i++) ir[idx++] = 0;
		}
		// FILL THE REQUEST ID LOC IN GLOBALS
		foreach (Sym sym in syms)
		{
			Fillis(apl, sym, ir, ref idx);
		}
		return res;
	}

	/// <summary>
	/// Writes one row for sym, from the innermost frame outward. Each level holds the type of the
	/// definition it shadows, or -1 when that level doesn't localise sym. The last column is the
	/// outermost visible definition.
	/// </summary>
	private static void Fillis(Apl apl, Sym sym, int[] r, ref int idx)
	{
		int DexMember;
		SymDef topDef = null;
		for (Si si = apl.Si; si.Type != SiType.FNEOS; si = si.PrevSi) // Local Defs
		{
			SymDef[] syds = si.Locs; // syds represents stack of local defs"
			if (syds != null)
			{
				// The counter falls to 0 only when no local def in this frame belongs to sym,
				// because the break leaves it positive.
				DexMember = syds.Length;
				foreach (SymDef d in syds)
				{
					if (d.Owner == sym) // name have local def
					{
						if (sym.IsQuad)
						{
							r[idx++] = IdTypeQ(sym, topDef);
						}
						else
						{
							r[idx++] = IdType(sym, topDef);
						}
						// The next outer level reports against this def, so each column describes
						// what the inner localisation hides.
						topDef = d;
						break;
					}
					DexMember--;
				}
				if (DexMember == 0) // name doesn't have notes in this level of stack
				{
					r[idx++] = -1; // this mark a foreign scope symbol, just to mind the correct alignment of the symtable
				}
			}
		}

		if (topDef != null)
		{
			if (!topDef.IsQuad)
			{
				if (topDef.HasValue)
				{
					r[idx++] = topDef.HasCode ? 1 : 2;
				}
				else
				{
					r[idx++] = 0;
				}
			}
			else
			{
				if (topDef.HasValue)
				{
					r[idx++] = topDef.HasCode ? 1 : 2;
				}
				else
				{
					r[idx++] = 0;
				}
			}
		}
		else
		{
			if (!sym.IsQuad)
			{
				DexMember = IdType(sym, topDef);
			}
			else
			{
				DexMember = IdTypeQ(sym, topDef);
			}
			// Negative results collapse to 0 for the global column.
			r[idx++] = DexMember > 0 ? DexMember : 0;
		}
	}

	private static int IdType(Sym sym, SymDef old)
	{
		// Codes: 1 function, 2 variable, 8 label, 0 undefined or other.
		SymDef def = old ?? sym.Def;
		if (def.HasValue)
		{
			if (def.IsVar)
			{
				return def.IsLabel ? 8 : 2;
			}
			else if (def.HasCode)
			{
				return 1;
			}
		}
		return 0;
	}

	private static int IdTypeQ(Sym sym, SymDef old)
	{
		if (!sym.IsQuad) return 0;
		if (sym.IsVar) return 2;
		return 1;
	}
}
}
