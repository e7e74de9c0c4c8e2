/*
 * Worksheet window for cells that supplies cell-specific row and column headers, a cell editor and
 * a view factory. ViewFactory is returned through the SelectionController alias.
 */
using ViewFactoryBase = SelectionController;
#pragma warning disable CS1591

using SpreadsheetGear;

internal class CellsWorksheetWindow : CommonCellsWorksheetWindow
{
  internal CellsWorksheetWindow(WorksheetHost host, IWorksheetControl worksheetControl) : base(host, worksheetControl) { }

  internal override RowColumnView CreateRowColumn()
  {
    return new CellsRowColumnView(base.GetRowColumnContext(), this);
  }

  /// <summary>
  /// Only the Cell kind gets an editor. Every other kind returns null, so callers must handle null.
  /// </summary>
  internal override EditorView CreateCellEditor(EditorKind kind)
  {
    if (kind == EditorKind.Cell)
      return new CellsCellEditor(base.GetCellEditorContext(), this);
    return null;
  }

  internal override ViewFactoryBase CreateViewFactory()
  {
    return new ViewFactory(base.GetViewFactoryContext(), this);
  }
}

#pragma warning restore CS1591
