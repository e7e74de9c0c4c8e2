using System.Windows.Forms;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the 
	/// <see cref="WorkbookView.ShapeSelectionChanged"/> event.
	/// </summary>
	public partial class ShapeSelectionChangedEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// The shape range is stored as given, with no copy, so handlers read the selection the
		/// view reported.
		/// </summary>
		internal ShapeSelectionChangedEventArgs(UiJob uiJob, WorkbookView workbookView, IShapeRange shapeRange) : base(uiJob, workbookView) {_shapeRange = shapeRange;}

		/// <summary>
		/// The new <see cref="IShapeRange"/> selection.
		/// </summary>
		public IShapeRange ShapeSelection {get {return _shapeRange;}}
	}
}
