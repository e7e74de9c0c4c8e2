/*
 * Worksheet control for cells. It supplies the cell-specific window, editor, selection view and
 * shape drawing modes to the common base. It also keeps an in-progress cell edit going across
 * worksheet changes.
 */
#pragma warning disable CS1591

using SpreadsheetGear;

internal class CellsWorksheetControl : CommonCellsWorksheetControl
{
  internal CellsWorksheetControl(WorksheetHost host) : base(host) { }

  internal override void OnWorksheetChanged(WorksheetChange change)
  {
    // Read before the base handles the change, so it records whether the control was active and
    // editing beforehand. If so, editing is switched back on afterward.
    bool restoreEditing = base.IsActive() && base.GetEditorState().IsEditing();
    base.OnWorksheetChanged(change);
    if (restoreEditing)
      base.GetWorksheetWindow().SetEditing(true);
  }

  internal override CommonCellsWorksheetWindow CreateWorksheetWindow()
  {
    return new CellsWorksheetWindow(base.GetHost(), this);
  }

  internal override EditorView CreateEditor()
  {
    return new CellsEditor(base.GetEditorContext());
  }

  internal override SelectionView CreateSelectionView()
  {
    return new CellsSelectionView(base.GetSelectionContext());
  }

  internal override DrawingMode CreateDrawingMode(ShapeRendering.ShapeGeometryFactory geometryFactory, SpreadsheetGear.Shapes.IShape initialShape)
  {
    // Shape creation and editing are both delegated to DrawingModeHandler for the current
    // worksheet window.
    return DrawingModeHandler.CreateDrawingMode(base.GetWorksheetWindow(), geometryFactory, initialShape, 0);
  }

  internal override DrawingMode CreateShapeEditMode(ShapeRendering.ShapeGeometryFactory geometryFactory, SpreadsheetGear.Shapes.IShape initialShape)
  {
    return DrawingModeHandler.CreateShapeEditMode(base.GetWorksheetWindow(), geometryFactory, initialShape, 0);
  }
}

#pragma warning restore CS1591
