/*
 * Converts between characters, integers and named text encodings. Monadically, numbers become the
 * Ucs type, Ucs values become integers, and characters become UTF-32 code points. Dyadically, the
 * left argument names a source encoding and optionally a target, which defaults to X_AV_UCS;
 * ParseEncoding turns each name into an enum value. ConvertEncoding then runs twice: first it
 * decodes the right argument into a Ucs intermediate, then it encodes that intermediate into the
 * result. A -1 from either pass makes UCS return null.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;


internal partial class Quad
{
	/// <summary>
	/// ParseEncoding rejects names with more elements than this as INVALID before any lookup.
	/// </summary>
	internal const int KLUDGE_MAX_ENCODING_NAME_LENGTH = 50;

	[DevStatus(Q.UCS, "CodeBy: Kim", "CodeBy: Lee", "Done")]
	internal static Aval UCS(Apl apl, Aval avLeft, Aval avRight)
	{
		if (avLeft != null)
		{
			if (avRight.Type == DT.String)
			{
				throw new NonceError("");
			}

			if (avLeft.Rank > 1)
			{
				throw new RankError("");
			}

			UcsEncoding.Encoding leftEncoding;
			UcsEncoding.Encoding rightEncoding;

			// An empty left argument selects X_AV_UCS for both passes.
			if (avLeft.Nelm == 0)
			{
				leftEncoding = UcsEncoding.Encoding.X_AV_UCS;
				rightEncoding = UcsEncoding.Encoding.X_AV_UCS;
			}
			else
			{
				switch (avLeft.Type)
				{
					case DT.Zc:
					case DT.Ucs:
						leftEncoding = ParseEncoding(avLeft);
						rightEncoding = UcsEncoding.Encoding.X_AV_UCS;
						break;

					case DT.Aval:
						// Only a homogeneous nested left argument is accepted. One item names the
						// source; two items name the source and then the target.
						if (avLeft.HasHet)
						{
							throw new DomainError("");
						}

						switch (avLeft.Nelm)
						{
							case 1:
								Aval elt = avLeft.AvalValues[0];
								elt.CheckChars();
								leftEncoding = ParseEncoding(elt);
								rightEncoding = UcsEncoding.Encoding.X_AV_UCS;
								break;

							case 2:
								Aval elt0 = avLeft.AvalValues[0];
								elt0.CheckChars();
								leftEncoding = ParseEncoding(elt0);
								Aval elt1 = avLeft.AvalValues[1];
								elt1.CheckChars();
								rightEncoding = ParseEncoding(elt1);
								break;

							default:
								throw new LengthError("");
						}
						break;

					default:
						throw new DomainError("");
				}
			}

			// The source cannot be X_BRIDETO, and the target must have parsed.
			if (leftEncoding == UcsEncoding.Encoding.X_BRIDETO || rightEncoding == UcsEncoding.Encoding.INVALID)
			{
				throw new DomainError("");
			}

			if (avRight.Rank > 1)
			{
				throw new RankError("");
			}

			Aval ucs = null;

			// First pass: because ucs is null, ConvertEncoding decodes avRight from the source
			// encoding into a new Ucs array.
			if (-1 == ConvertEncoding(ref ucs, ref avRight, leftEncoding))
			{
				return null;
			}


			Aval result = null;

			// Second pass: ucs is now set, so ConvertEncoding allocates result and encodes into
			// the target encoding.
			if (-1 == ConvertEncoding(ref ucs, ref result, rightEncoding))
			{
				return null;
			}

			return result;
		}
		else
		{
			if (avRight.IsNum())
			{
				Aval result0 = new Aval(DT.Ucs, avRight.Shape);

				uint[] resultValues = result0.UcsValues;

				int[] newValues = avRight.AsInt();

				for (long i = 0; i < result0.Nelm; ++i)
				{ 
					resultValues[i] = (uint)newValues[i];
				}

				return result0;
			}
			else if (avRight.Type == DT.Ucs)
			{
				Aval result0 = new Aval(DT.Int, avRight.Shape);

				int[] resultValues = result0.IntValues;

				uint[] newValues = avRight.UcsValues;

				for (long i = 0; i < result0.Nelm; ++i)
				{
					resultValues[i] = (int)newValues[i];
				}

				return result0;
			}
			else if (avRight.IsChar())
			{
				if (avRight.Type == DT.String && avRight.Rank > 0)
				{
					throw new NonceError("");
				}

				// Platform byte order is used so that reinterpreting the bytes as ints below
				// yields each code point directly.
				bool isBigEndian = !BitConverter.IsLittleEndian;

				bool includeBOM = false;

				// No BOM is written, and because throwOnInvalid is false, an unpaired surrogate is
				// replaced rather than raising an exception.
				UTF32Encoding enc = new UTF32Encoding(isBigEndian, includeBOM, false);

				string str = avRight.GetString();

				int byte_count = enc.GetByteCount(str);

				byte[] bytes = new byte[byte_count];

				enc.GetBytes(str, 0, str.Length, bytes, 0);

				// Each UTF-32 unit is four bytes, so the shift gives the code point count. For
				// "ab", 8 bytes give 2 ints, and a surrogate pair yields one int.
				Aval result = new Aval(DT.Int, byte_count >> 2);

                MemoryMarshal.Cast<byte, int>(bytes).CopyTo(result.IntValues);

                return result;
			}
			else
			{
				throw new DomainError("");
			}
		}
	}


	/// <summary>
	/// Reads a character argument as an encoding name. Ucs values above 0x7F give INVALID, Zc
	/// values pass through Chars.ToChar, and a name missing from UcsEncodings also gives INVALID.
	/// </summary>
	internal static UcsEncoding.Encoding ParseEncoding(OldAval arg)
	{
		int count = arg.Nelm;

		if (count > KLUDGE_MAX_ENCODING_NAME_LENGTH)
		{
			return UcsEncoding.Encoding.INVALID;
		}

		string name = "";

		if (arg.Type == DT.Ucs)
		{
			StringBuilder sb = new StringBuilder();

			uint[] values = arg.UcsValues;

			for (int i = 0; i < count; ++i)
			{ 
				uint v = values[i];
				if (v > 0x7F)
				{ 
					return UcsEncoding.Encoding.INVALID;
				}
				sb.Append((char)v);
			}

			name = sb.ToString();

		}
		else
		{
			name = new string(Chars.ToChar(arg.ZcValues));
		}
		return UcsEncodings.ContainsKey(name) ? UcsEncodings[name] : UcsEncoding.Encoding.INVALID;
	}


	/// <summary>
	/// Picks a converter for enc; some encodings share one, such as X_AV and X_AV_WIN. With ucs
	/// null it decodes: Set loads encAval, CountUcs4 sizes a new Ucs array in ucs, and CopyToUcs4
	/// fills it. With ucs set it encodes: CountType sizes a new encAval typed by GetAvalcode, and
	/// CopyFromUcs4 fills it. A false Set returns -1; otherwise the copy call's result is returned.
	/// </summary>
	internal static int ConvertEncoding(ref OldAval ucs, ref OldAval encAval, UcsEncoding.Encoding enc)
	{
		UcsConverter converter = null;

		switch (enc)
		{
			case UcsEncoding.Encoding.X_AV:
			case UcsEncoding.Encoding.X_AV_WIN:
				converter = new UcsConverter_8Bit(Quad.Xlate8Bit_AV_Win);
				break;

			case UcsEncoding.Encoding.X_AV_VISUAL:
				converter = new UcsConverter_8Bit(Quad.Xlate8Bit_AV_Visual);
				break;

			case UcsEncoding.Encoding.X_APL:
			case UcsEncoding.Encoding.X_APL_WIN:
				converter = new UcsConverter_8Bit(Quad.Xlate8Bit_APL_Win);
				break;

			case UcsEncoding.Encoding.X_TEXT:
			case UcsEncoding.Encoding.X_TEXT_WIN:
				converter = new UcsConverter_8Bit(Quad.Xlate8Bit_TEXT_Win);
				break;

			case UcsEncoding.Encoding.ISO_8859_1:
				converter = new UcsConverter_8Bit(Quad.Xlate8Bit_ISO_8859_1);
				break;

			case UcsEncoding.Encoding.UTF:
				// The plain UTF encoding has no converter and raises NonceError.
				throw new NonceError("");

			case UcsEncoding.Encoding.UTF_8:
				converter = new UcsConverter_Utf8();
				break;

			case UcsEncoding.Encoding.UTF_16:
				converter = new UcsConverter_Utf16<UCS_Utf16>();
				break;

			case UcsEncoding.Encoding.UTF_16BE:
				converter = new UcsConverter_Utf16<UCS_Utf16BE>();
				break;

			case UcsEncoding.Encoding.UTF_16LE:
				converter = new UcsConverter_Utf16<UCS_Utf16LE>();
				break;

			case UcsEncoding.Encoding.UTF_32:
				converter = new UcsConverter_Utf32<UCS_Utf32>();
				break;

			case UcsEncoding.Encoding.UTF_32BE:
				converter = new UcsConverter_Utf32<UCS_Utf32BE>();
				break;

			case UcsEncoding.Encoding.UTF_32LE:
				converter = new UcsConverter_Utf32<UCS_Utf32LE>();
				break;

			case UcsEncoding.Encoding.X_AV_UCS:
				converter = new UcsConverter_Ucs<UCS_Ucs4_AV>();
				break;

			case UcsEncoding.Encoding.UCS_2:
				converter = new UcsConverter_Ucs<UCS_Ucs2>();
				break;

			case UcsEncoding.Encoding.UCS_2BE:
				converter = new UcsConverter_Ucs<UCS_Ucs2BE>();
				break;

			case UcsEncoding.Encoding.UCS_2LE:
				converter = new UcsConverter_Ucs<UCS_Ucs2LE>();
				break;

			case UcsEncoding.Encoding.UCS_4:
				converter = new UcsConverter_Ucs<UCS_Ucs4>();
				break;

			case UcsEncoding.Encoding.UCS_4BE:
				converter = new UcsConverter_Ucs<UCS_Ucs4BE>();
				break;

			case UcsEncoding.Encoding.UCS_4LE:
				converter = new UcsConverter_Ucs<UCS_Ucs4LE>();
				break;

			default:
				throw new DomainError("");
		}

		if (ucs == null)
		{
			if (!converter.Set(encAval))
			{
				return -1;
			}

			int count = converter.CountUcs4(ref converter);

			ucs = new OldAval(DT.Ucs, count);

			return converter.CopyToUcs4(ucs.UcsValues);
		}
		else
		{
			int count = converter.CountType(ucs.UcsValues);

			// The allocated type must match what the converter writes; anything other than Zc, Ucs
			// or Int raises SystemError.
			switch (converter.GetAvalcode())
			{
				case DT.Zc:
					encAval = new OldAval(DT.Zc, count);
					break;

				case DT.Ucs:
					encAval = new OldAval(DT.Ucs, count);
					break;

				case DT.Int:
					encAval = new OldAval(DT.Int, count);
					break;

				default:
					throw new SystemError("");
			}

			if (!converter.Set(encAval))
			{
				return -1;
			}

			return converter.CopyFromUcs4(ucs.UcsValues);
		}
	}
}
