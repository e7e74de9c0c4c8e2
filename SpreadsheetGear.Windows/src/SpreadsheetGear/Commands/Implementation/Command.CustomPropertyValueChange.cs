/*
 * Sets a document property's value and restores the earlier value on Undo.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class CustomPropertyValueChange : Command
  {
    private readonly IDocumentProperty docProp;
    private readonly object newValue;
    private readonly object oldValue;

    internal CustomPropertyValueChange( IWorkbook workbook, IDocumentProperty docProp, object value ) :
      base( workbook )
    {
      this.docProp = docProp;
      // The old value is read at construction, not in Execute. Undo therefore restores the value
      // the property had when the command was built, even if it changed in between.
      this.oldValue = docProp.Value;
      this.newValue = value;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => this.docProp.Name + " Value Change";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Full;

    protected override bool Execute()
    {
      // Redo assigns the same new value again. No fresh old value is read.
      this.docProp.Value = this.newValue;
      return true;
    }

    protected override bool Undo()
    {
      this.docProp.Value = this.oldValue;
      return true;
    }
  }
}
