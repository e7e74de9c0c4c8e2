/*
 * Implements the drop-down button for a shape that shows a list. The list drop-down is created
 * lazily and cached so its list box can be measured when showing. It opens only when no cell is
 * being edited.
 */
using UiContext = SpreadsheetGear.UiContext;
using System.Drawing;
using System.Windows.Forms;

using SpreadsheetGear.Shapes;

internal partial class ShapeDropDownButton :
	DropDownButton
{
	private IShape shape;
	/// <summary>
	/// Set by CreateDropDown; GetLayout2 needs it to have run.
	/// </summary>
	private ShapeDropDown listDropDown;

	internal ShapeDropDownButton(IDropDownOwner owner, IShape shape) :
		base(owner, shape.Sheet)
	{
		this.shape = shape;
	}

	internal DropDownButton.ListDropDown.DropDownListBox GetLayout2()
	{
		return listDropDown.GetListBox();
	}

	protected override bool IsDropDownEnabled()
	{
		return !((UiContext)GetWorkbookContext()).IsEditing();
	}

	protected override ToolStripDropDown CreateDropDown()
	{
		return listDropDown = new ShapeDropDown(this);
	}

	protected override void OnDropDownShow()
	{
		// The list is placed so that at its minimum width its right edge lines up with the
		// button's right edge. For example, a width of 17 and a minimum of 100 give x = -83.
		int x = Width - GetLayout2().GetMinWidth();
		int y = Height;
		GetDropDown().Show(this, new Point(x, y), ToolStripDropDownDirection.BelowRight);
	}

	internal partial class ShapeDropDown :
		DropDownButton.ListDropDown
	{
		internal ShapeDropDown(DropDownButton owner) :
			base(owner)
		{
		}
	}
}
