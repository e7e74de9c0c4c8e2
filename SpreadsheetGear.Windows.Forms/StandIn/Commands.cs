// Stand-in (hand-written from this part's calls): the sheet, page-setup and insert commands the designer and the
// option panels run. Where the shared layer (SpreadsheetGear.Windows) has the command, the name given here is that command, with its
// arguments; the others stand as the stand-in's other engine commands do: their conversion to a command gives none.
using SpreadsheetGear.Commands;
using Implementation = SpreadsheetGear.Commands.Implementation.Command;
using WorksheetCommand = SpreadsheetGear.Windows.Commands.WorksheetCommand;

namespace SpreadsheetGear
{
	internal class PageSetupCommands
	{
		internal class SetPrintArea(IWorksheet worksheet, string printArea) : WorksheetCommand.SetPrintAreaCommand(worksheet, printArea);

		internal class SetPrintTitles(IWorksheet worksheet, string printTitles, bool isRow) : WorksheetCommand.SetPrintTitlesCommand(worksheet, printTitles, isRow);

		/// <summary>Rows and columns of page breaks; the shared layer breaks one range at a time, so this has no command.</summary>
		internal class SetPageBreaks
		{
			internal SetPageBreaks(object worksheet, object rows, object columns) { }
			public static implicit operator Command(SetPageBreaks value) => default;
		}
	}

	internal class SheetCommands
	{
		internal class Copy(ISheet sheet, ISheet targetSheet, bool before) : SheetCommand.CopySheetCommand(sheet, targetSheet, before);

		internal class Delete(ISheet sheet) : SheetCommand.DeleteSheetCommand(sheet);

		internal class SheetVisibilityCommand(ISheet sheet, SheetVisibility visibility) : SheetCommand.SheetVisibilityCommand(sheet, visibility);

		/// <summary>The tab colour as the colour pickers give it; the shared layer's tab colour command takes another kind of colour.</summary>
		internal class SheetTabColorCommand
		{
			internal SheetTabColorCommand(object sheet, object color) { }
			public static implicit operator Command(SheetTabColorCommand value) => default;
		}

		/// <summary>Chart sheet protection as the option panel sets it (password, permission).</summary>
		internal class SheetProtectionCommand
		{
			internal SheetProtectionCommand(object chartSheet) { }
			public static implicit operator Command(SheetProtectionCommand value) => default;
		}
	}

	internal class SheetInsertCommands
	{
		internal class InsertWorksheet(IWorkbook workbook, ISheet sheet) : Implementation.AddSheet(workbook, sheet);

		internal class InsertChartSheet(IWorkbook workbook, ISheet sheet, IRange sourceRef, Charts.ChartType chartType) : Implementation.AddChartSheet(workbook, sheet, sourceRef, chartType);
	}

	internal class SheetVisibilityCommand(ISheet sheet, SheetVisibility visibility) : SheetCommand.SheetVisibilityCommand(sheet, visibility);
}

namespace SpreadsheetGear.Windows.Forms
{
	internal class SetStandardWidthCommand(IWorksheet worksheet, double width) : WorksheetCommand.SetStandardWidthCommand(worksheet, width);
}
