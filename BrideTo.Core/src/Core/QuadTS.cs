/*
 * Returns the current UTC time as seven integers: year, month, day, hour, minute, second,
 * millisecond.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.TS, "CodeBy: Kim", "Done")]
	internal static Aval TS(Apl apl)
	{
		DateTime now = DateTime.UtcNow;

		return new Aval(new int[]{now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond});
	}
}
