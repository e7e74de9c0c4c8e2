/*
 * Each call creates a new cell or shape edit controller. Both kinds get the EditManager read from
 * the wrapped WorkbookView at that moment.
 */
using WorkbookView = SpreadsheetGear.WorkbookView;
using SpreadsheetGearImpl.Shared.Editing;
using SpreadsheetGear.Windows.Forms;

/// <summary>
/// Builds the cell and shape editors, both sharing the view's EditManager.
/// </summary>
internal class EditorFactory : IEditorFactory
{
	private WorkbookView workbookView;

	internal EditorFactory(WorkbookView workbookView)
	{
		this.workbookView = workbookView;
	}

	CellEditorBase IEditorFactory.CreateCellEditor()
	{
		return new CellEditController(EditManager);
	}

	ShapeEditorBase IEditorFactory.CreateShapeEditor()
	{
		return new ShapeEditController(EditManager);
	}

	/// <summary>
	/// Read on every access and not kept in a field, so each editor gets the manager the view holds
	/// when that editor is created.
	/// </summary>
	private EditManagerCore EditManager
	{
		get { return workbookView.EditManager; }
	}

	private WorkbookView WorkbookView
	{
		get { return workbookView; }
	}
}
