/*
 * Fetches the current value of a dynamic quad variable through its symbol and pushes it, keeping
 * one profile entry per name.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XQD2, "CodeBy: Morgan", "Done")]
	internal class XQD2 : Code
	{
		private QDef qdef;
		internal XQD2(QDef qdef)
		{
			this.qdef = qdef;
		}

		internal override void Exec(Apl apl)
		{
			var z = qdef.sym.GetAval(apl);
			apl.Push(z);
		}

		internal override ProfileItem FindProfile(Apl apl)
		{
			var profile = base.FindProfile(apl)
				.FindSource(() => new Dictionary<string, ProfileItem>());
			// The entry is created on the first profiled fetch and reused after that, keyed by the
			// variable name.
			if (!profile.TryGetValue(qdef.name, out var p))
				profile[qdef.name] = p = new ProfileItem{Name = qdef.name ?? "", Type = ProfileType.Op};
			return p;
		}
		
		public override string ToString()
		{
			return $"XQD2({qdef.name}) : Fetch dynamic quad variable";
		}

		internal override X X => X.XQD2;
	}
}
