/*
 * Produces a text listing of how a function or an expression is compiled. When the right argument
 * resolves to a symbol, its code block is printed as a statement table (node, owner, depth, catch,
 * final, pops, frames, flags, branch targets, line and source), then a flag legend, a node table
 * and a pcode block per statement. A left vector of line numbers limits which statement and pcode
 * rows appear. Otherwise the right argument is compiled as an expression by FormatExpression while
 * the execute-cache limit is held at 0. The FormatNext, FormatFixups, FormatFixNext and
 * FormatLineNumber helpers build the branch-target and line columns.
 */
#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_BADTYPE
#define TRAP_EMPTY
#define TRAP_ERROR
#define TRAP_RANK
#define TRAP_LENGTH
#define TRAP_NOTNUM
#define TRAP_NULLCHARS
using BrideTo.Data;
using BrideTo.Data.Extensions;
using BrideTo.WreTools;
using System;
using System.Collections.Generic;
using System.Text;

namespace BrideTo.Core  // File: QuadIR.cs
{
partial class Quad
{
	[DevStatusAttribute(Q.IR, "CodeBy: Robin", "Done")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval IR(Apl apl, Aval avLeft, Aval avRight)
	{
		Sym sym = apl.ParseName(avRight, ParseNameFlags.Normal);
		if (sym == null)
		{
			// Interpret avRight as APL expression
			string sRight;
			try
			{
				sRight = avRight.GetString();
			}
			catch (AplError)
			{
				// A right argument that can't be read as a string yields 0 rather than an error.
				return Aval.Const(MC.MCZERO);
			}
			// The old limit is saved so the finally block restores it even when FormatExpression
			// throws.
			int xcsave = apl.ExecuteCache.ExecuteCacheLimit;
			try
			{
				apl.ExecuteCache.ExecuteCacheLimit = 0; // disable execute cache
				return FormatExpression(apl, sRight, avLeft);
			}
			finally
			{
				apl.ExecuteCache.ExecuteCacheLimit = xcsave; // restore execute cache
			}
		}

		var def = sym.Def;
		CodeBlock cb;
		try
		{
			cb = def.GetCodeBlock();
		}
		catch (TypeCheckError)
		{
			// Function is not defined or is niladic
			return Aval.Const(MC.MCZERO);
		}

		List<int> lineList = null;
		if (avLeft != null)
		{
			// The left argument must be a scalar or vector; each element is read as one line
			// number to show.
			if (avLeft.Rank > 1)
			{
				throw new RankError();
			}
			int n = avLeft.Nelm;
			lineList = new List<int>(n);
			for (int i = 0; i < n; i++)
			{
				lineList.Add(avLeft.PickInt(i));
			}
		}

		// Because the left argument is checked first, a bad left rank raises its error even for an
		// undefined function.
		if (cb == null || cb.ErrorStatementIndex >= 0)
		{
			// Function is not defined or has compiler error
			return Aval.Const(MC.MCZERO);
		}

		// Format and Wsfmt function cb
		StringBuilder sb = new(); // statement tables
		StringBuilder cb1 = new(); // pcode table
		Code.XStmt[] cbstmts = cb.Stmts; // statement table
		FnNode[] cbnodes = cb.Nodes; // node table
		// Each row's flags are OR-ed into this value, which later decides which legend lines are
		// printed.
		FnNodeFlags allNodeFlags = FnNodeFlags.ntFunc;
		string hdr = @"Node Type Own Lvl Cat Fin Pop Frm Flags Refs Next/False {Stmt} [Line] Source";
		// FormatNext sets this when any target carries the frame-check bit, which adds the '*'
		// legend line.
		bool anyFrames = false;
		int cbFirstStmt = cb.HeadStmt;
		int cbLastStmt = cb.TailStmt;
		// HeadStmt and TailStmt are inclusive bounds.
		for (int iStmt = cbFirstStmt; iStmt <= cbLastStmt; ++iStmt)
		{
			Code.XStmt stmt = cbstmts[iStmt];
			// A negative LineNo marks a later statement on the same source line (see
			// FormatLineNumber), so the filter compares absolute values.
			bool includeLocationInOutput = (lineList == null)
				|| lineList.Contains(Math.Abs(stmt.LineNo));
			if (iStmt == cbFirstStmt)
			{
				// Output header just once
				sb.Append('\r');
				sb.Append(hdr); sb.Append('\r');
				if (includeLocationInOutput)
				{
					// The first statement has no node columns; 40 spaces stand in for them and
					// cb.HeadLine gives its line.
					sb.Append($"{"",40}{FormatFixNext(stmt, 15, ref anyFrames),15} {"{" + iStmt + "}",6} {"[" + cb.HeadLine + "]",-6} {Code.XStmt.ToString(cb.Src, stmt.SrcOffset, out int _, false, false, false)}");
					sb.Append('\r');
				}
			}
			// Statement table
			else if (includeLocationInOutput)
			{
				int nodeIndex = stmt.NodeIndex;
				FnNode node = cbnodes[nodeIndex];
				FnNodeFlags nodeFlags = node.Flags;
				// Only a node's first statement counts as not ignored; later statements of the
				// same node omit the pop count.
				bool notIgnored = (iStmt == node.FirstStmt);

				if ((nodeFlags & FnNodeFlags.nfBranchFirstOnly) != 0)
				{
					if (!notIgnored) //true for Ignored
					{
						// not the first time, mark that its flags should not be output
						// treat as if none are set
						nodeFlags ^= FnNodeFlags.nfBranchFromOwner;
					}
				}
				allNodeFlags |= nodeFlags;

				// Five positions, each a letter or '-', with the last always '-';
				// branch-from-owner plus TryAll gives "B-A--".
				string flags = "";
				// B Branch from Owner
				if ((nodeFlags & FnNodeFlags.nfBranchFromOwner) != 0) flags += "B"; else flags += "-";
				// N No Branch to Parent
				if ((nodeFlags & FnNodeFlags.nfNoBranchToParent) != 0) flags += "N"; else flags += "-";
				// A Try All
				if ((nodeFlags & FnNodeFlags.nfTryAll) != 0) flags += "A"; else flags += "-";
				// E Try has ELX
				if ((nodeFlags & FnNodeFlags.nfTryHasELX) != 0) flags += "E"; else flags += "-";
				// -
				flags += "-";

				string t;
				switch (nodeFlags & FnNodeFlags.nfTypeMask)
				{
				case FnNodeFlags.ntFunc: t = "Func"; break;
				case FnNodeFlags.ntFor: t = "For"; break;
				case FnNodeFlags.ntTry: t = "Try"; break;
				case FnNodeFlags.ntCatch: t = "Catch"; break;
				case FnNodeFlags.ntFinal: t = "Final"; break;
				case FnNodeFlags.ntCase: t = "Case"; break;
				case FnNodeFlags.ntSel: t = "Sel"; break;
				case FnNodeFlags.ntSkip: t = "Skip"; break;
				case FnNodeFlags.ntTest: t = "Test"; break;
				case FnNodeFlags.ntTCase: t = "TCase"; break;
				case FnNodeFlags.ntLoc: t = "Loc"; break;
				// Any type value not listed here prints as "<???>".
				default: t = "<???>"; break;
				}

				int pop = node.PopCount;
				string popStr = "";
				if (pop > 0 & notIgnored)
				{
					popStr = pop.ToString();
				}

				// Calc nodeInfo
				int depth = 0;
				int frames = 0;
				// Sum frame information about node and its parents
				for (int n = nodeIndex; n >= 0; n = cbnodes[n].OwnerNode)
				{
					depth++;
					frames += cbnodes[n].PopCount;
				}
				string Catch = "";
				// Catch and final statements of 0 or less show as blank.
				if (node.CatchStmt > 0)
				{
					Catch = node.CatchStmt.ToString();
				}
				string Final = "";
				if (node.FinalStmt > 0)
				{
					Final = node.FinalStmt.ToString();
				}
				string ownStr = "";
				if (node.OwnerNode >= 0) // -1 => no owner
				{
					ownStr = node.OwnerNode.ToString();
				}

				string[] source;
				// GetSource returns the statement's first source line and puts any further lines
				// in source.
				string src = stmt.GetSource(out source);
				sb.Append($"{nodeIndex,4} {t,-5}{ownStr,3} {depth,3} {Catch,3} {Final,3} {popStr,3} {frames,3} {flags,-5} {FormatFixNext(stmt, 15, ref anyFrames),15} {"{" + iStmt + "}",6} {FormatLineNumber(cbstmts, iStmt),-6} {src}");
				sb.Append('\r');
				if (source != null)
				{
					int lno = stmt.LineNo;
					if (lno < 0)
					{
						lno = -lno;
					}
					foreach (string line in source)
					{
						sb.Append($"{"",63}{$"[{++lno}]",-6} {line}");
						sb.Append('\r');
					}
				}
			}

			// Pcode table
			if (includeLocationInOutput)
			{
				Code code = stmt.GetExecCode();
				// A pcode block is printed only when the exec code is a separate Code belonging to
				// this statement.
				if (code != stmt && code.StmtIndex == iStmt)
				{
					// Header
					cb1.AppendNL($"{"{" + iStmt + "}",4} {FormatLineNumber(cbstmts, iStmt)} {stmt.Format().Trim()}");
					// Statement contents
					Code firstCode = code;
					int stmtNo = 1;
					// The walk stops when the codes move to another statement or the chain comes
					// back to firstCode, so a circular chain is listed only once.
					while (code?.StmtIndex == iStmt)
					{
						// Prefix and check codes are marked '~' and don't consume a number.
						if (code.IsPrefix || code.IsCheck) cb1.Append($"     ~   {code}");
						else cb1.Append($"     {stmtNo++,-3} {code}");
						cb1.Append('\r');
						Code codeFalse = code.GetFalse();
						if (codeFalse != null)
							cb1.AppendNL("         @False : " + codeFalse);
						code = code.NextCode;
						if (code == firstCode)
						{
							break;
						}
					}
					// Each block ends with an arrow line showing the statement's branch targets.
					cb1.Append($"    →{{{FormatNext(stmt.Next, stmt.NextFalse, ref anyFrames).Trim()}}}");
					cb1.Append('\r');
				}
			}
		}

		// Legend for the flags that were used
		int legendStart = sb.Length;
		// Each legend line starts with a carriage return and is indented to the header's Flags
		// column.
		string indent = "\r" + new string(' ', hdr.IndexOf("Flags"));
		if (anyFrames) sb.Append(indent + "               * = Check Frame before branching to target");
		if ((allNodeFlags & FnNodeFlags.nfBranchFromOwner) != 0) sb.Append(indent + "B----            = Owner can BRANCH here");
		if ((allNodeFlags & FnNodeFlags.nfNoBranchToParent) != 0) sb.Append(indent + "-N---            = Can NOT branch to parent from here");
		if ((allNodeFlags & FnNodeFlags.nfTryAll) != 0) sb.Append(indent + "--A--            = TryALL");
		if ((allNodeFlags & FnNodeFlags.nfTryHasELX) != 0) sb.Append(indent + "---E-            = Try has ELX");
		// The blank separator line is added only if at least one legend line was written.
		if (legendStart != sb.Length)
		{
			sb.AppendNL();
		}

		// Node table
		sb.AppendNL("Nodes:");
		sb.AppendNL("   Index Depth Owner Start Catch Final Pop Flags");
		// Every node is listed, whatever the line filter.
		for (int iNode = 0; iNode < cbnodes.Length; iNode++)
		{
			FnNode fnNode = cbnodes[iNode];
			sb.AppendNL($"   {iNode,5} {fnNode.Depth,5} {fnNode.OwnerNode,5} {fnNode.FirstStmt,5} {fnNode.CatchStmt,5} {fnNode.FinalStmt,5} {fnNode.PopCount,3} {fnNode.Flags}");
		}
		sb.AppendNL();
		if (cb1.Length > 0)
		{
			sb.Append('\r');
			sb.Append(cb1);
		}
		return Aval.MakeChars(sb.ToString(), true);
	}

	private static Aval FormatExpression(Apl apl, string aplExpr, Aval avLeft) // To interpret as APL expression
	{
		// A left argument of 's', in either case, returns only the one-line summary. An empty
		// string or no left argument gives the full listing, and anything else is a domain error.
		bool summaryOnly = false;
		if (avLeft != null)
		{
			bool badParam = true;
			if (avLeft.IsChars())
			{
				string param = avLeft.GetString();
				if (param.ToLower() == "s")
				{
					summaryOnly = true;
					badParam = false;
				}
				else if (param.Length == 0)
				{
					badParam = false;
				}
			}
			if (badParam)
			{
				throw new DomainError("Left argument to ⎕IR expression can be 's' for summary or '' for full listing");
			}
		}
		StringBuilder result = new();
		result.AppendNL("APL Expression:");
		result.AppendNL("  " + aplExpr);
		CodeBlock cb = apl.ConStruct.DefineExpr(new Chars(aplExpr));
		// The current frame is remembered so that finally pops only the immediate frame pushed
		// here for ParseAndEmit.
		var sb = apl.Si;
		try
		{
			apl.PushSi(SiType.FNIMM, cb, SiFlags.SFNORM);
			apl.ParseAndEmit(false, -1);
			// The listing starts at statement 1's exec code and stops at XHALT, at the end of the
			// chain, or when the codes move to another statement.
			Code startCode = cb.Stmts[1].GetExecCode();
			result.AppendNL("XCODE Detail:");
			var sbs = new StringBuilder();
			int iStmt = startCode.StmtIndex;
			int stmtNo = 1;
			for (Code code = startCode; code != null && code.StmtIndex == iStmt; code = code.NextCode)
			{
				if (code.X == X.XHALT) break;
				string codeStr = code.Format();
				// Print them at lower indent and do not number
				// They are on the same line as the beginning of an actual statement
				if (code.IsPrefix || code.X == X.XCHECK) result.AppendNL("  ~  " + codeStr);
				else result.AppendNL($"  {stmtNo++,-2} {codeStr}");
				// The summary keeps only the text before " : ", so "A : B" contributes "A".
				int iColon = codeStr.IndexOf(" : ");
				if (iColon > 0)
				{
					codeStr = codeStr.Substring(0, iColon);
				}
				sbs.Append(codeStr.TrimEnd());
				sbs.Append(' ');
			}
			if (summaryOnly)
			{
				// Trim final space
				if (sbs.Length > 0)
				{
					--sbs.Length;
				}
				return Aval.MakeChars(sbs.ToString(), true);
			}
			if (sbs.Length > 0)
			{
				sbs.Length -= 1; // Remove last separator
				result.AppendNL("XCODE Summary:");
				result.Append("  " + sbs);
			}
			else
			{
				result.AppendNL("  No code was generated");
			}
			return Aval.MakeChars(result.ToString(), true);
		}
		finally
		{
			if (apl.Si.PrevSi == sb)
			{
				apl.PopSi();
			}
		}
	}

	private static string FormatNext(int next, int nextFalse, ref bool framecheck)
	{
		// A nextFalse of -1 means a single target. Plain targets get six trailing spaces and
		// starred ones five, so "12" and "12*" both come out 8 characters wide.
		if (nextFalse == -1)
		{
			string nextstr = FormatNext(next, ref framecheck);
			if (nextstr.Contains("*"))
			{
				nextstr = nextstr + "     ";
			}
			else
			{
				nextstr = nextstr + "      ";
			}
			return nextstr;
		}
		else
		{
			// A two-way branch prints as true/false with the false part padded to 5, so next 12
			// with nextFalse 7 gives "12/7    ".
			string falstr = FormatNext(nextFalse, ref framecheck);
			int fallen = falstr.Length;
			if (fallen < 5)
			{
				falstr = falstr + new string(' ', 5 - fallen);
			}
			return FormatNext(next, ref framecheck) + "/" + falstr;
		}
	}

	private static string FormatNext(int stmt, ref bool framecheck)
	{
		// See Apl.Execute(start) for definition of these bits
		if ((stmt & 0x40000000) != 0)
		{
			framecheck = true;
			if ((stmt & 0x20000000) != 0)
			{
				return "ELX*";
			}
			stmt &= ~0x40000000;
			return stmt + "*";
		}
		else
		{
			return stmt.ToString();
		}
	}

	private static string FormatFixups(int above, int below)
	{
		// When below is 0, a positive above prints alone and anything else prints nothing;
		// otherwise the result is "above/below", so 2 and 1 give "2/1".
		if (below == 0)
		{
			if (above > 0)
			{
				return above.ToString();
			}
			else
			{
				return "";
			}
		}
		else
		{
			return $"{above}/{below}";
		}
	}

	private static string FormatFixNext(Code.XStmt stmt, int width, ref bool framecheck)
	{
		string fixups = FormatFixups(stmt.FixAbove, stmt.FixBelow);
		string next = FormatNext(stmt.Next, stmt.NextFalse, ref framecheck);
		// The fixups go left and the target right inside width, with spaces between. When the two
		// together reach width, a single space separates them instead.
		int n = fixups.Length + next.Length;
		if (n < width)
		{
			return fixups + new string(' ', width - n) + next;
		}
		return fixups + " " + next;
	}

	private static string FormatLineNumber(Code.XStmt[] stmts, int iStmt)
	{
		int halfStmt = 0;
		int lineNo = stmts[iStmt].LineNo;
		// A negative LineNo makes the code count back to the nearest statement with a different
		// LineNo. With LineNo 3, -3, -3 at statements 4, 5 and 6, statement 5 prints "[3.2]" and
		// statement 6 prints "[3.3]". If no different LineNo is found before index 0, the negative
		// number is printed as is.
		if (lineNo < 0)
		{
			while (iStmt - halfStmt > 0)
			{
				halfStmt++;
				if (stmts[iStmt - halfStmt].LineNo != lineNo)
				{
					halfStmt++;
					lineNo = -lineNo;
					break;
				}
			}
			if (lineNo < 0)
			{
				halfStmt = 0;
			}
		}

		if (halfStmt > 0)
		{
			return $"[{lineNo}.{halfStmt}]";
		}
		else
		{
			return $"[{lineNo}]";
		}
	}
}
}
