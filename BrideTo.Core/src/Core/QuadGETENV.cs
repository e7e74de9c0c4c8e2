/*
 * Supplies helpers for index-origin adjustment, the ⎕STRING documentation text and ⎕STRING
 * sorting. The sort helpers read a left argument of strings into lists of keys and a right
 * argument into an order letter and an optional collating string. They encode strings as integer
 * code vectors ranked by that collating string, and they sort stably while also reporting the
 * permutation. All members are static and keep no state; the only interpreter setting read is ⎕IO.
 */
namespace BrideTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using BrideTo.Data;

    internal partial class Quad
    {
        /// <summary>
        /// Converts a zero-based index to the current ⎕IO but leaves -1 unchanged: with ⎕IO 1, 3
        /// becomes 4 while -1 stays -1.
        /// </summary>
        internal static Aval ReturnIndexWithIO(Apl apl, int index)
        {
            if (index != -1)
                index += apl.QuadIO;
            return new Aval(index);
        }

        /// <summary>
        /// Joins the lines of QuadStringDoc with CR LF and returns them as one character vector.
        /// </summary>
        internal static Aval GetQuadStringDoc(Apl apl)
        {
            return new Aval(string.Join("\r\n", QuadStringDoc).ToCharArray());
        }

        /// <summary>
        /// permutation[k] is the input position of output[k]: for ["c","a","b"] in ordinal order,
        /// permutation is [1,2,0] and output is ["a","b","c"]. An empty input returns two empty
        /// lists before the comparer is checked, so a null comparer throws only for non-empty
        /// input.
        /// </summary>
        private static void SortWithIndices<T>(List<T> input, out List<T> output, out List<int> permutation, IComparer<T> comparer)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (input.Count == 0)
            {
                output = new List<T>();
                permutation = new List<int>();
                return;
            }

            if (comparer == null)
                throw new ArgumentNullException("comparer");

            // OrderBy is a stable sort, so equal items keep their input order (as ⍋ and ⍒ need).
            var idx = Enumerable.Range(0, input.Count).OrderBy(i => input[i], comparer).ToArray();
            var inArray = idx.Select(i => input[i]).ToArray();

            output = inArray.ToList();
            permutation = idx.ToList();
        }

        /// <summary>
        /// The left argument must be of string type. A scalar gives one list holding one string,
        /// and a vector gives one list holding all its strings. Higher ranks give one list per row
        /// after the trailing axes are collapsed. A right argument of length 2 or 3 sets sortOrder
        /// from element 1 and, for length 3, customCompareList from element 2. Element 0 is not
        /// read, and other lengths or ranks raise errors.
        /// </summary>
        private static void GetSortArgs(Apl apl, Aval avLeft, Aval avRight, out string sortOrder, out List<List<string>> ListStringLists, out string customCompareList)
        {
            if (avLeft == null)
                throw new ValenceError("⎕STRING: Sort: left argument");

            if (avLeft.Type != DT.String)
                throw new DomainError("⎕STRING: Sort: left argument");

            ListStringLists = [];

            switch (avLeft.Rank)
            {
                case 0:
                    {
                        ListStringLists.Add([avLeft.StringValues[0]]);
                        break;
                    }

                case 1:
                    {
                        List<string> mainCol = [];
                        mainCol.AddRange(avLeft.StringValues);
                        ListStringLists.Add(mainCol);
                        break;
                    }

                default:
                    {
                        int nCols = 0;
                        // A shape of 2 3 4 becomes 2 12 here, so the loop yields two lists of
                        // twelve strings each, read row-major.
                        avLeft = QuadStringReshapeWhenRankOver2(apl, avLeft, out nCols);

                        for (int r = 0; r < avLeft.Shape[0]; r++)
                        {
                            List<string> mainCol = [];
                            for (int c = 0; c < avLeft.Shape[1]; c++)
                            {
                                mainCol.Add(avLeft.StringValues[c + r * avLeft.Shape[1]]);
                            }
                            ListStringLists.Add(mainCol);
                        }

                        break;
                    }
            }

            // These defaults stand for a character array, a scalar, or a one-element vector.
            customCompareList = "";
            sortOrder = "A";
            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    // Do nothing and go with defaults
                    break;

                case DT.String:
                case DT.Aval:
                    switch (avRight.Rank)
                    {
                        case 0:
                            // Just go with defaults, no flags supplied
                            break;

                        case 1:
                            switch (avRight.Shape[0])
                            {
                                case 1:
                                    // Just go with defaults, no flags supplied
                                    break;

                                case 2:
                                case 3:
                                    // Only the first letter of the trimmed, uppercased text
                                    // counts, so "descending" and "d" both give "D", while "x"
                                    // raises a DomainError.
                                    sortOrder = avRight.Pick(1).GetString().Trim().ToUpperInvariant();
                                    if (string.IsNullOrWhiteSpace(sortOrder))
                                        throw new DomainError("⎕STRING: sortOrder");

                                    sortOrder = sortOrder.Substring(0, 1);
                                    if (sortOrder != "A" && sortOrder != "D")
                                        throw new DomainError("⎕STRING: sortOrder");

                                    if (avRight.Shape[0] == 3)
                                        customCompareList = avRight.Pick(2).GetString();
                                    break;

                                default:
                                    throw new LengthError("⎕STRING: Sort: right argument");
                            }
                            break;

                        default:
                            throw new RankError("⎕STRING: Sort: right argument");
                    }
                    break;

                default:
                    throw new DomainError("⎕STRING: Sort: right argument");
            }
        }

        /// <summary>
        /// Returns arguments of rank below 2 unchanged, with nCols set to 0. Otherwise it reshapes
        /// to a matrix whose rows are the first axis and whose columns are the product of all other
        /// axes, and that product is also returned in nCols.
        /// </summary>
        private static Aval QuadStringReshapeWhenRankOver2(Apl apl, Aval aval, out int nCols)
        {
            nCols = 0;
            if (aval.Rank < 2)
                return aval;

            Aval avShape = new(DT.Int, new int[] { 2 });
            avShape.UnPick(0, new Aval(aval.Shape[0]));
            int cols = 1;
            for (int d = 1; d < aval.Shape.Length; d++)
            {
                cols *= aval.Shape[d];
            }
            avShape.UnPick(1, new Aval(cols));
            nCols = cols;
            return Prim.Reshape(apl, avShape, aval);
        }

        /// <summary>
        /// Codes each character by its first position in ccList, and codes any character absent
        /// from ccList as ccList.Length, so it ranks after every listed one. With ccList "ba", the
        /// string "abc" becomes [1,0,2].
        /// </summary>
        private static List<int[]> GetIntVectArrayFromStringVect(string[] sV, string ccList)
        {
            int nCc = ccList.Length;
            Dictionary<char, int> ccIndex = [];
            for (int i = 0; i < nCc; i++)
            {
                char ch = ccList[i];
                if (!ccIndex.ContainsKey(ch))
                    ccIndex.Add(ch, i);
            }

            List<int[]> result = [];
            foreach (string s in sV)
            {
                int[] codes = new int[s.Length];
                for (int i = 0; i < s.Length; i++)
                {
                    char ch = s[i];
                    if (ccList.Contains(ch))
                        codes[i] = ccIndex[ch];
                    else
                        codes[i] = nCc;
                }
                result.Add(codes);
            }
            return result;
        }

        /// <summary>
        /// Encodes each key list in turn, keeping the order of the lists.
        /// </summary>
        private static List<List<int[]>> GetListIntVectArrayFromListStringList(List<List<string>> listStringList, string ccList)
        {
            List<List<int[]>> result = [];
            foreach (List<string> stringList in listStringList)
            {
                result.Add(GetIntVectArrayFromStringVect(stringList.ToArray(), ccList));
            }
            return result;
        }
    }
}
