using System.Windows.Forms;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the 
	/// <see cref="WorkbookView.ShapeSelectionChanging"/> event.
	/// </summary>
	public partial class ShapeSelectionChangingEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// The proposed shape range is stored before it becomes the selection, so a handler can
		/// veto it.
		/// </summary>
		internal ShapeSelectionChangingEventArgs(UiJob uiJob, WorkbookView workbookView, IShapeRange shapeRange) : base(uiJob, workbookView) {_shapeRange = shapeRange;}

		/// <summary>
		/// Set Cancel to true to cancel the new <see cref="IShapeRange"/> selection.
		/// </summary>
		public bool Cancel
		{
			// Defaults to false; only a handler setting true stops the shape selection from
			// changing.
			get {return _cancel;}
			set {_cancel = value;}
		}

		/// <summary>
		/// The new <see cref="IShapeRange"/> selection.
		/// </summary>
		public IShapeRange ShapeSelection {get {return _shapeRange;}}
	}
}
