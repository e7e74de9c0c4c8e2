/*
 * Renames a defined name by assigning its Name property. No undo is offered.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class RenameName : Command
  {
    private IName name;
    private string newName;

    internal RenameName( IWorkbook workbook, IName name, string newName ) :
      base( workbook )
    {
      this.name = name;
      this.newName = newName;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Rename Defined Name";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    protected override bool Execute()
    {
      // The new name is applied to the same IName object given at construction.
      this.name.Name = this.newName;
      return true;
    }
  }
}
