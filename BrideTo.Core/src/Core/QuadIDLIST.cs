using BrideTo.Data;
using BrideTo.WreTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrideTo.Core  // File: QuadIDLIST.cs
{
using Q64     = Func<Apl, Aval, Aval, Aval>;

partial class Quad
{
	[DevStatusAttribute(Q.IDLIST, "CodeBy: Alex", "Done")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval IDLIST(Apl apl, Aval left, Aval right)
	{
		// Scope stays 0 unless a non-character left argument supplies one through ParseScope.
		int iArg = 0;
		if (left != null)
		{
			if (left.Rank > 1) throw new RankError();
			if (left.Rank == 1 && left.Nelm == 0) return Aval.Const(MC.MC00RHOC);

			switch (left.Type)
			{
				case DT.Char:
				case DT.Zc:
				case DT.Ucs:
					break;
				default:
					// A numeric left argument is a scope rather than a name filter, so it is
					// cleared to let every name pass ChkLarg.
					iArg = ParseScope(apl, left);
					left = null;
					break;
			}
		}

		return IdList(apl, left, right, 0, iArg);
	}

	/// <summary>
	/// The right argument is a bit mask: 1 selects variables, 2 functions, 8 the third kind. For
	/// example, 3 lists both variables and functions. The flag parameter is not read here.
	/// </summary>
	internal static Aval IdList(Apl apl, Aval left, Aval right, int flag, int scope)
	{
		if (right.Rank > 1) throw new RankError();

		if (right.Rank == 1)
		{
			int cnt = right.Nelm;
			// The class mask must be a single element, and an empty vector yields an empty matrix.
			if (cnt > 1) throw new LengthError();
			if (cnt == 0) return Aval.Const(MC.MC00RHOC);
		}

		var w3 = right.AsInt();
		bool includeFns = false, includeVars = false, includePose = false;
		if ((w3[0] & 1) != 0) { includeVars = true; }
		if ((w3[0] & 2) != 0) { includeFns = true; }
		if ((w3[0] & 8) != 0) { includePose = true; }

		string[] names = apl.SymTab.NameList(includeFns, includeVars, includePose, scope);
		var res = new List<string>();
		foreach (string name in names)
		{
			// Flag 0 keeps only names whose first character appears anywhere in the left argument.
			if (ChkLarg(left, name, 0))
			{
				res.Add(name);
			}
		}
		// Ordinal sort keeps the order independent of culture.
		res.Sort(StringComparer.Ordinal);
		return Aval.MakeCharMat(res, true);
	}

	// Compares the chars of left with rc;
	// Flag: 0 - first char of rc occurs in left; 1 - rc is greater than left; other - rc begins with left
	internal static bool ChkLarg(Aval left, string rc, int flag)
	{
		if (left == null) return true;

		Chars cl = left.GetChars(false, false);

		int ln = cl.Length;
		int lnc = rc.Length;

		int tmpl = 0, tmpr = 0;

		if (flag == 0) // Check if the first char from right is on the left
		{
			// Each name is assumed to be non-empty, because rc[0] is read directly.
			while (tmpl < ln)
				if (rc[tmpr] == cl[tmpl++]) return true;

			return false;
		}
		else if (flag == 1) // Check if right is greater than left
		{
			// This compares up to the length of left, one character at a time, advancing both
			// positions together.
			while ((ln = ln - 1) >= 0)
			{
				if (tmpr == lnc) return false;
				if (rc[tmpr] > cl[tmpl]) return true;
				if (rc[tmpr++] < cl[tmpl++])
					return false;
			}

			return true;
		}
		else // Check strong equality
		{
			// Only the length of left is compared, so an rc shorter than left does not match.
			if (lnc < ln) return false;
			for (int i = 0; i < ln; i++)
				if (cl[i] != rc[i]) return false;

			return true;
		}
	}
}
}
