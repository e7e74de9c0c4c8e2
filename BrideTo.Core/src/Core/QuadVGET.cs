/*
 * Returns a variable's value by name at a scope parsed from the left argument, with an optional
 * default. QdVGetSet splits the right argument into a name part and a possible default, then
 * resolves the name either as a ⎕ name or as an ordinary name. It reads the resulting symbol at
 * that scope. Only Q.VGET is served; any other qname ends in NonceError.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.VGET, "CodeBy: Lee", "Done")]
	internal static Aval VGET(Apl apl, Aval left, Aval right)
	{
		return QdVGetSet(apl, left, right, Q.VGET);
	}

	internal static Aval QdVGetSet(Apl apl, Aval left, Aval right, Q qname)
	{
		int scope = ParseScope(apl, left);

		bool hadScope;
		Aval namepart;

		switch (right.Type)
		{
			case DT.Zc or DT.Char:
				hadScope = false;
				namepart = right;
				break;
			case DT.String:
				// get a single element of nested string/lament
				int rank = right.Rank;
				// A nested String with at most one element and rank at most 2 is a bare name.
				// Otherwise it must be a two-item pair, and hadScope marks that a default is
				// present.
				if (rank <= 2 && right.Nelm <= 1)
				{	// acceptable format, split it
					hadScope = false;
					namepart = right;
				}
				else
				{	// expect
					hadScope = true;
					if (rank > 2)
						throw new RankError("");
					if (right.Nelm != 2)
						throw new LengthError("");

					namepart = (rank == 2)
						? right : Prim.ipick(right, 0);
				}
				break;
			default:
				// Any other type must be a two-item vector (name default).
				if (right.Rank != 1)
					throw new RankError("");
				if (right.Nelm != 2)
					throw new LengthError("");
				hadScope = true;
				namepart = Prim.ipick(right, 0); // get name from (name default)
				break;
		}

		switch (namepart.Type)
		{
			case DT.Zc or DT.Char or DT.String:
				break;
			default:
				throw new DomainError("");
		}

		Chars name = namepart.GetChars();
		int length = name.Length;
		int pos = 0;
		name.SkipWhite(ref pos);
		if (pos == length) throw new DomainError("");
		Sym key;
		if (name[pos] == '⎕')
		{	// getting by quad name
			++pos;
			if (!Parser.IsLet(name[pos]))
				throw new DomainError(Letters.Malformed_function_name);
			// Scans the identifier after ⎕ and allows only trailing whitespace, so anything else
			// after the name is a DomainError.
			int bpos = pos;
			while (bpos < length && Parser.IsID(name[bpos]))
				++bpos;
			--bpos;
			int epos = length - 1;
			while (epos > bpos && Parser.IsWhite(name[epos]))
				--epos;
			if (epos != bpos)
				throw new DomainError("");
			QDef qd = Parser.LookupQname(name.Substring(pos, bpos - pos + 1));
			if (qd == null || qd.type != QT.Var)
				throw new DomainError(Letters.NOT_A_VARIABLE_NAME);
			key = qd.sym;
		}
		else
		{	// getting by string
			if (!Parser.IsLet(name[pos]))
				throw new DomainError(Letters.Malformed_function_name);
			key = apl.ParseName(name, pos, length);
		}

		// now the pre-scope is available
		if (qname == Q.VGET)
		{	// search in order for scoped, global and default
			SymDef sd = apl.SymDefAtScope(key, scope);
			// The symbol must have a value, be a variable, and yield a non-null GetAval; otherwise
			// control falls through to the default.
			if (sd != null && (sd.HasValue && sd.IsVar))
			{	// we have the variable--get its value, if we can
				Aval avAval = sd.GetAval(apl);
				if (avAval != null)
				{
					return avAval;
				}
			}
			if (hadScope)
			{	// need default value
				// Item 1 is the default; for example, a pair of an unset name and 5 returns 5.
				return Prim.ipick(right, 1);
			}
			else throw new ValueError(Letters.ERROR_HAS_NO_VALUE);
		}

		throw new NonceError(Letters.NYI);
	}
}
