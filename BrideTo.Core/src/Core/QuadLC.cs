/*
 * ⎕LC walks the state indicator from apl.Si through PrevSi until it reaches the FNEOS frame, and
 * reports one line number for each ExecFn or FNCWSUSP frame, starting with the frame at apl.Si.
 * ⎕LCASE lowercases String, Char and Zc data with invariant rules and recurses into nested items.
 * ⎕LJUST moves leading blanks to the end of each string, vector or matrix row, keeping the length.
 * ⎕LIB, ⎕LIBD and ⎕LIBS hand their arguments to apl.LegacyFiles.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
	[DevStatus(Q.LC, "CodeBy: Sasha", "Done", ws: 8)]
	internal static Aval LC(Apl apl)
	{
		// Start with apl.Si and travel "up" the stack until we reach FNEOS
		var si = apl.Si;
		var n = 0;
		// This first pass only sizes the result, so it must use the same frame test and stopping
		// frame as the filling pass; otherwise the fill would overrun the vector or leave zeros at
		// its end.
		while (si.Type != SiType.FNEOS)
		{
			if (si.Type == SiType.ExecFn || si.Type == SiType.FNCWSUSP)
			{
				n += 1;
			}
			si = si.PrevSi;
		}
		Aval av = new(DT.Int, n);
		var ints = av.IntValues;
		var x = 0;
		si = apl.Si;
		while (si.Type != SiType.FNEOS)
		{
			if (si.Type == SiType.ExecFn || si.Type == SiType.FNCWSUSP)
			{
				// A frame flagged SFDAM reports -1 instead of its CurrLine.
				ints[x++] = ((si.Flags & SiFlags.SFDAM) == 0) ? si.CurrLine : -1;
            }
			si = si.PrevSi;
		}
		return av;
	}

	[DevStatus(Q.LCASE, "CodeBy: Rory", "TestBy: Sasha", "Done", "TestBy: Rory", "CheckBy: Rory", null, null, null, null, 11)]
	internal static Aval LCASE(Apl apl, Aval? avLeft, Aval avRight)
	{
		// Only the monadic form is supported, so any left argument raises a NONCE ERROR.
		if (avLeft is not null) throw new NonceError("⎕LCASE: Left Argument");

		switch (avRight.Type)
		{
			// None and any unlisted type fall through to the end and return the argument itself.
			default:
			case DT.None:
				break;
			case DT.String:
				Aval sym = new(DT.String, avRight.Shape);
				// Each string is lowered separately into a new Aval of the same shape.
				for (var i = 0; i < avRight.StringValues!.Length; i++)
				{
					sym.StringValues![i] = avRight.StringValues[i].ToLowerInvariant();
				}
				return sym;

			case DT.Char:
				Aval chr = new(DT.Char, avRight.Shape);
				chr.CharValues = new string(avRight.CharValues!).ToLowerInvariant().ToCharArray();
				// The lowered characters pass through DemoteCharToZc before being returned.
				return chr.DemoteCharToZc();

			case DT.Zc:
				Aval zc = new(DT.Char, avRight.Shape);
				// Zc data is read through AsChar and rebuilt as Char, so it then takes the same
				// lowering and demotion path as Char input.
				zc.CharValues = new string(avRight.AsChar()).ToLowerInvariant().ToCharArray();
				return zc.DemoteCharToZc();

			case DT.Aval:
				Aval nested = new(DT.Aval, avRight.Shape);
				var ntable = nested.AvalValues!;
				for (var i = 0; i < avRight.AvalValues!.Length; i++)
				{
					// The recursion handles each nested item by its own type, to any depth.
					ntable[i] = LCASE(apl, null, avRight.AvalValues[i]);
				}
				return nested;

			// Numeric, Bool, Ucs and Other arrays are returned unchanged.
			case DT.Double:
			case DT.Int:
			case DT.Other:
			case DT.Ucs:
			case DT.Bool:
				break;
		}
		return avRight;
	}



	[DevStatus(Q.LIB, "CodeBy: Sasha", "Done", ws: 8)]
	internal static Aval LIB(Apl apl, Aval? left, Aval right)
    {
        return apl.LegacyFiles.LIB(right);
    }

    [DevStatus(Q.LIBD, "CodeBy: Sasha", "Done", ws: 9)]
    internal static Aval LIBD(Apl apl, Aval? left, Aval right)
    {
        // Return directory of right from library (if nothing specified, return directory of Library)
        return apl.LegacyFiles.LIBD(left, right);
    }

    [DevStatus(Q.LIBS, "CodeBy: Sasha", "Done", ws: 8)]
    internal static Aval LIBS(Apl apl)
    {
        return apl.LegacyFiles.LIBS();
    }

    [DevStatus(Q.LJUST, "CodeBy: Rory", "Done", "CheckBy: Rory", "TestBy: Rory", ws: 10)]
	internal static Aval LJUST(Apl apl, Aval? avLeft, Aval avRight)
	{
        // The clone is the result for non-string types and the buffer edited in place for Char and
        // Zc.
        var clone = avRight.Clone(); // just to get the right shape
		var shape = avRight.Shape;
		switch (avRight.Type)
		{
			case DT.String:
				// String arrays get a fresh Aval, and each string is justified by LjustString.
				clone = new Aval(DT.String, shape);
				for (var i = 0; i < clone.StringValues!.Length; i++)
					clone.StringValues![i] = LjustString(avRight.StringValues![i]);
				break;
			case DT.Char:
				switch (avRight.Rank)
				{
					// A scalar has nothing to justify.
					case 0: break;
					case 1:
						var ch1 = clone.CharValues;
						// A vector is one span of length shape[0], for example "  ab" becomes "ab
						// ".
						LjustCharSpan(new Span<char>(ch1, 0, shape![0]));
						clone.CharValues = ch1;
						break;
					case 2:
						int rows = shape![0];
						int w = shape![1];
						var ch2 = clone.CharValues;
						for (int r = 0; r < rows; r++)
							LjustCharSpan(new Span<char>(ch2, r * w, w));
						clone.CharValues = ch2;
						break;
					default:
						throw new RankError();
				}
				break;
			case DT.Zc:
				switch (avRight.Rank)
				{
					case 0: break;
					case 1:
						var b1 = clone.ZcValues;
						// Zc vectors and matrices follow the same rule as Char, applied to bytes.
						LjustByteSpan(new Span<byte>(b1, 0, shape![0]));
						clone.ZcValues = b1;
						break;
					case 2:
						int rows = shape![0];
						int w = shape![1];
						var b2 = clone.ZcValues;
						for (int r = 0; r < rows; r++)
							LjustByteSpan(new Span<byte>(b2, r * w, w));
						clone.ZcValues = b2;
						break;
					default:
						throw new RankError();
				}
				break;
			case DT.Aval:
				Aval nested = clone;
				var ntable = nested.AvalValues!;
				for (var i = 0; i < ntable.Length; i++)
				{
					// Nested items recurse with the same left argument and replace the clone's
					// items in place.
					ntable[i] = LJUST(apl, avLeft, ntable[i]);
				}
				return nested;
			// Not strings; return clone.
			case DT.Int:
			case DT.Double:
			case DT.Other:
			case DT.None:
			default:
				break;
		}
		return clone;
	}

	/// <summary>
	/// Returns s itself when it is shorter than 2, has no leading blank, or is all blanks.
	/// Otherwise it builds a new string of the same length, with the text moved left and blanks
	/// added at the end; "  ab" gives lead 2, len 2 and "ab  ".
	/// </summary>
	private static string LjustString(string s)
	{
		var end = s.Length;
		if (end < 2 || s[0] != ' ') return s;
		var lead = 0;
		while (lead < end && s[lead] == ' ') lead++;
		if (lead == 0 || lead == end) return s;
		var len = end - lead;
		return string.Create(end, (str: s, lead, len), static (span, t) =>
		{
			t.str.AsSpan(t.lead, t.len).CopyTo(span);
			if (t.len < span.Length) span.Slice(t.len).Fill(' ');
		});
	}

	/// <summary>
	/// Same rule as LjustString, but it shifts the array in place and returns that same array.
	/// </summary>
	private static char[] LjustCharArray(char[] s)
	{
		int end = s.Length;
		if (end < 2 || s[0] != ' ') return s;
		int lead = 0;
		while (lead < end && s[lead] == ' ') lead++;
		if (lead == 0 || lead == end) return s;
		int len = end - lead;
		Array.Copy(s, lead, s, 0, len);
		Array.Fill(s, ' ', len, lead);
		return s;
	}

	/// <summary>
	/// Span form of the same rule: it edits the caller's memory and returns nothing. Overlapping
	/// Span.CopyTo moves the kept text left without corrupting it.
	/// </summary>
	private static void LjustCharSpan(Span<char> s)
	{
		int end = s.Length;
		if (end < 2 || s[0] != ' ') return;
		int lead = 0;
		while (lead < end && s[lead] == ' ') lead++;
		if (lead == 0 || lead == end) return;
		int len = end - lead;
		s.Slice(lead, len).CopyTo(s); // copy retained content to beginning
		s.Slice(len, lead).Fill(' ');
	}

	/// <summary>
	/// Byte form of the same rule, comparing against the byte value of a blank and editing the
	/// array in place.
	/// </summary>
	private static byte[] LjustByteArray(byte[] b)
	{
		int end = b.Length;
		if (end < 2 || b[0] != (byte)' ') return b;
		int lead = 0;
		while (lead < end && b[lead] == (byte)' ') lead++;
		if (lead == 0 || lead == end) return b;
		int len = end - lead;
		Buffer.BlockCopy(b, lead, b, 0, len);
		Array.Fill(b, (byte)' ', len, lead);
		return b;
	}

	private static void LjustByteSpan(Span<byte> b)
	{
		int end = b.Length;
		if (end < 2 || b[0] != (byte)' ') return;
		int lead = 0;
		while (lead < end && b[lead] == (byte)' ') lead++;
		if (lead == 0 || lead == end) return;
		int len = end - lead;
		b.Slice(lead, len).CopyTo(b); // copy retained content to beginning
		b.Slice(len, lead).Fill((byte)' ');
	}
}
