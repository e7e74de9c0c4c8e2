/*
 * ⎕LOG passes both arguments to apl.QuadLogObject.QdLog and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
	[DevStatus(Q.LOG, "CodeBy: Quinn", "CodeBy: Rory", "Done", ws: 9)]
	internal static Aval LOG(Apl apl, Aval? left, Aval right)
	{
		return apl.QuadLogObject.QdLog(left, right);
	}
}
