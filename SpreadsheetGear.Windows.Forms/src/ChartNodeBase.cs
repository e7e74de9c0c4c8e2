/*
 * Builds and maintains the tree of explorer nodes behind a chart editor: a root node whose
 * category children are picked by the explorer's CategoryFlags, then axes, series, trendlines,
 * page setup and leaf font, fill, line, alignment and number-format nodes. When a node is asked
 * for its panel through 蕺, it reuses the panel of the needed type from the shared collection or
 * creates and adds one, then binds its own axis, series, model or chart to it through 葯. The
 * root's Update methods reconcile existing child nodes with the current chart, matching by object
 * reference, instead of rebuilding the whole tree. ChartObject fetches the chart from the active
 * validator on each call rather than storing it, and adds and deletes run as commands through
 * ExecuteCommand.
 */
using SpreadsheetGear.Windows.Forms;
internal abstract partial class ChartNodeBase : ExplorerNode {
	internal ChartNodeBase(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { }

	/// <summary>
	/// Add-series and add-trendline capability defaults to false; in this file only
	/// SeriesCollectionNode and TrendlinesNode override these, and AddSeries and AddTrendline below
	/// do nothing unless overridden.
	/// </summary>
	internal virtual bool SupportsAddSeries() { return false; }
	internal virtual bool CanAddSeries() { return false; }
	internal virtual bool SupportsAddTrendline() { return false; }
	internal virtual bool CanAddTrendline() { return false; }
	/// <summary>
	/// Casts the owning explorer, so every node here assumes it was created with a ChartExplorer;
	/// any other explorer type makes this throw InvalidCastException.
	/// </summary>
	internal SpreadsheetGear.Windows.Forms.ChartExplorer ChartExplorerView() { return (SpreadsheetGear.Windows.Forms.ChartExplorer)GetExplorer(); }
	/// <summary>
	/// Asks the active validator for the chart on every call instead of caching it, so nodes see
	/// whichever chart is current; IsChartEditable and HasPageSetup below query the same validator.
	/// </summary>
	internal SpreadsheetGear.Charts.IChart ChartObject() { return GetActiveValidator().䰪(); }
	internal bool IsChartEditable() { return GetActiveValidator().䟾(); }
	internal bool HasPageSetup() { return GetActiveValidator().㯓(); }
	/// <summary>
	/// Returns null instead of reading PageSetup when the validator reports none, so callers such
	/// as PageSetupNode's 蚅 must tolerate null.
	/// </summary>
	internal SpreadsheetGear.IPageSetup GetPageSetup() {
		if (!HasPageSetup()) {
			return null;
		}
		return ChartObject().PageSetup;
	}
	internal virtual void AddSeries() { }
	internal virtual void AddTrendline() { }
	/// <summary>
	/// Default binding for nodes that don't override 葯, such as ChartAreaNode, LegendNode and
	/// AxesNode: no node data is handed over, only 鸩 is called on the panel.
	/// </summary>
	internal override void 葯(PanelBase panel) { panel.鸩(); }

	internal partial class ChartRootNode : ChartNodeBase {
		/// <summary>
		/// The chart type model must exist before BuildChildren runs, because the root's 葯 hands
		/// awc to the chart type panel; BuildChildren also attaches this node to the explorer's
		/// tree view, so constructing a root is enough to show it.
		/// </summary>
		internal ChartRootNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) {
			awc = new 呵.__nd3d5aef8d9089b9a45e08a37.ChartTypeModel(GetUIManager());
			BuildChildren();
		}
		internal override string 蓈() { return "Chart"; }
		/// <summary>
		/// Any IChart maps to the root node itself; other values fall through to the base lookup.
		/// </summary>
		internal override ExplorerNode 蔡(object value) {
			if (value is SpreadsheetGear.Charts.IChart) {
				return this;
			}
			return base.蔡(value);
		}
		/// <summary>
		/// Shared pattern for every 蕺 in this file: look up a panel of the needed type in the
		/// collection, create and add one only if none exists, then bind this node's data with 葯
		/// and return it. Because the panel is reused, the IsAllCategories argument takes effect
		/// only when the root is the first to create an ExplorerChartTypePanel; SeriesChartTypeNode
		/// creates the same type with true.
		/// </summary>
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ExplorerChartTypePanel));
			if (panel == null) {
				panel = new ExplorerChartTypePanel(GetUIManager(), IsAllCategories());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// With a filtered category set, the first child stands in for the root; for example, flags
		/// of exactly Axes yield the Axes node. With all categories, or with no children, the base
		/// choice is kept.
		/// </summary>
		internal override ExplorerNode 藓() {
			if (!IsAllCategories() && base.Nodes.Count > 0) {
				return (ExplorerNode)base.FirstNode;
			}
			return base.藓();
		}
		/// <summary>
		/// Binds the whole-chart type model built in the constructor, unlike SeriesChartTypeNode,
		/// which binds a per-series model to the same panel type.
		/// </summary>
		internal override void 葯(PanelBase panel) {
			((ExplorerChartTypePanel)panel).ccq(awc);
		}
		/// <summary>
		/// Each Update method checks the matching flag first because the child it fetches by key
		/// exists only when BuildChildren added it; without the check the call would hit a missing
		/// node when that category is filtered out.
		/// </summary>
		internal void UpdateAxes() {
			if ((ChartExplorerView().CategoryFlags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.Axes) != 0) {
				GetAxesNode().RefreshAxes();
			}
		}
		internal void UpdateSeries() {
			if ((ChartExplorerView().CategoryFlags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.SeriesCollection) != 0) {
				GetSeriesNode().RefreshSeries();
			}
		}
		/// <summary>
		/// Refreshes only the trendline nodes under each series, through RefreshSeriesData; adding,
		/// removing or reordering series nodes is left to UpdateSeries.
		/// </summary>
		internal void UpdateSeriesValues() {
			if ((ChartExplorerView().CategoryFlags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.SeriesCollection) != 0) {
				GetSeriesNode().RefreshSeriesData();
			}
		}
		/// <summary>
		/// True only for the exact All value; any subset, even one lacking a single category,
		/// counts as filtered.
		/// </summary>
		bool IsAllCategories() { return ChartExplorerView().CategoryFlags == SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.All; }
		/// <summary>
		/// Looks the child up by key, which yields null when the node wasn't added, so callers
		/// guard with the category flags first.
		/// </summary>
		AxesNode GetAxesNode() { return (AxesNode)base.Nodes["Axes"]; }
		SeriesCollectionNode GetSeriesNode() { return (SeriesCollectionNode)base.Nodes["SeriesCollection"]; }
		/// <summary>
		/// Rebuilds the category children from scratch in a fixed order (data, chart area, plot
		/// area, legend, title, axes, series, page setup), skipping any category whose flag is
		/// clear. For example, with flags Axes | Legend the root gets two children, Legend first
		/// and then Axes, whatever order the flags were combined in.
		/// </summary>
		void BuildChildren() {
			base.Text = "Chart";
			base.Nodes.Clear();

			SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags flags = ChartExplorerView().CategoryFlags;
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.ChartData) != 0) base.Nodes.Add(dataNode = new ChartDataNode(GetExplorer()));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.ChartArea) != 0) base.Nodes.Add(areaNode = new ChartAreaNode(GetExplorer()));
			// The plot area node gets both a fill model and a line source aimed at the same
			// PlotArea element.
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.PlotArea) != 0) base.Nodes.Add(awf = new ChartElementNode.PlotAreaFillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.PlotArea), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.PlotArea)));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.Legend) != 0) base.Nodes.Add(legendNode = new LegendNode(GetExplorer()));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.ChartTitle) != 0) base.Nodes.Add(titleNode = new ChartTitleNode(GetExplorer()));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.Axes) != 0) base.Nodes.Add(axesNode = new AxesNode(GetExplorer()));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.SeriesCollection) != 0) base.Nodes.Add(seriesNode = new SeriesCollectionNode(GetExplorer()));
			if ((flags & SpreadsheetGear.Windows.Forms.ChartExplorerCategoryFlags.PageSetup) != 0) base.Nodes.Add(pageSetupNode = new PageSetupNode(GetExplorer()));

			// Attaches the root as a top-level node of the explorer's tree view once its children
			// are in place.
			GetExplorer().TreeView.Nodes.Add(this);
		}

		/// <summary>
		/// References to the category children created in BuildChildren; a field stays null when
		/// its category flag was clear.
		/// </summary>
		ChartDataNode dataNode;
		ChartAreaNode areaNode;
		LegendNode legendNode;
		ChartTitleNode titleNode;
		AxesNode axesNode;
		SeriesCollectionNode seriesNode;
		PageSetupNode pageSetupNode;
	}

	private partial class AlignmentNode : ChartNodeBase {
		internal AlignmentNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		/// <summary>
		/// Chains to the plain constructor, so the label and cleared children are set before the
		/// options are stored; built with the plain constructor, the options field stays unset
		/// until SetOptions is called.
		/// </summary>
		internal AlignmentNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, AlignmentOptions options) : this(explorer) { SetOptions(options); }
		internal override string 蓈() { return "Alignment"; }
		internal void InitializeNode() {
			base.Text = "Alignment";
			base.Nodes.Clear();
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(AlignmentPanel));
			if (panel == null) {
				panel = new AlignmentPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Hands the panel whatever alignment options SetOptions last stored.
		/// </summary>
		internal override void 葯(PanelBase panel) {
			((AlignmentPanel)panel).ApplyOptions(aws);
		}
		internal void SetOptions(AlignmentOptions options) {
			aws = options;
		}
	}

	/// <summary>
	/// Lists one child per axis that 艙.aac returns for the current chart and keeps that list in
	/// step with the chart through RefreshAxes.
	/// </summary>
	private class AxesNode : ChartNodeBase {
		internal AxesNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildAxes(); }
		internal override string 蓈() { return "Axes"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ChartAxesPanel));
			if (panel == null) {
				panel = new ChartAxesPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Keeps the existing axis nodes when the chart still has the same number of axes, with
		/// matching group and type at each position, and only swaps in the fresh axis references;
		/// otherwise every child is rebuilt. For example, three nodes against three axes whose
		/// second differs in Type: the first node is updated, the loop stops at the second, and
		/// RebuildAxes replaces all three.
		/// </summary>
		internal void RefreshAxes() {
			System.Collections.Generic.List<SpreadsheetGear.Charts.IAxis> currentAxes = 艙.aac(ChartObject());
			bool needToUpdate = (currentAxes.Count != base.Nodes.Count);
			if (!needToUpdate) {
				for (int i = 0; i < currentAxes.Count; i++) {
					// The as-cast relies on every child of this node being an AxisNode, which
					// RebuildAxes ensures.
					AxisNode node = base.Nodes[i] as AxisNode;
					SpreadsheetGear.Charts.IAxis theNodeAxis = node.GetAxis();
					SpreadsheetGear.Charts.IAxis axis = currentAxes[i];
					if (theNodeAxis.AxisGroup != axis.AxisGroup || theNodeAxis.Type != axis.Type) {
						needToUpdate = true;
						break;
					}
					// Refreshes the node's axis reference and label; the node's children keep the
					// sources they were built with.
					node.SetAxis(axis);
				}
			}
			if (needToUpdate) {
				RebuildAxes(currentAxes);
			}
		}
		/// <summary>
		/// The initial build goes through the same path as a full rebuild.
		/// </summary>
		void BuildAxes() {
			base.Text = "Axes";

			System.Collections.Generic.List<SpreadsheetGear.Charts.IAxis> axes = 艙.aac(ChartObject());
			RebuildAxes(axes);
		}
		/// <summary>
		/// Clears first so a rebuild leaves no stale axis nodes; each new AxisNode builds its own
		/// formatting children from the axis it is given.
		/// </summary>
		void RebuildAxes(System.Collections.Generic.List<SpreadsheetGear.Charts.IAxis> axes) {
			base.Nodes.Clear();
			for (int i = 0; i < axes.Count; i++) {
				SpreadsheetGear.Charts.IAxis axis = axes[i];
				base.Nodes.Add(new AxisNode(GetExplorer(), axis));
			}
		}
		/// <summary>
		/// Compares by reference, so only the identical axis object counts as contained; an empty
		/// list gives false.
		/// </summary>
		bool ContainsAxis(System.Collections.Generic.List<SpreadsheetGear.Charts.IAxis> axes, SpreadsheetGear.Charts.IAxis axis) {
			for (int i = 0; i < axes.Count; i++) {
				if ((object)axes[i] == axis)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Wraps one chart axis; its panel and the panel's binding depend on the axis type read through
	/// 뭪.
	/// </summary>
	private class AxisNode : ChartNodeBase {
		SpreadsheetGear.Charts.IAxis axis;
		internal AxisNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.IAxis value) : base(explorer) {
			axis = value;
			BuildAxisChildren();
		}
		internal override string 蓈() { return "Axis"; }
		internal SpreadsheetGear.Charts.IAxis GetAxis() { return axis; }
		/// <summary>
		/// Replaces the axis and relabels the node but doesn't rebuild the children, which keep the
		/// sources created from the axis passed to the constructor.
		/// </summary>
		internal void SetAxis(SpreadsheetGear.Charts.IAxis value) {
			axis = value;
			base.Text = 艙.aah(axis);
		}
		internal 뭪 GetAxisProperties() { return (뭪)GetAxis(); }
		internal override object 蚅() { return axis; }
		/// <summary>
		/// Category axes get PanelChartAxisCategory, time-scale axes DateAxisPanel, and every other
		/// type ChartAxisValuePanel; each is reused when already in the collection.
		/// </summary>
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel;
			switch (GetAxisType()) {
			case 쾔.Category:
				panel = panels.FindPanel(typeof(PanelChartAxisCategory));
				if (panel == null) {
					panel = new PanelChartAxisCategory(GetUIManager());
					panels.Add(panel);
				}
				break;
			case 쾔.TimeScale:
				panel = panels.FindPanel(typeof(DateAxisPanel));
				if (panel == null) {
					panel = new DateAxisPanel(GetUIManager());
					panels.Add(panel);
				}
				break;
			default:
				panel = panels.FindPanel(typeof(ChartAxisValuePanel));
				if (panel == null) {
					panel = new ChartAxisValuePanel(GetUIManager());
					panels.Add(panel);
				}
				break;
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Must branch exactly as 蕺 does, because each case casts the panel to the type 蕺 picked; a
		/// mismatch throws InvalidCastException.
		/// </summary>
		internal override void 葯(PanelBase panel) {
			switch (GetAxisType()) {
			case 쾔.Category:
				((PanelChartAxisCategory)panel).SetAxis(axis);
				break;
			case 쾔.TimeScale:
				((DateAxisPanel)panel).SetAxis(axis);
				break;
			default:
				((ChartAxisValuePanel)panel).BindAxis(axis);
				break;
			}
		}
		/// <summary>
		/// Six children are always added, in a fixed order: number format, alignment, font, axis
		/// line, major gridlines and a border node built on the MinorGridlines element. A title
		/// node follows only when the check through ⲇ on the axis properties returns true.
		/// </summary>
		void BuildAxisChildren() {
			base.Text = 艙.aah(axis);
			base.Nodes.Clear();
			base.Nodes.Add(new NumberFormatNode(GetExplorer(), new NumberFormatSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Axis, axis))));
			base.Nodes.Add(new AlignmentNode(GetExplorer(), new AlignmentOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Axis, axis))));
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Axis, axis))));
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Axis, axis))));
			base.Nodes.Add(new LineNode.GridlinesNode.MajorGridlinesNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.MajorGridlines, axis))));
			base.Nodes.Add(new LineNode.GridlinesNode.MarkerBorderNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.MinorGridlines, axis))));
			if (GetAxisProperties().ⲇ().__nd4fe012e34da90638e4e5613())
				base.Nodes.Add(new AxisTitleNode(GetExplorer(), axis));
		}
		/// <summary>
		/// Casts the public axis to 뭪, so any IAxis given to this node must implement it or this
		/// throws InvalidCastException.
		/// </summary>
		쾔 GetAxisType() { return GetAxisProperties().__n8ef59e451053c3625cb5d1c4(); }
	}

	/// <summary>
	/// Holds the axis itself, not a title object; every child source and the panel binding are
	/// built from that axis.
	/// </summary>
	private class AxisTitleNode : ChartNodeBase {
		SpreadsheetGear.Charts.IAxis axisTitle;
		internal AxisTitleNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.IAxis axis) : base(explorer) {
			axisTitle = axis;
			BuildAxisTitleChildren();
		}
		internal override string 蓈() { return "AxisTitle"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(AxisTitlePanel));
			if (panel == null) {
				panel = new AxisTitlePanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((AxisTitlePanel)panel).bso(axisTitle);
		}
		/// <summary>
		/// Children in order: alignment, font, fill and line, each targeting the AxisTitle element
		/// of the stored axis.
		/// </summary>
		void BuildAxisTitleChildren() {
			base.Text = "Title";
			base.Nodes.Clear();
			base.Nodes.Add(new AlignmentNode(GetExplorer(), new AlignmentOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.AxisTitle, axisTitle))));
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.AxisTitle, axisTitle))));
			base.Nodes.Add(new FillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.AxisTitle, axisTitle))));
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.AxisTitle, axisTitle))));
		}
	}

	/// <summary>
	/// Formats the chart area with font, fill and line children; its panel is bound by the
	/// inherited 葯, since this node stores no data of its own.
	/// </summary>
	private class ChartAreaNode : ChartNodeBase {
		internal ChartAreaNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildAreaChildren(); }
		internal override string 蓈() { return "ChartArea"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ChartAreaPanel));
			if (panel == null) {
				panel = new ChartAreaPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		void BuildAreaChildren() {
			base.Text = "Chart Area";
			base.Nodes.Clear();
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartArea)));
			base.Nodes.Add(new FillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartArea)));
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartArea)));
		}
	}

	/// <summary>
	/// Leaf node with no children; its ChartDataPanel is bound through the inherited 葯.
	/// </summary>
	private class ChartDataNode : ChartNodeBase {
		internal ChartDataNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal override string 蓈() { return "ChartData"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ChartDataPanel));
			if (panel == null) {
				panel = new ChartDataPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		void InitializeNode() {
			base.Text = "Data Source";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Chart-level title node: its alignment, font, fill and line children target the ChartTitle
	/// element directly, with no axis or series attached, unlike AxisTitleNode.
	/// </summary>
	private class ChartTitleNode : ChartNodeBase {
		internal ChartTitleNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildTitleChildren(); }
		internal override string 蓈() { return "ChartTitle"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(gq));
			if (panel == null) {
				panel = new gq(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		void BuildTitleChildren() {
			base.Text = "Title";
			base.Nodes.Clear();
			base.Nodes.Add(new AlignmentNode(GetExplorer(), new AlignmentOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartTitle)));
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartTitle)));
			base.Nodes.Add(new FillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartTitle)));
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.ChartTitle)));
		}
	}

	private partial class FillNode : ChartNodeBase {
		internal FillNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		/// <summary>
		/// Chains to the plain constructor first, so the label is set before the model is stored;
		/// the plain constructor leaves the model unset until SetModel.
		/// </summary>
		internal FillNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, IFillModel model) : this(explorer) { SetModel(model); }
		internal override string 蓈() { return "Fill"; }
		internal void InitializeNode() {
			base.Text = "Fill";
			base.Nodes.Clear();
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PanelFill));
			if (panel == null) {
				panel = new PanelFill(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((PanelFill)panel).BindModel(axj);
		}
		/// <summary>
		/// The model is only stored here; it reaches the panel the next time 葯 runs.
		/// </summary>
		internal void SetModel(IFillModel model) {
			axj = model;
		}
	}

	private partial class FontNode : ChartNodeBase {
		internal FontNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		/// <summary>
		/// Same two-step construction as FillNode: label first, then the font options, which 葯
		/// later passes to ApplyOptions.
		/// </summary>
		internal FontNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, FontPanelOptions options) : this(explorer) { SetOptions(options); }
		internal override string 蓈() { return "Font"; }
		internal void InitializeNode() {
			base.Text = "Font";
			base.Nodes.Clear();
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(FontOptionsPanel));
			if (panel == null) {
				panel = new FontOptionsPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((FontOptionsPanel)panel).ApplyOptions(axl);
		}
		internal void SetOptions(FontPanelOptions options) {
			axl = options;
		}
	}

	/// <summary>
	/// Legend formatting with font, fill and line children, in that order, against the Legend
	/// element.
	/// </summary>
	private class LegendNode : ChartNodeBase {
		internal LegendNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildLegendChildren(); }
		internal override string 蓈() { return "Legend"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(z));
			if (panel == null) {
				panel = new z(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		void BuildLegendChildren() {
			base.Text = "Legend";
			base.Nodes.Clear();
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.Legend)));
			base.Nodes.Add(new FillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.Legend)));
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 쿭.Legend)));
		}
	}

	private partial class LineNode : ChartNodeBase {
		internal LineNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		/// <summary>
		/// The label is set by InitializeNode before the line source is stored; the panel sees the
		/// source only through 葯.
		/// </summary>
		internal LineNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, ShapeLineSource source) : this(explorer) { SetSource(source); }
		/// <summary>
		/// Virtual so nested line variants can supply their own label; InitializeNode reads it
		/// during construction.
		/// </summary>
		internal virtual string LineText() { return "Line"; }
		internal override string 蓈() { return "Line"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(LinePropertiesPanel));
			if (panel == null) {
				panel = new LinePropertiesPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((LinePropertiesPanel)panel).BindSource(axo);
		}
		internal void SetSource(ShapeLineSource source) {
			axo = source;
		}
		/// <summary>
		/// Because this runs from the LineNode constructor, an override of LineText executes before
		/// the subclass's own constructor body, so such an override must not depend on fields that
		/// body sets.
		/// </summary>
		void InitializeNode() {
			base.Text = LineText();
			base.Nodes.Clear();
		}
	}

	private partial class NumberFormatNode : ChartNodeBase {
		/// <summary>
		/// The tree label is Number, though 蓈 returns NumberFormat.
		/// </summary>
		internal NumberFormatNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal NumberFormatNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, NumberFormatSource source) : this(explorer) { SetSource(source); }
		internal override string 蓈() { return "NumberFormat"; }
		internal void InitializeNode() {
			base.Text = "Number";
			base.Nodes.Clear();
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(NumberFormatView));
			if (panel == null) {
				panel = new NumberFormatView(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((NumberFormatView)panel).cnn(axq);
		}
		internal void SetSource(NumberFormatSource source) {
			axq = source;
		}
	}

	/// <summary>
	/// Top page setup node: binds the chart as a printable and groups the margins, header, footer
	/// and chart-option children.
	/// </summary>
	private class PageSetupNode : ChartNodeBase {
		internal PageSetupNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildPageSetupChildren(); }
		internal override string 蓈() { return "PageSetup"; }
		/// <summary>
		/// May return null when the validator reports no page setup.
		/// </summary>
		internal override object 蚅() { return GetPageSetup(); }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupPanel));
			if (panel == null) {
				panel = new PageSetupPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Casts the chart to IPrintable, so the chart object must implement it or this throws
		/// InvalidCastException.
		/// </summary>
		internal override void 葯(PanelBase panel) {
			((PageSetupPanel)panel).SetPrintable((SpreadsheetGear.IPrintable)ChartObject());
		}
		/// <summary>
		/// Children are always added in the order margins, header, footer, chart.
		/// </summary>
		internal void BuildPageSetupChildren() {
			base.Text = "Page Setup";
			base.Nodes.Clear();
			base.Nodes.Add(new PageSetupMarginsNode(GetExplorer()));
			base.Nodes.Add(new PageSetupHeaderNode(GetExplorer()));
			base.Nodes.Add(new PageSetupFooterNode(GetExplorer()));
			base.Nodes.Add(new PageSetupChartNode(GetExplorer()));
		}
	}

	/// <summary>
	/// Each page setup child binds the same chart, cast to IPrintable, to its own panel; only the
	/// panel type and label differ.
	/// </summary>
	private class PageSetupMarginsNode : ChartNodeBase {
		internal PageSetupMarginsNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal override string 蓈() { return "PageSetupMargins"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ChartPageSetupMarginsPanel));
			if (panel == null) {
				panel = new ChartPageSetupMarginsPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((ChartPageSetupMarginsPanel)panel).crt((SpreadsheetGear.IPrintable)ChartObject());
		}
		internal void InitializeNode() {
			base.Text = "Margins";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Reads the chart at each 葯 call rather than capturing one at construction, so the header
	/// panel follows the current chart.
	/// </summary>
	private class PageSetupHeaderNode : ChartNodeBase {
		internal PageSetupHeaderNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal override string 蓈() { return "PageSetupHeader"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupHeaderPanel));
			if (panel == null) {
				panel = new PageSetupHeaderPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((PageSetupHeaderPanel)panel).SetPrintable((SpreadsheetGear.IPrintable)ChartObject());
		}
		internal void InitializeNode() {
			base.Text = "Header";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Footer counterpart of PageSetupHeaderNode, with the same binding.
	/// </summary>
	private class PageSetupFooterNode : ChartNodeBase {
		internal PageSetupFooterNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal override string 蓈() { return "PageSetupFooter"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupFooterPanel));
			if (panel == null) {
				panel = new PageSetupFooterPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((PageSetupFooterPanel)panel).SetPrintable((SpreadsheetGear.IPrintable)ChartObject());
		}
		internal void InitializeNode() {
			base.Text = "Footer";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Labelled Chart in the tree, the same text the root uses, so the two are told apart only by
	/// position.
	/// </summary>
	private class PageSetupChartNode : ChartNodeBase {
		internal PageSetupChartNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { InitializeNode(); }
		internal override string 蓈() { return "PageSetupChart"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupChartPanel));
			if (panel == null) {
				panel = new PageSetupChartPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((PageSetupChartPanel)panel).SetPrintable((SpreadsheetGear.IPrintable)ChartObject());
		}
		internal void InitializeNode() {
			base.Text = "Chart";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Holds the series whose radar axis labels it formats; the number format, alignment and font
	/// children target the RadarAxisLabels element of that series, and the panel is bound by the
	/// inherited 葯.
	/// </summary>
	private class RadarAxisLabelsNode : ChartNodeBase {
		SpreadsheetGear.Charts.ISeries series;
		internal RadarAxisLabelsNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries value) : base(explorer) {
			series = value;
			BuildRadarChildren();
		}
		internal override string 蓈() { return "RadarAxisLabels"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(鬈));
			if (panel == null) {
				panel = new 鬈(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		void BuildRadarChildren() {
			base.Text = "Radar Labels";
			base.Nodes.Clear();
			base.Nodes.Add(new NumberFormatNode(GetExplorer(), new NumberFormatSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.RadarAxisLabels, series))));
			base.Nodes.Add(new AlignmentNode(GetExplorer(), new AlignmentOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.RadarAxisLabels, series))));
			base.Nodes.Add(new FontNode(GetExplorer(), new FontPanelOptions.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.RadarAxisLabels, series))));
		}
	}

	/// <summary>
	/// Wraps one series. The index, kind, flags, features and error bar fields cache exactly what
	/// decided the current set of children, so UpdateFromSeries can tell whether the subtree must
	/// be rebuilt.
	/// </summary>
	private class SeriesNode : ChartNodeBase {
		SpreadsheetGear.Charts.ISeries series;
		TrendlinesNode trendlinesNode;
		int seriesIndex;
		부 seriesKind;
		쓍 seriesFlags;
		옱 seriesFeatures;
		bool hasXErrorBars;
		bool hasYErrorBars;

		internal SeriesNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries value) : base(explorer) { BindSeries(value); }

		/// <summary>
		/// 蜷 always returns true, 螐 follows IsChartEditable, and 蟩 runs a SeriesDeleteCommand for
		/// this series through ExecuteCommand.
		/// </summary>
		internal override bool 蜷() { return true; }
		internal override bool 螐() { return IsChartEditable(); }
		internal override void 蟩() { ExecuteCommand(new 㟳.SeriesDeleteCommand(ChartObject(), series)); }
		internal override string 蓈() { return "Series"; }
		internal SpreadsheetGear.Charts.ISeries GetSeries() { return series; }
		/// <summary>
		/// Recomputes the cached state for the incoming series and compares it field by field; any
		/// difference triggers BindSeries, which rebuilds every child after the first two. If
		/// nothing differs, only the label and series reference are refreshed, so an edit that
		/// changes just the name keeps the existing children.
		/// </summary>
		internal void UpdateFromSeries(SpreadsheetGear.Charts.ISeries value) {
			int index = GetSeriesIndex(value);
			부 kind = GetSeriesKind(value);
			쓍 flags;
			옱 features;
			bool xErrorBars;
			bool yErrorBars;
			GetSeriesOptions(value, out flags, out features, out xErrorBars, out yErrorBars);
			if (seriesIndex != index || seriesKind != kind || seriesFlags != flags || seriesFeatures != features || hasXErrorBars != xErrorBars || hasYErrorBars != yErrorBars) {
				BindSeries(value);
				return;
			}
			string name = value.Name;
			// The Text setter runs only when the name actually changed.
			if (!string.Equals(base.Text, name)) {
				base.Text = name;
			}
			// Stored even when nothing else changed, so the binding in 葯 uses the latest series
			// object.
			series = value;
		}
		internal override object 蚅() { return series; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ChartSeriesPanel));
			if (panel == null) {
				panel = new ChartSeriesPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((ChartSeriesPanel)panel).SetSeries(series);
		}
		/// <summary>
		/// Does nothing when the series has no trendlines node, as happens whenever its features
		/// lacked Trendlines at the last bind.
		/// </summary>
		internal void RefreshTrendlines() { if (trendlinesNode != null) trendlinesNode.RefreshTrendlineNodes(); }
		/// <summary>
		/// Caches the series state, then shapes the children. On the first bind it adds the chart
		/// type and data nodes; on later binds it keeps those two, drops everything after them, and
		/// appends the optional nodes in a fixed order: fill, line, drop lines, high-low lines, up
		/// and down bars, trendlines, error bars, radar labels.
		/// </summary>
		void BindSeries(SpreadsheetGear.Charts.ISeries value) {
			series = value;
			seriesIndex = GetSeriesIndex(series);
			seriesKind = GetSeriesKind(series);
			GetSeriesOptions(series, out seriesFlags, out seriesFeatures, out hasXErrorBars, out hasYErrorBars);
			base.Text = series.Name;
			if (base.Nodes.Count == 0) {
				base.Nodes.Add(new SeriesChartTypeNode(GetExplorer(), series));
				base.Nodes.Add(new SeriesDataNode(GetExplorer(), series));
			}
			else {
				// Removes from the end down to index 2 so the first two children survive. With six
				// children, indices 5, 4, 3 and 2 are removed and two remain; with two or fewer,
				// nothing is removed.
				for (int num = base.Nodes.Count; num-- > 2;) {
					base.Nodes.RemoveAt(num);
				}
			}
			bool showFill = true;
			bool showLine = true;
			// Line and scatter series get no fill child; the line child is added for every kind.
			if (seriesKind == 부.Line || seriesKind == 부.Scatter) {
				showFill = false;
			}
			bool showDropLines = (seriesFlags & 쓍.DropLines) != 0;
			bool showHiLoLines = (seriesFlags & 쓍.HiLoLines) != 0;
			bool showUpDownBars = (seriesFlags & 쓍.UpDownBars) != 0;
			bool showTrendlines = (seriesFeatures & 옱.Trendlines) != 0;
			bool showErrorBars = (seriesFeatures & 옱.ErrorBars) != 0;
			bool showRadarLabels = (seriesFlags & 쓍.RadarAxisLabels) != 0;
			if (showFill) {
				base.Nodes.Add(new FillNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Series, series))));
			}
			if (showLine) {
				base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Series, series))));
			}
			if (showDropLines) {
				base.Nodes.Add(new LineNode.DropLinesNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.DropLines, series))));
			}
			if (showHiLoLines) {
				base.Nodes.Add(new LineNode.HighLowLinesNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.HiLoLines, series))));
			}
			// Up and down bars add two nodes, each with a fill model and a line source on its own
			// UpBars or DownBars element.
			if (showUpDownBars) {
				base.Nodes.Add(new ChartElementNode.PlotAreaBorderNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.UpBars, series)), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.UpBars, series))));
				base.Nodes.Add(new ChartElementNode.DownBarsNode(GetExplorer(), new IFillModel.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.DownBars, series)), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.DownBars, series))));
			}
			// The field is reset to null when trendlines aren't shown, so RefreshTrendlines
			// doesn't touch a node that was just removed from the tree.
			if (showTrendlines) {
				base.Nodes.Add(trendlinesNode = new TrendlinesNode(GetExplorer(), series));
			}
			else {
				trendlinesNode = null;
			}
			// An error bar node is added per direction only when the features allow error bars and
			// GetSeriesOptions found bars in that direction; X comes before Y.
			if (showErrorBars) {
				if (hasXErrorBars) {
					base.Nodes.Add(new SeriesErrorBarsNode(GetExplorer(), series, SpreadsheetGear.Charts.ErrorBarDirection.X));
				}
				if (hasYErrorBars) {
					base.Nodes.Add(new SeriesErrorBarsNode(GetExplorer(), series, SpreadsheetGear.Charts.ErrorBarDirection.Y));
				}
			}
			if (showRadarLabels) {
				base.Nodes.Add(new RadarAxisLabelsNode(GetExplorer(), series));
			}
		}
		/// <summary>
		/// Both helpers cast the series to ퟬ, so every series handed to this node must implement it
		/// or InvalidCastException follows.
		/// </summary>
		부 GetSeriesKind(SpreadsheetGear.Charts.ISeries value) { return ((ퟬ)value).__nc4a40ea8fe35627476f7f8cb().㬡(); }
		int GetSeriesIndex(SpreadsheetGear.Charts.ISeries value) { return ((ퟬ)value).ⴹ(); }
		/// <summary>
		/// Starts from the flags and features that 艙.aac reports for the series, then clears each
		/// flag the series data doesn't confirm. For example, if 艙.aac reports DropLines |
		/// HiLoLines but HasHiLoLines is false, only DropLines remains.
		/// </summary>
		static void GetSeriesOptions(SpreadsheetGear.Charts.ISeries value, out 쓍 flags, out 옱 features, out bool xErrorBars, out bool yErrorBars) {
			艙.aac(value, out flags, out features, out var unused);
			볎 seriesData = ((ퟬ)value).__nc4a40ea8fe35627476f7f8cb();
			if (!seriesData.HasDropLines)
				flags &= ~쓍.DropLines;
			if (!seriesData.HasHiLoLines)
				flags &= ~쓍.HiLoLines;
			if (!seriesData.HasUpDownBars)
				flags &= ~쓍.UpDownBars;
			if (!seriesData.HasRadarAxisLabels)
				flags &= ~쓍.RadarAxisLabels;
			// Both error bar outputs start false and are set true only below, so a series without
			// the ErrorBars feature reports neither direction.
			yErrorBars = (unused = false);
			xErrorBars = unused;
			// Each direction is checked separately through 㚜 on the series data, so a series can
			// end with X only, Y only, both or neither.
			if ((features & 옱.ErrorBars) != 0) {
				if (seriesData.㚜().__nd3d5aef8d9089b9a45e08a37(SpreadsheetGear.Charts.ErrorBarDirection.X)) {
					xErrorBars = true;
				}
				if (seriesData.㚜().__nd3d5aef8d9089b9a45e08a37(SpreadsheetGear.Charts.ErrorBarDirection.Y)) {
					yErrorBars = true;
				}
			}
		}
	}

	private partial class SeriesChartTypeNode : ChartNodeBase {
		/// <summary>
		/// Builds a chart type model bound to this series before labelling the node, so the shared
		/// chart type panel works on just this series.
		/// </summary>
		internal SeriesChartTypeNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries series) : base(explorer) {
			ayl = new 呵.__nd3d5aef8d9089b9a45e08a37.SeriesChartTypeModel(GetUIManager(), series);
			InitializeNode();
		}
		internal override string 蓈() { return "SeriesChartType"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ExplorerChartTypePanel));
			if (panel == null) {
				// Passes true where the root passes IsAllCategories; the argument matters only if
				// this node is the first to create the panel.
				panel = new ExplorerChartTypePanel(GetUIManager(), true);
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((ExplorerChartTypePanel)panel).ccq(ayl);
		}
		void InitializeNode() {
			base.Text = "Chart Type";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// Leaf node labelled Data Source, like ChartDataNode, but bound to one series through
	/// PanelChartSeriesData.
	/// </summary>
	private class SeriesDataNode : ChartNodeBase {
		SpreadsheetGear.Charts.ISeries series;
		internal SeriesDataNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries value) : base(explorer) {
			series = value;
			InitializeNode();
		}
		internal override string 蓈() { return "SeriesData"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PanelChartSeriesData));
			if (panel == null) {
				panel = new PanelChartSeriesData(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((PanelChartSeriesData)panel).SetSeries(series);
		}
		void InitializeNode() {
			base.Text = "Data Source";
			base.Nodes.Clear();
		}
	}

	/// <summary>
	/// One node per error bar direction; its single line child and the panel both use the series
	/// and direction given here.
	/// </summary>
	private class SeriesErrorBarsNode : ChartNodeBase {
		internal SeriesErrorBarsNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries series, SpreadsheetGear.Charts.ErrorBarDirection direction) : base(explorer) {
			errorBarSeries = series;
			errorBarDirection = direction;
			BuildErrorBarChildren();
		}
		internal override string 蓈() { return "SeriesErrorBars"; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(ErrorBarPanel));
			if (panel == null) {
				panel = new ErrorBarPanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((ErrorBarPanel)panel).SetSeries(errorBarSeries, errorBarDirection);
		}
		void BuildErrorBarChildren() {
			string text;
			쿭 element;
			// Any direction other than X is treated as Y, so only X selects the X label and
			// element.
			switch (errorBarDirection) {
			case SpreadsheetGear.Charts.ErrorBarDirection.X:
				text = "X Error Bars";
				element = 쿭.XErrorBars;
				break;
			default:
				text = "Y Error Bars";
				element = 쿭.YErrorBars;
				break;
			}
			base.Text = text;
			base.Nodes.Clear();
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(element, errorBarSeries))));
		}
		SpreadsheetGear.Charts.ISeries errorBarSeries;
		SpreadsheetGear.Charts.ErrorBarDirection errorBarDirection;
	}

	/// <summary>
	/// Parent of one SeriesNode per series in the collection; RefreshSeries keeps the child order
	/// matching the collection without rebuilding nodes that still exist.
	/// </summary>
	private class SeriesCollectionNode : ChartNodeBase {
		internal SeriesCollectionNode(RENNOTIA.Windows.Forms.ExplorerBase explorer) : base(explorer) { BuildSeriesChildren(); }
		internal override bool SupportsAddSeries() { return true; }
		/// <summary>
		/// Allows adding while the chart is editable and holds fewer than 255 series: 254 series
		/// allows one more, 255 does not. A null collection counts as zero.
		/// </summary>
		internal override bool CanAddSeries() { return IsChartEditable() && GetSeriesCount() < 255; }
		internal override string 蓈() { return "SeriesCollection"; }
		/// <summary>
		/// Tag marks a pending add and is cleared if the command fails. When it succeeds and a
		/// later refresh creates a new SeriesNode, RefreshSeries replaces the marker with that
		/// node.
		/// </summary>
		internal override void AddSeries() {
			base.Tag = "AddSeries";
			if (!ExecuteCommand(new 㟳.AddSeriesCommand(ChartObject()))) {
				base.Tag = null;
			}
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(PanelChartSeriesCollection));
			if (panel == null) {
				panel = new PanelChartSeriesCollection(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Two passes. First, from the end, drop every SeriesNode whose series is no longer in the
		/// collection, which is all of them when the collection is null. Second, walk the
		/// collection and make position num2 hold that series' node: reuse the node already there,
		/// else move the node FindNode returns, else create one. For example, nodes A, B, C against
		/// series B, A: C is removed, and if FindNode returns B's node it is moved to position 0,
		/// leaving A at position 1.
		/// </summary>
		internal void RefreshSeries() {
			SpreadsheetGear.Charts.ISeriesCollection series = GetSeriesCollection();
			// Iterates backwards so removing a node doesn't shift the ones still to be visited.
			for (int num = base.Nodes.Count; num-- > 0;) {
				SeriesNode node = base.Nodes[num] as SeriesNode;
				if (node != null) {
					SpreadsheetGear.Charts.ISeries nodeSeries = node.GetSeries();
					if (!ContainsSeries(series, nodeSeries)) {
						base.Nodes.Remove(node);
					}
				}
			}
			if (series != null) {
				int num2 = 0;
				for (int i = 0; i < series.Count; i++) {
					SpreadsheetGear.Charts.ISeries series2 = series[i];
					if (IncludeSeries(series2)) {
						// A missing or non-series child at this position counts as a mismatch.
						SeriesNode node2 = ((num2 < base.Nodes.Count) ? (base.Nodes[num2] as SeriesNode) : null);
						if (node2 == null || node2.GetSeries() != series2) {
							node2 = (SeriesNode)FindNode(series2);
							if (node2 == null) {
								node2 = new SeriesNode(GetExplorer(), series2);
								// Only a newly created node replaces the pending-add marker in
								// Tag; moved or reused nodes leave it alone.
								if (base.Tag != null) {
									base.Tag = node2;
								}
							}
							else {
								base.Nodes.Remove(node2);
							}
							// Inserting at num2 after the removal leaves the nodes before num2 in
							// place, so after the loop the leading children follow the collection
							// order.
							base.Nodes.Insert(num2, node2);
						}
						node2.UpdateFromSeries(series2);
						num2++;
					}
				}
				// Runs after every refresh with a non-null collection, even when no node changed.
				ActivateNode(false, false);
			}
		}
		/// <summary>
		/// Only asks each series node to refresh its trendlines; the series children themselves
		/// aren't rebuilt here.
		/// </summary>
		internal void RefreshSeriesData() {
			for (int num = base.Nodes.Count; num-- > 0;) {
				SeriesNode node = base.Nodes[num] as SeriesNode;
				if (node != null) {
					node.RefreshTrendlines();
				}
			}
		}
		/// <summary>
		/// Yields null when HasPageSetup reports false, and every caller here treats null as an
		/// empty collection.
		/// </summary>
		SpreadsheetGear.Charts.ISeriesCollection GetSeriesCollection() {
			if (!HasPageSetup()) {
				return null;
			}
			return ChartObject().SeriesCollection;
		}
		int GetSeriesCount() {
			SpreadsheetGear.Charts.ISeriesCollection series = GetSeriesCollection();
			if (series != null) {
				return series.Count;
			}
			return 0;
		}
		/// <summary>
		/// Compares by reference; a null collection contains nothing.
		/// </summary>
		bool ContainsSeries(SpreadsheetGear.Charts.ISeriesCollection collection, SpreadsheetGear.Charts.ISeries series) {
			if (collection != null) {
				for (int i = 0; i < collection.Count; i++) {
					if ((object)collection[i] == series)
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// The initial build adds a node for each series IncludeSeries accepts, in collection
		/// order.
		/// </summary>
		void BuildSeriesChildren() {
			base.Text = "Series";
			base.Nodes.Clear();
			SpreadsheetGear.Charts.ISeriesCollection series = GetSeriesCollection();
			if (series != null) {
				for (int i = 0; i < series.Count; i++) {
					SpreadsheetGear.Charts.ISeries series2 = series[i];
					if (IncludeSeries(series2)) {
						base.Nodes.Add(new SeriesNode(GetExplorer(), series2));
					}
				}
			}
		}
		/// <summary>
		/// Accepts every series, so each series in the collection gets a node in both the build and
		/// the refresh.
		/// </summary>
		bool IncludeSeries(SpreadsheetGear.Charts.ISeries series) { return true; }
	}

	/// <summary>
	/// Wraps one trendline with a single line child; 蜷, 螐 and 蟩 follow SeriesNode, with 蟩 running a
	/// TrendlineDeleteCommand.
	/// </summary>
	private class TrendlineNode : ChartNodeBase {
		internal TrendlineNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ITrendline value) : base(explorer) { BindTrendline(value); }

		internal override bool 蜷() { return true; }
		internal override bool 螐() { return IsChartEditable(); }
		internal override void 蟩() { ExecuteCommand(new 㟳.TrendlineDeleteCommand(ChartObject(), trendline)); }
		internal override string 蓈() { return "Trendline"; }
		internal SpreadsheetGear.Charts.ITrendline GetTrendline() { return trendline; }
		/// <summary>
		/// Rebinds, which clears and recreates the line child, only when the trendline's Index
		/// changed; otherwise just the label from 艙.aac and the stored reference are updated.
		/// </summary>
		internal void UpdateFromTrendline(SpreadsheetGear.Charts.ITrendline value) {
			int index = value.Index;
			if (trendlineIndex != index) {
				BindTrendline(value);
				return;
			}
			string text = 艙.aac(value);
			if (!string.Equals(base.Text, text)) {
				base.Text = text;
			}
			trendline = value;
		}
		internal override object 蚅() { return trendline; }
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(TrendlinePanel));
			if (panel == null) {
				panel = new TrendlinePanel(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		internal override void 葯(PanelBase panel) {
			((TrendlinePanel)panel).cbx(trendline);
		}
		/// <summary>
		/// Stores the index that UpdateFromTrendline later compares to decide on a rebind.
		/// </summary>
		void BindTrendline(SpreadsheetGear.Charts.ITrendline value) {
			trendline = value;
			trendlineIndex = trendline.Index;
			base.Text = 艙.aac(trendline);
			base.Nodes.Clear();
			base.Nodes.Add(new LineNode(GetExplorer(), new ShapeLineSource.__nd3d5aef8d9089b9a45e08a37(GetExplorer().UIManager, 힓.__nd4fe012e34da90638e4e5613(쿭.Trendline, trendline))));
		}
		SpreadsheetGear.Charts.ITrendline trendline;
		int trendlineIndex;
	}

	/// <summary>
	/// Holds the nodes for one series' trendlines, read from the series on each call and reconciled
	/// by RefreshTrendlineNodes.
	/// </summary>
	private class TrendlinesNode : ChartNodeBase {
		internal TrendlinesNode(RENNOTIA.Windows.Forms.ExplorerBase explorer, SpreadsheetGear.Charts.ISeries series) : base(explorer) {
			trendlineSeries = series;
			BuildTrendlineNodes();
		}
		internal override bool SupportsAddTrendline() { return true; }
		/// <summary>
		/// Allows up to 255 trendlines per series; unlike CanAddSeries, this doesn't consult
		/// IsChartEditable.
		/// </summary>
		internal override bool CanAddTrendline() { return GetTrendlineCount() < 255; }
		internal override string 蓈() { return "Trendlines"; }
		/// <summary>
		/// Same Tag handshake as AddSeries: the marker is set before the command, cleared on
		/// failure, and replaced by the new TrendlineNode during the next refresh that creates one.
		/// </summary>
		internal override void AddTrendline() {
			base.Tag = "AddTrendline";
			if (!ExecuteCommand(new 㟳.AddTrendlineCommand(ChartObject(), trendlineSeries))) {
				base.Tag = null;
			}
		}
		internal override PanelBase 蕺(鮺 panels) {
			PanelBase panel = panels.FindPanel(typeof(魡));
			if (panel == null) {
				panel = new 魡(GetUIManager());
				panels.Add(panel);
			}
			葯(panel);
			return panel;
		}
		/// <summary>
		/// Same two-pass reconcile as RefreshSeries: remove nodes whose trendline is gone, then
		/// place each trendline's node at its position by reusing, moving or creating it; every
		/// trendline is included.
		/// </summary>
		internal void RefreshTrendlineNodes() {
			SpreadsheetGear.Charts.ITrendlines trendlines = GetTrendlines();
			for (int num = base.Nodes.Count; num-- > 0;) {
				TrendlineNode node = base.Nodes[num] as TrendlineNode;
				if (node != null) {
					SpreadsheetGear.Charts.ITrendline nodeTrendline = node.GetTrendline();
					if (!ContainsTrendline(trendlines, nodeTrendline)) {
						base.Nodes.Remove(node);
					}
				}
			}
			if (trendlines != null) {
				int num2 = 0;
				for (int i = 0; i < trendlines.Count; i++) {
					SpreadsheetGear.Charts.ITrendline trendline = trendlines[i];
					TrendlineNode node2 = ((num2 < base.Nodes.Count) ? (base.Nodes[num2] as TrendlineNode) : null);
					if (node2 == null || node2.GetTrendline() != trendline) {
						node2 = (TrendlineNode)FindNode(trendline);
						if (node2 == null) {
							node2 = new TrendlineNode(GetExplorer(), trendline);
							if (base.Tag != null) {
								base.Tag = node2;
							}
						}
						else {
							base.Nodes.Remove(node2);
						}
						base.Nodes.Insert(num2, node2);
					}
					node2.UpdateFromTrendline(trendline);
					num2++;
				}
				ActivateNode(false, false);
			}
		}
		/// <summary>
		/// Reads the series' Trendlines on each call, so the count and the refresh see the current
		/// collection.
		/// </summary>
		SpreadsheetGear.Charts.ITrendlines GetTrendlines() { return trendlineSeries.Trendlines; }
		int GetTrendlineCount() { return GetTrendlines().Count; }
		bool ContainsTrendline(SpreadsheetGear.Charts.ITrendlines trendlines, SpreadsheetGear.Charts.ITrendline trendline) {
			for (int i = 0; i < trendlines.Count; i++) {
				if ((object)trendlines[i] == trendline)
					return true;
			}
			return false;
		}
		/// <summary>
		/// The initial build adds one TrendlineNode per trendline, in collection order.
		/// </summary>
		void BuildTrendlineNodes() {
			base.Text = "Trendlines";
			base.Nodes.Clear();
			SpreadsheetGear.Charts.ITrendlines trendlines = GetTrendlines();
			for (int i = 0; i < trendlines.Count; i++) {
				SpreadsheetGear.Charts.ITrendline trendline = trendlines[i];
				base.Nodes.Add(new TrendlineNode(GetExplorer(), trendline));
			}
		}
		SpreadsheetGear.Charts.ISeries trendlineSeries;
	}
}
