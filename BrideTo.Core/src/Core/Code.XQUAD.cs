/*
 * Reads one line of quad input through the ask mechanism, echoes the prompt and reply to output,
 * and pushes the entered value.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
	[DevStatus(X.XQUAD, "CodeBy: Morgan", "Done")]
	internal class XQUAD : Code
	{
		internal XQUAD()
		{
		}

		internal override void Exec(Apl apl)
		{
			if (apl.IsRunTime)
				throw new RuntimeError($"Quad input not supported on runtime system");
			// showp[0] is "Quad Input" msg, so that won't be used
			var showp = new Aval(DT.Char, 2);
			showp.UnPick(0, new Aval("Quad Input"));
			showp.UnPick(1, new Aval(apl.QuadQuoteQuadInputPrompt));

			// AskSource is set before ASKEX so the request counts as quad input; the pending
			// prompt is cleared afterwards so it is shown only once.
			apl.AskSource = Apl.AskSources.QuadInput;
			var rho2 = Quad.ASKEX(apl, showp, new Aval(""));
			apl.QuadQuoteQuadInputPrompt = "";

			// The echo pairs the prompt with the first element of the reply, while the second
			// element is the value pushed as the result.
			var lineInput = new Aval(DT.Aval, 2);
			lineInput.UnPick(0, showp.Pick(1));
			lineInput.UnPick(1, rho2.Pick(0));

			apl.OnOutput(lineInput);
			apl.Push(rho2.Pick(1));
		}

		public override string ToString()
		{
			return $"XQUAD";
		}

		internal override X X => X.XQUAD;
	}
}
