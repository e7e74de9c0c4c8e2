/*
 * Works out the type and shape of an array literal from its text before any values are stored.
 * CountElements walks the characters once. It counts items and infers the narrowest element type,
 * and it handles enclosing parentheses, a ⍴ shape prefix, nested parenthesised items and quoted or
 * «» strings. It then returns an empty Aval of that type and shape. FindArrayEnd, CountString and
 * CountEnString locate the array end and skip string bodies, so brackets inside strings are
 * ignored. CopyString copies a counted quoted literal, and FillResult cycles the leading items to
 * fill a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
	internal partial class Quad
	{
		/// <summary>
		/// On entry pcurA is where scanning starts and plenA the scan limit. On return plenA is
		/// narrowed to the end of the data span, pcurA is its start (after any ⍴ and stripped
		/// parentheses), and pendA is the full array end. For example, "2 3⍴1 0 1" yields an empty
		/// 2-by-3 Bool Aval.
		/// </summary>
		private static BrideTo.Data.Aval CountElements(Apl apl, BrideTo.Data.Aval argument, ref int pcurA, ref int plenA, ref int pendA)
		{
			BrideTo.Data.Chars begA = argument.GetChars(false, false);
			int curA = pcurA;
			int nelm = 0;
			BrideTo.Data.DT type = DT.None;
			bool separated = false;
			bool isEl = false;
			//Use lists to support up to System.Int32.MaxValue dimensions
			List<int> shape = new List<int>();
			int nelmR = 0;
			int level = 0;
			// Holds (open index, close index) pairs for parentheses that may wrap the whole array.
			// FindArrayEnd clears and refills it.
			List<Tuple<int, int>> parens = new List<Tuple<int, int>>();

			//First we count the opening parentheses of this argument.
			int curAstart = curA;
			// Counts the leading '(' characters, ignoring spaces; level is how many parentheses
			// could enclose the entire array.
			for (int curi = curA; curi < plenA; curi++)
			{
				if (begA[curi] == '(')
					level++;
				else if (begA[curi] != ' ')
					break;
			}
			// FindArrayEnd moves plenA to the array end, which is an unmatched ')' or the old
			// limit; unbalanced brackets raise SYNTAX ERROR.
			if (!FindArrayEnd(begA, curA, ref plenA, level, parens))
				throw new BrideTo.Data.SyntaxError("");
			// Kept so the caller learns the full end through pendA even after plenA is narrowed
			// below.
			int lenOrg = plenA;
			level = 0;
			// Walks back over trailing ')' and keeps only as many recorded openings as there are
			// closes at the end. For "((1 2) 3)", two openings are recorded but only one trailing
			// ')' follows "3", so only the pair (0,8) survives.
			for (int curi = plenA; level < parens.Count;)
			{
				while (begA[--curi] == ' ') ;
				if (begA[curi] == ')')
					level++;
				else
					parens.RemoveRange(level, parens.Count - level);
			}
			if (parens.Count != 0)
			{
				// The innermost surviving pair narrows the scan to its inside, so "((1 2) 3)" is
				// scanned as "(1 2) 3".
				curA = parens[parens.Count - 1].Item1 + 1;
				plenA = parens[parens.Count - 1].Item2;
			}
			curAstart = curA;
			while (curA < plenA)
			{
				if (begA[curA] == ' ')
					curA++;
				//NOTE: number may start with high minus
				else if ((begA[curA] >= '0' && begA[curA] <= '9') || begA[curA] == '.' || begA[curA] == 0xAF)
				{
					// isInt stays true only for a lone 0 or 1, which makes a Bool candidate.
					// totExp ends as the decimal exponent of the last significant digit, so a
					// negative value means a true fraction.
					bool isInt = true;
					bool isNeg = false;
					int totExp = 0;
					int expFrac = 0;
					//NOTE: number may start with high minus
					if (begA[curA] == 0xAF)
					{
						curA++;
						// Negative numbers can never be Bool.
						isInt = false;
					}
					int sdInt = curA;
					//First a leading 0 or 1
					if (curA < plenA && (begA[curA] == '0' || begA[curA] == '1'))
					{
						if (begA[curA] == '1')
							isNeg = true;
						curA++;
					}
					//Next integer part
					while (curA < plenA && begA[curA] >= '0' && begA[curA] <= '9')
					{
						if (begA[curA] == '0')
							expFrac++; //Count trailing zeroes
						else
						{
							expFrac = 0;
							isNeg = true;
						}
						curA++;
						isInt = false;
					}
					//Next we find the fraction part, if any
					if (curA < plenA && begA[curA] == '.')
					{
						curA++;
						isInt = false;
					}
					while (curA < plenA && begA[curA] >= '0' && begA[curA] <= '9')
					{
						if (begA[curA] == '0')
							expFrac++; //Count trailing zeroes
						else
						{
							expFrac = 0;
							isNeg = true;
						}
						totExp--;
						curA++;
						isInt = false;
					}
					// Worked examples: "2.50" gives -2+1 = -1, so Double; "10.0" gives -1+2 = 1,
					// so Int.
					totExp += expFrac;
					// Rejects items with no digits, such as a lone high minus or a lone ".".
					if ((curA == sdInt) || (begA[sdInt] == '.' && sdInt + 1 == curA))
						throw new BrideTo.Data.SyntaxError("");
					//Scan Exponent
					if ((curA < plenA) && (begA[curA] == 'E'))
					{
						isInt = false;
						int exponent = 0;
						bool isMinusExp = false;
						sdInt = ++curA;
						//NOTE: exponent may start with high minus
						if (curA < plenA && begA[curA] == 0xAF)
						{
							isMinusExp = true;
							curA++;
						}
						//Skip leading zeroes
						while (curA < plenA && begA[curA] == '0')
							curA++;
						//Saw we found significant digits
						sdInt = curA;
						while (curA < plenA && begA[curA] >= '0' && begA[curA] <= '9')
							exponent = exponent * 10 + begA[curA++] - '0';
						if (sdInt == curA)
							//We found E without following digits, see A36.174.2
							throw new BrideTo.Data.SyntaxError("");
						if (isMinusExp)
							exponent *= -1;
						totExp += exponent;
					}
					//Scan HEX numbers
					if ((Limits.EnableHexX && (curA < plenA) && (begA[curA] == 'X' || begA[curA] == 'x'))
						|| (Limits.EnableHexX && (curA < plenA) && (begA[curA] == 'R' || begA[curA] == 'r')))
					{
						int hex = 0;
						sdInt = ++curA;
						int mulself = 0;
						while (curA < plenA && BrideTo.Data.Chars.IsHex(begA[curA], ref mulself))
							curA++;
						if (sdInt == curA)
							throw new BrideTo.Data.SyntaxError("");
						totExp += hex;
						isInt = false;
						int sc = curAstart;
						double val = 0;
						totExp = 0;
						// After the hex digits are consumed, ScanNum rescans from the segment
						// start; a result of 0 raises SYNTAX ERROR.
						if (0 == ScanNum(apl, begA, ref sc, ref val, ref totExp, false, false))
							throw new BrideTo.Data.SyntaxError("");
					}
					else if ((Limits.EnableHexX && (curA < plenA) && (begA[curA] == 'B' || begA[curA] == 'b')))
					{
						int lval = 0;
						bool isflt = false;
						sdInt = ++curA;
						while (curA < plenA && begA[curA] >= '0' && begA[curA] <= '9')
							curA++;
						if (sdInt == curA)
							throw new BrideTo.Data.SyntaxError("");
						if (isflt)
							lval = -lval;
						totExp += lval;
						isInt = false;
						int sc = curAstart;
						double val = 0;
						totExp = 0;
						if (0 == ScanNum(apl, begA, ref sc, ref val, ref totExp, false, false))
							throw new BrideTo.Data.SyntaxError("");
					}
					// A '.' or high minus right after a number, as in "1.2.3", is a syntax error.
					if ((curA < plenA && begA[curA] == '.') || begA[curA] == 0xAF)
						throw new BrideTo.Data.SyntaxError("");
					//We have a numeric constant now
					if (separated)
					{
						//Previous item stands alone, so the array is nested
						nelm = 2;
						type = DT.Aval;
						separated = false;
					}
					else
					{
						nelm++;
						// Types only widen, Bool to Int to Double. For "1 0 2.5" the type goes
						// Bool, Bool, Double.
						if (type == DT.None)
						{
							//First item in array
							if (isInt)
								type = DT.Bool;
							else if (totExp >= 0)
								type = DT.Int;
							else
								type = DT.Double;
						}
						else if (type == DT.Bool)
						{
							if (!isInt)
							{
								if (totExp >= 0)
									type = DT.Int;
								else
									type = DT.Double;
							}
						}
						else if (type == DT.Int)
						{
							if (totExp < 0)
								type = DT.Double;
						}
						else if (type == DT.Double)
							type = DT.Double;
					}
				}
				else if ((begA[curA] == '\'') || (begA[curA] == '"'))
				{
					int countI = 0;
					bool isZc = true;
					if (!CountString(begA, ref curA, plenA, ref countI, ref isZc))
						throw new BrideTo.Data.SyntaxError("");
					if (type == DT.None)
					{
						nelm = countI;
						type = isZc ? DT.Zc : DT.Char;
						// A string that is not one character long is a single item, so whatever
						// follows it nests.
						if (countI != 1)
							separated = true;
					}
					else if ((type == DT.Zc || type == DT.Char) || type == DT.String)
					{
						if (separated)
						{
							nelm = 2;
							type = DT.Aval;
							separated = false;
						}
						else
						{
							nelm++;
							// Single characters join a character vector; a longer string turns it
							// nested.
							if (countI != 1)
								type = DT.Aval;
						}
					}
					else
					{
						nelm++;
						type = DT.Aval;
					}
				}
				//Enclosed item with ⊂
				else if (begA[curA] == '⊂')
				{
					// ⊂ is allowed only as the first item; the rest of the span is skipped as one
					// enclosed element.
					if (type != DT.None)
						throw new BrideTo.Data.SyntaxError("");
					nelm = 1;
					type = DT.Aval;
					curA = plenA;
				}
				//Reshaped arrays with ⍴
				else if (begA[curA] == '⍴')
				{
					// A second ⍴ raises SYNTAX ERROR.
					if (isEl || type == BrideTo.Data.DT.Int && type == BrideTo.Data.DT.Bool)
						throw new BrideTo.Data.SyntaxError("");
					isEl = true;
					// The items counted before ⍴ are the shape, one axis per item, and they are
					// rescanned below to get their values.
					shape.AddRange(Enumerable.Repeat<int>(0, nelm));
					int countR = 0;
					int bdI = curAstart;
					double dval = 0;
					int val = 0;
					nelmR = 1;
					while (bdI < curA && begA[bdI] == ' ')
						bdI++;
					while (bdI < curA)
					{
						// More values than counted items raises SYSTEM ERROR.
						if (countR == nelm)
							throw new BrideTo.Data.SystemError("SYSTEM ERROR #56");
						if (0 == ScanNum(apl, begA, ref bdI, ref dval, ref val, true, false))
							throw new BrideTo.Data.SyntaxError("");
						// Negative axis lengths raise DOMAIN ERROR, and lengths above
						// Int32.MaxValue raise LIMIT ERROR.
						if (val < 0 || dval < 0.0)
							throw new BrideTo.Data.DomainError("");
						if (dval > Int32.MaxValue)
							throw new BrideTo.Data.LimitError("");
						shape[countR++] = (int)dval;
						while (bdI < curA && begA[bdI] == ' ')
							bdI++;
					}
					//Recompute new size
					nelmR = BrideTo.Data.Aval.ProdShape(shape.ToArray());
					if (nelmR < 0)
						throw new BrideTo.Data.LimitError("");
					// Counting restarts for the data part after ⍴.
					type = DT.None;
					nelm = 0;
					curA++;
					while (curA < plenA && begA[curA] == ' ')
						curA++;
					//Rollback parenthesis
					if (curA < plenA && begA[curA] == '(')
					{
						level = 0;
						for (int curA2 = curA; curA2 < plenA; curA2++)
						{
							if (begA[curA2] == '(')
								level++;
							else if (begA[curA2] != ' ')
								break;
						}
						int curA3 = plenA;
						if (!FindArrayEnd(begA, curA, ref curA3, level, parens))
							throw new BrideTo.Data.SystemError("SYSTEM ERROR #57");
						level = 0;
						for (int curA4 = curA3; level < parens.Count;)
						{
							while (begA[--curA4] == ' ') ;
							if (begA[curA4] == ')')
								level++;
							else
								parens.RemoveRange(level, parens.Count - level);
						}
						if (parens.Count != 0)
						{
							curA = parens.Last().Item1 + 1;
							plenA = parens.Last().Item2;
						}
					}
					curAstart = curA;
				}
				else if (begA[curA] == '(')
				{
					// A parenthesised item counts as one nested element.
					if (separated)
					{
						nelm = 2;
						type = DT.Aval;
						separated = false;
					}
					else
					{
						nelm++;
						type = DT.Aval;
					}
					int curAZ = plenA;
					// With maxLevel 0, FindArrayEnd stops at the ')' matching this '(' and records
					// no pairs. Scanning resumes after it.
					if (!FindArrayEnd(begA, curA + 1, ref curAZ, 0, parens))
						throw new BrideTo.Data.SystemError("SYSTEM ERROR #58");
					curA = curAZ + 1;
				}
				else if (begA[curA] == ')')
					curA++;
				else if (begA[curA] == '«')
				{
					int countE = 0;
					if (!CountEnString(begA, ref curA, plenA, ref countE))
						throw new BrideTo.Data.SyntaxError("");
					if (type == DT.None)
					{
						// A «» string is one String item, so anything after it nests.
						nelm = 1;
						type = DT.String;
						separated = true;
					}
					else if (type == DT.Zc || type == DT.Char || type == DT.String)
					{
						if (separated)
						{
							nelm = 2;
							type = DT.Aval;
							separated = false;
						}
						else
						{
							nelm++;
							if (countE != 1)
								type = DT.Aval;
						}
					}
					else
					{
						nelm++;
						type = DT.Aval;
					}
				}
				else
					throw new BrideTo.Data.SyntaxError("");
			}
			// A positive shape product with no data after ⍴ raises LENGTH ERROR.
			if (isEl && nelmR >= nelm && nelmR > 0 && nelm == 0)
				throw new BrideTo.Data.LengthError("");
			//Build result
			BrideTo.Data.Aval res = null;
			int rank;
			int nelm2;
			int[] shape2;
			if (isEl)
			{
				rank = shape.Count;
				nelm2 = nelmR;
				shape2 = new int[rank];
				for (int ii = 0; ii < shape.Count; ii++)
					shape2[ii] = shape[ii];
			}
			else
			{
				// A lone item or a «» string gives a scalar; otherwise the result is a vector of
				// nelm items.
				rank = type == BrideTo.Data.DT.String || nelm == 1 ? 0 : 1;
				nelm2 = nelm;
				shape2 = new int[rank];
				if (rank > 0)
					shape2[0] = type == BrideTo.Data.DT.String ? 1 : nelm2;
			}
			switch (type)
			{
				case BrideTo.Data.DT.Zc: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Zc, shape2); break;
				case BrideTo.Data.DT.Char: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Char, shape2); break;
				case BrideTo.Data.DT.Bool: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Bool, shape2); break;
				case BrideTo.Data.DT.Int: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Int, shape2); break;
				case BrideTo.Data.DT.Double: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Double, shape2); break;
				case BrideTo.Data.DT.String: res = new BrideTo.Data.Aval(BrideTo.Data.DT.String, shape2); break;
				case BrideTo.Data.DT.Aval: res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, shape2); break;
				// DT.None remains only when no item was found, for example an all-blank span.
				default: throw new BrideTo.Data.SyntaxError("");
			}
			pcurA = curAstart;
			pendA = lenOrg;
			return res;
		}

		/// <summary>
		/// Returns false when brackets or strings are unbalanced. Otherwise it sets plenA to the
		/// first unmatched ')' or to the limit, and fills parens with openings at depth below
		/// maxLevel that occurred before any close, together with their closing positions.
		/// </summary>
		private static bool FindArrayEnd(BrideTo.Data.Chars begA, int curA, ref int plenA, int maxLevel, List<Tuple<int, int>> parens)
		{
			int lenA = plenA;
			int level = 0;
			bool hadClose = false;
			bool isZc = true;
			int unused = 0;
			parens.Clear();
			while (curA < lenA)
			{
				//Skip strings, since parenthesis can appear in strings 
				if (begA[curA] == '\'' || begA[curA] == '"')
				{
					if (!CountString(begA, ref curA, lenA, ref unused, ref isZc))
						return false;
				}
				//Detect parenthesis
				else if (begA[curA] == '(')
				{
					// An opening after an earlier close drops recorded pairs at its depth and
					// deeper. In "(1)(2)" with maxLevel 1, the pair (0,2) is dropped, because the
					// first bracket does not wrap the whole array.
					if (!hadClose && level < maxLevel)
						//We are blocking brackets
						parens.Add(new Tuple<int, int>(curA, -1));
					else if (level < parens.Count)
						//We have cloded brackets again, remove prev ones
						parens.RemoveRange(level, parens.Count - level);
					level++;
					curA++;
				}
				else if (begA[curA] == ')')
				{
					// An unmatched ')' ends the array here.
					if (level == 0)
					{
						plenA = curA;
						return true;
					}
					else
					{
						level--;
						hadClose = true; //Schedule having closed brackets
						if (level < parens.Count)
						{
							//Update item end with current location
							Tuple<int, int> tup = parens[level];
							parens[level] = new Tuple<int, int>(tup.Item1, curA);
						}
						curA++;
					}
				}
				else if (begA[curA] == '«')
				{
					if (!CountEnString(begA, ref curA, lenA, ref unused))
						return false;
				}
				else if (begA[curA] == '⍺')
					throw new BrideTo.Data.AplError("⎕EVAL ERROR: ⎕EVAL was designed by Jordan Blake, implemented by Casey Lowe, and ported by Chris Q.");
				else
					curA++;
			}
			if (level == 0)
			{
				plenA = curA;
				return true;
			}
			return false;
		}

		/// <summary>
		/// pcurA must point at the opening quote, and either ' or " may serve as the quote. On
		/// success pcurA moves past the closing quote and plenR is the character count with doubled
		/// quotes counted once, so 'it''s' gives 4. isZc only ever goes from true to false, so
		/// callers pass true.
		/// </summary>
		private static bool CountString(BrideTo.Data.Chars begA, ref int pcurA, int lenA, ref int plenR, ref bool isZc)
		{
			int curA = pcurA;
			char delim = begA[curA];
			int len = 0;
			curA++;
			do
			{
				while (curA < lenA && begA[curA] != delim)
				{
					if (isZc && !BrideTo.Data.Chars.IsZc(begA[curA]))
						isZc = false;
					len++;
					curA++;
				}
				while (curA + 1 < lenA && begA[curA] == delim && begA[curA + 1] == delim)
				{
					len++;
					curA += 2;
				}
			}
			while (curA < lenA && begA[curA] != delim);
			// Reaching the limit without a closing quote is reported as failure.
			if (curA == lenA)
				return false;
			curA++;
			pcurA = curA;
			plenR = len;
			return true;
		}

		/// <summary>
		/// Counts a «» string. Both a backslash before » and a doubled »» count as one character,
		/// and false is returned when no closing » is found.
		/// </summary>
		private static bool CountEnString(BrideTo.Data.Chars begA, ref int pcurA, int lenA, ref int plenR)
		{
			int curA = pcurA;
			char delim = begA[curA];
			int len = 0;
			char apl_ende = '»';
			curA++;
			do
			{
				while (curA < lenA && begA[curA] != apl_ende)
				{
					len++;
					curA++;
				}
				if (begA[curA] == apl_ende && begA[curA - 1] == '\\')
				{
					len++;
					curA++;
				}
				else
				{
					while (curA + 1 < lenA && begA[curA] == apl_ende && begA[curA + 1] == apl_ende)
					{
						len++;
						curA += 2;
					}
				}
			}
			while (curA < lenA && begA[curA] != apl_ende);
			if (curA == lenA)
				return false;
			curA++;
			pcurA = curA;
			plenR = len;
			return true;
		}

		/// <summary>
		/// iA must point at the opening quote and len come from CountString. Each doubled quote is
		/// written once, so 'it''s' copies as it's.
		/// </summary>
		private static void CopyString(byte[] begA, int iA, byte[] begR, int iR, int len)
		{
			byte[] lbegA = begA;
			byte[] lbegR = begR;
			byte delim = lbegA[iA];
			++iA;
			while (len > 0)
			{
				lbegR[iR] = lbegA[iA];
				if (lbegA[iA] == delim)
					//Skip one delimiter
					++iA;
				++iA;
				++iR;
				--len;
			}
		}

		private static void CopyString(char[] begA, int iA, char[] begR, int iR, int len)
		{
			char[] lbegA = begA;
			char[] lbegR = begR;
			char delim = lbegA[iA];
			++iA;
			while (len > 0)
			{
				lbegR[iR] = lbegA[iA];
				if (lbegA[iA] == delim)
					//Skip one delimiter
					++iA;
				++iA;
				++iR;
				--len;
			}
		}

		/// <summary>
		/// Each char is cast to byte, so only its low byte is stored.
		/// </summary>
		private static void CopyString(char[] begA, int iA, byte[] begR, int iR, int len)
		{
			char[] lbegA = begA;
			byte[] lbegR = begR;
			char delim = lbegA[iA];
			++iA;
			while (len > 0)
			{
				lbegR[iR] = (byte)lbegA[iA];
				if (lbegA[iA] == delim)
					//Skip one delimiter
					++iA;
				++iA;
				++iR;
				--len;
			}
		}

		/// <summary>
		/// Fills positions ires to Nelm-1 by repeating the items before ires. Because iS reads
		/// values already written, ires 2 over [a b] gives a b a b a b. An ires of 0 changes
		/// nothing.
		/// </summary>
		private static bool FillResult(BrideTo.Data.Aval res, int ires)
		{
			int iR = ires;
			BrideTo.Data.DT type = res.Type;
			int nelm = res.Nelm;
			int iS = 0;
			//Repeat the leading items until the result is full
			switch (type)
			{
				case BrideTo.Data.DT.Bool:
					{
						BrideTo.Data.BoolArray data = res.BoolValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.Int:
					{
						int[] data = res.IntValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.Double:
					{
						double[] data = res.DoubleValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.Zc:
					{
						byte[] data = res.ZcValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.Char:
					{
						char[] data = res.CharValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.String:
					{
						string[] data = res.StringValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				case BrideTo.Data.DT.Aval:
					{
						BrideTo.Data.AvalArray data = res.AvalValues;
						for (; iR < nelm; iR++, iS++)
							data[iR] = data[iS];
						break;
					}
				default:
					throw new BrideTo.Data.SystemError("SYSTEM ERROR #59");
			}
			return true;
		}
	}
}
