using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Implements ⎕IT64 for internal test functions.
/// </summary>
internal partial class Quad
{
	[DevStatus(Q.IT64, "CodeBy: Quinn", "Done", null, null, null, null, null, null, null, 200)]
	[ExcludeFromCodeCoverage]
	internal static Aval IT64(Apl apl, Aval? left, Aval right)
	{
		// Populates _itDefs and _itNames before any lookup below.
		ItInit();

		// Import "A B" (left arg or right+1st+2nd) into
		//   a :: A (String) and b :: B (Aval)
		string a;
		Aval? b = null;
		// Dyadic form: the left argument is the command and the right argument is passed through
		// whole.
		if (left is not null)
		{
			a = left.GetString();
			b = right;
		}
		else
		{
			if (right.Rank > 1) throw new RankError();
			var n = right.Nelm;
			if (right.Nelm < 1) throw new LengthError();
			if (right.IsChar())
			{
				if (right.Type == DT.String)
				{
					a = right.PickString(0);
					// A one-element symbol vector is a bare command, so it carries no argument.
					if (n == 1) n = 0;
				}
				else
				{
					a = right.GetString();
					// A plain character vector is the whole command text, so nothing follows it as
					// an argument.
					n = 0;
				}
			}
			else
			{
				a = right.PickString(0);
			}
			if (n > 1)
			{
				if (n == 2)
				{
					b = right.Pick(1);
				}
				else
				{
					// With three or more items, everything after the first becomes the argument as
					// a vector.
					b = Prim.Take(apl, new Aval(1), right, false);
				}
			}
		}

		a = a.Trim();
		var cmd = a.Length == 0 ? throw new DomainError("Unknown ⎕IT64 command") : a[0];

		// "Doc" commands "?" "? cmd"
		if (cmd == '?')
		{
			a = a[1..].TrimStart();
			if (a.Length > 0)
			{
				if (!_itDefs.TryGetValue(a.ToLower(), out var def))
				{
					throw new DomainError("Unknown ⎕IT64 command");
				}
				StringBuilder sb = new();
				foreach (var s in def.Doc)
				{
					sb.Append(s).Append('\r');
				}
				// Drops the trailing '\r'; Doc needs at least one line, or the length goes
				// negative.
				sb.Length--;
				return Aval.MakeChars(sb.ToString(), true);
			}
			else
			{
				List<string> rows = [];
				foreach (var it in _itNames)
				{
					var def = _itDefs[it.ToLower()];
					if (def.Visible)
					{
						rows.Add(it);
						StringBuilder sb = new();
						sb.Append(def.Doc[0]);
						rows.Add(sb.ToString());

					}
				}
				// Rows come in name and doc pairs, so Count/2 gives the rows of an N by 2 matrix.
				Aval av = new(DT.String, [rows.Count / 2,2], Aval.EnPool(rows));
				return Prim.DeString(apl, av);
			}
		}

		// Find the definition, blow if not found
		if (!_itDefs.TryGetValue(a.ToLower(),out var itimpl))
		{
			throw new DomainError("Unknown ⎕IT64 command");
		}

		// Invoke the handler
		return itimpl.Handler(apl,a,b);

	}

	/// <summary>
	/// Every alias maps to the same ItImpl, but only names[0] appears in the "?" listing; a
	/// repeated alias throws on Add.
	/// </summary>
	internal static void ItDef(bool visible, string[] names, OnIT handler, params string[] doc) 
	{
		Debug.Assert(names.Length>0, "ItDef assert: names.Length > 0");
		_itNames.Add(names[0]);
		ItImpl it = new(visible, handler, doc, names);
		foreach (var nm in names)
		{
			_itDefs.Add(nm.ToLower(), it);
		}
	}

	//
	// Implementations are utility functions intended only for development and test
	//

	internal static Aval It_Damage(Apl apl, string name, Aval? aval)
	{
		if (aval is null) throw new ArgumentError("Right argument must be an Aval");
		if (name == "DamageMismatch")
		{
			aval.DamageMismatch();
		}
		else if (name == "DamageValue")
		{
			aval.Values = null;
		}
		else if (name == "DamageShape")
		{
			aval.DamageShape();
		}
		else if (name == "DamageNelm")
		{
			aval.Nelm += 1;
		}
		else if (name == "DamageNulls")
		{
			if (aval.Values is AvalArray values)
			{
				var last = values.Length - 1;
                // Nulls the first and last items in place; for one item both are the same slot.
                values[last] = values[0] = null!;
            }
			else if ( aval.Values is string[] strings )
			{
				var last = strings.Length - 1;
				if (last >= 0)
				{
                    strings[last] = strings[0] = null!;
                }
            }
			else
			{
				throw new ArgumentError("Array must be nested or string type");
			}
		}
		else if (name == "DamageType")
		{
			aval.Type = DT.None;
		}
		else
		{
			throw new ArgumentError("Don't know how to do this kind of damage");
		}
		return null!;
	}

	internal static Aval It_Echo(Apl apl, string name, Aval? arg)
	{
		if (arg is null) arg = new("null");		// ⎕IT64 'Echo' ⎕NULL
		return arg;
	}

	internal static Aval It_ExecuteCache(Apl apl, string name, Aval? arg)
	{
		if (arg is null)
		{
			return new(apl.ExecuteCache.ExecuteCacheLimit);
		}
		var n = arg.GetInt();
		if (n < 0) throw new DomainError();

		// The upper limit arbitrarily set at 100,000 for safety.
		// Raise it if you have an app with more than 100K distinct
		// lines that are executed via ⍎ before moving to the next
		// one and want to force it to stay cached. But do not set
		// it to Int32.MaxValue or it will eat all your memory.

		apl.ExecuteCache.ExecuteCacheLimit = Math.Min(n, 100000);
		apl.ExecuteCache.TrimExecuteCache();
		return null!;
	}

	internal static Aval It_GCLatency(Apl apl, string name, Aval? arg)
	{
		// The .NET Garbage Collection Latency modes 0 to 3 are simply exposed via ⎕IT64:
		//  Batch                 0
		//  Interactive           1
		//  LowLatency            2
		//  SustainedLowLatency   3
		var last = new Aval((int)GCSettings.LatencyMode);
		if (arg is not null)
		{
			var setting = arg.GetInt();
			// Only 0 to 3 pass, so no other GCLatencyMode value can be cast and set.
			switch (setting)
			{
				default:
					throw new DomainError();
				case 0: case 1: case 2: case 3: break;
			}
			GCSettings.LatencyMode = (GCLatencyMode)setting;
		}
		// Returns the mode that was in force before any change.
		return last;
	}

	internal static Aval It_MemPool(Apl apl, string name, Aval? arg)
	{
		var bool1 = arg is not null
			? Aval.SetMemPool(arg.GetBool()) // read arg, and return last setting
			: Aval.GetMemPool();             // request last setting, do not set a new state
		return bool1 ? Aval.BoolOne : Aval.BoolZero;
	}

	internal static Aval It_QNames(Apl apl, string name, Aval? arg)
	{
		List<string> qnames = [];
		foreach (var qdef in Parser.qtab)
		{
			// Keeps only names with a second character that is not '#' or a space.
			if (qdef.sys.HasFlag(QS.CS) && qdef.name.Length > 1 && qdef.name[1] != '#' && qdef.name[1] != ' ')
			{
				qnames.Add(qdef.name);
			}
		}
		qnames.Sort(StringComparer.Ordinal);
		return Aval.MakeCharMat(qnames, true);
	}

	internal static Aval It_RefCount(Apl apl, string name, Aval? arg)
	{
		return Quad.XRC(apl, null, arg);
	}

	internal static Aval It_Test(Apl apl, string name, Aval? arg)
	{
		return apl.It_Test(apl, name, arg);
	}

	internal static Aval? It_TuneDS(Apl apl, string name, Aval? arg)
	{
		if (arg is not null)
		{
			var n = arg.GetInt();
			if (n < 0) throw new DomainError();
			apl.tuneDS = n;
			return null;
		}
		return new(apl.tuneDS);
	}
}
