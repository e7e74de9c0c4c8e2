/*
 * Builds a text table of the result types recorded for one DSF entry across every pair of left and
 * right data types. It also runs the element loops for the DIVIDE primitive, both dyadic and
 * monadic, and the dyadic EQUAL loops whose left operand is Zc or Char. Each loop method takes the
 * left, right and result values as untyped objects and unwraps them with typed accessors,
 * BoolReader or BoolWriter. It then calls a per-element helper whose suffix names the operand and
 * result types. In the dyadic methods the Conf flags pick one of three shapes: both operands
 * element by element, the right operand's first element reused, or the left operand's first
 * element reused. vRes must already be allocated at the result length, because these methods only
 * fill it.
 */
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Data.Extensions;
using System;
using System.Text;
namespace BrideTo.Core;

using DT = Data.DT;

/// <summary>
/// Primitive functions: development detail, divide, equal
/// </summary>
public partial class Prim
{
    #region Dev
    /// <summary>
    /// Returns null when no left/right pair has any entry. Otherwise it returns a grid with left
    /// types as rows and right types as columns, keeping only the rows and columns that have at
    /// least one entry. dsfType is cast to int and used as the first index into dsTails, so its
    /// value must fall within that array's first dimension.
    /// </summary>
    internal static string DevDetail(DSF dsfType)
    {
        // Header text of the label column. Its length of 9 seeds fw, so the label column is never
        // narrower than the title.
        string title = "Arg Types";
        // Becomes true at the first non-empty cell and decides whether anything is returned.
        bool any = false;
        int dsTailIndex = (int)dsfType;
        // rowUsed and colUsed let types that never appear be dropped, so an unused type adds
        // neither a row nor a column.
        bool[] rowUsed = new bool[nDT];
        bool[] colUsed = new bool[nDT];
        string[] rowNames = new string[nDT];
        string[] colNames = new string[nDT];
        // Holds the comma-joined type names for each cell, or null where the pair has no entry.
        // The null is tested later to decide whether the cell is padded blank.
        string[,] rr = new string[nDT, nDT];
        // Per-column width, grown by the column header and by every cell in that column. fw plays
        // the same role for the label column.
        int[] rc = new int[nDT];
        // Running width of the label column. It is passed by reference each time a row label is
        // built, so it carries the widest label across all rows.
        int fw = title.Length;

        for (int r = 0; r < nDT; r++)
            for (int c = 0; c < nDT; c++)
            {
                // Each character of tails is handled on its own below. An empty or null string
                // means this left/right pair has no entry and is skipped.
                string tails = dsTails[dsTailIndex, r, c];
                if (!string.IsNullOrEmpty(tails))
                {
                    any = true;
                    rowUsed[r] = true;
                    colUsed[c] = true;
                    // The label is rebuilt for every non-empty cell in row r, with the same text
                    // each time. Casting the index back to DT prints the enum member's name
                    // between ** markers.
                    rowNames[r] = UpdateWidth($"⍺ **{(BrideTo.Data.DT)r}**", ref fw);
                    // The column header's width feeds rc[c], the same counter the cells use. The
                    // column therefore ends up wide enough for both its header and its longest
                    // cell.
                    colNames[c] = UpdateWidth($"⍵ **{(BrideTo.Data.DT)c}**", ref rc[c]);
                    foreach (var t in tails)
                    {
                        // Only the display name is kept; the other two outputs of Gen.Type are
                        // discarded.
                        Gen.Type(t, out string name, out _, out _);
                        // The first name is stored alone and later names are appended after ", ".
                        // For example, names A then B give "A, B". The width is passed again with
                        // the growing string, so rc[c] reflects the final joined text.
                        if (rr[r, c] == null)
                        {
                            rr[r, c] = UpdateWidth(name, ref rc[c]);
                        }
                        else
                        {
                            rr[r, c] = UpdateWidth(rr[r, c] + ", " + name, ref rc[c]);
                        }
                    }
                }
            }
        // Returning null instead of an empty table tells the caller there is nothing to show for
        // this dsfType.
        if (!any)
        {
            return null;
        }
        // r1 accumulates the whole table. r2 builds the dashed separator in step with the header,
        // so both lines get the same columns with the same widths.
        StringBuilder r1 = new StringBuilder();
        StringBuilder r2 = new StringBuilder();
        // Every line starts with three spaces and a bar, and the label cell is padded to fw. For
        // example, if the longest row label is 12 characters, the title is padded from 9 to 12.
        r1.Append($"   |{title.PadRight(fw)}");
        r2.Append($"   |{new string('-', fw)}");

        // Only used columns are emitted, in DT index order, and the data rows below use the same
        // test and order, which keeps every bar aligned.
        for (int c = 0; c < nDT; c++)
        {
            if (colUsed[c])
            {
                r1.Append($"|{colNames[c].PadRight(rc[c])}");
                r2.Append($"|{new string('-', rc[c])}");
            }
        }
        // The header line is closed with its final bar through AppendNL, and the finished
        // separator then follows it.
        r1.AppendNL("|");
        r1.AppendNL(r2?.ToString() + "|");
        // Rows are written in DT index order, skipping types with no entry as a left operand.
        for (int r = 0; r < nDT; r++)
            if (rowUsed[r])
            {
                r1.Append($"   |{rowNames[r].PadRight(fw)}");
                for (int c = 0; c < nDT; c++)
                    if (colUsed[c])
                    {
                        // A pair with no entry inside a used row and column becomes spaces of the
                        // column's width, so the following bars stay in place.
                        if (rr[r, c] is not null)
                        {
                            r1.Append($"|{rr[r, c].PadRight(rc[c])}");
                        }
                        else
                        {
                            r1.Append($"|{new string(' ', rc[c])}");
                        }
                    }
                r1.AppendNL("|");
            }
        return r1.ToString();
    }
    #endregion

    /// <summary>
    /// Both operands are Boolean and the result is double. BoolReader hands out values in sequence,
    /// so each loop calls GetNextBool once per target element in index order. With Extend clear,
    /// both operands supply target.Length elements.
    /// </summary>
    private static void Dyadic_DIVIDE_Bool_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        // Conf is a bit set. Extend clear means the operands are paired element by element; the
        // two branches below handle a single-element operand.
        if ((conf & Conf.Extend) == 0) // normal
        {
            BoolReader left = new(vLeft);
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbbd(left.GetNextBool(), right.GetNextBool());
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            BoolReader left = new(vLeft);
            // Only element 0 of the right operand is read and reused. For example, left 1 0 1 with
            // right 1 calls DIVIDEbbd(1,1), DIVIDEbbd(0,1) and DIVIDEbbd(1,1).
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbbd(left.GetNextBool(), right);
            }
        }
        else
        {
            // When SameLeft is clear under Extend, the left operand's first element is paired with
            // every right value instead.
            bool left = _Bool(vLeft)[0];
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbbd(left, right.GetNextBool());
            }
        }
    }
    /// <summary>
    /// The int right operand is indexed directly by i, so in the normal branch it must hold at
    /// least target.Length elements, while the Boolean left is read sequentially.
    /// </summary>
    private static void Dyadic_DIVIDE_Bool_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            BoolReader left = new(vLeft);
            int[] right = _Int(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbid(left.GetNextBool(), right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            BoolReader left = new(vLeft);
            // A single int divisor is read once and reused for every Boolean left value.
            int right = _Int(vRight)[0];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbid(left.GetNextBool(), right);
            }
        }
        else
        {
            bool left = _Bool(vLeft)[0];
            int[] right = _Int(vRight);
            // The loop is bounded by right.Length and writes target at the same indices, so target
            // must be at least as long as right.
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEbid(left, right[i]);
            }
        }
    }
    /// <summary>
    /// Same three-branch layout as the Boolean/int case, with double right values passed to
    /// DIVIDEbdd.
    /// </summary>
    private static void Dyadic_DIVIDE_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            BoolReader left = new(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbdd(left.GetNextBool(), right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            BoolReader left = new(vLeft);
            // The right operand's first double is reused against each left bit in turn.
            double right = _Double(vRight)[0];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbdd(left.GetNextBool(), right);
            }
        }
        else
        {
            bool left = _Bool(vLeft)[0];
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEbdd(left, right[i]);
            }
        }
    }
    /// <summary>
    /// A Boolean left with an Aval right gives an Aval result. The apl argument reaches the
    /// per-element helper here, unlike the numeric-only cases.
    /// </summary>
    private static void Dyadic_DIVIDE_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            BoolReader left = new(vLeft);
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                // Each slot of target receives whatever Aval DIVIDEbaaA returns for the pair.
                target[i] = DIVIDEbaaA(left.GetNextBool(), right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            BoolReader left = new(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEbaaA(left.GetNextBool(), right, apl);
            }
        }
        else
        {
            // The single left bit is read once through _Bool instead of a BoolReader, since only
            // element 0 is needed.
            bool left = _Bool(vLeft)[0];
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEbaaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Int left and Boolean right. In the normal branch the int array is indexed by i while the
    /// bits come from the reader in the same order.
    /// </summary>
    private static void Dyadic_DIVIDE_Int_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            int[] left = _Int(vLeft);
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEibd(left[i], right.GetNextBool());
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            int[] left = _Int(vLeft);
            bool right = _Bool(vRight)[0];
            // In the SameLeft branch the loop is bounded by left.Length, and the single right bit
            // from element 0 is reused.
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEibd(left[i], right);
            }
        }
        else
        {
            // The left int is fixed and the right bits are read in sequence up to target.Length.
            int left = _Int(vLeft)[0];
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEibd(left, right.GetNextBool());
            }
        }
    }
    /// <summary>
    /// The target is a double array even though both operands are int, so each DIVIDEiid result is
    /// stored as a double.
    /// </summary>
    private static void Dyadic_DIVIDE_Int_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            int[] left = _Int(vLeft);
            int[] right = _Int(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEiid(left[i], right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            int[] left = _Int(vLeft);
            // Element 0 of the right is the shared divisor. For example, left 6 8 with right 2
            // calls DIVIDEiid(6,2) and DIVIDEiid(8,2).
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEiid(left[i], right);
            }
        }
        else
        {
            // Element 0 of the left is the shared dividend for every right value.
            int left = _Int(vLeft)[0];
            int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEiid(left, right[i]);
            }
        }
    }
    /// <summary>
    /// Int left and double right, with a double result. It follows the same three shapes as the
    /// other numeric divides.
    /// </summary>
    private static void Dyadic_DIVIDE_Int_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            int[] left = _Int(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEidd(left[i], right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            int[] left = _Int(vLeft);
            // Only the first right double is read and used as the divisor of every left element.
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEidd(left[i], right);
            }
        }
        else
        {
            int left = _Int(vLeft)[0];
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEidd(left, right[i]);
            }
        }
    }
    /// <summary>
    /// Int left and Aval right produce an Aval result, with apl passed to each element call.
    /// </summary>
    private static void Dyadic_DIVIDE_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            int[] left = _Int(vLeft);
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEiaaA(left[i], right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            int[] left = _Int(vLeft);
            // One right Aval, taken from element 0, is reused against every left int.
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEiaaA(left[i], right, apl);
            }
        }
        else
        {
            int left = _Int(vLeft)[0];
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEiaaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Double left and Boolean right, with the bits drawn from the reader in index order in two of
    /// the three branches.
    /// </summary>
    private static void Dyadic_DIVIDE_Double_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            double[] left = _Double(vLeft);
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEdbd(left[i], right.GetNextBool());
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            double[] left = _Double(vLeft);
            // The right bit is read once from element 0 and reused for every left double.
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEdbd(left[i], right);
            }
        }
        else
        {
            double left = _Double(vLeft)[0];
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEdbd(left, right.GetNextBool());
            }
        }
    }
    /// <summary>
    /// Double left and int right, with a double result from DIVIDEdid per element.
    /// </summary>
    private static void Dyadic_DIVIDE_Double_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            double[] left = _Double(vLeft);
            int[] right = _Int(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEdid(left[i], right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            double[] left = _Double(vLeft);
            // Element 0 of the right int array is the shared divisor for every left double.
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEdid(left[i], right);
            }
        }
        else
        {
            double left = _Double(vLeft)[0];
            int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEdid(left, right[i]);
            }
        }
    }
    /// <summary>
    /// Both operands and the result are double arrays, and each pair goes through DIVIDEddd.
    /// </summary>
    private static void Dyadic_DIVIDE_Double_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        double[] target = _Double(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            double[] left = _Double(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEddd(left[i], right[i]);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            double[] left = _Double(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEddd(left[i], right);
            }
        }
        else
        {
            // The left's first double is paired with each right element, bounded by right.Length.
            double left = _Double(vLeft)[0];
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEddd(left, right[i]);
            }
        }
    }
    /// <summary>
    /// Double left and Aval right give an Aval result, with apl handed to DIVIDEdaaA.
    /// </summary>
    private static void Dyadic_DIVIDE_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            double[] left = _Double(vLeft);
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEdaaA(left[i], right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            double[] left = _Double(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEdaaA(left[i], right, apl);
            }
        }
        else
        {
            double left = _Double(vLeft)[0];
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEdaaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Aval left and Boolean right give an Aval result. The bits are consumed from the reader once
    /// per element.
    /// </summary>
    private static void Dyadic_DIVIDE_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            AvalArray left = _Aval(vLeft);
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEabaA(left[i], right.GetNextBool(), apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            AvalArray left = _Aval(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEabaA(left[i], right, apl);
            }
        }
        else
        {
            // The single left Aval from element 0 is reused while right bits are read up to
            // target.Length.
            Aval left = _Aval(vLeft)[0];
            BoolReader right = new(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEabaA(left, right.GetNextBool(), apl);
            }
        }
    }
    /// <summary>
    /// Aval left and int right, with each pair passed with apl to DIVIDEaiaA.
    /// </summary>
    private static void Dyadic_DIVIDE_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            AvalArray left = _Aval(vLeft);
            int[] right = _Int(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEaiaA(left[i], right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            AvalArray left = _Aval(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEaiaA(left[i], right, apl);
            }
        }
        else
        {
            Aval left = _Aval(vLeft)[0];
            int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEaiaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Aval left and double right, with each Aval result stored directly into the target slot.
    /// </summary>
    private static void Dyadic_DIVIDE_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            AvalArray left = _Aval(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEadaA(left[i], right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            AvalArray left = _Aval(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEadaA(left[i], right, apl);
            }
        }
        else
        {
            Aval left = _Aval(vLeft)[0];
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEadaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Both operands are Aval arrays, and each pair is passed with apl to DIVIDEaaaA.
    /// </summary>
    private static void Dyadic_DIVIDE_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            AvalArray left = _Aval(vLeft);
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = DIVIDEaaaA(left[i], right[i], apl);
            }
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            AvalArray left = _Aval(vLeft);
            // Only the right's first Aval is read and reused for every left element.
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
            {
                target[i] = DIVIDEaaaA(left[i], right, apl);
            }
        }
        else
        {
            Aval left = _Aval(vLeft)[0];
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++)
            {
                target[i] = DIVIDEaaaA(left, right[i], apl);
            }
        }
    }
    /// <summary>
    /// Single-operand form, so there is no Conf and no pairing. Bits are read in order and each
    /// becomes one double through DIVIDEbd.
    /// </summary>
    private static void Monadic_DIVIDE_Bool_Double(Apl apl, object vRight, object vRes)
    {
        BoolReader right = new(vRight);
        double[] target = _Double(vRes);
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = DIVIDEbd(right.GetNextBool());
        }
    }
    /// <summary>
    /// Each int of the operand is mapped through DIVIDEid into the double target at the same index.
    /// </summary>
    private static void Monadic_DIVIDE_Int_Double(Apl apl, object vRight, object vRes)
    {
        int[] right = _Int(vRight);
        double[] target = _Double(vRes);
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = DIVIDEid(right[i]);
        }
    }
    /// <summary>
    /// Double to double, element for element, with the loop bounded by target.Length.
    /// </summary>
    private static void Monadic_DIVIDE_Double_Double(Apl apl, object vRight, object vRes)
    {
        double[] right = _Double(vRight);
        double[] target = _Double(vRes);
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = DIVIDEdd(right[i]);
        }
    }
    /// <summary>
    /// Only this monadic form passes apl to its helper, and each Aval result replaces the target
    /// slot.
    /// </summary>
    private static void Monadic_DIVIDE_Aval_Aval(Apl apl, object vRight, object vRes)
    {
        AvalArray right = _Aval(vRight);
        AvalArray target = _Aval(vRes);
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = DIVIDEaaA(right[i], apl);
        }
    }
    /// <summary>
    /// The result is written through BoolWriter, which only sets the positions where EQUALzzb is
    /// true. Every other bit keeps the value vRes already had, so vRes must start all false.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            byte[] right = _Zc(vRight);
            // For example, Zc arrays equal only at index 2 lead to a single call, Set(2). The
            // normal-branch loop is bounded by right.Length.
            for (int i = 0; i < right.Length; i++) if (EQUALzzb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            // The right operand's first Zc byte is compared against every left byte.
            byte right = _Zc(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzzb(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            byte[] right = _Zc(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzzb(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// Zc bytes on the left are compared with chars on the right through EQUALzcb, with matches
    /// setting result bits.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            char[] right = _Char(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzcb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            // One right char from element 0 is tested against each left byte.
            char right = _Char(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzcb(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            char[] right = _Char(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzcb(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// The right operand is read as uint values, and EQUALzub compares each with a left Zc byte.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Ucs_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            uint[] right = _Ucs(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzub(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            uint right = _Ucs(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzub(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            uint[] right = _Ucs(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzub(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// The right operand is a string array, and each string is compared with the matching Zc byte
    /// by EQUALzsb.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            string[] right = _String(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzsb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            string right = _String(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzsb(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            string[] right = _String(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzsb(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// The right operand is Boolean. In the normal branch the loop is bounded by left.Length, and
    /// one bit is read per index in step with it.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            BoolReader right = new(vRight);
            for (int i = 0; i < left.Length; i++) if (EQUALzbb(left[i], right.GetNextBool())) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzbb(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            BoolReader right = new(vRight);
            // With a fixed left byte the loop is bounded by the reader's Length, and one bit is
            // read per iteration.
            for (int i = 0; i < right.Length; i++) if (EQUALzbb(left, right.GetNextBool())) target.Set(i);
        }
    }
    /// <summary>
    /// Int right values are compared with Zc bytes, and only matching indices are set in the
    /// result.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzib(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzib(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzib(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// Double right values are compared with Zc bytes through EQUALzdb.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzdb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALzdb(left[i], right)) target.Set(i);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALzdb(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// With an Aval right the result is an AvalArray, not bits. Each slot takes the Aval that
    /// EQUALzaaA returns, and apl is passed along.
    /// </summary>
    private static void Dyadic_EQUAL_Zc_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        AvalArray target = _Aval(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            byte[] left = _Zc(vLeft);
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < target.Length; i++) target[i] = EQUALzaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            byte[] left = _Zc(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++) target[i] = EQUALzaaA(left[i], right, apl);
        }
        else
        {
            byte left = _Zc(vLeft)[0];
            AvalArray right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) target[i] = EQUALzaaA(left, right[i], apl);
        }
    }
    /// <summary>
    /// Char on the left and Zc on the right, mirroring the Zc/Char case with the helper's arguments
    /// in left-right order.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            char[] left = _Char(vLeft);
            byte[] right = _Zc(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALczb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            char[] left = _Char(vLeft);
            byte right = _Zc(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALczb(left[i], right)) target.Set(i);
        }
        else
        {
            // A single left char from element 0 is tested against each right Zc byte.
            char left = _Char(vLeft)[0];
            byte[] right = _Zc(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALczb(left, right[i])) target.Set(i);
        }
    }
    /// <summary>
    /// Both operands are char arrays compared through EQUALccb. Only equal positions are set, so
    /// unset bits rely on vRes starting all false.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        BoolWriter target = new(vRes);
        if ((conf & Conf.Extend) == 0) // normal
        {
            char[] left = _Char(vLeft);
            char[] right = _Char(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALccb(left[i], right[i])) target.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0) // left vector is contracted
        {
            char[] left = _Char(vLeft);
            char right = _Char(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (EQUALccb(left[i], right)) target.Set(i);
        }
        else
        {
            // The left's first char is compared with every right char, bounded by right.Length.
            char left = _Char(vLeft)[0];
            char[] right = _Char(vRight);
            for (int i = 0; i < right.Length; i++) if (EQUALccb(left, right[i])) target.Set(i);
        }
    }
}
