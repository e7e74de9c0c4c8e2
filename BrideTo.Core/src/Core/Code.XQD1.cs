/*
 * Pushes the value that a niladic system function's definition returns, and profiles the function
 * under its name.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XQD1, "CodeBy: Morgan", "Done")]
	internal class XQD1 : Code
	{
		private QDef qdef;
		
		internal XQD1(QDef qdef)
		{
			this.qdef = qdef;
		}

		internal override void Exec(Apl apl)
		{
			apl.Push(qdef.Get(apl));
			apl.lafvek();
		}
		
		internal override ProfileItem FindProfile(Apl apl)
		{
			var profile = base.FindProfile(apl)
				.FindSource(() => new Dictionary<string, ProfileItem>());
			// There is one profile entry per system function name, created on first use; a null
			// name is shown as an empty string.
			if (!profile.TryGetValue(qdef.name, out var p))
				profile[qdef.name] = p = new ProfileItem{Name = qdef.name ?? "", Type = ProfileType.Op};
			return p;
		}
		
		public override string ToString()
		{
			return $"XQD1({qdef.name}) : Niladic system function";
		}

		internal override X X => X.XQD1;
	}
}
