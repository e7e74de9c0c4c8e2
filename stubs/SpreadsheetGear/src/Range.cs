// Stand-in for the SpreadsheetGear library (not served): written from its callers, it hands the work to NPOI.
// A range is a block of one sheet's cells, rows r1..r2 and columns c1..c2 (0-based, inclusive).
using System.Globalization;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NCell = NPOI.SS.UserModel.ICell;
using NSheet = NPOI.SS.UserModel.ISheet;

namespace SpreadsheetGear;

internal sealed partial class Range : IRange, IHyperlinks
{
	private readonly Worksheet ws;
	private readonly int r1, c1, r2, c2;
	private readonly bool rows; // made by Rows: AutoFit fits row heights, otherwise column widths

	internal Range(Worksheet ws, int r1, int c1, int r2, int c2, bool rows = false)
	{
		var version = ws.Workbook.Book.SpreadsheetVersion;
		if (r1 < 0 || c1 < 0 || r2 > version.LastRowIndex || c2 > version.LastColumnIndex)
			throw new ArgumentOutOfRangeException(null, $"Cell reference out of range: R{r1 + 1}C{c1 + 1}:R{r2 + 1}C{c2 + 1}");
		(this.ws, this.r1, this.c1, this.r2, this.c2, this.rows) = (ws, r1, c1, r2, c2, rows);
	}

	private NSheet Sheet => ws.Sheet;

	/// <summary>"B3", "$A$1:$C$5", or whole columns "A:C" and rows "2:4", relative to this range.</summary>
	public IRange this[string address]
	{
		get
		{
			var m = Regex.Match(address.Replace("$", "").ToUpperInvariant(), @"^([A-Z]{0,3})(\d{0,7})(?::([A-Z]{0,3})(\d{0,7}))?$");
			if (address.Trim().Length == 0 || !m.Success) throw new ArgumentException("Invalid address: " + address);
			var version = ws.Workbook.Book.SpreadsheetVersion;
			int Part(int group, bool row, bool last)
			{
				var text = m.Groups[m.Groups[3].Success ? group + (last ? 2 : 0) : group].Value;
				return text.Length == 0 ? (last ? (row ? version.LastRowIndex : version.LastColumnIndex) : 0)
					: row ? int.Parse(text) - 1 : CellReference.ConvertColStringToIndex(text);
			}
			return this[Part(2, true, false), Part(1, false, false), Part(2, true, true), Part(1, false, true)];
		}
	}

	public IRange this[int row, int column] => this[row, column, row, column];

	public IRange this[int row1, int column1, int row2, int column2] =>
		new Range(ws, r1 + Math.Min(row1, row2), c1 + Math.Min(column1, column2), r1 + Math.Max(row1, row2), c1 + Math.Max(column1, column2));

	public int Row => r1;
	public int Column => c1;
	public int RowCount => r2 - r1 + 1;
	public int ColumnCount => c2 - c1 + 1;
	public IRange Columns => new Range(ws, r1, c1, r2, c2);
	public IRange Rows => new Range(ws, r1, c1, r2, c2, true);
	public IStyle Style => ws.Workbook;
	public IHyperlinks Hyperlinks => this;

	public string Address => GetAddress(true, true, ReferenceStyle.A1, false, null);

	public string GetAddress(bool rowAbsolute, bool columnAbsolute, ReferenceStyle referenceStyle, bool external, IRange relativeTo)
	{
		string Ref(int r, int c) => referenceStyle == ReferenceStyle.A1
			? (columnAbsolute ? "$" : "") + CellReference.ConvertNumToColString(c) + (rowAbsolute ? "$" : "") + (r + 1)
			: "R" + Offset(rowAbsolute, r, relativeTo?.Row ?? 0) + "C" + Offset(columnAbsolute, c, relativeTo?.Column ?? 0);
		static string Offset(bool absolute, int at, int from) => absolute ? (at + 1).ToString() : at == from ? "" : $"[{at - from}]";
		var address = Ref(r1, c1) + (r1 == r2 && c1 == c2 ? "" : ":" + Ref(r2, c2));
		return external ? $"'{ws.Name}'!{address}" : address;
	}

	public object Value
	{
		get
		{
			if (r1 == r2 && c1 == c2) return Get(Cell(r1, c1));
			var values = new object[RowCount, ColumnCount];
			for (var r = 0; r < RowCount; r++)
				for (var c = 0; c < ColumnCount; c++) values[r, c] = Get(Cell(r1 + r, c1 + c));
			return values;
		}
		set
		{
			var values = value as object[,];
			for (var r = 0; r < (values?.GetLength(0) ?? RowCount) && r < RowCount; r++)
				for (var c = 0; c < (values?.GetLength(1) ?? ColumnCount) && c < ColumnCount; c++)
					Put(Cell(r1 + r, c1 + c, true), values == null ? value : values[r, c]);
		}
	}

	public ValueType ValueType => Cell(r1, c1) is { } cell ? Kind(cell) switch
	{
		CellType.Numeric => ValueType.Number,
		CellType.String => ValueType.Text,
		CellType.Boolean => ValueType.Logical,
		CellType.Error => ValueType.Error,
		_ => ValueType.Empty
	} : ValueType.Empty;

	/// <summary>The cell as displayed (en-US), numbers through their number format.</summary>
	public string Text
	{
		get
		{
			var cell = Cell(r1, c1);
			if (Get(cell) is not double d) return Plain(Get(cell));
			var text = ws.Workbook.Formatter.FormatRawCellContents(d, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString(), ws.Workbook.Book.IsDate1904());
			// NPOI's General form drops the zero before the decimal point (.05); the sheet shows 0.05.
			return NumberFormatType == NumberFormatType.General ? Regex.Replace(text, @"^(-?)\.", "${1}0.") : text;
		}
	}

	public string NumberFormat
	{
		get => Cell(r1, c1)?.CellStyle.GetDataFormatString() ?? "General";
		set
		{
			foreach (var cell in Each(true)) cell.CellStyle = ws.Workbook.WithFormat(cell.CellStyle, value);
		}
	}

	/// <summary>Classifies the format's first section by its date (y, d, month m) and time (h, s, minute m, AM/PM) codes.</summary>
	public NumberFormatType NumberFormatType
	{
		get
		{
			var format = NumberFormat;
			if (format.Equals("General", StringComparison.OrdinalIgnoreCase)) return NumberFormatType.General;
			if (format == "@") return NumberFormatType.Text;
			format = Regex.Replace(format.Split(';')[0], @"""[^""]*""|\\.|[_*].|\[(?![hms]+\])[^\]]*\]", "");
			var codes = Regex.Matches(format.ToLowerInvariant(), "am/pm|a/p|[ymdhs]+").Select(m => m.Value[0]).ToArray();
			bool date = false, time = false;
			for (var i = 0; i < codes.Length; i++)
				if (codes[i] is 'y' or 'd' || codes[i] == 'm' && !(i > 0 && codes[i - 1] == 'h') && !(i + 1 < codes.Length && codes[i + 1] == 's')) date = true;
				else time = true;
			return date && time ? NumberFormatType.DateTime : date ? NumberFormatType.Date : time ? NumberFormatType.Time : NumberFormatType.Number;
		}
	}

	public void AutoFit()
	{
		if (!rows)
		{
			var lastColumn = Each(false).Select(cell => cell.ColumnIndex).DefaultIfEmpty(-1).Max();
			for (var c = c1; c <= lastColumn; c++)
			{
				var width = SheetUtil.GetColumnWidth(Sheet, c, false, r1, Math.Min(r2, Sheet.LastRowNum));
				if (width > 0) Sheet.SetColumnWidth(c, Math.Min(255, width) * 256);
			}
			return;
		}
		foreach (var row in Sheet.Where(row => row.RowNum >= r1 && row.RowNum <= r2).ToList())
		{
			var height = Sheet.DefaultRowHeightInPoints;
			foreach (var cell in row.Where(cell => cell.ColumnIndex >= c1 && cell.ColumnIndex <= c2))
			{
				var text = new Range(ws, cell.RowIndex, cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex).Text;
				var perLine = Math.Max(1, Sheet.GetColumnWidth(cell.ColumnIndex) / 256);
				var lines = cell.CellStyle.WrapText ? text.Split('\n').Sum(line => Math.Max(1, (int)Math.Ceiling(line.Length / perLine))) : 1;
				height = Math.Max(height, (float)(lines * cell.CellStyle.GetFont(Sheet.Workbook).FontHeightInPoints * 1.36));
			}
			row.HeightInPoints = height;
		}
	}

	public IRange Find(object what, IRange after, FindLookIn lookIn, LookAt lookAt, SearchOrder searchOrder, SearchDirection searchDirection, bool matchCase)
	{
		// The lookIn, lookAt and searchDirection arguments are not read in this stub. The formula
		// text is always searched, a part match is enough, and the search always runs backward.
		// SpreadsheetGear instead honours FindLookIn.Values, LookAt.Whole and
		// SearchDirection.Next.
		var pattern = new Regex(Regex.Escape(what.ToString()).Replace(@"\*", ".*").Replace(@"\?", "."),
			matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
		(int, int) Key(int r, int c) => searchOrder == SearchOrder.ByRows ? (r, c) : (c, r);
		var start = Key(after.Row, after.Column);
		NCell before = null, last = null;
		foreach (var cell in Each(false))
		{
			var text = cell.CellType == CellType.Formula ? "=" + cell.CellFormula : Plain(Get(cell));
			if (text.Length == 0 || !pattern.IsMatch(text)) continue;
			var key = Key(cell.RowIndex, cell.ColumnIndex);
			if (key.CompareTo(start) < 0 && (before == null || key.CompareTo(Key(before.RowIndex, before.ColumnIndex)) > 0)) before = cell;
			if (last == null || key.CompareTo(Key(last.RowIndex, last.ColumnIndex)) > 0) last = cell;
		}
		var found = before ?? last;
		return found == null ? null : new Range(ws, found.RowIndex, found.ColumnIndex, found.RowIndex, found.ColumnIndex);
	}

	/// <summary>
	/// Stable sort of the rows, values and formats moving together. Numbers come before text before logicals; empty
	/// cells go last in either order.
	/// </summary>
	public void Sort(SortOrientation sortOrientation, bool matchCase, params SortKey[] keys)
	{
		// The sortOrientation argument is not read in this stub, so rows are always reordered.
		// SpreadsheetGear instead reorders columns when given SortOrientation.Columns.
		var records = Enumerable.Range(r1, RowCount)
			.Select(r => Enumerable.Range(c1, ColumnCount).Select(c => Cell(r, c)).Select(cell => (value: Get(cell), style: cell?.CellStyle)).ToArray())
			.ToList();
		int Compare(object a, object b, SortKey key)
		{
			if (key.SortDataOption == SortDataOption.TextAsNumbers)
			{
				if (a is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) a = x;
				if (b is string t && double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) b = y;
			}
			if (a == null || b == null) return (a == null ? 1 : 0) - (b == null ? 1 : 0);
			static int Rank(object v) => v switch { double => 0, string => 1, _ => 2 };
			var order = Rank(a) != Rank(b) ? Rank(a).CompareTo(Rank(b))
				: a is string sa ? string.Compare(sa, (string)b, CultureInfo.InvariantCulture, matchCase ? CompareOptions.None : CompareOptions.IgnoreCase)
				: ((IComparable)a).CompareTo(b);
			return key.SortOrder == SortOrder.Ascending ? order : -order;
		}
		var sorted = records.Order(Comparer<(object value, ICellStyle style)[]>.Create((a, b) =>
			keys.Select(key => Compare(a[key.Key].value, b[key.Key].value, key)).FirstOrDefault(order => order != 0))).ToList();
		for (var r = 0; r < RowCount; r++)
			for (var c = 0; c < ColumnCount; c++)
			{
				var (value, style) = sorted[r][c];
				if (style == null)
				{
					if (Cell(r1 + r, c1 + c) is { } old) old.Row.RemoveCell(old);
					continue;
				}
				var cell = Cell(r1 + r, c1 + c, true);
				cell.CellStyle = style;
				Put(cell, value);
			}
	}

	// IHyperlinks: the links that touch this range.
	private List<NPOI.SS.UserModel.IHyperlink> Links =>
		Sheet.GetHyperlinkList().Where(l => l.FirstRow <= r2 && l.LastRow >= r1 && l.FirstColumn <= c2 && l.LastColumn >= c1).ToList();

	public int Count => Links.Count;

	public void Delete()
	{
		foreach (var link in Links) Cell(link.FirstRow, link.FirstColumn, true).RemoveHyperlink();
	}

	/// <summary>A web or mail address, a file, or with no address a place (subAddress) in the workbook.</summary>
	public void Add(IRange anchor, string address, string subAddress, string screenTip, string textToDisplay)
	{
		var type = string.IsNullOrEmpty(address) ? HyperlinkType.Document
			: address.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? HyperlinkType.Email
			: address.Contains("://") ? HyperlinkType.Url : HyperlinkType.File;
		var cell = ((Range)anchor).Cell(anchor.Row, anchor.Column, true);
		Link(cell, type, address, subAddress, screenTip, textToDisplay);
		if (!string.IsNullOrEmpty(textToDisplay) || cell.CellType == CellType.Blank)
			Put(cell, !string.IsNullOrEmpty(textToDisplay) ? textToDisplay : string.IsNullOrEmpty(address) ? subAddress : address);
	}

	internal static void Link(NCell cell, HyperlinkType type, string address, string subAddress, string screenTip, string label)
	{
		var link = cell.Sheet.Workbook.GetCreationHelper().CreateHyperlink(type);
		link.Address = type == HyperlinkType.Document && !string.IsNullOrEmpty(subAddress) ? subAddress : address;
		if (type != HyperlinkType.Document && !string.IsNullOrEmpty(subAddress))
			if (link is XSSFHyperlink xssf) xssf.Location = subAddress;
			else link.Address = address + "#" + subAddress; // .xls keeps no separate place for a web or file link
		if (link is XSSFHyperlink withTip) withTip.Tooltip = screenTip;
		link.Label = label;
		cell.Hyperlink = link;
	}

	/// <summary>The cells present in this range, or with create every cell of it (whole rows/columns only up to the used part).</summary>
	private IEnumerable<NCell> Each(bool create)
	{
		if (!create)
			return Sheet.Where(row => row.RowNum >= r1 && row.RowNum <= r2)
				.SelectMany(row => row.Where(cell => cell.ColumnIndex >= c1 && cell.ColumnIndex <= c2));
		var version = ws.Workbook.Book.SpreadsheetVersion;
		var lastRow = r2 < version.LastRowIndex ? r2 : Math.Max(r1, Sheet.LastRowNum);
		var lastColumn = c2 < version.LastColumnIndex ? c2 : Math.Max(c1, Sheet.Select(row => row.LastCellNum - 1).DefaultIfEmpty(0).Max());
		return Enumerable.Range(r1, lastRow - r1 + 1).SelectMany(r => Enumerable.Range(c1, lastColumn - c1 + 1).Select(c => Cell(r, c, true)));
	}

	private NCell Cell(int r, int c, bool create = false)
	{
		var row = Sheet.GetRow(r) ?? (create ? Sheet.CreateRow(r) : null);
		return row?.GetCell(c) ?? (create ? row.CreateCell(c) : null);
	}

	private static CellType Kind(NCell cell) => cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;

	/// <summary>double, string, bool, an error's text ("#N/A"), or null.</summary>
	internal static object Get(NCell cell) => cell == null ? null : Kind(cell) switch
	{
		CellType.Numeric => cell.NumericCellValue,
		CellType.String => cell.StringCellValue,
		CellType.Boolean => cell.BooleanCellValue,
		CellType.Error => FormulaError.ForInt(cell.ErrorCellValue).String,
		_ => null
	};

	/// <summary>Stores the value itself, replacing any formula.</summary>
	internal static void Put(NCell cell, object value)
	{
		if (cell.CellType == CellType.Formula) cell.RemoveFormula();
		switch (value)
		{
			case null: cell.SetBlank(); break;
			case string s: cell.SetCellValue(s); break;
			case bool b: cell.SetCellValue(b); break;
			default: cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
		}
	}

	private static string Plain(object value) => value is bool b ? (b ? "TRUE" : "FALSE") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
}
