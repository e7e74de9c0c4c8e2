/*
 * Sets a document property's value, storing an empty string as null, and restores the earlier
 * value on Undo.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;
using System;

// DocumentPropertyValueChange changes the value of the specified IDocumentProperty.
partial class Command
{
  internal class DocumentPropertyValueChange : Command
  {
    private readonly IDocumentProperty docProp;
    private readonly object newValue;
    private readonly object oldValue;

    //----------------------------------------------------------------------
    // Constructors
    //----------------------------------------------------------------------

    internal DocumentPropertyValueChange( IWorkbook workbook, IDocumentProperty docProp, object value ) :
      base( workbook )
    {
      this.docProp = docProp;
      // Only an empty string is turned into null. For example, "" becomes null, "abc" is kept, and
      // a non-string such as 0 is kept, because string.Equals is false for it.
      this.newValue = string.Empty.Equals(value) ? null : value;
      // The old value is captured at construction, so Undo returns the property to its state when
      // the command was built. That may be a null which first came from an empty string.
      this.oldValue = docProp.Value;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => this.docProp.Name + " Value Change";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Full;

    protected override bool Execute()
    {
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
