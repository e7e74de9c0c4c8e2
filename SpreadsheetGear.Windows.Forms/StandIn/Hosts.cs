// Stand-in (hand-written from this part's calls): types of this part that its files use but the fragment lacks.
#pragma warning disable
using System.Windows.Forms;
using SpreadsheetGear.Shapes;

namespace RENNOTIA.Windows.Forms
{
	// A dialog hosts the settings panels it shows, so it is their panel host.
	partial class Dialog : global::SpreadsheetGear.Windows.Forms.IPanelHost
	{
	}
}

/// <summary>
/// The drop-down list a list form control (ShapeControl.DropDownListShape) shows on the sheet: a popup button whose
/// drop-down holds one list box.
/// </summary>
internal sealed class DropDownListControl : PopupButton
{
	internal DropDownListControl(ShapeControl owner, IShape shape) : base((SpreadsheetGear.WorkbookView)owner.OwnerView, shape.Sheet)
	{
	}

	internal PopupButton.ListDropDown.DropDownListBox GetLayout2() => ((List)GetDropDown()).GetListBox();

	protected override bool HandleToolStripMouseUp() => false;

	protected override ToolStripDropDown CreateDropDown() => new List(this);

	protected override void UpdateDropDown() { }

	private sealed class List : PopupButton.ListDropDown
	{
		internal List(PopupButton editor) : base(editor) { }
	}
}

// The view factory's two creators under the names its base (SelectionController) gives them: the default toolbar is the secondary
// context, a handler for a kind is the context of that style.
partial class ViewFactory
{
	internal override 忮 createDefaultToolbar() => CreateSecondaryContext();

	internal override 攥 createHandler(SpreadsheetGear.Commands.䨇 kind) => CreateStyled(kind);
}

// The chart explorer's nodes: one family that the explorer and the nodes' files name differently. The explorer's
// menu asks what ChartNodeBase answers under other names; the chart elements with a fill and a line (plot area,
// up and down bars) name their panel, caption and node name their own way.
partial class ChartNodeBase
{
	internal bool IsAddSeries() => SupportsAddSeries();

	internal bool IsAddTrendline() => SupportsAddTrendline();

	internal bool IsDelete() => CanDelete();

	internal bool HasExpandedChildren()
	{
		foreach (TreeNode node in Nodes)
			if (node.IsExpanded)
				return true;
		return false;
	}

	internal virtual PanelBase GetPanel(PanelCollection panels) => null;

	private abstract partial class ChartElementNode
	{
		private IFillModel fill;
		private ShapeLineSource line;

		internal abstract string GetElementText();

		internal abstract string GetPropertyName();

		internal override string 蓈() => GetPropertyName();

		internal override PanelBase 蕺(鮺 panels) => GetPanel((PanelCollection)panels);

		private void BindPanel(PanelBase panel) => ((FillLinePanel)panel).Bind(fill, line);
	}
}

/// <summary>The settings page for a chart element that has both a fill and a line.</summary>
internal class FillLinePanel : PanelBase
{
	private IFillModel fill;
	private ShapeLineSource line;

	internal FillLinePanel(SpreadsheetGear.Windows.Forms.IPanelHost host) : base(host) { }

	internal void Bind(IFillModel fill, ShapeLineSource line)
	{
		this.fill = fill;
		this.line = line;
	}
}
