/*
 * Closes the workbook and reports whether the close took effect.
 */
namespace SpreadsheetGear.Commands.Implementation;

using System;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class CloseWorkbook : Command
  {
    internal CloseWorkbook( IWorkbook workbook ) :
      base( workbook )
    {
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Close Workbook";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    protected override bool Execute()
    {
      Workbook.Close();
      // Success is judged by membership, not by Close itself: if the workbook is still in the
      // current workbook set afterwards, Execute returns false.
      return !WorkbookSet.Current.Workbooks.Contains( this.WorkbookImpl );
    }
  }
}
