/*
 * Shows an array value of any rank as a two-dimensional grid: two free axes become rows and
 * columns, and every other axis is held at a fixed index. Each cell maps to a flat row-major
 * element index as offset + row × row weight + column × column weight, and FromIndex reverses that
 * mapping. Assigning ViewPlane recomputes these numbers and carries the selection across through
 * flat indexes. A plane built while the grid already shows one becomes its drill-down child, and
 * Save writes edits either into that parent's selected element or out to the variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BrideTo.Data;

namespace AlbeTix.APL64WpfSession;

public class VEditPlane
{
    /// <summary>
    /// Flat index of cell (0,0); only a specified plane with fixed indexes above 0 makes it
    /// nonzero.
    /// </summary>
    private int _offset = 0;
    private int _rowAxis;
    private int _colAxis;
    /// <summary>
    /// Counts start at 1 so that ToIndex(0,0) succeeds when the constructor's first ViewPlane
    /// assignment reads the initial selection.
    /// </summary>
    private uint _rowCount = 1;
    private uint _colCount = 1;
    /// <summary>
    /// Element strides: moving one row or one column advances the flat index by this much.
    /// </summary>
    private int _rowWeight = 1;
    private int _colWeight = 1;
    /// <summary>
    /// A negative entry marks a free axis; any other entry is the fixed index on that axis.
    /// </summary>
    private int[]? _plane;
    private bool _transpose = false;
    public int _axesIo;
    private bool _textview;

    internal VEditSelection Selection { get; set; } = new(0,0);

    public VEditPlane(UCVEdit grid, Aval aval, int axesIo)
    {
        _axesIo = axesIo;
        Grid = grid;
        Aval = aval;
        // A null view selects the default layout; Aval must already be set because the setter
        // reads its rank and shape.
        ViewPlane = null;
        // The plane the grid shows right now becomes the parent, so this plane is one drill level
        // deeper.
        ParentPlane = grid.GridPlane;
        if (ParentPlane != null)
        {
            DrillDepth = ParentPlane.DrillDepth + 1;
            DrillCaption = $"{ParentPlane.Selection} of {ParentPlane.ViewPlane} depth {DrillDepth} ⯈ {aval.GridString(30, true)}";
            // The path grows leftward: this level's position in the parent, shifted by the index
            // origin, comes before the parent's own path.
            DrillPath = " ⯇ " + ParentPlane.FormatIndex(ParentPlane.SelectionIndex(), _axesIo) + ParentPlane.DrillPath;
        }
        else
        {
            DrillPath = "";
        }
        // Only text data turns text view on; for other data the flag is already false and this
        // assignment changes nothing.
        TextView = IsText;
    }

    internal UCVEdit Grid { get; }

    internal VEditPlane? ParentPlane { get; }

    internal int DrillDepth;
    internal string? DrillCaption;
    internal string? DrillPath;
    internal Aval Aval;
    internal bool IsDirty = false;

    /// <summary>
    /// Turning text view on works only for text data; turning it off, or asking for it on other
    /// data, leaves it off and resets the layout to the default view.
    /// </summary>
    internal bool TextView
    {
        get
        {
            return _textview;
        }
        set
        {
            if (value != _textview)
            {
                if (value && IsText)
                {
                    _textview = true;
                }
                else
                {
                    _textview = false;
                    ViewPlane = null;
                }
            }
        }
    }

    /// <summary>
    /// Text means an array for which IsChars reports true, or a rank-2 matrix of type Zc or Char;
    /// every other case is not text.
    /// </summary>
    internal bool IsText
    {
        get
        {
            if (Aval.IsChars())
            {
                return true;
            }
            if (Aval.Rank != 2)
            {
                return false;
            }
            var dt = Aval.Type;
            return dt switch
            {
                DT.Zc or DT.Char => true,
                _ => false,
            };
        }
    }

    /// <summary>
    /// DrillCaption is null on a root plane, so this is valid only on a drilled plane.
    /// </summary>
    internal string DrillCaptionPrefix => DrillCaption!.Split('⯈')[0].TrimEnd();

    /// <summary>
    /// Snapshots the editor text so that Save can tell whether it was edited since.
    /// </summary>
    internal void ClearDirty()
    {
        if (TextView)
        {
            TextWas = Grid.aeTextEditor.Text;
        }
        IsDirty = false;
    }

    /// <summary>
    /// Editor text is converted back into Aval only when it differs from the ClearDirty snapshot. A
    /// root plane either copies Aval into aval1 or passes it to PutVar under the grid's object name
    /// and returns that result; a drilled plane writes into its parent instead and returns null.
    /// </summary>
    internal string? Save(ref Aval aval1, bool saveToSeparateAval = false)
    {
        if (TextView)
        {
            var grid1aeText = Grid.aeTextEditor.Text;
            if (grid1aeText != TextWas)
            {
                Aval = UCVEdit.TextToAval(grid1aeText, Aval);
            }
        }

        if (ParentPlane == null)
        {
            if (saveToSeparateAval)
            {
                aval1 = Aval.Clone();
                return null;
            }
            else
            {
                return Grid.SessToApl.PutVar(Grid.ObjectName, Aval);
            }
        }
        // SelectionIndex gives 0 unless the parent has exactly one cell selected, so in that case
        // the write lands on the parent's first element.
        var index = ParentPlane.SelectionIndex();
        VEditFns.IndexInto(ParentPlane, index, Aval);
        return null;
    }

    internal string? TextWas { get; set; }

    internal VEditCellEditor? CellEditor { get; set; }

    /// <summary>
    /// An open cell editor on this exact cell supplies its pending text unless useCellEditorValue
    /// is false. Character types are escaped with the false flag, strings with the default, and
    /// nested items show GridString(30).
    /// </summary>
    public string GetDisplayValue(int rowIndex, int colIndex, bool useCellEditorValue = true)
    {
        if (CellEditor != null && rowIndex == CellEditor.Row && colIndex == CellEditor.Col
        &&  useCellEditorValue)
        {
            return CellEditor.GetDisplayValue(rowIndex, colIndex);
        }
        return Type(rowIndex, colIndex) switch
        {
            VEditTypes.Zc or VEditTypes.Char or VEditTypes.Ucs => UCVEdit.EncodeSpecialChars(StringValue(rowIndex, colIndex), false),
            VEditTypes.String => UCVEdit.EncodeSpecialChars(StringValue(rowIndex, colIndex)),
            VEditTypes.Bool or VEditTypes.Int => IntValue(rowIndex, colIndex)!.ToString(),
            VEditTypes.Double => DoubleValue(rowIndex, colIndex)!.ToString(),
            VEditTypes.Aval => AvalValue(rowIndex, colIndex).GridString(30),
            _ => "???"
        };
    }

    /// <summary>
    /// Has effect only while a cell editor exists.
    /// </summary>
    public void SetDisplayValue(int rowIndex, int colIndex, string? value)
    {
        CellEditor?.SetDisplayValue(rowIndex, colIndex, value);
    }

    /// <summary>
    /// The last cell in selection-list order, or (0,0) when nothing is selected; it is passed into
    /// every VEditViewPlane built here.
    /// </summary>
    internal VEditRowCol Anchor
    {
        get {
            var cells = Selection.Cells;
            if (cells.Count == 0)
            {
                return new VEditRowCol(0, 0);
            }

            var cell = cells.Last();
            return new VEditRowCol(cell.Row, cell.Col);
        }
    }

    /// <summary>
    /// Flat element indexes stay meaningful across layouts. Setting maps each index to a cell of
    /// the current layout, drops those FromIndex rejects, and falls back to the single cell (0,0)
    /// when none remain.
    /// </summary>
    internal List<int> SelectionIndexes
    {
        get {
            var r = new List<int>();
            foreach (var cell in Selection.Cells)
            {
                r.Add(ToIndex(cell.Row, cell.Col));
            }
            return r;
        }
        set {
            var cells = new List<VEditRowCol>();
            foreach(var index in value)
            {
                var rowCol = FromIndex(index);
                if (rowCol != null)
                {
                    cells.Add(rowCol);
                }
            }
            if (cells.Count > 0)
            {
                Selection = new VEditSelection(cells);
            }
            else
            {
                Selection = new VEditSelection(0, 0);
            }
        }
    }

    /// <summary>
    /// Returns 0 when zero or several cells are selected or the column is negative; ToIndex throws
    /// if the cell lies outside the layout.
    /// </summary>
    internal int SelectionIndex()
    {
        var cells = Selection.Cells;
        if (cells != null && cells.Count == 1)
        {
            var cell = cells.First();
            return cell.Col >= 0 ? ToIndex(cell.Row, cell.Col) : 0;
        }
        return 0;
    }

    public int RowAxis => _rowAxis;

    public int ColAxis => _colAxis;

    public int RowCount => (int)_rowCount;

    public int ColCount => (int)_colCount;

    public int Rank => Aval.Rank;

    public int[] Shape => Aval.Shape;

    public int Nelm => Aval.Nelm;

    public VEditViewPlane ViewPlane
    {
        get => new(Shape, _plane, _transpose, Anchor);
        set {
            int[]? plane = null;
            var transpose = false;
            if (value != null)
            {
                plane = value.Plane;
                transpose = value.Transpose;
            }

            // The selection is captured as flat indexes before the layout changes and reapplied at
            // the end, so elements still shown stay selected.
            var indexes = SelectionIndexes;

            var rank = Rank;
            // Free axes are numbered as they are met from the last axis backward. Untransposed,
            // the first gets -2 (columns) and the next -1 (rows); transposed, the first gets -1
            // (rows) and the next -2 (columns). A third free axis gets 0 or -3 and is rejected.
            var nextPlane = transpose ? -1 : -2;
            var incPlane  = transpose ? -1 : +1;
            int NextPlane()
            {
                var current = nextPlane;
                nextPlane += incPlane;
                return current;
            }

            // Reset here; only the default branch for rank 2 or more assigns them again.
            _rowAxis = _colAxis = -1;

            if (plane == null) // DEFAULT
            {
                if (rank == 0)
                {
                    _plane = new int[2];
                    _rowCount = _colCount = 1;
                    _offset = 0;
                    _rowWeight = _colWeight = 1;
                }
                else if (rank == 1)
                {
                    // One row of Nelm columns; the transpose flag is recorded but does not change
                    // this layout.
                    _plane = [0, -1];
                    _rowCount = 1;
                    _colCount = (uint)Aval.Nelm;
                    _offset = 0;
                    _rowWeight = (int)_colCount;
                    _colWeight = 1;
                }
                else
                {
                    // Default for rank 2 or more: the last two axes are free and every other axis
                    // is fixed at index 0, so the offset is 0.
                    _plane = new int[rank];
                    _plane[rank-1] = -1;
                    _plane[rank-2] = -1;

                    var shape = Aval.Shape;
                    if (transpose)
                    {
                        // Transposed, rows walk the last axis with weight 1 and columns step by
                        // the last axis length. For shape 3 4, cell (2,1) is element 2 + 1×4 = 6,
                        // which is [1;2].
                        _rowAxis = rank-1;
                        _colAxis = rank-2;

                        _rowCount = (uint)shape[rank-1];
                        _colCount = (uint)shape[rank-2];
                        _rowWeight = 1;
                        _colWeight = (int)_rowCount;
                    }
                    else
                    {
                        // Untransposed, for shape 3 4, cell (1,2) is element 1×4 + 2 = 6.
                        _rowAxis = rank-2;
                        _colAxis = rank-1;
                        _rowCount = (uint)shape[rank-2];
                        _colCount = (uint)shape[rank-1];
                        _rowWeight = (int)_colCount;
                        _colWeight = 1;
                    }
                    _offset = 0;
                }
                _transpose = transpose;
            }
            else  // SPECIFIED
            {
                if (rank < 2)
                {
                    // Scalars and vectors always take a two-entry plane.
                    if (plane.Length != 2)
                    {
                        throw new ArgumentException("Length of Slice argument must be 2 for Scalar or Vector Aval");
                    }

                    if (rank == 1)
                    {
                        // {0,-1} gives a single row; {-1,0} below lists the vector down one
                        // column, with weight 1 per row.
                        if (plane[0] == 0 && plane[1] < 0)
                        {
                            _plane = plane;
                            _transpose = transpose;
                            _offset = 0;
                            _rowCount = 1;
                            _colCount = (uint)Aval.Nelm;
                            _rowWeight = (int)_colCount;
                            _colWeight = 1;
                        }
                        else if (plane[0] < 0 && plane[1] == 0)
                        {
                            _plane = plane;
                            _transpose = transpose;
                            _offset = 0;
                            _rowCount = (uint)Aval.Nelm;
                            _colCount = 1;
                            _rowWeight = 1;
                            _colWeight = (int)_colCount;
                        }
                        else
                        {
                            throw new ArgumentException("Slice argument must be {0, -1} or {-1, 0} for Vector Aval");
                        }
                    }
                    else
                    {
                        if (plane[0] != 0 || plane[1] != 0)
                        {
                            throw new ArgumentException("Slice argument must be {0, 0} for Scalar Aval");
                        }
                        _plane = plane;
                        _transpose = transpose;
                        _rowCount = _colCount = 1;
                        _offset = 0;
                        _rowWeight = _colWeight = 1;
                    }
                }
                else
                {
                    // row1 holds the axis numbered -1 (rows) and row2 the axis numbered -2
                    // (columns); axesWeights is the current axis stride, the product of all later
                    // axis lengths.
                    var row1 = -1;
                    uint row1count = 0;
                    int row1Weight = 0;
                    var row2 = -1;
                    uint row2Count = 0;
                    int row2Weight = 0;
                    var axesWeights = 1;
                    if (plane.Length != rank)
                    {
                        throw new ArgumentException("Length of Slice argument must match Rank of wrapped Aval");
                    }
                    var offset = 0;
                    var rank2 = Rank-1;
                    var shape = Shape;
                    // Shape 2 3 4 with plane {1,-1,-1} untransposed: axis 2 becomes columns
                    // (weight 1, count 4), axis 1 becomes rows (weight 4, count 3), and axis 0
                    // adds 1×12 to the offset, so cell (2,3) is element 12+8+3 = 23.
                    for (var axis = rank2; axis >= 0; axis--)
                    {
                        var index = plane[axis];
                        var shapeItem = shape[axis];
                        if (index >= 0)
                        {
                            // The check rejects an index equal to the axis length, one past the
                            // last valid position.
                            if (index >= shapeItem)
                            {
                                throw new ArgumentException($"Slice[{axis}] exceeds Shape[{axis}]");
                            }
                            offset += index * axesWeights;
                        }
                        else
                        {
                            // The caller's array is normalised in place and stored as _plane;
                            // which free axis becomes rows or columns depends on the order it is
                            // met, not on the entry.
                            plane[axis] = -1;
                            index = NextPlane();
                            if (index == -1)
                            {
                                row1 = axis;
                                row1count = (uint)shapeItem;
                                row1Weight = axesWeights;
                            }
                            else if (index == -2)
                            {
                                row2 = axis;
                                row2Count = (uint)shapeItem;
                                row2Weight = axesWeights;
                            }
                            else
                            {
                                throw new ArgumentException($"Invalid Slice[{axis}] value {index}");
                            }
                        }
                        // A stride beyond int range throws OverflowException instead of wrapping.
                        axesWeights = checked(axesWeights * shapeItem);
                    }
                    // Exactly two free axes are needed; fewer leave a role unassigned.
                    if (row2 < 0 || row1 < 0)
                    {
                        throw new ArgumentException("Slice must specify -1 and -2 axes to denote virtual plane");
                    }
                    _plane = plane;
                    _transpose = transpose;
                    _offset = offset;
                    _rowWeight = row1Weight;
                    _rowCount = row1count;
                    _colWeight = row2Weight;
                    _colCount = row2Count;
                }
            }

            SelectionIndexes = indexes;
        }
    }

    /// <summary>
    /// Rebuilds the view on the same plane, keeping the anchor; assigning the current value does
    /// nothing.
    /// </summary>
    public bool Transpose
    {
        get => _transpose;
        set {
            if (value != _transpose)
            {
                ViewPlane = new VEditViewPlane(Shape, _plane, value, Anchor);
            }
        }
    }

    /// <summary>
    /// Shown 1-based whatever _axesIo is, with … for a free axis: {1,-1,-1} gives [2;…;…]. The
    /// trailing semicolon is removed before the bracket closes.
    /// </summary>
    public string FormatPlane
    {
        get {
            var sb = new StringBuilder();
            _ = sb.Append('[');
            foreach (var pl in _plane!)
            {
                if (pl < 0)
                {
                    _ = sb.Append("…");
                }
                else
                {
                    _ = sb.Append(pl + 1);
                }
                _ = sb.Append(';');
            }
            sb.Length -= 1;
            _ = sb.Append(']');
            return sb.ToString();
        }
    }

    public VEditRow Row(int row) => this[row];

    /// <summary>
    /// Rows and cells are light views built fresh on each access.
    /// </summary>
    public VEditRow this[int row] => new(this, row);

    public VEditCell this[int row, int col] => this[row][col];

    public VEditRow[] Rows()
    {
        var rows = new VEditRow[RowCount];
        for (var i = 0; i < RowCount; ++i)
        {
            rows[i] = Row(i);
        }
        return rows;
    }

    public int IntValue(int row, int col) => IntValue(ToIndex(row, col));

    public double DoubleValue(int row, int col) => DoubleValue(ToIndex(row, col));
    public string StringValue(int row, int col) => StringValue(ToIndex(row, col));

    public Aval AvalValue(int row, int col) => AvalValue(ToIndex(row, col));

    /// <summary>
    /// The new plane wraps the cell's item and takes the grid's current GridPlane as its parent.
    /// </summary>
    public VEditPlane Disclose(int row, int col) => new(Grid, AvalValue(row, col), _axesIo);

    /// <summary>
    /// For a homogeneous array every cell reports the array's type and the row and column are never
    /// checked. For a nested array the item decides: rank above 0 counts as Aval, and a scalar item
    /// reports its own type.
    /// </summary>
    public VEditTypes Type(int row, int col)
    {
        switch (Aval.Type)
        {
            case DT.Bool: 
                return VEditTypes.Bool;
            case DT.Int: 
                return VEditTypes.Int;
            case DT.Double: 
                return VEditTypes.Double;
            case DT.Zc: 
                return VEditTypes.Zc;
            case DT.Char: 
                return VEditTypes.Char;
            case DT.Ucs: 
                return VEditTypes.Ucs;
            case DT.String: 
                return VEditTypes.String;
            case DT.Aval:
                var avalValue = Aval.Pick(ToIndex(row, col));
                if (avalValue.Rank > 0)
                {
                    return VEditTypes.Aval;
                }
                var dt = avalValue.Type;
                return dt switch
                {
                    DT.Zc => VEditTypes.Zc,
                    DT.Char => VEditTypes.Char,
                    DT.Ucs => VEditTypes.Ucs,
                    DT.String => VEditTypes.String,
                    DT.Bool => VEditTypes.Bool,
                    DT.Int => VEditTypes.Int,
                    DT.Double => VEditTypes.Double,
                    DT.Aval => VEditTypes.Aval,
                    _ => throw new System.IO.InvalidDataException($"Unexpected VEditPlane _value.Type = DT.{Aval.Type}"),
                };
            default: throw new System.IO.InvalidDataException($"Unexpected VEditPlane _value.Type = DT.{Aval.Type}");
        }
    }

    public bool IsEnclosed(int row, int col) => Type(row, col) == VEditTypes.Aval;

    public bool IsSimple(int row, int col) => Type(row, col) != VEditTypes.Aval;

    /// <summary>
    /// Casting to uint turns a negative row or column into a huge value, so one comparison rejects
    /// both ends; row -1 throws.
    /// </summary>
    public int ToIndex(int row, int col)
    {
        if ((uint)row < _rowCount && (uint)col < _colCount)
        {
            return _offset + (row * _rowWeight) + (col * _colWeight);
        }
        throw new IndexOutOfRangeException();
    }

    public VEditRowCol? FromIndex(int index)
    {
        if (FromIndex(index, out var row, out var col))
        {
            return new VEditRowCol(row, col);
        }
        return null;
    }

    /// <summary>
    /// Divides by each weight and wraps at each count, then accepts only a result that recomposes
    /// to the same index. With shape 2 3 4 and plane {-1,1,-1} the offset is 4, and index 8
    /// decomposes to (0,0), which recomposes to 0 instead of 4. So element [0;2;0], which lies off
    /// this slice, is rejected.
    /// </summary>
    public bool FromIndex(int index, out int row, out int col)
    {
        index -= _offset;
        if (index < 0)
        {
            row = col = 0;
            return false;
        }
        // A zero weight, as after an axis of length 0, is not divided by when the index is 0;
        // Max(1, …) keeps the modulus nonzero for an empty count.
        if (index == _rowWeight && index == 0)
        {
            row = 1 % (int)Math.Max(1, _rowCount);
        }
        else
        {
            row = (index / _rowWeight) % (int)Math.Max(1, _rowCount);
        }
        if (index == _colWeight && index == 0)
        {
            col = 1 % (int)Math.Max(1, _colCount);
        }
        else
        {
            col = (index / _colWeight) % (int)Math.Max(1, _colCount);
        }
        if (index == (row * _rowWeight) + (col * _colWeight))
        {
            return true;
        }
    
        row = col = 0;
        return false;
    }

    public string FormatIndex(int row, int col, int ioAdj = 0)
    {
        return FormatIndex(ToIndex(row, col), ioAdj);
    }

    /// <summary>
    /// Splits the index into coordinates, last axis fastest, each shifted by ioAdj: shape 2 3 4,
    /// index 23, ioAdj 1 gives [2;3;4].
    /// </summary>
    public string FormatIndex(int index, int ioAdj = 0)
    {
        var shape = Aval.Shape;
        var rank = shape.Length;
        switch (rank)
        {
            case 0:
                return "[⊂⍬]";
            case 1:
                return $"[{index + ioAdj}]";
            default:
            {
                var fi = "]";
                for (var axis = rank - 1; axis >= 0; --axis)
                {
                    var ax = shape[axis];
                    var di = index % ax;
                    index /= ax;
                    fi = $";{di + ioAdj}{fi}";
                }
                return "[" + fi[1..];
            }
        }
    }

    /// <summary>
    /// Same decomposition with no origin shift; a scalar yields the single coordinate 0.
    /// </summary>
    public int[] Coordinates(int index)
    {
        var shape = Aval.Shape;
        var rank = shape.Length;
        var axes = new int[Math.Max(1, rank)];
        if (rank == 0)
        {
            axes[0] = 0;
        }
        else
        {
            for (var axis = rank - 1; axis >= 0; --axis)
            {
                var ax = shape[axis];
                axes[axis] = index % ax;
                index /= ax;
            }
        }
        return axes;
    }

    private int IntValue(int index) => Aval.PickInt(index);

    private double DoubleValue(int index) => Aval.PickDouble(index);

    private string? StringValue(int index) => Aval.PickString(index);

    private Aval AvalValue(int index) => Aval.Pick(index);
}
