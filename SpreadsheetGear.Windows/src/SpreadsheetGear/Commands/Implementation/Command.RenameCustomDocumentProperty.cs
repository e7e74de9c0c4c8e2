/*
 * Renames a custom document property and restores the old name on Undo. The undo entry counts as
 * valid only while the property still carries the new name.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

// RenameCustomDocumentProperty changes the name of the specified IDocumentProperty.
partial class Command
{
  internal class RenameCustomDocumentProperty : Command
  {
    private readonly IDocumentProperty docProp;
    private readonly string newName;
    private readonly string oldName;

    //----------------------------------------------------------------------
    // Constructors
    //----------------------------------------------------------------------

    internal RenameCustomDocumentProperty( IWorkbook workbook, IDocumentProperty docProp, string newName ) :
      base( workbook )
    {
      this.docProp = docProp;
      // The old name is taken at construction, so Undo restores the name from when the command was
      // built.
      this.oldName = docProp.Name;
      this.newName = newName;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Rename Custom Document Property";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Full;

    protected override bool Execute()
    {
      // The rename goes straight to the property object, with no lookup by name.
      this.docProp.Name = this.newName;
      return true;
    }

    protected override bool Undo()
    {
      this.docProp.Name = this.oldName;
      return true;
    }

    /// <summary>
    /// Worked example: old "A", new "B". After Execute the name is "B", so this is true. If the
    /// name is later changed to "C", it becomes false and the undo state is not valid.
    /// </summary>
    internal override bool HasValidUndoState
    {
      get
      {
        // Ignore the undo state if they changed the name in the dialog, in which case newName won't matter.
        return this.docProp.Name == this.newName;
      }
    }
  }
}
