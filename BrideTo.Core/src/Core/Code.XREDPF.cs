/*
 * Reduces the argument on top of the stack along its first axis, axis 0, with a primitive scalar
 * function, and the result replaces it.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XREDPF, "CodeBy: Morgan", "Done")]
	internal class XREDPF : Code
	{
		Prim.DSF Sfn { get; }

		internal XREDPF(Prim.DSF sfn)
		{
			Sfn = sfn;
		}

		internal override void Exec(Apl apl)
		{
		    var right = apl.Peek();
		    var z = xredpcom(apl, right, Sfn, 0);
			apl.Replace(z);
		}

		public override string ToString()
		{
			return $"XREDPF({Sfn}) : Reduce primitive scalar function on first axis";
		}

		internal override X X => X.XREDPF;
	}
}
