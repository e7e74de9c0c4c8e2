/*
 * A code object that only reports itself as XRoot; executing it always raises a SystemError.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XRoot, "CodeBy: Morgan", "Done")]
	internal class XRoot : Code
	{
		internal override void Exec(Apl apl)
		{
			throw new SystemError("Code.XRoot cannot be executed");
		}
		internal XRoot()
		{
		}
		public override string ToString()
		{
			return "XRoot";
		}

		internal override X X => X.XRoot;
	}
}
