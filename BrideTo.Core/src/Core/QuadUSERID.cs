/*
 * Returns the operating system user name from Environment.UserName as a character vector.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.USERID, "CodeBy: Lee", "Done")]
	internal static Aval USERID(Apl apl)
	{
		return Aval.MakeChars(Environment.UserName);
	}
}
