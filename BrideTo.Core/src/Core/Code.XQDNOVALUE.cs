/*
 * Produces the no-value result of ⎕NOVALUE, which is allowed only directly before a :RETURN.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XQDNOVALUE, "CodeBy: Morgan", "Done")]
	internal class XQDNOVALUE : Code
	{
		internal XQDNOVALUE()
		{
		}

		internal override void Exec(Apl apl)
		{
			// Only the code that follows right after this one is checked: XCSRETURN gets a pushed
			// null, and anything else raises a VALUE ERROR.
			if (NextCode?.X == X.XCSRETURN)
				apl.PushNull();
			else
				throw new ValueError("⎕NOVALUE can only be used as argument to :RETURN statement");
		}

		public override string ToString()
		{
			return "XQDNOVALUE : Generate NO-VALUE result that can be used as argument to :RETURN";
		}

		internal override X X => X.XQDNOVALUE;
	}
}
