/*
 * Builds the tree of range formatting categories that a range explorer shows, and links each tree
 * node to the editing panel it opens. A RangeSelectionNode is the root. It adds one child for each
 * category bit set in the explorer's CategoryFlags, then attaches itself to the explorer's
 * TreeView. Each node's GetPanel looks up a panel of its own type in the shared PanelCollection
 * and creates and registers one if none exists. It then calls BindPanel to push the node's
 * settings source into that panel, so all nodes of one kind share a single panel instance. The
 * conditional formats node keeps one child per condition of the edit range, and each condition
 * child rebuilds its sub-nodes only when the condition type needs a different layout.
 */
using System;
using System.Windows.Forms;

using RENNOTIA.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;

internal abstract partial class AbstractRangeExplorerNode : ExplorerNode
{
	internal AbstractRangeExplorerNode(ExplorerBase explorer) : base(explorer)
	{
	}

	/// <summary>
	/// Every predicate here returns false and every On* hook below does nothing. A subclass opts in
	/// by overriding only what it supports; ConditionalFormatsNode, for example, overrides CanAdd
	/// and IsAddEnabled.
	/// </summary>
	internal virtual bool CanAdd() => false;

	internal virtual bool IsAddEnabled() => false;

	internal virtual bool IsDirty() => false;

	internal virtual bool IsSelectable() => false;

	internal virtual bool IsExpanded() => false;

	internal virtual bool IsVisible() => false;

	/// <summary>
	/// The cast throws InvalidCastException if the owning explorer is not a RangeExplorer. Nodes
	/// here read CategoryFlags through it.
	/// </summary>
	internal RangeExplorer GetRangeExplorer() => (RangeExplorer)GetExplorer();

	internal virtual void OnAdd()
	{
	}

	internal virtual void OnActivate()
	{
	}

	internal virtual void OnRefresh()
	{
	}

	/// <summary>
	/// The default binding only resets the panel. HyperlinkNode, ProtectionNode, ValidationNode and
	/// RangeSelectionNode do not override it, so their panels are reset each time GetPanel returns
	/// them.
	/// </summary>
	internal override void BindPanel(PanelBase panel)
	{
		panel.ResetPanel();
	}

	// RangeSelectionNode
	internal class RangeSelectionNode : AbstractRangeExplorerNode
	{
		internal RangeSelectionNode(ExplorerBase explorer) : base(explorer)
		{
			// Populating in the constructor builds the category children and also attaches this
			// node to the explorer's TreeView, so constructing it is enough to show it.
			Populate();
		}

		internal override string GetKey() => "Range";

		internal bool HasConditionalFormats()
		{
			ConditionalFormatsNode node = GetConditionalFormatsNode();
			// Returns true only when a conditional formats child exists and its NeedsRefresh
			// reports one of two things: the child count differs from the edit range's condition
			// count, or the Tag holds a ConditionalFormatTagType.
			return (node != null) && node.NeedsRefresh();
		}

		internal void Populate()
		{
			Text = "RangeSelection";
			Nodes.Clear();

			// Children are added in the order of these tests, not in bit order. For example, flags
			// Borders|Font give Font first, then Borders. The Borders child is built for XlAny
			// with a range-backed border source.
			RangeExplorerCategoryFlags flags = GetRangeExplorer().CategoryFlags;
			if ((flags & RangeExplorerCategoryFlags.NumberFormat) != 0) Nodes.Add(new NumberFormatNode(GetExplorer(), new NumberFormatOptions(GetUIManager())));
			if ((flags & RangeExplorerCategoryFlags.Alignment) != 0) Nodes.Add(new AlignmentNode(GetExplorer()));
			if ((flags & RangeExplorerCategoryFlags.Font) != 0) Nodes.Add(new FontNode(GetExplorer(), new FontOptions(GetExplorer().UIManager)));
			if ((flags & RangeExplorerCategoryFlags.Borders) != 0) Nodes.Add(new BordersNode(GetExplorer(), XlBorderFlags.XlAny, new BorderSource.RangeBorders(GetExplorer().UIManager)));
			if ((flags & RangeExplorerCategoryFlags.Interior) != 0) Nodes.Add(new InteriorNode(GetExplorer(), new InteriorOptions(GetExplorer().UIManager)));
			if ((flags & RangeExplorerCategoryFlags.Protection) != 0) Nodes.Add(new ProtectionNode(GetExplorer()));
			if ((flags & RangeExplorerCategoryFlags.Hyperlink) != 0) Nodes.Add(new HyperlinkNode(GetExplorer()));
			if ((flags & RangeExplorerCategoryFlags.Validation) != 0) Nodes.Add(new ValidationNode(GetExplorer()));
			if ((flags & RangeExplorerCategoryFlags.FormatConditions) != 0) Nodes.Add(new ConditionalFormatsNode(GetExplorer()));

			// This runs as the last step, so the node already has all its category children when
			// it joins the TreeView roots.
			GetExplorer().TreeView.Nodes.Add(this);
		}

		internal override ExplorerNode GetNodeFor(object item)
		{
			// Any IRange item resolves to this root node; other items fall back to the base
			// lookup.
			if (item is IRange)
				return this;
			return base.GetNodeFor(item);
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(FormatOptionsPanel));
			if ((panel == null))
			{
				// The panel takes the category flags current at creation. Later calls find the
				// existing panel by type and reuse it with those same flags.
				panel = new FormatOptionsPanel(GetUIManager(), GetRangeExplorer().CategoryFlags);
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override ExplorerNode GetDefaultNode()
		{
			// When only some categories are enabled, the first child is the default. For example,
			// flags Font alone make the Font node the default. With All flags, or with no children
			// at all, the base decides.
			if (!IsAllCategories() && Nodes.Count > 0)
				return (ExplorerNode)FirstNode;
			return base.GetDefaultNode();
		}

		internal void RefreshConditionalFormats()
		{
			ConditionalFormatsNode node = GetConditionalFormatsNode();
			// Does nothing when the conditional formats category is disabled, because then no such
			// child exists.
			if ((node != null))
				node.RefreshChildren();
		}

		bool IsAllCategories() => GetRangeExplorer().CategoryFlags == RangeExplorerCategoryFlags.All;

		ConditionalFormatsNode GetConditionalFormatsNode()
		{
			// Looks up the child by the key string and returns null when it is absent. The cast
			// assumes that whatever is stored under that key is a ConditionalFormatsNode.
			TreeNode node = Nodes["ConditionalFormats"];
			return ((object)node != null) ? (ConditionalFormatsNode)node : null;
		}
	}

	// AlignmentNode
	private partial class AlignmentNode : AbstractRangeExplorerNode
	{
		internal AlignmentNode(ExplorerBase explorer) : base(explorer)
		{
			// The options object is created once per node and reused on every BindPanel.
			alignmentSettings = new AlignmentOptions(GetUIManager());
			Reset();
		}

		internal override string GetKey() => "Alignment";

		internal void Reset()
		{
			Text = "Alignment";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(AlignmentPanel));
			if ((panel == null))
			{
				panel = new AlignmentPanel(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		/// <summary>
		/// The cast matches when this is reached from GetPanel, which only hands over an
		/// AlignmentPanel.
		/// </summary>
		internal override void BindPanel(PanelBase panel)
		{
			(panel as AlignmentPanel).ApplyOptions(alignmentSettings);
		}
	}

	// BordersNode
	private partial class BordersNode : AbstractRangeExplorerNode
	{
		/// <summary>
		/// Set at construction. It decides which edge children exist and which edges the shared
		/// BordersView edits for this node.
		/// </summary>
		XlBorderFlags FlagsXlBorder;

		internal BordersNode(ExplorerBase explorer, XlBorderFlags flags) : base(explorer)
		{
			FlagsXlBorder = flags;
			Populate();
		}

		/// <summary>
		/// Chains to the flags-only constructor first so the edge children exist before
		/// Populate(settings) hands each of them the source.
		/// </summary>
		internal BordersNode(ExplorerBase explorer, XlBorderFlags flags, BorderSource settings) : this(explorer, flags)
		{
			Populate(settings);
		}

		internal override string GetKey() => "Borders";

		internal void Populate()
		{
			Text = "Borders";
			Nodes.Clear();

			// The Outside group is added when the flags include at least one of the four outer
			// edges but not exactly those four. For example, Top|Left gives Outside, then Top and
			// Left. Exactly the four edges gives no group, only Top, Left, Bottom and Right.
			if ((FlagsXlBorder & (XlBorderFlags.XlTop | XlBorderFlags.XlBottom | XlBorderFlags.XlLeft | XlBorderFlags.XlRight)) != 0
				&& (FlagsXlBorder != (XlBorderFlags.XlTop | XlBorderFlags.XlBottom | XlBorderFlags.XlLeft | XlBorderFlags.XlRight)))
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlTop | XlBorderFlags.XlBottom | XlBorderFlags.XlLeft | XlBorderFlags.XlRight));
			}
			// The Inside group follows the same rule for the two inside borders: it appears only
			// when one of them is present without the other.
			if ((FlagsXlBorder & (XlBorderFlags.XlInsideVertical | XlBorderFlags.XlInsideHorizontal)) != 0
				&& (FlagsXlBorder != (XlBorderFlags.XlInsideVertical | XlBorderFlags.XlInsideHorizontal)))
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlInsideVertical | XlBorderFlags.XlInsideHorizontal));
			}
			// Single-edge children always come in this order: Top, Left, Bottom, Right, Inside
			// Vertical, Inside Horizontal.
			if ((FlagsXlBorder & XlBorderFlags.XlTop) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlTop));
			}
			if ((FlagsXlBorder & XlBorderFlags.XlLeft) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlLeft));
			}
			if ((FlagsXlBorder & XlBorderFlags.XlBottom) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlBottom));
			}
			if ((FlagsXlBorder & XlBorderFlags.XlRight) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlRight));
			}
			if ((FlagsXlBorder & XlBorderFlags.XlInsideVertical) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlInsideVertical));
			}
			if ((FlagsXlBorder & XlBorderFlags.XlInsideHorizontal) != 0)
			{
				Nodes.Add(new BordersEdgeNode(GetExplorer(), XlBorderFlags.XlInsideHorizontal));
			}
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			// BordersEdgeNode finds this same BordersView by type. BindPanel rebinds it with this
			// node's full flag set, so the view edits every edge the node covers.
			PanelBase panel = panels.FindPanel(typeof(BordersView));
			if ((panel == null))
			{
				panel = new BordersView(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as BordersView).SetBorders(borderSettings, FlagsXlBorder);
		}

		internal void Populate(BorderSource settings)
		{
			// Stores the source and pushes it to each current child. Children built by a later
			// Populate() call do not receive it unless this method runs again. The foreach cast
			// relies on every child being a BordersEdgeNode, which is what Populate() builds.
			borderSettings = settings;
			foreach (BordersEdgeNode node in Nodes)
				node.SetSettings(borderSettings);
		}
	}

	// BordersEdgeNode
	private partial class BordersEdgeNode : AbstractRangeExplorerNode
	{
		XlBorderFlags FlagsXlBorderEdge;

		internal BordersEdgeNode(ExplorerBase explorer, XlBorderFlags flags) : base(explorer)
		{
			FlagsXlBorderEdge = flags;
			Populate();
		}

		internal override string GetKey() => "BordersEdge";

		internal void Populate()
		{
			// The label is chosen by exact flag value. A combination not listed, such as
			// XlTop|XlLeft, leaves Text unchanged.
			switch (FlagsXlBorderEdge)
			{
				case XlBorderFlags.XlTop | XlBorderFlags.XlBottom | XlBorderFlags.XlLeft | XlBorderFlags.XlRight:
					Text = "Outside";
					break;
				case XlBorderFlags.XlInsideVertical | XlBorderFlags.XlInsideHorizontal:
					Text = "Inside";
					break;
				case XlBorderFlags.XlTop:
					Text = "Top";
					break;
				case XlBorderFlags.XlLeft:
					Text = "Left";
					break;
				case XlBorderFlags.XlBottom:
					Text = "Bottom";
					break;
				case XlBorderFlags.XlRight:
					Text = "Right";
					break;
				case XlBorderFlags.XlInsideVertical:
					Text = "Inside Vertical";
					break;
				case XlBorderFlags.XlInsideHorizontal:
					Text = "Inside Horizontal";
					break;
			}
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(BordersView));
			if ((panel == null))
			{
				panel = new BordersView(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		/// <summary>
		/// Binds the shared BordersView to only this node's edge or edges, using the source the
		/// parent passed through SetSettings.
		/// </summary>
		internal override void BindPanel(PanelBase panel)
		{
			(panel as BordersView).SetBorders(borderSettings, FlagsXlBorderEdge);
		}

		internal void SetSettings(BorderSource settings)
		{
			borderSettings = settings;
		}
	}

	// AxisNode
	private class AxisNode : AbstractRangeExplorerNode
	{
		/// <summary>
		/// Stays null until SetCondition runs; ConditionalFormatNode.Update sets it for DataBar
		/// conditions.
		/// </summary>
		IFormatCondition FormatCondition;

		internal AxisNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal override string GetKey() => "Axis";

		internal void Populate()
		{
			Nodes.Clear();
			Text = "Axis";
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(AxisView));
			if ((panel == null))
			{
				panel = new AxisView(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as AxisView).SetCondition(FormatCondition);
		}

		internal void SetCondition(IFormatCondition condition)
		{
			FormatCondition = condition;
		}
	}

	// ConditionalFormatNode
	private class ConditionalFormatNode : AbstractRangeExplorerNode
	{
		IFormatCondition FormatCondition;
		/// <summary>
		/// These hold references to the current children so Update can rebind them without
		/// searching Nodes. They are assigned in the same statements that add the children, which
		/// keeps the two in step.
		/// </summary>
		NumberFormatNode FormatNumberFormatNode;
		FontNode FormatFontNode;
		BordersNode FormatBordersNode;
		InteriorNode FormatInteriorNode;
		AxisNode FormatAxisNode;

		internal ConditionalFormatNode(ExplorerBase explorer) : base(explorer)
		{
			ClearChildren();
		}

		internal override string GetKey() => "ConditionalFormat";

		internal override bool CanDelete() => true;

		/// <summary>
		/// Deleting is available only while IsEditable holds.
		/// </summary>
		internal override bool IsDeleteEnabled() => IsEditable();

		internal IFormatCondition GetCondition() => FormatCondition;

		internal override void OnDelete()
		{
			// The command is built from the current edit range and the condition this node is
			// bound to. The result of ExecuteCommand is not used here.
			ExecuteCommand(new ConditionCommand(GetEditRange(), FormatCondition));
		}

		internal void ClearChildren()
		{
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(ConditionHost));
			if ((panel == null))
			{
				panel = new ConditionHost(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as ConditionHost).SetCondition(FormatCondition);
		}

		internal void Update(IFormatCondition condition, int index)
		{
			FormatCondition = condition;
			// The label comes from the zero-based index, so index 0 becomes "Condition 1". It is
			// assigned only when it changes, so repeated refreshes do not rewrite labels that are
			// already correct.
			string setText = "Condition " + (index + 1).ToString();
			if (!string.Equals(Text, setText))
				Text = setText;

			switch (FormatCondition.Type)
			{
				case FormatConditionType.CellValue:
				case FormatConditionType.Expression:
				case FormatConditionType.Top10:
				case FormatConditionType.UniqueValues:
				case FormatConditionType.TextString:
				case FormatConditionType.BlanksCondition:
				case FormatConditionType.TimePeriod:
				case FormatConditionType.AboveAverageCondition:
				case FormatConditionType.NoBlanksCondition:
				case FormatConditionType.ErrorsCondition:
				case FormatConditionType.NoErrorsCondition:
				{
					// Initialize or create nodes if necessary.
					if ((Nodes.Count == 0) || !(Nodes[0] is NumberFormatNode))
					{
						if (Nodes.Count > 0)
							Nodes.Clear();

						Nodes.Add(FormatNumberFormatNode = new NumberFormatNode(GetExplorer()));
						Nodes.Add(FormatFontNode = new FontNode(GetExplorer()));
						// Limiting borders to the four outer edges makes its Populate produce Top,
						// Left, Bottom and Right with no Outside group.
						Nodes.Add(FormatBordersNode = new BordersNode(GetExplorer(), XlBorderFlags.XlTop | XlBorderFlags.XlBottom | XlBorderFlags.XlLeft | XlBorderFlags.XlRight));
						Nodes.Add(FormatInteriorNode = new InteriorNode(GetExplorer()));
					}

					// Initialize.
					FormatNumberFormatNode.SetSettings(new NumberFormatSource.ConditionNumberFormat(GetUIManager(), FormatCondition));
					FormatFontNode.SetSettings(new FontPanelOptions.ConditionFont(GetUIManager(), FormatCondition));
					FormatBordersNode.Populate(new BorderSource.ConditionBorders(GetUIManager(), FormatCondition));
					FormatInteriorNode.SetSettings(new IFillSource.ConditionFill(GetUIManager(), FormatCondition));
					break;
				}
				case FormatConditionType.ColorScale:
				case FormatConditionType.IconSets:
				{
					// Color scales and icon sets get no sub-nodes. Condition types not listed in
					// this switch keep whatever children they had, while their label and condition
					// are still updated.
					if (Nodes.Count > 0)
						Nodes.Clear();
					break;
				}
				case FormatConditionType.DataBar:
				{
					// Initialize or create nodes if necessary.
					if ((Nodes.Count == 0) || !(Nodes[0] is AxisNode))
					{
						if (Nodes.Count > 0)
							Nodes.Clear();

						// A DataBar shows a single Axis child, which is created only when the
						// first child is not already an AxisNode.
						Nodes.Add(FormatAxisNode = new AxisNode(GetExplorer()));
					}

					FormatAxisNode.SetCondition(FormatCondition);
					break;
				}
			}
		}
	}

	// ConditionalFormatsNode
	private class ConditionalFormatsNode : AbstractRangeExplorerNode
	{
		internal ConditionalFormatsNode(ExplorerBase explorer) : base(explorer)
		{
			Initialize();
		}

		internal override string GetKey() => "ConditionalFormats";

		internal override bool CanAdd() => true;

		internal override bool IsAddEnabled() => IsEditable();

		/// <summary>
		/// A tag check covers the case where a condition was added but its node has not yet been
		/// matched to it.
		/// </summary>
		internal bool NeedsRefresh() => (GetConditionCount() != Nodes.Count) || (Tag is ConditionalFormatTagType);

		internal override void OnAdd()
		{
			// The Tag is marked before the command runs. RefreshChildren treats a non-null Tag as
			// a request to point the Tag at the last newly created child. If ExecuteCommand
			// returns false, the marker is cleared.
			Tag = "AddConditionalFormat";
			// The new condition is a CellValue condition with the Between operator and two null
			// arguments, built against the edit range and the active range.
			AddConditionCommand addCondition = new(GetEditRange(), GetActiveRange(), FormatConditionType.CellValue, FormatConditionOperator.Between, null, null);
			if (!ExecuteCommand(addCondition))
				Tag = null;
		}

		internal void Initialize()
		{
			Text = "Conditional Formats";
			RefreshChildren();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(ConditionalFormatsPanel));
			if ((panel == null))
			{
				panel = new ConditionalFormatsPanel(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as ConditionalFormatsPanel).ResetPanel();
		}

		internal void RefreshChildren()
		{
			IFormatConditions conditions = GetConditions();
			// No conditions (when cell editing is not active) counts as zero, so every child is
			// removed.
			int newChildCount = (conditions != null) ? conditions.Count : 0;
			int oldChildCount = Nodes.Count;

			if (newChildCount > oldChildCount)
			{
				// For example, with 2 children and 3 conditions, one node is appended at index 2.
				// If the Tag is non-null, the Tag moves to that node. ActivateNode(true, false)
				// then runs once after the loop.
				for (int i = oldChildCount; i < newChildCount; i++)
				{
					ConditionalFormatNode node = new(GetExplorer());
					Nodes.Add(node);
					if ((Tag != null) && (i == newChildCount - 1))
						Tag = node;
				}
				ActivateNode(true, false);
			}
			else if (newChildCount < oldChildCount)
			{
				// Children are removed from the end backwards. With 3 children and 1 condition,
				// index 2 is removed, then index 1. Working from the end keeps the lower indices
				// stable.
				for (int i = oldChildCount; --i >= newChildCount; )
					Nodes.RemoveAt(i);
			}

			if (conditions != null)
			{
				// Every remaining child is rebound to its condition, and its index is passed so
				// its label stays in step.
				for (int i = 0; i < newChildCount; i++)
				{
					FormatCondition condition = conditions[i] as FormatCondition;
					ConditionalFormatNode node = Nodes[i] as ConditionalFormatNode;
					node.Update(condition, i);

					ConditionalFormatTagType add_tag = Tag as ConditionalFormatTagType;
					// When the Tag holds a ConditionalFormatTagType that is the same object as
					// this condition's tag, the matching node becomes the Tag and is activated
					// with ActivateNode(false, false).
					if ((add_tag != null) && ((object)add_tag == condition.GetTag()))
					{
						Tag = node;
						ActivateNode(false, false);
					}
				}
			}
		}

		IFormatConditions GetConditions()
		{
			// Conditions are exposed only while IsCellEditing holds; otherwise the result is null
			// and counts as zero.
			return IsCellEditing() ? GetEditRange().FormatConditions : null;
		}

		int GetConditionCount()
		{
			IFormatConditions conditions = GetConditions();
			return (conditions != null) ? conditions.Count : 0;
		}
	}

	// FontNode
	private partial class FontNode : AbstractRangeExplorerNode
	{
		internal FontNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal FontNode(ExplorerBase explorer, FontPanelOptions settings) : this(explorer)
		{
			// Populate runs first through the chained constructor, then the settings source is
			// stored.
			SetSettings(settings);
		}

		internal override string GetKey() => "Font";

		internal void Populate()
		{
			Text = "Font";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(FontOptionsPanel));
			if ((panel == null))
			{
				panel = new FontOptionsPanel(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as FontOptionsPanel).ApplyOptions(fontSettings);
		}

		internal void SetSettings(FontPanelOptions settings)
		{
			// Only stores the source. A panel that is already shown keeps its old binding until
			// BindPanel runs again.
			fontSettings = settings;
		}
	}

	// HyperlinkNode
	private class HyperlinkNode : AbstractRangeExplorerNode
	{
		internal HyperlinkNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal override string GetKey() => "Hyperlink";

		internal void Populate()
		{
			Text = "Hyperlink";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(PanelHyperlink));
			if ((panel == null))
			{
				panel = new PanelHyperlink(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}
	}

	// InteriorNode
	private partial class InteriorNode : AbstractRangeExplorerNode
	{
		internal InteriorNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal InteriorNode(ExplorerBase explorer, IFillSource settings) : this(explorer)
		{
			// Populate runs first through the chained constructor, then the fill source is stored
			// for the next BindPanel.
			SetSettings(settings);
		}

		internal override string GetKey() => "Interior";

		internal void Populate()
		{
			Text = "Interior";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(PanelInterior));
			if ((panel == null))
			{
				panel = new PanelInterior(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as PanelInterior).BindSelection(interiorSettings);
		}

		internal void SetSettings(IFillSource settings)
		{
			// Only stores the source; PanelInterior receives it on the next BindPanel.
			interiorSettings = settings;
		}
	}

	// NumberFormatNode
	private partial class NumberFormatNode : AbstractRangeExplorerNode
	{
		internal NumberFormatNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal NumberFormatNode(ExplorerBase explorer, NumberFormatSource settings) : this(explorer)
		{
			// Populate runs first through the chained constructor, then the number format source
			// is stored for the next BindPanel.
			SetSettings(settings);
		}

		internal override string GetKey() => "NumberFormat";

		internal void Populate()
		{
			Text = "Number Format";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			PanelBase panel = panels.FindPanel(typeof(NumberFormatView));
			if ((panel == null))
			{
				panel = new NumberFormatView(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}

		internal override void BindPanel(PanelBase panel)
		{
			(panel as NumberFormatView).SetSource(numberFormatSettings);
		}

		internal void SetSettings(NumberFormatSource settings)
		{
			// Only stores the source; NumberFormatView receives it on the next BindPanel.
			numberFormatSettings = settings;
		}
	}

	// ProtectionNode
	private class ProtectionNode : AbstractRangeExplorerNode
	{
		internal ProtectionNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal override string GetKey() => "Protection";

		internal void Populate()
		{
			Text = "Protection";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			// This node does not override BindPanel, so the base implementation resets the
			// ProtectionPanel each time it is returned.
			PanelBase panel = panels.FindPanel(typeof(ProtectionPanel));
			if ((panel == null))
			{
				panel = new ProtectionPanel(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}
	}

	// ValidationNode
	private class ValidationNode : AbstractRangeExplorerNode
	{
		internal ValidationNode(ExplorerBase explorer) : base(explorer)
		{
			Populate();
		}

		internal override string GetKey() => "Validation";

		internal void Populate()
		{
			Text = "Validation";
			Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCollection panels)
		{
			// This node does not override BindPanel, so the base implementation resets the
			// ValidationPanel each time it is returned.
			PanelBase panel = panels.FindPanel(typeof(ValidationPanel));
			if ((panel == null))
			{
				panel = new ValidationPanel(GetUIManager());
				panels.Add(panel);
			}
			BindPanel(panel);
			return panel;
		}
	}
}
