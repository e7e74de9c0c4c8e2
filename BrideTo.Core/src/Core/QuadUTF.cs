/*
 * Encodes text to UTF bytes or decodes UTF bytes to text. An optional left argument of one or two
 * integers gives a signed UTF size and a BOM flag. Positive sizes encode and negative sizes
 * decode; 16 and -16 raise NonceError. With no left argument, text is encoded as UTF-8 without a
 * BOM.
 */
using System;
using System.Data;
using System.Text;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad 
{
	[DevStatus(Q.UTF, "CodeBy: Kim", "Done")]
	internal static Aval UTF(Apl apl, Aval left, Aval right)
	{
		int direction = 8;
		bool bom = false;

		Encoding encoding;
		bool is_cdrin;
		if (left != null)
		{
			if (left.Rank > 1)
			{
				throw new RankError(Letters.E007_INDEX_DIGITS);
			}

			int[] optionsarray = left.AsInt();

			// For example, 8 1 selects UTF-8 with a BOM, and -8 alone decodes UTF-8. A BOM flag
			// other than 0 or 1 raises DomainError.
			switch (left.Nelm)
			{
				case 2:
					switch (optionsarray[1])
					{ /* USE BOM	  */
						case 0: bom = false; break; /* OMIT BOM */
						case 1: bom = true; break; /* USE BOM */
						default: throw new DomainError("");
					}
					/* SET UTF TYPE	*/
					direction = optionsarray[0];
					break;
				case 1:
					/* SET UTF TYPE	*/
					direction = optionsarray[0];
					break;
				default:
					throw new LengthError("");
			}

			switch (direction)
			{
				// UTF7Encoding receives the flag as allowOptionals and has an empty preamble, so
				// nothing is prepended for size 7.
				case 7: is_cdrin = true; encoding = new UTF7Encoding(bom); break;
				case 8: is_cdrin = true; encoding = new UTF8Encoding(bom); break;
				case 16: is_cdrin = true; encoding = null; break;
				// UTF-32 always uses the default UTF32Encoding, little-endian.
				case 32: is_cdrin = true; encoding = new UTF32Encoding(); break;

				case -7: is_cdrin = false; encoding = new UTF7Encoding(bom); break;
				case -8: is_cdrin = false; encoding = new UTF8Encoding(bom); break;
				case -16: is_cdrin = false; encoding = null; break;
				case -32: is_cdrin = false; encoding = new UTF32Encoding(); break;
				default: throw new DomainError("");
			}
		}
		else
		{
			is_cdrin = true;
			encoding = new UTF8Encoding(bom);
		}


		if (is_cdrin)
		{	// encode 
			right.CheckChars();

			if (encoding != null)
			{
				byte[] encoded = encoding.GetBytes(right.GetString());
				// GetBytes writes no preamble, so the BOM is prepended here; for UTF-8 it is EF BB
				// BF.
				if (bom) encoded = [.. encoding.GetPreamble(), .. encoded];

				return new Aval(encoded);
			}
			else
			{	/* 16 BIT	*/
				throw new NonceError("");
			}
		}
		else
		{	// decode
			// Decoding requires raw Zc bytes of rank at most 1.
			if (right.Type != DT.Zc)
				throw new DomainError("");
			if (right.Rank > 1)
			{
				throw new RankError("");
			}

			if (encoding != null)
			{
				Aval resultA = new Aval(encoding.GetString(right.ZcValues));
				return resultA;
			}
			else
			{	/* treat as unicode 	*/
				throw new NonceError("");
			}
		}
	}
}
