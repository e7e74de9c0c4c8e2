/*
 * Builds the ⎕IT64 command table on first use and supplies several of its handlers, while ⎕IT
 * itself is passed to the 32-bit interpreter. IT64 calls ItInit, looks the typed command up by its
 * lower-cased name and calls the handler with the interpreter, the trimmed command text and the
 * argument, which is null when none was given. Each ItDef call adds one entry per alias to _itDefs
 * and the entry's first name to _itNames, which the "?" listing walks.
 */
#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_ERROR
#define TRAP_RANK
#define TRAP_LENGTH
#define TRAP_NOTNUM
#define TRAP_NULLCHARS
#define TRAP_INT
#define TRAP_NULLS
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BrideTo.Files;
using BrideTo.Data;
using BrideTo.Data.Extensions;
using BrideTo.WreTools;

namespace BrideTo.Core  // File: QuadIT.cs
{
partial class Quad
{
	/// <summary>
	/// Hands the message and the current managed stack trace to apl.InterpFail; the null result is
	/// reached only if InterpFail returns.
	/// </summary>
	internal static Aval It_Crash(Apl apl, string name, Aval arg)
	{
		string message = "Intentionally crash system because ⎕IT'Crash' was called";
		if (arg != null)
		{
			message = arg.GetString();
		}
		// The message defaults to a fixed text, and the optional argument replaces it.
		apl.InterpFail(message, Environment.StackTrace);
		return null;
	}

	/// <summary>
	/// Ignores its argument and returns the text of Apl.X64State as a character vector.
	/// </summary>
	internal static Aval It_NS(Apl apl, string name, Aval arg)
	{
		return Aval.MakeChars(Apl.X64State, true);
	}

	internal static Aval It_AllocTime(Apl apl, string name, Aval arg)
	{
		// This hook takes no argument.
		if (arg != null) throw new ValenceError("");
		return Aval.GetAllocTime();
	}

	/// <summary>
	/// QuadCall receives right before left, so the 32-bit side gets the arguments in that order.
	/// </summary>
	[DevStatusAttribute(Q.IT, "CodeBy: Robin", "Done")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval IT(Apl apl, Aval left, Aval right)
	{
		// Done directly in 32-bit APL
		return apl.StartA32().QuadCall(Q32.QIT, right, left);
	}

	/// <summary>
	/// IT64 calls this at the start of every call, so the tables are built on the first ⎕IT64 use
	/// and reused after that.
	/// </summary>
	internal static void ItInit()
	{
		// Registration runs once, and a non-null table means it is already built.
		if (_itDefs == null)
		{
			// Keys are lower-cased aliases, so lookups ignore case; ItDef uses Add, so a second
			// entry with a name already in use throws here.
			_itDefs = new Dictionary<string, ItImpl>();
			_itNames = new List<string>();

			// The first flag is passed to ItDef for each hook, and each entry pairs one or more
			// alias names with a handler and help lines.
			ItDef(true, new string[] { "Crash" }, It_Crash,
				new string[] { "Intentionally crash system",
					"(see Quad.It_Crash.cs)", "      res ← ⎕IT64 'Crash'" });

			// All six Damage entries share It_Damage, which chooses the damage by comparing the
			// command text it receives with each exact name.
			ItDef(true, new string[] { "DamageNelm" }, It_Damage,
				new string[] { "Intentionally damage an Aval Nelm",
					"      'DamageNelm' ⎕IT64 avalToBeDamaged" });

			ItDef(true, new string[] { "DamageNulls" }, It_Damage,
				new string[] { "Intentionally damage an Aval by planting null elements",
					"      'DamageNulls' ⎕IT64 avalToBeDamaged" });

			ItDef(true, new string[] { "DamageMismatch" }, It_Damage,
				new string[] { "Intentionally damage an Aval by storing Value that doesn't match Type",
					"      'DamageMismatch' ⎕IT64 avalToBeDamaged" });

			ItDef(true, new string[] { "DamageShape" }, It_Damage,
				new string[] { "Intentionally damage an Aval Shape",
					"      'DamageShape' ⎕IT64 avalToBeDamaged" });

			ItDef(true, new string[] { "DamageType" }, It_Damage,
				new string[] { "Intentionally damage an Aval Type",
					"      'DamageType' ⎕IT64 avalToBeDamaged" });

			ItDef(true, new string[] { "DamageValue" }, It_Damage,
				new string[] { "Intentionally damage an Aval Value",
					"      'DamageValue' ⎕IT64 avalToBeDamaged" });

			// Echo and E share one ItImpl; a false first flag keeps an entry out of the "?"
			// listing, though it still runs when named.
			ItDef(false, new string[] { "Echo", "E" }, It_Echo,
				new string[] { "Returns argument as result.",
					"Used for ⎕IT64 validation testing.",
					"Returns «null» if argument is not specified." });

			// Passes its argument to XRC as the right argument, with no left.
			ItDef(true, new string[] { "RefCount", "RC" }, It_RefCount,
				new string[] { "Returns RefCount info about an array.",
					"      info ← 'RC' ⎕IT64 array", "",
					"      info ← ⎕IT64 'RC' array",
					"FIXME finish describing." });

			// The result is the setting from before the call, as a boolean scalar.
			ItDef(true, new string[] { "MemPool" }, It_MemPool,
				new string[] { "Get or Set Memory Pool state.",
					"      was ← 'MemPool' ⎕IT64 0 ⍝ Disable memory pooling",
					"      was ← 'MemPool' ⎕IT64 1 ⍝ Enable memory pooling", "",
					"      is ← ⎕IT64 'MemPool'" });

			ItDef(false, new string[] { "AllocTime" }, It_AllocTime,
				new string[] { "Returns allocation time since last call",
					"      info ← ⎕IT64 'AllocTime'" });

			ItDef(false, new string[] { "Test" }, It_Test,
				new string[] { "Invoke some arbitrary test (see Quad.It_Test.cs)",
					"      res ← ⎕IT64 'Test'" });

			// Without an argument this returns apl.tuneDS; with one it rejects negatives, stores
			// the value and returns null.
			ItDef(true, new string[] { "TuneDS" }, It_TuneDS,
				new string[] { "Tune Dyadic Scalar Primitive Functions.",
					"When more than this many elements are in result array we use the",
					"faster algorithm (faster per element but higher setup overhead).",
					"We use the standard algorithm for smaller arrays.",
					"Default is 100 elements.",
					"      value ← ⎕IT64 'TuneDS' ⍝ Query tuning parameter",
					"      ⎕IT64 'TuneDS' value   ⍝ Set tuning parameter" });

			// Lists only names flagged QS.CS whose second character is neither '#' nor a space,
			// sorted ordinally.
			ItDef(false, new string[] { "QNames" }, It_QNames,
				new string[] { "Return list of all quad names implemented by APL64",
					 "      res ← ⎕IT64 'QNames'" });

			// Accepts only modes 0 to 3 and returns the mode in force before any change.
			ItDef(true, new string[] { "GCLatency" }, It_GCLatency,
				new string[] { "Query or set GCLatency mode.",
					"FIXME finish describing." });

			ItDef(true, new string[] { "NS" }, It_NS,
				new string[] { "Query Native State",
					"      res ← ⎕IT64 'NS'" });

			// Sizes above 100000 are stored as 100000, and the cache is trimmed at once to the new
			// limit.
			ItDef(true, new string[] { "ExecuteCache" }, It_ExecuteCache,
				new string[] { "Query or set ExecuteCache size.",
					"      size ← ⎕IT64 'ExecuteCache'",
					"      ⎕IT64 'ExecuteCache' size" });

			ItDef(true, new string[] { "CallbackCache" }, It_CallbackCache,
				new string[] { "Query or set CallbackCache size.",
					"      size ← ⎕IT64 'CallbackCache'",
					"      ⎕IT64 'CallbackCache' size" });

			// Names are sorted ordinally after registration so listings are stable.
			_itNames.Sort(StringComparer.Ordinal);
		}
	}
}
}
