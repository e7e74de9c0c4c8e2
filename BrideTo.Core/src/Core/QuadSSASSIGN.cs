using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Replaces items of a delimited text variable in place. The left argument is a text such
        /// as "V[2 4-6]". The right argument is a delimited list of new values, one for each index.
        /// The variable's first character is its delimiter.
        /// </summary>
        [DevStatus(Q.SSASSIGN, "CodeBy: Alex")]
        internal static Aval SSASSIGN(Apl apl, Aval avLeft, Aval avRight)
        {
            #region left Args
            // Extrtact name of Avar to change, counting brackets.
            var varExpression = avLeft.GetString();
            var idx = varExpression.IndexOf("[");
            // The name must come before "[". An expression starting with "[" is a syntax error.
            if (idx <= 0) throw new SyntaxError();
            var varName = varExpression.Substring(0, idx).Trim();
            if (varName.Length == 0) throw new SyntaxError();

            // getting a string with variable name to change components
            Aval avToChange = apl.ParseName(varName, ParseNameFlags.Throw | ParseNameFlags.AllowQuad).GetAval(apl) ?? throw new ValueError();
            var varString = avToChange.GetString();
            // Finding the delimiter. Delimiter is first character of string
            var delim = varString.Length == 0 ? "" : varString.Substring(0, 1);
            // spliting having removed the delimiter; an empty text has no items
            var varValues = varString.Length == 0 ? [] : varString.Substring(1).Split(delim);

            // counting the brackets. must be more than one, but we will take past the first ]
            if (idx == varExpression.Length - 1) 
                throw new LengthError();
            varExpression = varExpression.Substring(1 + idx);
            idx = varExpression.IndexOf("]");
            if (idx <= 0) throw new SyntaxError();

            // after removing the [, we will again remove the ], and trim
            var indexExpression = varExpression.Substring(0, idx).Trim();
            if (indexExpression.Length == 0) throw new SyntaxError();

            // we may still have a - with a space on the left indicating to include
            // the item indexed, but by the rule it should not indicate such
            for (var i = 0; i < indexExpression.Length;)
            {

                // A space before "-" is deleted, so "4 -6" becomes the range "4-6" instead of
                // index 4 followed by a negative number.
                if (indexExpression[i] == '-' && i > 0 && indexExpression[i - 1] == ' ')
                {
                    indexExpression = indexExpression.Remove(i - 1, 1);
                    i--;
                }
                else i++;
            }
            // In between [ ] we may have a list (with a space or comma as delimiter) of element
            // numberings (0 or 1 as indicated by Qio or the system) and ranges (indicated by a -)
            // So we need to build a list indicating the elements we need to replace in the value string
            // Time to make a good guess what they want. First, we look for signs to split up a
            // a full range indexExpression into pieces. We will save thse pieces as strings 
            // if they appear to be in good order.
            var indexList = new List<string>();
            var singleDatum = new List<char>();
            var datumPiece = "";
            char ch;

            for (var i = 0; i < indexExpression.Length; i++)
            {
                ch = indexExpression[i];
                // Only digits, "-", commas and spaces are allowed inside the brackets. Any other
                // character is a domain error.
                if ('-' == ch || (ch >= '0' && ch <= '9'))
                    singleDatum.Add(ch);
                else
                    if (',' == ch || ' ' == ch)
                    {
                        datumPiece = new string(singleDatum.ToArray());
                        // A piece ending in "-" is kept open across the separator. This way "4- 6"
                        // still collects into "4-6".
                        if (!string.IsNullOrWhiteSpace(datumPiece) && datumPiece[datumPiece.Length - 1] != '-')
                        {
                            indexList.Add(datumPiece);
                            singleDatum = new List<char>();
                        }

                    }
                    else
                        // Apl line block of none of the above
                        throw new DomainError();
            }

            datumPiece = new string(singleDatum.ToArray());
            if (!string.IsNullOrWhiteSpace(datumPiece) && datumPiece[datumPiece.Length - 1] != '-')
            indexList.Add(datumPiece);

            var indexes = new List<int>();

            for (var i = 0; i < indexList.Count; i++)
            {
                var str = indexList[i];
                if (str.Contains("-"))
                {
                    if (str[str.Length -1] == '-')
                        throw new DomainError();

                    // A range must have exactly two numbers. Reversed bounds are accepted, so
                    // "6-4" gives 4, 5, 6.
                    var parts = str.Split('-', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 2)
                        throw new DomainError();
                    if (!int.TryParse(parts[0], out var iLow))
                        throw new DomainError();
                    if (!int.TryParse(parts[1], out var iHigh))
                        throw new DomainError();
                    if (iLow <= iHigh)
                        indexes.AddRange(Enumerable.Range(iLow, 1 + iHigh - iLow));
                    else
                        indexes.AddRange(Enumerable.Range(iHigh, 1 + iLow - iHigh));
                }
                else
                {
                    if (!int.TryParse(str, out var index))
                        throw new DomainError();
                    indexes.Add(index);
                }
            }

            // adjust each index entry for the APL IO zero
            for (var i = 0; i < indexes.Count; i++)
            {
                // Indexes are converted to zero-based using ⎕IO, so with ⎕IO=1 the index 2 selects
                // varValues[1].
                indexes[i] = indexes[i] - apl.QuadIO;
            }
            #endregion

            #region right Args
            var valueExpression = avRight.GetString();
            // values to replace
            if (valueExpression.Length == 0)
                throw new SyntaxError();

            // Like the variable, the right argument's first character is its delimiter: "/x/y"
            // gives x and y.
            var newValues = valueExpression.Substring(1).Split(valueExpression.Substring(0, 1)).ToList();

            // if there is nothing to index, return immediately
            if (indexes.Count == 0 || newValues.Count == 0)
            {
                return null;
            }

            // ensure that the # of elements to replace is the same as the numbr of items
            // to substitute
            if (indexes.Count != newValues.Count)
                throw new LengthError();

            #endregion

            #region Calculate new variable value

            // Not to beat it to death, but who knows what the user is indicating to replace
            // We take the leftmost occurrance to replace so delete any later ones
            // Expression value used. Work left to right starting with the second
            for (var i = 1; i < indexes.Count; i++)
            {
                // A zero or greater value will indicate an index to use to determin the leftmost
                var idx1 = indexes.Slice(0, i).IndexOf(indexes[i]);
                if (idx1 < 0)
                    continue;

                newValues[idx1] = newValues[i];
                indexes.RemoveAt(i);
                newValues.RemoveAt(i);
                // Start all over again
                i--;
            }

            // The bounds check runs after duplicates are removed, so no partial write happens when
            // an index is out of range.
            if (indexes.Any(e => e < 0 || e > varValues.Length - 1))
                throw new IndexError();

            // save them all over,, Make sure the an empty element is still there for the variable
            // refilled
            for (var i = 0; i < indexes.Count; i++)
            {
                varValues[indexes[i]] = newValues[i];
            }

            #endregion

            #region save changed variable

            // The variable is rebuilt with its original delimiter. It keeps STRING type if it had
            // it, and becomes a char vector otherwise.
            varString = delim + string.Join(delim, varValues);
            if (avToChange.Type == DT.String)
                avToChange = new Aval(varString);
            else
                avToChange = Aval.MakeChars(varString);

            apl.ParseName(varName, ParseNameFlags.Throw | ParseNameFlags.AllowQuad).SetAval(apl, avToChange);

            return null;

            #endregion
        }
    }
}
