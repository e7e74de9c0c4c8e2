/*
 * Adds a defined name to either the workbook's or a sheet's name collection. It refers to the
 * given range when there is one, or to a constant otherwise. The name text is generated, not
 * supplied.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class AddName : Command
  {
    private INames names;                       // Either the sheet or workbook names in which to add the name.
    private IName name;
    private IRange assignToRange;

    internal AddName( IWorkbook workbook, INames names, IRange assignToRange ) :
      base( workbook )
    {
      this.names = names;
      this.assignToRange = assignToRange;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Add Defined Name";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    protected override bool Execute()
    {
      string refersTo;
      // With a range, refersTo is "=" plus its absolute R1C1 address. Without one, it is a formula
      // holding the string constant "name".
      if( this.assignToRange != null )
        refersTo = "=" + this.assignToRange.GetAddress( true, true, ReferenceStyle.R1C1, true, null );
      else
        refersTo = "=\"name\"";
        
      // The scope flag is true only when the target collection is the workbook's own Names, so
      // sheet-level and workbook-level names get their uniqueness checked against the right
      // collection.
      var uniqueName = FormulaHelper.GetUniqueName( this.names, this.isWorkbookScopedName );

      // The created name is kept in a field, but this command reports UndoSupport.None.
      this.name = this.names.Add( uniqueName, refersTo );

      return true;
    }

    //----------------------------------------------------------------------

    bool isWorkbookScopedName => Workbook.Names == this.names;
  }
}
