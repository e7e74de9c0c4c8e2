/*
 * ⎕LOAD checks that its argument is a character path and trims it unless PathCase is set. It then
 * clears the execute cache and loads the workspace through WsMgr with the RunLx option.
 * WsUpgradeMsg prints a four-line notice naming the version that saved the workspace, or a generic
 * phrase when none is known.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
	[DevStatus(Q.LOAD, "CodeBy: Sasha", "CodeBy: Quinn", "Done", "TestBy: Rory", ws: 9)]
	internal static Aval LOAD(Apl apl, Aval? left, Aval right)
	{
		CheckLoadArg(right);
		string path = right.GetString();
		if (!apl.aplSysState.PathCase)
		{
			path = path.Trim();
		}
		apl.ClearExecuteCache();
		var wsmgr = new WsMgr(apl);
		wsmgr.Load(path, WsMgr.LoadOpts.RunLx, out var ver, out var verString, true);
		// The result is always null.
		return null!;
	}

	/// <summary>
	/// Accepts a non-empty character scalar, vector or one-row matrix; a two-row matrix gives a
	/// LENGTH ERROR.
	/// </summary>
	private static void CheckLoadArg(Aval arg)
	{
		if (arg.Rank > 2) throw new RankError();
		if (arg.Nelm == 0) throw new LengthError();
		if (arg.Rank == 2 && arg.Shape[0] > 1) throw new LengthError();
		if (!arg.IsChar()) throw new DomainError();
	}

	private static void WsUpgradeMsg(Apl apl, string verString)
	{
		string vinfo;
		if (string.IsNullOrEmpty(verString))
		{
			vinfo = "an earlier version of the system";
		}
		else
		{
			vinfo = $"version {verString}";
		}
		apl.OnOutput("WORKSPACE UPGRADED:");
		apl.OnOutput($"  This workspace was saved by {vinfo};");
		apl.OnOutput($"  That version might NOT be able to load workspaces saved in this version;");
		apl.OnOutput($"  Consider making a backup copy of the original workspace before saving.");
	}



}
