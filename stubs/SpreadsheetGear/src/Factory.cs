// Stand-in for the SpreadsheetGear library (not served): written from its callers, it hands the work to NPOI.
// This file holds the public surface the callers use: Factory, the interfaces, SortKey and the enums.
namespace SpreadsheetGear;

public static partial class Factory
{
	// Kept as given; nothing here checks it.
	private static string signedLicense;

	public static void SetSignedLicense(string signedLicense) => Factory.signedLicense = signedLicense;

	public static IWorkbookSet GetWorkbookSet() => new WorkbookSet();

	/// <summary>A new workbook, in a workbook set of its own, with one sheet "Sheet1".</summary>
	public static IWorkbook GetWorkbook() => new WorkbookSet().Add();

	public static IWorkbook GetWorkbook(string filename) => new WorkbookSet().Open(filename);
}

public partial interface IWorkbookSet
{
	IWorkbooks Workbooks { get; }
	void GetLock();
	void ReleaseLock();
}

public partial interface IWorkbooks
{
	IWorkbook Add();
	/// <summary>The format (.xls, .xlsx/.xlsm or CSV text) is taken from the content, not the name.</summary>
	IWorkbook Open(string filename);
	IWorkbook OpenFromMemory(byte[] buffer);
}

public partial interface IWorkbook
{
	IWorksheets Worksheets { get; }
	void SaveAs(string filename, FileFormat fileFormat);
	DateTime NumberToDateTime(double serialDate);
	double DateTimeToNumber(DateTime dateTime);
}

public partial interface IWorksheets
{
	int Count { get; }
	IWorksheet this[int index] { get; }
	/// <summary>Case-insensitive; null when there is no such sheet.</summary>
	IWorksheet this[string name] { get; }
	/// <summary>Appends a sheet named "SheetN" at the end.</summary>
	IWorksheet Add();
}

public partial interface IWorksheet
{
	string Name { get; set; }
	void Delete();
	IRange Cells { get; }
	IRange Range { get; }
	IRange UsedRange { get; }
	IHyperlinks Hyperlinks { get; }
}

/// <summary>
/// A block of cells. Rows and columns are 0-based; indexers are relative to the range's top-left cell.
/// </summary>
public partial interface IRange
{
	IRange this[string address] { get; }
	IRange this[int row, int column] { get; }
	/// <summary>The block between two corner cells, in either order.</summary>
	IRange this[int row1, int column1, int row2, int column2] { get; }
	/// <summary>double, string, bool or null for one cell; object[,] for several.</summary>
	object Value { get; set; }
	ValueType ValueType { get; }
	string Text { get; }
	string NumberFormat { get; set; }
	NumberFormatType NumberFormatType { get; }
	/// <summary>The workbook's named style "Normal", shared by every cell.</summary>
	IStyle Style { get; }
	IRange Columns { get; }
	IRange Rows { get; }
	void AutoFit();
	IHyperlinks Hyperlinks { get; }
	int Row { get; }
	int Column { get; }
	int RowCount { get; }
	int ColumnCount { get; }
	string Address { get; }
	string GetAddress(bool rowAbsolute, bool columnAbsolute, ReferenceStyle referenceStyle, bool external, IRange relativeTo);
	/// <summary>Searches backward from the cell after; it wraps round, so from the first cell it finds the last match.</summary>
	IRange Find(object what, IRange after, FindLookIn lookIn, LookAt lookAt, SearchOrder searchOrder, SearchDirection searchDirection, bool matchCase);
	void Sort(SortOrientation sortOrientation, bool matchCase, params SortKey[] keys);
}

public interface IStyle
{
	bool WrapText { get; set; }
}

public partial interface IHyperlinks
{
	int Count { get; }
	void Delete();
	void Add(IRange anchor, string address, string subAddress, string screenTip, string textToDisplay);
}

/// <summary>key is the column offset within the sorted range.</summary>
public sealed partial class SortKey(int key, SortOrder sortOrder, SortDataOption sortDataOption)
{
	public int Key { get; set; } = key;
	public SortOrder SortOrder { get; } = sortOrder;
	public SortDataOption SortDataOption { get; } = sortDataOption;
}

public enum FileFormat { Excel8, OpenXMLWorkbook, OpenXMLWorkbookMacroEnabled, CSV, UnicodeText }
public enum ValueType { Empty, Number, Text, Logical, Error }
public enum NumberFormatType { General, Number, Text, Date, Time, DateTime, Percent }
public enum ReferenceStyle { A1, R1C1 }
public enum FindLookIn { Formulas, Values }
public enum LookAt { Part, Whole }
public enum SearchOrder { ByRows, ByColumns }
public enum SearchDirection { Previous, Next }
public enum SortOrientation { Rows, Columns }
public enum SortOrder { Ascending, Descending }
public enum SortDataOption { TextAsNumbers, Normal }
