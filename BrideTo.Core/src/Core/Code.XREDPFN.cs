/*
 * Reduces the top argument along its last axis with a primitive scalar function, and keeps one
 * monadic profile entry per function.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XREDPFN, "CodeBy: Morgan", "Done")]
	internal class XREDPFN : Code
	{
		Prim.DSF Sfn { get; }

		internal XREDPFN(Prim.DSF sfn)
		{
			Sfn = sfn;
		}
		
		internal override void Exec(Apl apl)
		{
			var right = apl.Peek();
			// The last axis is rank minus one, e.g. 1 for a matrix.
			var axis = right.Rank - 1;
			var z = xredpcom(apl, right, Sfn, axis);
			apl.Replace(z);
		}

		internal override ProfileItem FindProfile(Apl apl)
		{
			var profile = base.FindProfile(apl)
				.FindSource(() => new ProfileItem[21]);
			var p = profile[(int)Sfn];
			if (p == null)
				profile[(int)Sfn] = p = new ProfileItem{Name = $"{ToChar(Sfn)}/ (Monadic)", Type = ProfileType.Op};
			var right = apl.Peek();
			return p.Args(null, right);
		}
  
  public override string ToString()
  {
    return $"XREDPFN({Sfn}) : Reduce primitive scalar function along last coordinate";
  }

  internal override X X => X.XREDPFN;
	}
}
