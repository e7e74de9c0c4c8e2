/*
 * Builds the shape-formatting branch of an explorer tree. A root node adds one child for each
 * category enabled in the explorer's CategoryFlags. It then shows or hides those children by the
 * flags that the active validator reports for the current shape range. Each child remembers its
 * build position so it can go back to the same place after being hidden. Every node supplies its
 * panel the same way: it reuses a panel of the needed type from the shared collection, or creates
 * and registers one, then binds it through 葯 before returning it.
 */
using RENNOTIA.Windows.Forms;
using SpreadsheetGear;

internal abstract partial class ShapeExplorerNode : ExplorerNode
{
	/// <summary>
	/// Position given when the root built its children; SetChildVisible compares it so that a
	/// hidden child goes back among its siblings in build order.
	/// </summary>
	private int order;

	internal ShapeExplorerNode(ExplorerBase explorer, int order)
		: base(explorer)
	{
		this.order = order;
	}

	internal int Order()
	{
		return order;
	}

	internal bool IsEnabled()
	{
		return GetActiveValidator().㥤();
	}

	internal SpreadsheetGear.Windows.Forms.ShapeExplorer Explorer()
	{
		// The cast goes through object, so this works only for nodes built for a ShapeExplorer;
		// the root reads CategoryFlags through it.
		return (SpreadsheetGear.Windows.Forms.ShapeExplorer)(object)GetExplorer();
	}

	internal 靂 GetShapeFlags()
	{
		return GetActiveValidator().__nb41abe4c845720c436dd2e2b();
	}

	internal SpreadsheetGear.Shapes.IShapeRange GetShapeRange()
	{
		return GetActiveValidator().__nddb00664ff8c7c4d4cb34d6e();
	}

	internal override void 葯(PanelBase panel)
	{
		// Default binding for nodes without their own override: the root, AutoShape, Control and
		// Protection nodes. Nodes that carry an options or model object replace it.
		panel.鸩();
	}

	internal class ShapeRootNode : ShapeExplorerNode
	{
		/// <summary>
		/// Each category child stays null when its category was left out of CategoryFlags at build
		/// time, and SetChildVisible then has nothing to do.
		/// </summary>
		private ShapeExplorerNode.AlignmentNode alignmentNode;

		private ShapeExplorerNode.AutoShapeNode autoShapeNode;

		private ShapeExplorerNode.ControlNode controlNode;

		private ShapeExplorerNode.FillNode fillNode;

		private ShapeExplorerNode.FontNode fontNode;

		private ShapeExplorerNode.LineNode lineNode;

		private ShapeExplorerNode.ProtectionNode protectionNode;

		internal ShapeRootNode(ExplorerBase explorer)
			: base(explorer, 0)
		{
			// Children must exist before UpdateChildren runs; passing true applies visibility even
			// when no shape range is present yet.
			BuildNodes();
			UpdateChildren(true);
		}

		internal override string 蓈()
		{
			return "Shape";
		}

		internal override ExplorerNode 蔡(object value)
		{
			// Any shape range value resolves to this root node; every other value goes to the base
			// lookup.
			if (value is SpreadsheetGear.Shapes.IShapeRange)
			{
				return this;
			}
			return base.蔡(value);
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			// Panels are shared by type: an existing one is reused, and only the first request
			// creates and registers it; the node's binding is applied on every request.
			PanelBase panel = panels.FindPanel(typeof(ShapeRangePanel));
			if ((object)panel == null)
			{
				panel = new ShapeRangePanel(GetUIManager(), Explorer().CategoryFlags);
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		internal override ExplorerNode 藓()
		{
			// When the explorer shows only some categories and at least one child is visible, the
			// first visible child is chosen instead of the base result.
			if (!ShowsAllCategories() && base.Nodes.Count > 0)
			{
				return (ExplorerNode)(object)base.FirstNode;
			}
			return base.藓();
		}

		internal void UpdateChildren(bool force)
		{
			// Without force, an absent shape range leaves the current visibility untouched.
			if (!force && (object)GetShapeRange() == null)
			{
				return;
			}
			靂 flags = GetShapeFlags();
			// Zero flags fall back to 12800 (0x3200). Masked below, that shows fill (0x200), line
			// (0x1000) and protection (0x2000, inside 0x6000), and hides alignment, font,
			// AutoShape and control.
			if (flags == (靂)0)
			{
				flags = (靂)12800;
			}
			// A child is shown when any of its mask bits is set in flags; the protection and
			// control masks each accept several bits.
			SetChildVisible(alignmentNode, ((uint)flags & 1u) != 0);
			SetChildVisible(fontNode, ((uint)flags & 0x800u) != 0);
			SetChildVisible(fillNode, ((uint)flags & 0x200u) != 0);
			SetChildVisible(lineNode, ((uint)flags & 0x1000u) != 0);
			SetChildVisible(protectionNode, ((uint)flags & 0x6000u) != 0);
			SetChildVisible(autoShapeNode, ((uint)flags & 0x80000u) != 0);
			SetChildVisible(controlNode, ((uint)flags & 0x17Au) != 0);
		}

		private bool ShowsAllCategories()
		{
			return Explorer().CategoryFlags == SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.All;
		}

		private void BuildNodes()
		{
			base.Text = "ShapeSelection";
			base.Nodes.Clear();
			// num counts only the children actually created, so orders run from 0 without gaps in
			// the fixed sequence below, whatever categories are skipped.
			int num = 0;
			SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags categoryFlags = Explorer().CategoryFlags;
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Alignment) != 0)
			{
				base.Nodes.Add(alignmentNode = new AlignmentNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Font) != 0)
			{
				base.Nodes.Add(fontNode = new FontNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Fill) != 0)
			{
				base.Nodes.Add(fillNode = new FillNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Line) != 0)
			{
				base.Nodes.Add(lineNode = new LineNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Protection) != 0)
			{
				base.Nodes.Add(protectionNode = new ProtectionNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.AutoShape) != 0)
			{
				base.Nodes.Add(autoShapeNode = new AutoShapeNode(GetExplorer(), num++));
			}
			if ((categoryFlags & SpreadsheetGear.Windows.Forms.ShapeExplorerCategoryFlags.Control) != 0)
			{
				base.Nodes.Add(controlNode = new ControlNode(GetExplorer(), num++));
			}
			// The root adds itself to the tree view after its children are attached.
			GetExplorer().TreeView.Nodes.Add(this);
		}

		private void SetChildVisible(ShapeExplorerNode child, bool visible)
		{
			// A category that was never built has no node to show or hide.
			if ((object)child == null)
			{
				return;
			}
			if (visible)
			{
				// Already visible, so there is nothing to insert.
				if (base.Nodes.Contains(child))
				{
					return;
				}
				// Inserts before the first sibling with a higher order. For example, with siblings
				// of order 0 and 2 and a child of order 1: at i=0 the test 1<0 fails, and at i=1
				// the test 1<2 holds, so the child goes to index 1. A child with the highest order
				// falls through to Add.
				for (int i = 0; i < base.Nodes.Count; i++)
				{
					ShapeExplorerNode node = (ShapeExplorerNode)(object)base.Nodes[i];
					if (child.Order() < node.Order())
					{
						base.Nodes.Insert(i, child);
						return;
					}
				}
				base.Nodes.Add(child);
			}
			else if (base.Nodes.Contains(child))
			{
				base.Nodes.Remove(child);
			}
		}
	}

	private partial class AlignmentNode : ShapeExplorerNode
	{
		internal AlignmentNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			// The options object is kept in bbh and passed to AlignmentPanel on every binding, so
			// the same object is reused each time.
			bbh = new 參.AlignmentOptions.__nbc987b8a2ef6c371173c3c4c(GetUIManager());
			Initialize();
		}

		internal override string 蓈()
		{
			return "Alignment";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(AlignmentPanel));
			if ((object)panel == null)
			{
				panel = new AlignmentPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		/// <summary>
		/// The as cast yields null for any other panel type, so this expects the AlignmentPanel
		/// produced by 蕺 above.
		/// </summary>
		internal override void 葯(PanelBase panel)
		{
			(panel as AlignmentPanel).ApplyOptions(bbh);
		}

		private void Initialize()
		{
			base.Text = "Alignment";
			// Category nodes stay leaves of the root.
			base.Nodes.Clear();
		}
	}

	private class AutoShapeNode : ShapeExplorerNode
	{
		internal AutoShapeNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			Initialize();
		}

		internal override string 蓈()
		{
			return "AutoShape";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(AutoShapeRangePanel));
			if ((object)panel == null)
			{
				panel = new AutoShapeRangePanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		private void Initialize()
		{
			base.Text = "AutoShape";
			base.Nodes.Clear();
		}
	}

	private class ControlNode : ShapeExplorerNode
	{
		internal ControlNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			Initialize();
		}

		internal override string 蓈()
		{
			return "Control";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(ControlShapeRangePanel));
			if ((object)panel == null)
			{
				panel = new ControlShapeRangePanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		private void Initialize()
		{
			base.Text = "Control";
			base.Nodes.Clear();
		}
	}

	private partial class FillNode : ShapeExplorerNode
	{
		internal FillNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			// The fill model is kept in bbl and bound to PanelFill on every binding.
			bbl = new 哎.IFillModel.__nd4fe012e34da90638e4e5613(GetUIManager());
			Initialize();
		}

		internal override string 蓈()
		{
			return "Fill";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(PanelFill));
			if ((object)panel == null)
			{
				panel = new PanelFill(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		internal override void 葯(PanelBase panel)
		{
			(panel as PanelFill).BindModel(bbl);
		}

		private void Initialize()
		{
			base.Text = "Fill";
			base.Nodes.Clear();
		}
	}

	private partial class FontNode : ShapeExplorerNode
	{
		internal FontNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			// The font options are kept in bbn and applied to FontOptionsPanel on every binding.
			bbn = new 唧.FontPanelOptions.__n21c46a61a5a1bff62d72788a(GetUIManager());
			Initialize();
		}

		internal override string 蓈()
		{
			return "Font";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(FontOptionsPanel));
			if ((object)panel == null)
			{
				panel = new FontOptionsPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		internal override void 葯(PanelBase panel)
		{
			(panel as FontOptionsPanel).ApplyOptions(bbn);
		}

		private void Initialize()
		{
			base.Text = "Font";
			base.Nodes.Clear();
		}
	}

	private partial class LineNode : ShapeExplorerNode
	{
		internal LineNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			// The line source is kept in bbp and bound to LinePropertiesPanel on every binding.
			bbp = new 嘲.ShapeLineSource.__nd4fe012e34da90638e4e5613(GetUIManager());
			Initialize();
		}

		internal override string 蓈()
		{
			return "Line";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(LinePropertiesPanel));
			if ((object)panel == null)
			{
				panel = new LinePropertiesPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		internal override void 葯(PanelBase panel)
		{
			(panel as LinePropertiesPanel).BindSource(bbp);
		}

		private void Initialize()
		{
			base.Text = "Line";
			base.Nodes.Clear();
		}
	}

	private class ProtectionNode : ShapeExplorerNode
	{
		internal ProtectionNode(ExplorerBase explorer, int order)
			: base(explorer, order)
		{
			Initialize();
		}

		internal override string 蓈()
		{
			return "Protection";
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(ShapeRangeProtectionPanel));
			if ((object)panel == null)
			{
				panel = new ShapeRangeProtectionPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		private void Initialize()
		{
			base.Text = "Protection";
			base.Nodes.Clear();
		}
	}
}
