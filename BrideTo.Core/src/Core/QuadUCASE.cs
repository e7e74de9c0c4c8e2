/*
 * Upper-cases character data with invariant-culture rules, recursing into nested arrays and
 * returning any other type unchanged. A left argument raises NonceError.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;


internal partial class Quad
{

	[DevStatus(Q.UCASE, "CodeBy: Dana", "TestBy: Lee", "Done", "TestBy: Dana", "CheckBy: Dana")]
	internal static Aval UCASE(Apl apl, Aval avLeft, Aval avRight)
	{
		if (avLeft != null)
			throw new NonceError("⎕UCASE: Left Argument");

		switch (avRight.Type)
		{
			case DT.String:
				// Each String element is upper-cased separately into a new array of the same
				// shape.
				Aval result0 = new Aval(DT.String, avRight.Shape);
				for (int i = 0; i < avRight.StringValues.Length; i++)
				{
					result0.StringValues[i] = avRight.StringValues[i].ToUpperInvariant();
				}
				return result0;

			case DT.Char:
				Aval result1 = new Aval(DT.Char, avRight.Shape);
				// Char data is joined into one string, upper-cased, split back into characters and
				// passed through DemoteCharToZc.
				result1.CharValues = new string(avRight.CharValues).ToUpperInvariant().ToCharArray();

				return result1.DemoteCharToZc();

			case DT.Zc:
				Aval result3 = new Aval(DT.Char, avRight.Shape);
				result3.CharValues = new string(avRight.AsChar()).ToUpperInvariant().ToCharArray();

				return result3.DemoteCharToZc();

			case DT.Aval:
				Aval resultA = new Aval(DT.Aval, avRight.Shape);
			
				AvalArray results = resultA.AvalValues;
	
				for (int i = 0; i < avRight.AvalValues.Length; i++)
				{
					// Each nested item goes through a recursive call with no left argument, so
					// every depth of nesting is handled.
					results[i] = UCASE(apl, null, avRight.AvalValues[i]);
				}
				return resultA;

			default:
				return avRight;   // Pass through.
		}
	}
}
