/*
 * Describes which cells of a plane are selected, as a list of row and column pairs with a
 * classification: empty, one cell, a filled rectangle or an extended set. A separate text mode
 * holds a character range instead of cells. Bounds and classification are computed once at
 * construction. Transform, Indexes and StartEndIndexes turn cells into flat element indexes
 * through a plane's ToIndex, which is how a selection survives a change of view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace AlbeTix.APL64WpfSession;

public class VEditSelection
{
    public VEditSelection()
    {
        IsEmpty = true;
        ColStart = ColEnd = RowEnd = RowStart = -1;
        ColCount = RowCount = 0;
        Cells = [];
    }

    public VEditSelection(int row, int col)
    {
        IsScalar = true;
        RowStart = RowEnd = row;
        ColStart = ColEnd = col;
        RowCount = ColCount = 1;
        Cells = [new(row, col)];
    }

    /// <summary>
    /// Text mode keeps no cells and is flagged neither empty, scalar nor rectangular.
    /// </summary>
    public VEditSelection(bool isText, int start, int length)
    {
        if (isText)
        {
            IsText = true;
            TextStart = start;
            TextLength = length;
            Cells = [];
        }
        else
        {
            throw new ArgumentException("VEditSelection expected isText=true");
        }
    }

    /// <summary>
    /// Grid cells whose item is not a VEditRow, or whose column is not a VEditColumn, are skipped.
    /// </summary>
    public VEditSelection(IList<DataGridCellInfo> cells)
    {
        Cells = new List<VEditRowCol>(cells.Count);
        foreach (var cell in cells)
        {
            if (cell.Item is VEditRow rw && cell.Column is VEditColumn col)
            {
                Cells.Add(new VEditRowCol(rw.RowIndex, col.ColIndex));
            }
        }
        Init();
    }

    public VEditSelection(List<VEditRowCol> cells)
    {
        // The given list is kept, not copied; the bounds reflect its contents only at this point.
        Cells = cells;
        Init();
    }

    /// <summary>
    /// Classifies by bounding box: one cell is scalar; a cell count equal to the box area is
    /// rectangular, as six cells spanning rows 1–2 and columns 0–2; anything else is extended.
    /// </summary>
    private void Init()
    {
        var c = Cells.Count;
        if (c == 0)
        {
            IsEmpty = true;
            ColStart = ColEnd = RowEnd = RowStart = -1;
            ColCount = RowCount = 0;
            return;
        }
        var rowMin = int.MaxValue;
        var rowMax = int.MinValue;
        var colMin = int.MaxValue;
        var colMax = int.MinValue;
        foreach (var rc in Cells)
        {
            var r = rc.Row;
            var k = rc.Col;
            rowMin = Math.Min(rowMin, r);
            rowMax = Math.Max(rowMax, r);
            colMin = Math.Min(colMin, k);
            colMax = Math.Max(colMax, k);
        }
        if (c == 1)
        {
            IsScalar = true;
            RowEnd = RowStart = rowMin;
            ColEnd = ColStart = colMin;
            ColCount = RowCount = 1;
            return;
        }
        var cr = rowMax - rowMin + 1;
        var cc = colMax - colMin + 1;
        if (cr * cc != c)
        {
            // Start and end come from the first and last list entries in list order; the row and
            // column counts stay 0.
            IsExtended = true;

            var st = Cells.First();
            RowStart = st.Row;
            ColStart = st.Col;
            var en = Cells.Last();
            RowEnd = en.Row;
            ColEnd = en.Col;
            return;
        }
        IsRect = true;

        RowStart = rowMin;
        RowEnd = rowMax;
        RowCount = cr;
        ColStart = colMin;
        ColEnd = colMax;
        ColCount = cc;
    }

    public bool IsEmpty { get; private set; }

    public bool NotEmpty => !IsEmpty;

    public bool IsText { get; private set; }

    public bool IsScalarOrRect => IsScalar || IsRect;

    public bool IsScalar { get; private set; }

    public bool IsMultiple => Count > 1;

    public bool IsRect { get; private set; }

    public bool IsExtended { get; private set; }

    public List<VEditRowCol> Cells { get; private set; }

    public int Count => Cells.Count;

    public int RowStart { get; private set; }

    public int RowEnd { get; private set; }

    public int RowCount { get; private set; }

    public int ColStart { get; private set; }

    public int ColEnd { get; private set; }

    public int ColCount { get; private set; }

    public int TextStart { get; private set; }

    public int TextLength { get; private set; }

    public override string ToString() => GetCellSelectCaption(1);

    /// <summary>
    /// Coordinates are shown with axesIo added: a scalar at row 2, column 0 with origin 1 gives
    /// [3;1], and an extended set shows its first cell followed by ….
    /// </summary>
    public string GetCellSelectCaption(int axesIo)
    {
        if (IsEmpty)
        {
            return "[None]";
        }
        if (IsScalar)
        {
            return $"[{RowStart + axesIo};{ColStart + axesIo}]";
        }
        if (IsRect)
        {
            if (RowCount == 1)
            {
                return $"[{RowStart + axesIo};{ColStart + axesIo}…{ColEnd + axesIo}]";
            }
            if (ColCount == 1)
            {
                return $"[{RowStart + axesIo}…{RowEnd + axesIo};{ColStart + axesIo}]";
            }
            return $"[{RowStart + axesIo}…{RowEnd + axesIo};{ColStart + axesIo}…{ColEnd + axesIo}]";
        }
        return $"[{RowStart + axesIo};{ColStart + axesIo}]…";
    }

    /// <summary>
    /// Cells move through flat indexes from the old layout to the new one; cells the new layout
    /// does not show are dropped, and an empty result becomes the single cell (0,0). A cell outside
    /// the old layout makes ToIndex throw.
    /// </summary>
    public VEditSelection Transform(VEditPlane oldPlane, VEditPlane newPlane)
    {
        if (IsEmpty)
        {
            return new(0, 0);
        }

        var cells = new List<VEditRowCol>();
        foreach (var cell in Cells)
        {
            var rc = newPlane.FromIndex(oldPlane.ToIndex(cell.Row, cell.Col));
            if (rc != null)
            {
                cells.Add(rc);
            }
        }

        return cells.Count == 0 ? new VEditSelection(0, 0) : new VEditSelection(cells);
    }

    public int[] Indexes(VEditPlane plane)
    {
        var indexes = new List<int>();
        foreach (var cell in Cells)
        {
            indexes.Add(plane.ToIndex(cell.Row, cell.Col));
        }
        return indexes.ToArray();
    }

    /// <summary>
    /// Only scalar and rectangular selections have corners; any other selection returns false with
    /// both indexes 0.
    /// </summary>
    public bool StartEndIndexes(VEditPlane plane, out int start, out int end)
    {
        if (IsScalarOrRect)
        {
            start = plane.ToIndex(RowStart, ColStart);
            end = plane.ToIndex(RowEnd, ColEnd);
            return true;
        }
        start = end = 0;
        return false;
    }

    /// <summary>
    /// Row-major comparison for sorting cells: row first, then column, returning -1, 0 or 1.
    /// </summary>
    internal static int ix(VEditRowCol x, VEditRowCol y)
    {
        if (x.Row > y.Row)
        {
            return 1;
        }
        if (x.Row < y.Row)
        {
            return -1;
        }
        if (x.Col > y.Col)
        {
            return 1;
        }
        if (x.Col < y.Col)
        {
            return -1;
        }
        return 0;
    }
}
