/*
 * Saves the workbook, either in place or under a file name and format. A null file name means a
 * plain save.
 */
namespace SpreadsheetGear.Commands.Implementation;

using System;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class SaveWorkbook : Command
  {
    private FileFormat fileFormat;
    private string fileName;
    private bool saveAsCopy;

    internal SaveWorkbook( IWorkbook workbook, FileFormat fileFormat, string fileName, bool saveAsCopy ) :
      base( workbook )
    {
      this.fileFormat = fileFormat;
      this.fileName = fileName;
      this.saveAsCopy = saveAsCopy;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Save Workbook";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    protected override bool Execute()
    {
      // A null fileName takes the plain Save branch. Any non-null name goes to the save-as path.
      if( this.isSaveAs)
      {
        // The lookup uses the current workbook set. A match that is this same workbook is allowed,
        // so re-saving under its own file name does not throw.
        IWorkbook opened = this.WorkbookSet.Current.Workbooks[ this.fileName, false ];
        if( opened != null && opened != Workbook )
          throw new Exception( "A workbook with the same filename is already opened.  You must choose a different filename in order to save." );

        if (!this.saveAsCopy)
          Workbook.SaveAs(this.fileName, this.fileFormat);
      }
      else
      {
        Workbook.Save();
      }
      return true;
    }

    bool isSaveAs => this.fileName != null;
  }
}
