/*
 * Adds a custom document property to the workbook and undoes that by deleting the property it
 * created. The name is settled in the constructor, so every Execute uses the same name.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class AddCustomDocumentProperty : Command
  {
    private readonly string name;
    private readonly object value;
    private IDocumentProperty docProp;

    //----------------------------------------------------------------------
    // Constructors
    //----------------------------------------------------------------------

    internal AddCustomDocumentProperty( IWorkbook workbook, string name, object value ) :
      base( workbook )
    {
      // A null or empty name is swapped for one from the collection's GetUniqueName. This happens
      // once, at construction.
      if( string.IsNullOrEmpty( name ) )
        name = ((BaseCustomDocumentPropertyCollection)workbook.CustomDocumentProperties).GetUniqueName();
      this.name = name;
      this.value = value;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Add Custom Document Property";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Full;

    protected override bool Execute()
    {
      // The returned property is kept because Undo deletes exactly this object.
      this.docProp = Workbook.CustomDocumentProperties.Add(this.name, this.value);
      return true;
    }

    // The add worked, simply delete the ICustomDocumentProperty created in
    // Execute.
    protected override bool Undo()
    {
      // If Execute has not run, or Undo already ran, the field is null and Undo does nothing.
      // Clearing it after Delete makes a second Undo harmless.
      if (this.docProp != null)
      {
        this.docProp.Delete();
        this.docProp = null;
      }
      return true;
    }
  }
}
