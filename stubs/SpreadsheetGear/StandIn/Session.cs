// Stand-in for the members the session's spreadsheet editor (AlbeTix.APL64WpfSession) uses, written from its calls: where the stand-in
// holds the data they do the work over NPOI; the rest store what is set or give defaults.
using System.Runtime.CompilerServices;

namespace SpreadsheetGear;

public partial interface IWorkbook
{
	/// <summary>The set the workbook belongs to; the locks taken on it are re-entrant.</summary>
	IWorkbookSet WorkbookSet => (this as Workbook)?.Set;
	/// <summary>The stand-in keeps no file name, so a workbook is "Book1" until named.</summary>
	string Name => default;
	IWorksheet ActiveWorksheet => this is Workbook w ? w[w.Book.ActiveSheetIndex] : default;
}

public partial interface IWorksheet
{
	private static readonly ConditionalWeakTable<object, ITab> tabs = new();

	ITab Tab => tabs.GetValue(this is Worksheet w ? w.Sheet : this, _ => new WorksheetTab());

	/// <summary>Makes this the workbook's active sheet.</summary>
	void Select()
	{
		if (this is Worksheet w) w.Workbook.Book.SetActiveSheet(w.Workbook.Book.GetSheetIndex(w.Sheet));
	}

	/// <summary>A copy of this sheet's values, under its name, straight after the given sheet (of any workbook).</summary>
	void CopyAfter(IWorksheet after)
	{
		if (this is not Worksheet || after is not Worksheet to) return;
		var book = to.Workbook.Book;
		var sheet = book.CreateSheet(Name);
		book.SetSheetOrder(Name, book.GetSheetIndex(to.Sheet) + 1);
		var used = UsedRange;
		used.Copy(new Worksheet(to.Workbook, sheet).Cells[used.Address]);
	}
}

public partial interface IRange
{
	/// <summary>"=" and the formula for a formula cell, else the value as text.</summary>
	string Formula => (this as SpreadsheetGear.Range)?.FormulaText;
	IRange Range => this;

	/// <summary>Copies the values into the block of the same size at the destination's top-left cell.</summary>
	void Copy(IRange destination) => destination[0, 0, RowCount - 1, ColumnCount - 1].Value = Value;
}

public partial interface IWorkbookWindowInfo
{
	bool DisplayHorizontalScrollBar { get => default; set { } }
	bool DisplayVerticalScrollBar { get => default; set { } }
	double TabRatio { get => default; set { } }
}

public interface ITab
{
	Color Color { get; set; }
}

internal sealed class WorksheetTab : ITab
{
	public Color Color { get; set; }
}

internal partial class Workbook
{
	public string Name { get; set; } = "Book1";

	internal IWorkbookSet Set => WorkbookSet ??= new SpreadsheetGear.WorkbookSet();
}

internal sealed partial class Range
{
	internal string FormulaText => Cell(r1, c1) is { CellType: NPOI.SS.UserModel.CellType.Formula } cell ? "=" + cell.CellFormula : Plain(Get(Cell(r1, c1)));
}
