// Stand-in for the SpreadsheetGear library (not served): written from its callers, it hands the work to NPOI.
// Workbook sets, workbooks and worksheets over NPOI's HSSF (.xls) and XSSF (.xlsx, .xlsm) workbooks.
using System.Globalization;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NBook = NPOI.SS.UserModel.IWorkbook;
using NSheet = NPOI.SS.UserModel.ISheet;

namespace SpreadsheetGear;

internal sealed partial class WorkbookSet : IWorkbookSet, IWorkbooks
{
	public IWorkbooks Workbooks => this;

	public void GetLock() => Monitor.Enter(this);

	public void ReleaseLock() => Monitor.Exit(this);

	public IWorkbook Add()
	{
		var book = new XSSFWorkbook();
		book.CreateSheet("Sheet1");
		return new Workbook(book);
	}

	public IWorkbook Open(string filename) => OpenFromMemory(File.ReadAllBytes(filename));

	public IWorkbook OpenFromMemory(byte[] buffer)
	{
		if (buffer.AsSpan().StartsWith(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }))
			return new Workbook(new HSSFWorkbook(new MemoryStream(buffer)));
		if (buffer.AsSpan().StartsWith("PK\u0003\u0004"u8))
			return new Workbook(new XSSFWorkbook(new MemoryStream(buffer)));
		var workbook = (Workbook)Add();
		Csv.Read(workbook, buffer);
		return workbook;
	}
}

/// <summary>
/// Also serves as the named style "Normal" (IRange.Style): setting WrapText on it sets it on every cell format.
/// </summary>
internal partial class Workbook(NBook book) : IWorkbook, IWorksheets, IStyle
{
	internal readonly NBook Book = book;
	/// <summary>
	/// Numbers and dates are shown with a fixed en-US culture here, unlike SpreadsheetGear, whose
	/// workbook set formats with the culture it was created with.
	/// </summary>
	internal readonly DataFormatter Formatter = new(CultureInfo.GetCultureInfo("en-US"));
	private readonly Dictionary<(short, string), ICellStyle> formatted = new();

	public IWorksheets Worksheets => this;

	public int Count => Book.NumberOfSheets;

	public IWorksheet this[int index] => new Worksheet(this, Book.GetSheetAt(index));

	public IWorksheet this[string name]
	{
		get
		{
			for (var i = 0; i < Count; i++)
				if (string.Equals(Book.GetSheetName(i), name, StringComparison.OrdinalIgnoreCase)) return this[i];
			return null;
		}
	}

	public IWorksheet Add()
	{
		var n = Count + 1;
		while (this["Sheet" + n] != null) n++;
		return new Worksheet(this, Book.CreateSheet("Sheet" + n));
	}

	public DateTime NumberToDateTime(double serialDate) => DateUtil.GetJavaDate(serialDate, Book.IsDate1904());

	public double DateTimeToNumber(DateTime dateTime) => DateUtil.GetExcelDate(dateTime, Book.IsDate1904());

	public bool WrapText
	{
		get => Book.GetCellStyleAt(0).WrapText;
		set
		{
			for (var i = 0; i < Book.NumCellStyles; i++) Book.GetCellStyleAt(i).WrapText = value;
		}
	}

	/// <summary>Excel8 is written by HSSF, the OpenXML formats by XSSF; a workbook held in the other one is copied across.</summary>
	public void SaveAs(string filename, FileFormat fileFormat)
	{
		if (fileFormat is FileFormat.CSV or FileFormat.UnicodeText)
		{
			Csv.Write(new Worksheet(this, Book.GetSheetAt(Book.ActiveSheetIndex)), filename, fileFormat == FileFormat.CSV);
			return;
		}
		var target = fileFormat == FileFormat.Excel8
			? Book as HSSFWorkbook ?? CopyTo(new HSSFWorkbook())
			: Book as XSSFWorkbook ?? CopyTo(new XSSFWorkbook());
		if (target is XSSFWorkbook xssf)
			xssf.WorkbookType = fileFormat == FileFormat.OpenXMLWorkbookMacroEnabled ? XSSFWorkbookType.XLSM : XSSFWorkbookType.XLSX;
		using var stream = new MemoryStream();
		target.Write(stream, true);
		File.WriteAllBytes(filename, stream.ToArray());
	}

	/// <summary>A copy of this workbook style with another number format; one per style and format.</summary>
	internal ICellStyle WithFormat(ICellStyle style, string format)
	{
		if (style.GetDataFormatString() == format) return style;
		if (!formatted.TryGetValue((style.Index, format), out var copy))
		{
			copy = Book.CreateCellStyle();
			copy.CloneStyleFrom(style);
			copy.DataFormat = Book.CreateDataFormat().GetFormat(format);
			formatted[(style.Index, format)] = copy;
		}
		return copy;
	}

	/// <summary>Copies what this stand-in itself writes: values, formulas, number formats, wrapping, sizes and links.</summary>
	private NBook CopyTo(NBook target)
	{
		var styles = new Dictionary<short, ICellStyle>();
		new Workbook(target).WrapText = WrapText;
		for (var i = 0; i < Count; i++)
		{
			NSheet from = Book.GetSheetAt(i), to = target.CreateSheet(from.SheetName);
			var lastColumn = -1;
			foreach (IRow row in from)
			{
				var copy = to.CreateRow(row.RowNum);
				if (row.Height != from.DefaultRowHeight) copy.Height = row.Height;
				foreach (var cell in row)
				{
					var c = copy.CreateCell(cell.ColumnIndex);
					lastColumn = Math.Max(lastColumn, cell.ColumnIndex);
					if (!styles.TryGetValue(cell.CellStyle.Index, out var style))
					{
						styles[cell.CellStyle.Index] = style = target.CreateCellStyle();
						style.DataFormat = target.CreateDataFormat().GetFormat(cell.CellStyle.GetDataFormatString());
						style.WrapText = cell.CellStyle.WrapText;
					}
					c.CellStyle = style;
					if (cell.CellType == CellType.Formula) c.SetCellFormula(cell.CellFormula);
					else if (cell.CellType == CellType.Error) c.SetCellErrorValue(cell.ErrorCellValue);
					else Range.Put(c, Range.Get(cell));
					if (cell.Hyperlink is { } link)
						Range.Link(c, link.Type, link.Address, (link as XSSFHyperlink)?.Location, (link as XSSFHyperlink)?.Tooltip, link.Label);
				}
			}
			for (var c = 0; c <= lastColumn; c++)
				if (from.GetColumnWidth(c) != from.DefaultColumnWidth * 256) to.SetColumnWidth(c, from.GetColumnWidth(c));
		}
		target.SetActiveSheet(Book.ActiveSheetIndex);
		return target;
	}
}

internal sealed partial class Worksheet(Workbook workbook, NSheet sheet) : IWorksheet
{
	internal readonly Workbook Workbook = workbook;
	internal readonly NSheet Sheet = sheet;

	public string Name
	{
		get => Sheet.SheetName;
		set => Workbook.Book.SetSheetName(Workbook.Book.GetSheetIndex(Sheet), value);
	}

	public void Delete()
	{
		if (Workbook.Count == 1) throw new InvalidOperationException("A workbook must contain at least one worksheet.");
		Workbook.Book.RemoveSheetAt(Workbook.Book.GetSheetIndex(Sheet));
	}

	public IRange Cells => new Range(this, 0, 0, Workbook.Book.SpreadsheetVersion.LastRowIndex, Workbook.Book.SpreadsheetVersion.LastColumnIndex);

	public IRange Range => Cells;

	/// <summary>The block from the first to the last cell present (with a value or a format); A1 on an empty sheet.</summary>
	public IRange UsedRange
	{
		get
		{
			int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
			foreach (IRow row in Sheet)
				foreach (var cell in row)
				{
					r1 = Math.Min(r1, cell.RowIndex);
					c1 = Math.Min(c1, cell.ColumnIndex);
					r2 = Math.Max(r2, cell.RowIndex);
					c2 = Math.Max(c2, cell.ColumnIndex);
				}
			return r1 == int.MaxValue ? new Range(this, 0, 0, 0, 0) : new Range(this, r1, c1, r2, c2);
		}
	}

	public IHyperlinks Hyperlinks => Cells.Hyperlinks;
}
