/*
 * Runs a niladic magic function by calling its definition with null left and right arguments;
 * nothing is pushed here, so any result comes from CallMagicFunc.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XQD1Magic, "CodeBy: Morgan", "Done")]
	internal class XQD1Magic : Code
	{
		private QDef qdef;
		
		internal XQD1Magic(QDef qdef)
		{
			this.qdef = qdef;
		}

		internal override void Exec(Apl apl)
		{
			qdef.CallMagicFunc(apl, null, null);
		}

		public override string ToString()
		{
			return $"XQD1Magic({qdef.name}) : Niladic magic function";
		}

		internal override X X => X.XQD1Magic;
	}
}
