/*
 * Both overloads hand expand to the shared replicate/expand routine with the final flag true: the
 * first uses the right argument's last axis, the second the axis given.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
	partial class Quad
	{
		[DevStatus(Q.EXPAND, "CodeBy: Alex", "Done", "TestBy: Chris", "TestBy: Dana")]
		internal static BrideTo.Data.Aval EXPAND(Apl apl, BrideTo.Data.Aval avLeft, BrideTo.Data.Aval avRight)
		{
			return Prim.ReplicateExpand(apl, avLeft, avRight, Prim.LastCoordinate(avRight), true);
		}

		internal static BrideTo.Data.Aval EXPAND(Apl apl, BrideTo.Data.Aval avLeft, BrideTo.Data.Aval avRight, BrideTo.Data.Aval avAxis)
		{
			return Prim.ReplicateExpandWithAxis(apl, avLeft, avRight, avAxis, true);
		}
	}
}
