/*
 * Implements row lookup for byte (Zc), character, integer, Boolean, floating-point and string
 * arrays, along with the SA setting, SAVE and OPENFILEDIALOG. Each ROWFIND variant picks its case
 * from the ranks of the two arguments. A scalar or vector left against a scalar or vector right
 * gives a single 1 or 0. A scalar or vector left against a matrix right gives one 1/0 flag per
 * right row. A matrix left gives the 1-based number of the first matching left row, or 0, with one
 * such number per right row when the right is also a matrix. The Zc and character variants ignore
 * trailing padding, while the other variants need exact lengths and throw LengthError otherwise.
 * SA values are held as a QuadSa enum on the Apl instance; the setter parses text into it and
 * FormatQuadSa turns it back into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using DT = BrideTo.Data.DT;
using W2 = BrideTo.Data.W2;
using SF = BrideTo.Data.SF;

using OtherIds = System.Int64;

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// Row lookup for Zc byte arrays. Trailing bytes of value 32 are removed from each operand
        /// before comparing, so rows padded to different widths can still match. For a scalar or
        /// vector left, the result is a scalar 1/0 against a scalar or vector right, or a 1/0
        /// vector with one flag per row of a matrix right. For a matrix left, the result is the
        /// 1-based number of the first matching left row against a scalar or vector right, or one
        /// such number per right row against a matrix right, with 0 meaning no match.
        /// </summary>
        private static Aval ROWFINDZC(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result = null;
            // Both arguments are read as flat row-major byte buffers, and matrix rows are cut out
            // with Slice(row * cols, cols).
            Span<byte> leftBytes = avLeft.ZcValues.AsSpan();
            Span<byte> rightBytes = avRight.ZcValues.AsSpan();
            Span<byte> leftSpan, rightSpan;
            int leftRows, leftCols, rightRows, rightCols;

            // The code chooses a case by the left rank first and then by the right rank; a rank
            // above 2 on either side reaches a default that throws RankError.
            switch (avLeft.Rank)
            {
                case 0:
                switch (avRight.Rank)
                {
                    case 0:
                    case 1:
                    // Scalar and vector rights are handled alike: both sides lose their trailing
                    // 32 bytes, then the whole spans are compared to give a scalar 1 or 0.
                    result = new Aval(ByteScalarOrVectorCompareSpan(TrimEndByteVectorSpan(leftBytes, 32), TrimEndByteVectorSpan(rightBytes, 32)) ? 1 : 0);
                    break;

                    case 2:
                    rightRows = avRight.Shape[0];
                    rightCols = avRight.Shape[1];
                    // The result has one int per right row, so a row that is never flagged stays
                    // 0.
                    result = new Aval(new int[rightRows]);
                    leftSpan = TrimEndByteVectorSpan(leftBytes, 32);
                    leftCols = leftSpan.Length;
                    // A trimmed left that is longer than the matrix width can never equal a
                    // trimmed row, so every flag is 0 without scanning; for example, a left with 5
                    // significant bytes against a 3-column matrix gives all zeros.
                    if (rightCols < leftCols)
                    {
                        result.IntValues = Enumerable.Repeat(0, rightRows).ToArray();
                    }
                    else
                    {
                        for (int row = 0; row < rightRows; row++)
                        {
                            // Each right row is trimmed on its own before the comparison, so a row
                            // is flagged 1 when it equals the trimmed left once its own trailing
                            // 32 bytes are gone.
                            rightSpan = rightBytes.Slice(row * rightCols, rightCols);
                            result.UnPickInt(row, ByteScalarOrVectorCompareSpan(leftSpan, TrimEndByteVectorSpan(rightSpan, 32)) ? 1 : 0);
                        }
                    }
                    break;

                    default:
                    throw new RankError("");
                }
                break;

                case 1:
                switch (avRight.Rank)
                {
                    case 0:
                    case 1:
                    result = new Aval(ByteScalarOrVectorCompareSpan(TrimEndByteVectorSpan(leftBytes, 32), TrimEndByteVectorSpan(rightBytes, 32)) ? 1 : 0);
                    break;

                    case 2:
                    rightRows = avRight.Shape[0];
                    rightCols = avRight.Shape[1];
                    result = new Aval(new int[rightRows]);
                    leftSpan = TrimEndByteVectorSpan(leftBytes, 32);
                    // There are three cases, based on the trimmed left length L and the right
                    // width C: when L > C every flag is 0, when L == C full rows are compared
                    // directly, and when L < C each right row is trimmed first.
                    if (leftSpan.Length > rightCols)
                    {
                        result.IntValues = Enumerable.Repeat(0, rightRows).ToArray();
                    }
                    else if (leftSpan.Length == rightCols)
                    {
                        // When L equals C, the untrimmed row already has the left's length, so it
                        // is compared as it stands.
                        for (int row = 0; row < rightRows; row++)
                        {
                            rightSpan = rightBytes.Slice(row * rightCols, rightCols);
                            result.UnPickInt(row, ByteScalarOrVectorCompareSpan(leftSpan, rightSpan) ? 1 : 0);
                        }
                    }
                    else
                    {
                        // When L is below C, each row is trimmed first; for example, a left
                        // holding ab matches a 4-column row holding ab followed by two bytes of
                        // value 32.
                        for (int row = 0; row < rightRows; row++)
                        {
                            rightSpan = rightBytes.Slice(row * rightCols, rightCols);
                            rightSpan = TrimEndByteVectorSpan(rightSpan, 32);
                            result.UnPickInt(row, ByteScalarOrVectorCompareSpan(leftSpan, rightSpan) ? 1 : 0);
                        }
                    }
                    break;

                    default:
                    throw new RankError("");
                }
                break;

                case 2:
                switch (avRight.Rank)
                {
                    case 0:
                    case 1:
                    // With a matrix left and a scalar or vector right, the result is a scalar
                    // holding the 1-based number of the first matching left row, or 0.
                    leftRows = avLeft.Shape[0];
                    leftCols = avLeft.Shape[1];
                    rightSpan = TrimEndByteVectorSpan(rightBytes, 32);
                    // If the trimmed right is wider than the left matrix, no row can match, so the
                    // result stays 0.
                    if (leftCols < rightSpan.Length)
                    {
                        result = new Aval(0);
                    }
                    else if (leftCols == rightSpan.Length)
                    {
                        result = new Aval(0);
                        // Rows are scanned from the top, and the loop stops at the first hit; for
                        // example, left rows ab, cd, cd against a right of cd give 2.
                        for (int row = 0; row < leftRows; row++)
                        {
                            leftSpan = leftBytes.Slice(row * leftCols, leftCols);
                            if (ByteScalarOrVectorCompareSpan(leftSpan, rightSpan))
                            {
                                result = new Aval(row + 1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // When the trimmed right is narrower than the matrix, each left row is
                        // trimmed first so that its padding does not prevent a match.
                        result = new Aval(0);
                        for (int row = 0; row < leftRows; row++)
                        {
                            leftSpan = leftBytes.Slice(row * leftCols, leftCols);
                            leftSpan = TrimEndByteVectorSpan(leftSpan, 32);
                            if (ByteScalarOrVectorCompareSpan(leftSpan, rightSpan))
                            {
                                result = new Aval(row + 1);
                                break;
                            }
                        }
                    }
                    break;

                    case 2:
                    leftRows = avLeft.Shape[0];
                    leftCols = avLeft.Shape[1];
                    rightRows = avRight.Shape[0];
                    rightCols = avRight.Shape[1];
                    // For a matrix against a matrix, the result has one number per right row: the
                    // 1-based number of the first left row equal to it after both are trimmed, or
                    // 0 if there is none.
                    result = new Aval(new int[rightRows]);
                    // Trimmed left rows are kept in leftCache, so each left row is trimmed only
                    // once across all right rows. Rows are added strictly in leftRow order, which
                    // keeps leftCache[k] tied to left row k.
                    List<byte[]> leftCache = new List<byte[]>(leftRows);
                    // maxCached is the highest left row index whose trimmed copy is already in
                    // leftCache; rows beyond it have not been reached by any earlier right row.
                    int maxCached = 0;
                    for (int rightRow = 0; rightRow < rightRows; rightRow++)
                    {
                        rightSpan = rightBytes.Slice(rightRow * rightCols, rightCols);
                        rightSpan = TrimEndByteVectorSpan(rightSpan, 32);
                        for (int leftRow = 0; leftRow < leftRows; leftRow++)
                        {
                            // A left row is trimmed and cached during the first right row, or
                            // later when no earlier right row scanned that far. For example, with
                            // 3 left rows where right row 0 matches left row 0, only row 0 is
                            // cached; right row 1 then reads cache[0] and computes rows 1 and 2.
                            if (rightRow == 0 || leftRow > maxCached)
                            {
                                leftSpan = leftBytes.Slice(leftRow * leftCols, leftCols);
                                leftSpan = TrimEndByteVectorSpan(leftSpan, 32);
                                // ToArray copies the bytes because a Span cannot be stored in a
                                // List.
                                leftCache.Add(leftSpan.ToArray());
                                maxCached = Math.Max(maxCached, leftRow);
                                if (ByteScalarOrVectorCompareSpan(leftSpan, rightSpan))
                                {
                                    result.UnPickInt(rightRow, leftRow + 1);
                                    break;
                                }
                            }
                            else if (ByteScalarOrVectorCompareSpan(leftCache[leftRow], rightSpan))
                            {
                                result.UnPickInt(rightRow, leftRow + 1);
                                break;
                            }
                        }
                    }
                    break;

                    default:
                    throw new RankError("");
                }
                break;

                default:
                throw new RankError("");
            }

            return result;
        }

        /// <summary>
        /// Row lookup for character arrays. It follows the same rank rules and result shapes as the
        /// Zc version, but it works on strings and ignores trailing spaces. Comparisons are
        /// ordinal, so letter case and every other code point must match exactly.
        /// </summary>
        private static Aval ROWFINDCHAR(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result;
            string leftText, rightText;
            int leftRows, leftCols, rightRows, rightCols;

            switch (avLeft.Rank)
            {
                case 0:
                case 1:
                // Trailing spaces are dropped from a scalar or vector left before any comparison,
                // and leftCols is its significant length.
                leftText = avLeft.GetString().TrimEnd(' ');
                leftCols = leftText.Length;
                switch (avRight.Rank)
                {
                    case 0:
                    case 1:
                    // Against a scalar or vector right, both sides are trimmed and the result is a
                    // scalar 1 or 0.
                    return new Aval(leftText.Equals(avRight.GetString().TrimEnd(' '), StringComparison.Ordinal) ? 1 : 0);

                    case 2:
                    rightCols = avRight.Shape[1];
                    result = new Aval(new int[avRight.Shape[0]]);
                    // A left longer than the matrix width matches no row; setting element 0 to 0
                    // leaves the all-zero result unchanged.
                    if (leftCols > rightCols)
                    {
                        result.UnPickInt(0, 0);
                    }
                    else
                    {
                        // Instead of trimming each row, the left is padded with spaces to the
                        // matrix width and compared with the full row text; for example, ab
                        // against a 4-column matrix becomes ab plus two spaces.
                        if (leftCols < rightCols) leftText = leftText.PadRight(rightCols);
                        for (int row = 0; row < avRight.Shape[0]; row++)
                        {
                            rightText = GetCharMatRow(avRight, row);
                            // Every matching row is flagged 1, not only the first one.
                            if (leftText.Equals(rightText, StringComparison.Ordinal)) result.UnPickInt(row, 1);
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 2:
                leftRows = avLeft.Shape[0];
                leftCols = avLeft.Shape[1];
                switch (avRight.Rank)
                {
                    case 0:
                    case 1:
                    // The result is a scalar that starts at 0 and is replaced by the 1-based row
                    // number at the first match.
                    result = new Aval(0);
                    rightText = avRight.GetString().TrimEnd(' ');
                    rightCols = rightText.Length;
                    if (rightCols > leftCols)
                    {
                        result.UnPickInt(0, 0);
                    }
                    else
                    {
                        // The right is trimmed and then padded to the left's width, so it can be
                        // compared with whole left rows without trimming each of them.
                        if (rightCols < leftCols) rightText = rightText.PadRight(leftCols);
                        for (int row = 0; row < leftRows; row++)
                        {
                            leftText = GetCharMatRow(avLeft, row);
                            if (leftText.Equals(rightText, StringComparison.Ordinal))
                            {
                                result.UnPickInt(0, 1 + row);
                                break;
                            }
                        }
                    }
                    return result;

                    case 2:
                    rightRows = avRight.Shape[0];
                    rightCols = avRight.Shape[1];
                    // A matrix against a matrix works as in the Zc version: rows on both sides are
                    // trimmed, left rows are trimmed once and cached in leftRow order, and each
                    // right row gets the 1-based number of its first equal left row, or 0.
                    result = new Aval(new int[rightRows]);
                    List<string> leftCache = new List<string>(avLeft.Shape[0]);
                    int maxCached = 0;
                    for (int rightRow = 0; rightRow < rightRows; rightRow++)
                    {
                        // Each right row is trimmed once, before the inner scan over the left
                        // rows.
                        rightText = GetCharMatRow(avRight, rightRow).TrimEnd(' ');
                        for (int leftRow = 0; leftRow < leftRows; leftRow++)
                        {
                            // A left row is computed and cached during the first right row, or
                            // when no earlier right row scanned this far; maxCached tracks the
                            // furthest row cached so far.
                            if (rightRow == 0 || leftRow > maxCached)
                            {
                                leftText = GetCharMatRow(avLeft, leftRow).TrimEnd(' ');
                                leftCache.Add(leftText);
                                maxCached = Math.Max(maxCached, leftRow);
                                if (leftText.Equals(rightText, StringComparison.Ordinal))
                                {
                                    result.UnPickInt(rightRow, 1 + leftRow);
                                    break;
                                }
                            }
                            else if (leftCache[leftRow].Equals(rightText, StringComparison.Ordinal))
                            {
                                result.UnPickInt(rightRow, 1 + leftRow);
                                break;
                            }
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                default:
                throw new RankError("");
            }
        }

        /// <summary>
        /// Row lookup for integer arrays, where vectors are read through GetIntVecFromBoolOrIntVec
        /// so Boolean vectors are accepted too. Unlike the character versions, nothing is trimmed
        /// or padded, and lengths must agree exactly or a LengthError is thrown.
        /// </summary>
        private static Aval ROWFINDINT(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result;

            switch (avLeft.Rank)
            {
                case 0:
                switch (avRight.Rank)
                {
                    case 0:
                    // For two scalars, the result is 1 if they are equal and 0 otherwise.
                    return new Aval(avLeft.GetInt() == avRight.GetInt() ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(avLeft.GetInt() == avRight.GetInt() ? 1 : 0);

                    case 2:
                    // A scalar left against a matrix needs a one-column matrix; each row's single
                    // item is compared, and every equal row is flagged 1.
                    if (avRight.Shape[1] != 1) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    int value = avLeft.GetInt();
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        if (value == avRight.Pick(row).GetInt()) result.UnPickInt(row, 1);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 1:
                switch (avRight.Rank)
                {
                    case 0:
                    // For a vector left against a scalar right, both are converted to int vectors
                    // and matched as a whole, with no length check beforehand.
                    return new Aval(IntVecMatch(GetIntVecFromBoolOrIntVec(avLeft), GetIntVecFromBoolOrIntVec(avRight)) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(IntVecMatch(GetIntVecFromBoolOrIntVec(avLeft), GetIntVecFromBoolOrIntVec(avRight)) ? 1 : 0);

                    case 2:
                    // The matrix width must equal the left length; the result then holds a 1/0
                    // flag for each right row, marking whether it matches the left vector.
                    if (avRight.Shape[1] != avLeft.Shape[0]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    int[] leftVec = GetIntVecFromBoolOrIntVec(avLeft);
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        result.UnPickInt(row, IntVecMatch(leftVec, GetIntMatRow(avRight, row)) ? 1 : 0);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 2:
                switch (avRight.Rank)
                {
                    case 0:
                    // A scalar right is wrapped as a one-element vector and compared with each
                    // left row; the first match returns its 1-based row number, and no match
                    // returns 0.
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        if (IntVecMatch(GetIntMatRow(avLeft, row), new int[] { avRight.GetInt() })) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 1:
                    // The right vector must be as long as a left row, and the loop returns at the
                    // first equal left row; for example, left rows (1 2), (3 4), (3 4) against a
                    // right of (3 4) give 2.
                    if (avRight.Shape[0] != avLeft.Shape[1]) throw new LengthError("");
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        if (IntVecMatch(GetIntMatRow(avLeft, row), GetIntVecFromBoolOrIntVec(avRight))) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 2:
                    // Both matrices must have the same width; each right row is compared with the
                    // left rows in order and gets the 1-based number of the first equal one, or 0.
                    if (avRight.Shape[1] != avLeft.Shape[1]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int rightRow = 0; rightRow < avRight.Shape[0]; rightRow++)
                    {
                        for (int leftRow = 0; leftRow < avLeft.Shape[0]; leftRow++)
                        {
                            if (IntVecMatch(GetIntMatRow(avLeft, leftRow), GetIntMatRow(avRight, rightRow)))
                            {
                                result.UnPickInt(rightRow, 1 + leftRow);
                                break;
                            }
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                default:
                throw new RankError("");
            }
        }

        /// <summary>
        /// Row lookup for Boolean arrays, comparing bool values through BoolVecMatch. It uses the
        /// same rank rules, exact length checks and result shapes as the integer version.
        /// </summary>
        private static Aval ROWFINDBOOL(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result;

            switch (avLeft.Rank)
            {
                case 0:
                switch (avRight.Rank)
                {
                    case 0:
                    return new Aval(avLeft.GetBool() == avRight.GetBool() ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(avLeft.GetBool() == avRight.GetBool() ? 1 : 0);

                    case 2:
                    // For a scalar left against a one-column matrix, each row's single value is
                    // read with PickBool, and every equal row is flagged 1.
                    if (avRight.Shape[1] != 1) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    bool value = avLeft.GetBool();
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        if (value == avRight.PickBool(row)) result.UnPickInt(row, 1);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 1:
                switch (avRight.Rank)
                {
                    case 0:
                    return new Aval(BoolVecMatch(avLeft.BoolValues, avRight.BoolValues) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(BoolVecMatch(avLeft.BoolValues, avRight.BoolValues) ? 1 : 0);

                    case 2:
                    // Each matrix row is taken with GetBoolMatRow and compared as a whole with the
                    // left vector, giving one 1/0 flag per row.
                    if (avRight.Shape[1] != avLeft.Shape[0]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        result.UnPickInt(row, BoolVecMatch(avLeft.BoolValues, GetBoolMatRow(avRight, row)) ? 1 : 0);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 2:
                switch (avRight.Rank)
                {
                    case 0:
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        // A scalar right is compared through its BoolValues against each left row;
                        // the first matching row gives its 1-based number, and no match gives 0.
                        if (BoolVecMatch(GetBoolMatRow(avLeft, row), avRight.BoolValues)) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[1]) throw new LengthError("");
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        if (BoolVecMatch(GetBoolMatRow(avLeft, row), avRight.BoolValues)) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 2:
                    // For a matrix against a matrix, the widths must agree, and each right row
                    // records the 1-based number of the first equal left row, or 0.
                    if (avRight.Shape[1] != avLeft.Shape[1]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int rightRow = 0; rightRow < avRight.Shape[0]; rightRow++)
                    {
                        for (int leftRow = 0; leftRow < avLeft.Shape[0]; leftRow++)
                        {
                            if (BoolVecMatch(GetBoolMatRow(avLeft, leftRow), GetBoolMatRow(avRight, rightRow)))
                            {
                                result.UnPickInt(rightRow, 1 + leftRow);
                                break;
                            }
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                default:
                throw new RankError("");
            }
        }

        /// <summary>
        /// Row lookup for floating-point arrays, using the same rank rules as the integer and
        /// Boolean versions. Comparisons go through DoubleVecMatch, which takes the Apl instance
        /// and Aval operands, so bool, int and double vectors are first converted with
        /// GetDoubleVecFromBoolOrIntOrDoubleVec.
        /// </summary>
        private static Aval ROWFINDDOUBLE(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result;

            switch (avLeft.Rank)
            {
                case 0:
                switch (avRight.Rank)
                {
                    case 0:
                    // For a scalar against a scalar, both operands are passed directly to
                    // DoubleVecMatch.
                    return new Aval(DoubleVecMatch(apl, avLeft, avRight) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(DoubleVecMatch(apl, avLeft, avRight) ? 1 : 0);

                    case 2:
                    // A scalar left is matched against each row of a one-column matrix, and every
                    // matching row is flagged 1.
                    if (avRight.Shape[1] != 1) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        if (DoubleVecMatch(apl, avLeft, GetDoubleMatRow(avRight, row))) result.UnPickInt(row, 1);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 1:
                switch (avRight.Rank)
                {
                    case 0:
                    return new Aval(DoubleVecMatch(apl, avLeft, avRight) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(DoubleVecMatch(apl, GetDoubleVecFromBoolOrIntOrDoubleVec(avLeft), GetDoubleVecFromBoolOrIntOrDoubleVec(avRight)) ? 1 : 0);

                    case 2:
                    if (avRight.Shape[1] != avLeft.Shape[0]) throw new LengthError("");
                    // The result is an Int vector with one element per right row, each set to 1
                    // when that row matches the converted left vector.
                    result = new Aval(DT.Int, new int[] { avRight.Shape[0] });
                    Aval leftVec = GetDoubleVecFromBoolOrIntOrDoubleVec(avLeft);
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        result.UnPickInt(row, DoubleVecMatch(apl, leftVec, GetDoubleMatRow(avRight, row)) ? 1 : 0);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 2:
                switch (avRight.Rank)
                {
                    case 0:
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        // The scalar right is rebuilt as a double Aval and matched against each
                        // left row; the first match returns its 1-based number.
                        if (DoubleVecMatch(apl, GetDoubleMatRow(avLeft, row), new Aval(avRight.GetDouble()))) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[1]) throw new LengthError("");
                    // The right must be as long as a left row; the first left row that matches
                    // returns its 1-based number, and otherwise the result is 0.
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        Aval leftRowVec = GetDoubleMatRow(avLeft, row);
                        Aval rightVec = GetDoubleVecFromBoolOrIntOrDoubleVec(avRight);
                        if (DoubleVecMatch(apl, leftRowVec, rightVec)) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 2:
                    // For a matrix against a matrix, the widths must be equal, and each right row
                    // gets the 1-based number of the first matching left row, or 0.
                    if (avRight.Shape[1] != avLeft.Shape[1]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int rightRow = 0; rightRow < avRight.Shape[0]; rightRow++)
                    {
                        for (int leftRow = 0; leftRow < avLeft.Shape[0]; leftRow++)
                        {
                            if (DoubleVecMatch(apl, GetDoubleMatRow(avLeft, leftRow), GetDoubleMatRow(avRight, rightRow)))
                            {
                                result.UnPickInt(rightRow, 1 + leftRow);
                                break;
                            }
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                default:
                throw new RankError("");
            }
        }

        /// <summary>
        /// Row lookup for arrays of strings, comparing elements ordinally through StringVecMatch or
        /// Equals. The rank rules, length checks and result shapes are the same as in the integer
        /// version.
        /// </summary>
        private static Aval ROWFINDSTRING(Apl apl, Aval avLeft, Aval avRight)
        {
            Aval result;

            switch (avLeft.Rank)
            {
                case 0:
                switch (avRight.Rank)
                {
                    case 0:
                    // For a scalar against a scalar, the two strings are compared ordinally.
                    return new Aval(avLeft.GetString().Equals(avRight.GetString(), StringComparison.Ordinal) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(avLeft.GetString().Equals(avRight.GetString(), StringComparison.Ordinal) ? 1 : 0);

                    case 2:
                    if (avRight.Shape[1] != 1) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    // For a scalar left against a one-column matrix, StringValues[row] is that
                    // row's only element, and every equal row is flagged 1.
                    string value = avLeft.GetString();
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        if (value.Equals(avRight.StringValues[row], StringComparison.Ordinal)) result.UnPickInt(row, 1);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 1:
                switch (avRight.Rank)
                {
                    case 0:
                    return new Aval(StringVecMatch(avLeft.StringValues, avRight.StringValues) ? 1 : 0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[0]) throw new LengthError("");
                    return new Aval(StringVecMatch(avLeft.StringValues, avRight.StringValues) ? 1 : 0);

                    case 2:
                    if (avRight.Shape[1] != avLeft.Shape[0]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    for (int row = 0; row < avRight.Shape[0]; row++)
                    {
                        // Each matrix row is taken with GetStringMatRow and matched as a whole
                        // against the left's strings, giving a 1/0 flag per row.
                        result.UnPickInt(row, StringVecMatch(avLeft.StringValues, GetStringMatRow(avRight, row)) ? 1 : 0);
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                case 2:
                switch (avRight.Rank)
                {
                    case 0:
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        // A scalar right is matched through its StringValues against each left
                        // row; the first match returns its 1-based number, and otherwise the
                        // result is 0.
                        if (StringVecMatch(GetStringMatRow(avLeft, row), avRight.StringValues)) return new Aval(1 + row);
                    }
                    return new Aval(0);

                    case 1:
                    if (avRight.Shape[0] != avLeft.Shape[1]) throw new LengthError("");
                    // This returns a scalar, like the other kinds: 0 for no match, or the 1-based
                    // index of the matching row.
                    result = new Aval(0);
                    for (int row = 0; row < avLeft.Shape[0]; row++)
                    {
                        if (StringVecMatch(GetStringMatRow(avLeft, row), avRight.StringValues))
                        {
                            result.UnPickInt(0, 1 + row);
                            return result;
                        }
                    }
                    return result;

                    case 2:
                    if (avRight.Shape[1] != avLeft.Shape[1]) throw new LengthError("");
                    result = new Aval(new int[avRight.Shape[0]]);
                    // For a matrix against a matrix, left rows are scanned in order for each right
                    // row, and the 1-based number of the first equal one is stored, or 0 if there
                    // is none.
                    for (int rightRow = 0; rightRow < avRight.Shape[0]; rightRow++)
                    {
                        for (int leftRow = 0; leftRow < avLeft.Shape[0]; leftRow++)
                        {
                            if (StringVecMatch(GetStringMatRow(avLeft, leftRow), GetStringMatRow(avRight, rightRow)))
                            {
                                result.UnPickInt(rightRow, 1 + leftRow);
                                break;
                            }
                        }
                    }
                    return result;

                    default:
                    throw new RankError("");
                }

                default:
                throw new RankError("");
            }
        }

        /// <summary>
        /// Reading the SA value returns its text form; passing doThrow as true means an undefined
        /// value raises SaValueError instead of returning text.
        /// </summary>
        [DevStatus(

        Q.SA, "CodeBy: Morgan", "CodeBy: Casey", "Done"
        , "Need to resolve some **FIXME** item(s)"
        )]
        internal static Aval SA(Apl apl)
        {
            return FormatQuadSa(apl.QuadSa, true);
        }

        /// <summary>
        /// Converts a QuadSa value to a character vector. Undefined either throws SaValueError or,
        /// when doThrow is false, returns that error's message as text. Null gives an empty vector,
        /// and the four named states give their uppercase names, which are the same words the
        /// setter accepts.
        /// </summary>
        public static Aval FormatQuadSa(QuadSa sa, bool doThrow)
        {
            switch (sa)
            {
                case QuadSa.Undefined:
                if (doThrow) throw new SaValueError("");
                // The text comes from the message of a new SaValueError, so what is shown matches
                // whatever message that error type carries.
                return Aval.MakeChars(new SaValueError("").Message, true);

                case QuadSa.Null:
                return Aval.MakeChars("", true);

                case QuadSa.Clear:
                return Aval.MakeChars("CLEAR", true);

                case QuadSa.Exit:
                return Aval.MakeChars("EXIT", true);

                case QuadSa.Off:
                return Aval.MakeChars("OFF", true);

                case QuadSa.Error:
                return Aval.MakeChars("ERROR", true);

                default: // *** NOT REACHED ***
                throw new SystemError($"Unexpected Quad.FormatQuadSa() value = {(int)sa}");
            }
        }

        /// <summary>
        /// Sets the SA value from an argument. A null argument makes it Undefined, and an empty
        /// vector makes it Null. Otherwise, the argument must be a rank-1 Char or Zc vector:
        /// leading white space is dropped, trailing white space and diamond characters are dropped,
        /// and what remains must be exactly EXIT, CLEAR, OFF or ERROR in uppercase, or a
        /// DomainError is thrown.
        /// </summary>
        internal static void SA(Apl apl, Aval av)
        {
            if (av == null)
            {
                apl.QuadSa = QuadSa.Undefined;
                return;
            }

            // Only vectors are accepted; a scalar or a matrix raises RankError even when it holds
            // valid text.
            if (av.Rank != 1) throw new RankError("");

            if (av.Type != DT.Char && av.Type != DT.Zc) throw new DomainError("");

            int length = av.Nelm;

            // An empty vector is the only way to set Null, and it is checked before any text is
            // read.
            if (length == 0)
            {
                apl.QuadSa = QuadSa.Null;
                return;
            }

            Chars value = av.GetChars(false,false);
            int start = 0;
            int end = value.Length;

            // Skips leading white space; start reaches end when the text is all white space.
            while (start < end && Parser.IsWhite(value[start]))
            {
                start++;
            }

            int i = end - 1;
            // Walks back from the end past white space and U+22C4 diamonds, stopping no lower than
            // start. For example, two spaces, OFF, a space, a diamond and a space give start 2 and
            // i 4, so length is 3 and s is OFF.
            while (i > start && (Parser.IsWhite(value[i]) || value[i] == '\u22C4'))
            {
                i--;
            }

            // For all-white text, start equals end and i is end - 1, so length is 0, s is empty,
            // and the matching below fails with a DomainError.
            length = (i - start) + 1;
            string s = value.Substring(start, length);

            // Matching is case-sensitive, so exit or Exit falls through to a DomainError.
            if (length == 4 && s == "EXIT")
            {
                apl.QuadSa = QuadSa.Exit;
            }
            else if (length == 5 && s == "CLEAR")
            {
                apl.QuadSa = QuadSa.Clear;
            }
            else if (length == 3 && s == "OFF")
            {
                apl.QuadSa = QuadSa.Off;
            }
            else if (length == 5 && s == "ERROR")
            {
                apl.QuadSa = QuadSa.Error;
            }
            else
            {
                throw new DomainError("");
            }
        }

        /// <summary>
        /// Builds the symbol entry for SA by wrapping the given QDef in a SymDefQuadVar inside a
        /// SymQuadSA.
        /// </summary>
        internal static SymQuad SA(string name, QDef qdef)
        {
            return new SymQuadSA(name, new SymDefQuadVar(qdef));
        }

        /// <summary>
        /// SAVE passes its arguments to QuadSave with Q.SAVE, so the plain save option is used; the
        /// left argument may be null.
        /// </summary>
        [DevStatus(

        Q.SAVE, "CodeBy: Morgan", "Done"
        , "Need to resolve some **FIXME** item(s)"
        )]
        internal static BrideTo.Data.Aval SAVE(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right)
        {
            return QuadSave(apl, left, right, Q.SAVE);
        }

        /// <summary>
        /// Shared by SAVE and other ops codes. It validates both arguments before anything is
        /// saved, reads an optional RESET keyword from the left and a file name from the right,
        /// then hands them to a new WsMgr. It returns null, giving no result value.
        /// </summary>
        internal static BrideTo.Data.Aval QuadSave(Apl apl, BrideTo.Data.Aval left, BrideTo.Data.Aval right, Q ops)
        {
            bool reset = false;

            if (left != null)
            {
                // The left argument must be character data, either a vector or a matrix with at
                // most one row.
                if (left.Rank > 2 || left.Rank < 1) throw new RankError("");
                if (left.Rank == 2 && left.Shape[0] > 1) throw new LengthError("");
                if (!left.IsChar()) throw new DomainError("");
            }

            if (right.Rank > 2) throw new RankError("");
            // The right argument must be non-empty character data of rank at most 2, and a matrix
            // may hold at most one row.
            if (right.Nelm == 0) throw new LengthError("");
            if (right.Rank == 2 && right.Shape[0] > 1) throw new LengthError("");
            if (!right.IsChar()) throw new DomainError("");

            if (left != null)
            {
                Chars ts = left.GetChars(true, false).TrimWhite();
                // After white space is trimmed, the left must spell RESET in any letter case, so
                // reset with surrounding spaces is accepted; anything else, including blank text,
                // is a DomainError.
                if (ts.Length == 0 || ts.ToString().ToUpperInvariant() != "RESET")
                {
                    throw new DomainError("");
                }

                reset = true;
            }

            Chars filename = right.GetChars(false, false);
            // When PathCase is on, the file name is kept exactly, including any surrounding white
            // space; otherwise it is trimmed.
            if (!apl.aplSysState.PathCase)
            {
                filename = filename.TrimWhite();
            }

            // A new WsMgr is created for each call and bound to this Apl instance.
            WsMgr wsMgr = new WsMgr(apl);

            // SAVE uses the save option; any other ops value passed in uses load, PSAVE with its
            // functions protected.
            wsMgr.Save(filename.ToString(), ops == Q.SAVE ? WsMgr.SaveOpts.save : ops == Q.PSAVE ? WsMgr.SaveOpts.load | WsMgr.SaveOpts.Protected : WsMgr.SaveOpts.load, reset);

            return null;
        }

        /// <summary>
        /// Shows a file-open dialog through the Apl instance's OnShowWpfDialog handler, passing the
        /// right argument; the left argument is not read. When IsCpc is set, the call is refused
        /// with a DomainError before any dialog is requested.
        /// </summary>
        [DevStatus(

        Q.OPENFILEDIALOG, "CodeBy: Riley"
        )]
        internal static Aval OPENFILEDIALOG(Apl apl, Aval avLeft, Aval avRight)
        {
            if (apl.cpcInfo.IsCpc) throw new DomainError($"⎕OpenFileDialog is not supported in a CPC");
            return apl.OnShowWpfDialog("OpenFileDialog", avRight);
        }

    }
}
