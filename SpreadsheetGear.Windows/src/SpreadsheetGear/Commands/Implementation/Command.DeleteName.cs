/*
 * Deletes a defined name. The command reports UndoSupport.None, so the deleted name is not
 * restored by this class.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class DeleteName : Command
  {
    private IName name;

    internal DeleteName( IWorkbook workbook, IName name ) :
      base( workbook )
    {
      this.name = name;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Delete Defined Name";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    protected override bool Execute()
    {
      // The name object given at construction is deleted directly; no lookup by text happens here.
      this.name.Delete();
      return true;
    }
  }
}
