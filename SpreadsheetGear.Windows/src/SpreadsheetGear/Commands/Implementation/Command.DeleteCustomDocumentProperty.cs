/*
 * Deletes a custom document property and, on Undo, re-adds the same property object to the
 * collection. The constructor casts both the collection and the property to their base
 * implementation types, which Undo needs for InsertSorted.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class DeleteCustomDocumentProperty : Command
  {
    private readonly BaseCustomDocumentPropertyCollection docProps;
    private readonly BaseCustomDocumentProperty docProp;
    private readonly int indexInCollection;

    internal DeleteCustomDocumentProperty( IWorkbook workbook, IDocumentProperty docProp ) :
      base( workbook )
    {
      // The collection is captured at construction, so Undo re-inserts into that same collection
      // object.
      this.docProps = (BaseCustomDocumentPropertyCollection)workbook.CustomDocumentProperties;
      this.docProp = (BaseCustomDocumentProperty)docProp;
      this.indexInCollection = this.docProps.IndexOf( this.docProp );
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Delete Custom Document Property";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Full;

    protected override bool Execute()
    {
      ((IDocumentProperty)this.docProp).Delete();
      return true;
    }

    protected override bool Undo()
    {
      // Undo re-adds the very instance captured in the constructor rather than building a new
      // property from its name and value.
      this.docProps.InsertSorted(this.docProp);
      return true;
    }
  }
}
