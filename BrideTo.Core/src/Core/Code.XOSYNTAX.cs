/*
 * Raises an outer syntax error for the statement the current block marked as failing, records it
 * and pops the SI level.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XOSYNTAX, "CodeBy: Morgan", "Done")]
	internal class XOSYNTAX : Code
	{
		internal XOSYNTAX()
		{
		}
		
		internal override void Exec(Apl apl)
		{
			var cb = apl.Si.Block;
			cb.GetOuterSyntaxInfo(out var reason, out var statement, out var source);
			cb.LineAndStatementNumbersOfStatement(cb.ErrorStatementIndex,
				out var lineNr, out var stmtNr);
			Exception e;
			// Statement number 0 gives a header such as LINE [3]; any other number is shown too,
			// as in LINE [3.2].
			if (stmtNr == 0)
				e = new OuterSyntaxError((int)cb.ErrorReason, $"LINE [{lineNr}] {source}");
			else
				e = new OuterSyntaxError((int)cb.ErrorReason, $"LINE [{lineNr}.{stmtNr}] {source}");
			apl.RecordException(e);
			apl.PopSi();
		}

		internal override X X => X.XOSYNTAX;
		internal override bool IsPersist => true;
	}
}
