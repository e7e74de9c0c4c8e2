/*
 * Runs an inner product of two primitive functions, such as +.×, and keeps one profile entry for
 * each function pair.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XPFNDOTPFN, "CodeBy: Morgan", "Done")]
	internal class XPFNDOTPFN : Code
	{
		private readonly Prim.DSF LeftFn;
		private readonly Prim.DSF RightFn;

		internal override void Exec(Apl apl)
		{
			// Right is popped but keeps its reference until the finally block, so it stays valid
			// for ippfns even if that call throws; left stays on the stack, and the result
			// overwrites its slot.
			Aval? right = apl.PopKeep();
			var left = apl.Peek();
			try
			{
				var z = apl.Scex.ippfns(LeftFn, RightFn, right, left);
				apl.Replace(z);
			}
			finally
			{
				right?.ReleaseRef();
			}
		}

		internal override ProfileItem FindProfile(Apl apl)
		{
			// The key joins the two function symbols with a dot, e.g. +.×, and its entry is
			// created only the first time that pair is profiled.
			var key = $"{ToChar(LeftFn)}.{ToChar(RightFn)}";
			var profile = base.FindProfile(apl)
				.FindSource(() => new Dictionary<string, ProfileItem>());
			if (!profile.TryGetValue(key, out var p))
				profile[key] = p = new ProfileItem{Name = $"{key} (Dyadic)", Type = ProfileType.Op};
			var left = apl.Peek();
			var right = apl.PeekRight();
			return p.Args(left, right);
		}
		
		internal XPFNDOTPFN(Prim.DSF leftFn, Prim.DSF rightFn)
		{
			LeftFn = leftFn;
			RightFn = rightFn;
		}
		
		public override string ToString()
		{
		    return $"XPFNDOTPFN({LeftFn}.{RightFn}) : Primitive function dot product";
		}

		internal override X X => X.XPFNDOTPFN;
	}

}
