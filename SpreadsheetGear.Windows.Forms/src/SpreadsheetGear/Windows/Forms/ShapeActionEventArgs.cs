using System.Windows.Forms;

using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the 
	/// <see cref="WorkbookView.ShapeAction"/> event.
	/// </summary>
	public partial class ShapeActionEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// The control is passed separately from the view so handlers can use it as a Windows Forms
		/// owner, for example when showing a dialog.
		/// </summary>
		internal ShapeActionEventArgs(UiJob uiJob, WorkbookView workbookView, IShape shape, ShapeActionType shapeActionType, System.Windows.Forms.Control control)
			: base(uiJob, workbookView)
		{
			// All three values are stored without checks, so a null shape or control reaches the
			// handler unchanged.
			_shape = shape;
			_shapeActionType = shapeActionType;
			_control = control;
		}

		/// <summary>
		/// The <see cref="WorkbookView"/> on which the action occurred.
		/// </summary>
		public System.Windows.Forms.Control Control {get {return _control;}}

		/// <summary>
		/// The <see cref="Shapes.IShape"/> from which the action occurred.
		/// </summary>
		public IShape Shape {get {return _shape;}}

		/// <summary>
		/// The <see cref="Shapes.ShapeActionType"/> which describes the action.
		/// </summary>
		public ShapeActionType ShapeActionType {get {return _shapeActionType;}}
	}
}
