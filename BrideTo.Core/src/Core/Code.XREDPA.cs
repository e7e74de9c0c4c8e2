/*
 * Reduces the argument with a primitive scalar function along a given axis, and the result
 * replaces the argument.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XREDPA, "CodeBy: Morgan", "Done")]
	internal class XREDPA : Code
	{
		Prim.DSF Sfn { get; }

		internal XREDPA(Prim.DSF sfn)
		{
			Sfn = sfn;
		}

		internal override void Exec(Apl apl)
		{
			// The axis value is popped but keeps its reference until finally, so that reference is
			// dropped even if FetchAxis or the reduction throws.
			var rho = apl.PopKeep();
            var right = apl.Peek();
			try
			{
				var axis = Prim.FetchAxis(right, rho, null, apl.QuadIO);
				var z = xredpcom(apl, right, Sfn, axis);
				apl.Replace(z);
			}
			finally
			{
				rho?.ReleaseRef();
			}
		}

		public override string ToString()
		{
			return $"XREDPA({Sfn}) : Reduce primitive scalar function with axis";
		}

		internal override X X => X.XREDPA;
	}
}
