/*
 * Adds a worksheet before the given sheet, or at the end of the workbook's worksheets when the
 * sheet is null.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class AddSheet : Command
  {
    private IWorksheet worksheet;
    private ISheet sheet;

    internal AddSheet( IWorkbook workbook, ISheet sheet) :
      base( workbook )
    {
      this.sheet = sheet;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Add Worksheet";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Ignore;

    protected override bool Execute()
    {
      // The new worksheet is stored in a field, and the command reports UndoSupport.Ignore.
      this.worksheet = (this.sheet != null)
        ? Workbook.Worksheets.AddBefore(this.sheet)
        : Workbook.Worksheets.Add();

      return true;
    }
  }
}
