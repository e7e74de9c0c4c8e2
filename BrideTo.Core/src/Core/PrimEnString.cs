/*
 * Converts character data into strings. A scalar or vector becomes one string, and a higher-rank
 * array becomes an array of strings, one per row along the last axis. Unicode code points go
 * through EnStringUcs, so values above U+FFFF become surrogate pairs. Nested arrays are converted
 * item by item by recursion, and any other type is returned unchanged.
 */
using System.Text;
using BrideTo.Data;
using static BrideTo.Data.Aval;

namespace BrideTo.Core
{
    public partial class Prim
    {
        [DevStatus(MNF.EnString, "CodeBy: Chris", "Done", "TestBy: Robin")]
        internal static Aval EnString(Apl apl, Aval right)
        {
            try
            {
                switch (right.Type)
                {
                    case DT.Zc:
                    case DT.Char:
                        {
                            var chars = right.AsChar();
                            var rank = right.Rank;
                            Aval aval;
                            // Rank 0 or 1 yields a single string of all Nelm characters, so an
                            // empty vector gives an empty string.
                            if (rank <= 1)
                            {
                                var s = new string(chars, 0, right.Nelm);
                                aval = new Aval(s);
                            }
                            else
                            {
                                // v is the last-axis length, and row y starts at offset y×v. For a
                                // 2 3 character matrix v is 3, so the two strings take characters
                                // 0–2 and 3–5; the result shape comes from SplitShape(-1).
                                var v = right.Shape[rank - 1];
                                aval = new Aval(DT.String, right.SplitShape(-1));
                                var nelm = aval.Nelm;
                                var a = aval.StringValues;
                                for (int x = 0, y = 0; y < nelm; x += v, y++)
                                {
                                    a[y] = new string(chars, x, v);
                                }
                            }
                            return aval;
                        }
                    case DT.Ucs:
                        {
                            var chars = right.UcsValues;
                            var rank = right.Rank;
                            Aval aval;
                            if (rank <= 1)
                            {
                                var s = EnStringUcs(chars, 0, right.Nelm);
                                aval = new Aval(s);
                            }
                            else
                            {
                                var v = right.Shape[rank - 1];
                                aval = new Aval(DT.String, right.SplitShape(-1));
                                var nelm = aval.Nelm;
                                var a = aval.StringValues;
                                for (int x = 0, y = 0; y < nelm; x += v, y++)
                                {
                                    a[y] = EnStringUcs(chars, x, v);
                                }
                            }
                            return aval;
                        }
                    case DT.Aval:         // nested: convert each element
                        var result = new Aval(DT.Aval, right.Shape);
                        var size1 = right.Nelm;
                        // Each item is converted by a recursive call, so strings at any depth
                        // inside a nested array are converted; IpDemote then runs on the filled
                        // result.
                        for (var x1 = 0; x1 < size1; x1++) result.UnPick(x1, EnString(apl, right.Pick(x1)));
                        result.IpDemote();
                        return result;
                }
                return right;
            }
            catch (System.OutOfMemoryException)
            {
                // Running out of memory while building a large result is reported as an APL limit
                // error instead of the runtime exception.
                throw new LimitError();
            }
        }

        /// <summary>
        /// Builds a string from count code points starting at offset. Values up to 0xFFFF are cast
        /// to one char each, while a value such as 0x1F600 takes the other branch and adds two
        /// chars.
        /// </summary>
        internal static string EnStringUcs(uint[] chars, int offset, int count)
        {
            StringBuilder sb = new();
            while ((count -= 1) >= 0)
            {
                uint val = chars[offset++];
                if (val <= 0xFFFF)
                {
                    sb.Append((char)val);
                }
                else
                {
                    // Non-BMP code point: emit as a surrogate pair.
                    // Replace any invalid code point with U+FFFD rather than throwing.
                    try { sb.Append(char.ConvertFromUtf32((int)val)); }
                    catch { sb.Append('\uFFFD'); }
                }
            }
            return sb.ToString();
        }
    }
}
