// Stand-in for the SpreadsheetGear library (not served): written from its callers, it hands the work to NPOI.
// CSV and tab-separated text, which NPOI does not read or write.
using System.Globalization;
using System.Text;
using NPOI.SS.UserModel;
using NCell = NPOI.SS.UserModel.ICell;

namespace SpreadsheetGear;

internal static class Csv
{
	// Date and time forms read from text, with the number format each cell gets.
	private static readonly (string text, string format)[] dateForms =
	[
		("yyyy-MM-dd", "yyyy-mm-dd"), ("yyyy-MM-dd HH:mm", "yyyy-mm-dd hh:mm"), ("yyyy-MM-dd HH:mm:ss", "yyyy-mm-dd hh:mm:ss"),
		("M/d/yyyy", "m/d/yyyy"), ("M/d/yyyy H:mm", "m/d/yyyy h:mm"), ("M/d/yyyy H:mm:ss", "m/d/yyyy h:mm:ss"),
		("H:mm", "h:mm"), ("H:mm:ss", "h:mm:ss")
	];

	/// <summary>Comma-separated text (quotes doubled inside quoted fields) into the first sheet, typed as Excel does.</summary>
	internal static void Read(Workbook workbook, byte[] buffer)
	{
		var text = new StreamReader(new MemoryStream(buffer), Encoding.UTF8, true).ReadToEnd();
		var sheet = workbook.Book.GetSheetAt(0);
		var field = new StringBuilder();
		int row = 0, column = 0;
		var quoted = false;
		for (var i = 0; i <= text.Length; i++)
		{
			var ch = i < text.Length ? text[i] : '\n';
			quoted &= i < text.Length;
			if (quoted)
			{
				if (ch != '"') field.Append(ch);
				else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
				else quoted = false;
			}
			else if (ch == '"') quoted = true;
			else if (ch is not (',' or '\r' or '\n')) field.Append(ch);
			else
			{
				if (field.Length > 0) Put(workbook, (sheet.GetRow(row) ?? sheet.CreateRow(row)).CreateCell(column), field.ToString());
				field.Clear();
				if (ch == ',') column++;
				else
				{
					if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					(row, column) = (row + 1, 0);
				}
			}
		}
	}

	private static void Put(Workbook workbook, NCell cell, string text)
	{
		if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) && double.IsFinite(number))
			cell.SetCellValue(number);
		else if (bool.TryParse(text, out var logical))
			cell.SetCellValue(logical);
		else if (text is "#NULL!" or "#DIV/0!" or "#VALUE!" or "#REF!" or "#NAME?" or "#NUM!" or "#N/A")
			cell.SetCellErrorValue(FormulaError.ForString(text).Code);
		else
		{
			foreach (var (form, format) in dateForms)
				if (DateTime.TryParseExact(text.Trim(), form, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out var date))
				{
					cell.SetCellValue(date.Date == DateTime.MinValue ? date.TimeOfDay.TotalDays : workbook.DateTimeToNumber(date));
					cell.CellStyle = workbook.WithFormat(cell.CellStyle, format);
					return;
				}
			cell.SetCellValue(text);
		}
	}

	/// <summary>The displayed text of each cell from A1 to the end of the used range: CSV in UTF-8, or tab-separated UTF-16 text.</summary>
	internal static void Write(Worksheet sheet, string filename, bool csv)
	{
		var separator = csv ? ',' : '\t';
		var text = new StringBuilder();
		if (sheet.Sheet.PhysicalNumberOfRows > 0)
		{
			var used = sheet.UsedRange;
			for (var r = 0; r < used.Row + used.RowCount; r++)
			{
				for (var c = 0; c < used.Column + used.ColumnCount; c++)
				{
					var field = sheet.Cells[r, c].Text;
					if (field.IndexOfAny([separator, '"', '\r', '\n']) >= 0) field = "\"" + field.Replace("\"", "\"\"") + "\"";
					text.Append(c == 0 ? "" : separator).Append(field);
				}
				text.Append("\r\n");
			}
		}
		File.WriteAllText(filename, text.ToString(), csv ? new UTF8Encoding(false) : Encoding.Unicode);
	}
}
