/*
 * Returns the Stopwatch ticks elapsed since apl.StartTime as a double; tick length follows
 * Stopwatch.Frequency.
 */
using System.Diagnostics;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.TT, "CodeBy: Kim", "Done")]
	internal static Aval TT(Apl apl)
	{
		return new Aval((double)(Stopwatch.GetTimestamp()-apl.StartTime)); 
	}
}
