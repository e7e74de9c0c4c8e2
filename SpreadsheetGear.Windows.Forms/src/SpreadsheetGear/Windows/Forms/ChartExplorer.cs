/*
 * Shows a chart as a tree of nodes next to a panel for the selected node, inside a window whose
 * size, position, splitter distance and tree state are saved in the application settings. Chart
 * change notifications reach OnStateChange, which only adds bits to the pending layout flags in
 * _flags. The flags are acted on once, in FinishInvalidateFlags, on ChartDone or when a template
 * or source-data change needs layout at once. FinishInvalidateFlags rebuilds the affected axes,
 * series and trendline nodes, refreshes the panel and lays the view out again. The tree's context
 * menu gets its state from the selected node each time it opens.
 */
using ChartElement = SpreadsheetGear.Charts.ChartElement;
namespace SpreadsheetGear.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using SpreadsheetGear.Windows.Forms.Properties;
	using SpreadsheetGear;
	using Padding = System.Windows.Forms.Padding;

	/// <summary>
	/// Represents a Chart Explorer user interface that displays information about a <see cref="Charting.Chart"/>.
	/// </summary>
	public partial class ChartExplorer : RENNOTIA.Windows.Forms.ExplorerBase
	{
		/// <summary>
		/// Category flags chosen at construction (All by default); other code reads them through
		/// CategoryFlags.
		/// </summary>
		private ChartExplorerCategoryFlags _categoryFlags;
		/// <summary>
		/// Root of the node tree, built once in the constructor; CheckLayout rebuilds its axes,
		/// series and series-value children through it.
		/// </summary>
		private ChartRootNode _chartNode;
		/// <summary>
		/// Pending layout work, added to by the InvalidateFlag methods and cleared in
		/// FinishInvalidateFlags.
		/// </summary>
		private ChartExplorerLayoutFlags _flags;
#pragma warning disable 1591
		// Moved here to remove nameclash warnings on public members in base class
		// that match generated names.
		new private System.ComponentModel.IContainer components;
		/// <summary>
		/// These designer fields hide base-class members with new; the overridden properties below
		/// (MainPanel, SplitContainer, StatusLabel, TreeView) hand these controls to the base
		/// class.
		/// </summary>
		new private System.Windows.Forms.SplitContainer splitContainerMain;
		new private System.Windows.Forms.TreeView treeViewMain;
		new private System.Windows.Forms.StatusStrip statusStrip;
		new private System.Windows.Forms.ToolStripStatusLabel statusLabel;
		new private System.Windows.Forms.ToolStripDropDownButton statusButtonClose;
		new private System.Windows.Forms.ContextMenuStrip treeViewContextMenuStrip;
		new private System.Windows.Forms.ToolStripMenuItem expandAllMenuItem;
		new private System.Windows.Forms.ToolStripMenuItem collapseAllMenuItem;
		new private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		/// <summary>
		/// These three items are shown or hidden and enabled or disabled by Menu_Opening, using the
		/// selected node.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem addSeriesMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addTrendlineMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
#pragma warning restore 1591
		
		/// <summary>
		/// Creates a new instance of the <see cref="ChartExplorer"/> class with the specified <paramref name="workbookSet"/>.
		/// </summary>
		/// <param name="workbookSet"/>
		public ChartExplorer(IWorkbookSet workbookSet)
			: this(workbookSet, ChartExplorerCategoryFlags.All)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ChartExplorer"/> class with the specified <paramref name="workbookSet"/>
		/// and <paramref name="categoryFlags"/>.
		/// </summary>
		/// <param name="workbookSet"/>
		/// <param name="categoryFlags"/>
		public ChartExplorer(IWorkbookSet workbookSet, ChartExplorerCategoryFlags categoryFlags) : base(workbookSet)
		{
			// The overridden control properties return fields that are null until
			// InitializeComponent has created the controls.
			this.InitializeComponent();
			this.InitializeEvents();
			this.InitializeHighDpi();

			_categoryFlags = categoryFlags;

			// The root node and activation info are built while the lock is held, and the finally
			// block releases it even if building throws.
			this.EnterLock();
			try
			{
				_chartNode = new ChartRootNode(this);
				base.ActivateInfo = ExplorerActivateInfo.Create(_chartNode, null, true, false, false, false);
			}
			finally
			{
				this.ExitLock();
			}
		}
		/// <summary>
		/// Maps each state change to layout flags and does nothing while the tree has no nodes.
		/// Flags build up over many notifications and run once. For example, ChartGroups followed
		/// by SeriesCollection leaves SeriesNodes, TrendlineNodes and CurrentPanel set, and the
		/// ChartDone that follows calls UpdateSeries, UpdateSeriesValues and RefreshSelectedPanel
		/// once each.
		/// </summary>
		internal override void OnStateChange(StateChangeEventArgs e)
		{
			if (this.HasNodes)
			{
				switch (e.GetAction())
				{
					case StateChangeAction.ViewStateChange:
						{
							this.InvalidateFlagAll();
							break;
						}
					case StateChangeAction.ChartElementChange:
						{
							switch (e.GetChartElement())
							{
								// These element changes only alter what the selected node's panel
								// shows, so only that panel is marked for refresh.
								case ChartElement.Chart:
								case ChartElement.PlotArea:
								case ChartElement.PlotAreaMargin:
								case ChartElement.Legend:
								case ChartElement.Layout:
								case ChartElement.ManualLayout:
								case ChartElement.Series:
								case ChartElement.Label:
								case ChartElement.AxisTitle:
								case ChartElement.FillFormat:
								case ChartElement.LineFormat:
									{
										this.InvalidateFlagCurrentPanel();
										break;
									}
								case ChartElement.Axes:
									{
										this.InvalidateFlagAxesNodes();
										break;
									}
								case ChartElement.Trendlines:
									{
										this.InvalidateFlagTrendlineNodes();
										break;
									}
								// A change of chart groups can change both the series and the
								// trendline nodes, so both are marked.
								case ChartElement.ChartGroups:
									{
										this.InvalidateFlagSeriesNodes();
										this.InvalidateFlagTrendlineNodes();
										break;
									}
								case ChartElement.SeriesCollection:
									{
										this.InvalidateFlagSeriesNodes();
										break;
									}
								// A culture change marks every part of the view.
								case ChartElement.Culture:
									{
										this.InvalidateFlagAll();
										break;
									}
								default: break;
							}
							break;
						}
					case StateChangeAction.FillFormatInternalPropertyChange:
						{
							switch (e.GetFillFormatProperty())
							{
								case FillFormatProperty.FillType:
								case FillFormatProperty.Visible:
								case FillFormatProperty.ForeColor:
								case FillFormatProperty.BackColor:
									{
										this.InvalidateFlagCurrentPanel();
										break;
									}
								default: break;
							}
							break;
						}
					// End of a chart change, where all pending flags are applied.
					case StateChangeAction.ChartDone:
						{
							this.FinishInvalidateFlags();
							break;
						}
					case StateChangeAction.ShapeRangeInternalPropertyChange:
						{
							// Of the shape range properties, only AutoShapeType marks the panel.
							if (e.GetShapeRangeProperty() != ShapeRangeProperty.AutoShapeType) break;
							this.InvalidateFlagCurrentPanel();
							break;
						}
					case StateChangeAction.DataLabelsFormatRectInternalPropertyChange:
						{
							// Data label Visible only refreshes the panel, while the Show property
							// of a data label range below marks the whole view.
							if (e.GetDataLabelsFormatProperty() != DataLabelsFormatProperty.Visible) break;
							this.InvalidateFlagCurrentPanel();
							break;
						}
					case StateChangeAction.DataLabelsRangeFormatRectInternalPropertyChange:
						{
							if (e.GetDataLabelsRangeProperty() != DataLabelsRangeProperty.Show) break;
							this.InvalidateFlagAll();
							break;
						}
					case StateChangeAction.DisplayUnitLabelFormatInternalPropertyChange:
					case StateChangeAction.TrendlineLabelInternalPropertyChange:
						{
							this.InvalidateFlagCurrentPanel();
							break;
						}
						// The following can influence the axes and series node text.
					case StateChangeAction.ChartApplyChartTemplate:
					case StateChangeAction.ChartSetSourceData:
					case StateChangeAction.ChartSetDefaultChartFormat:
					case StateChangeAction.DisplayUnit:
						{
							// These changes can rename nodes, so node texts are reset as well.
							// Layout runs at once only when MenuUtils.RequiresLayout agrees;
							// otherwise it waits for ChartDone.
							this.InvalidateAllTextNodeTexts();
							this.InvalidateFlagAll();
							if (MenuUtils.RequiresLayout(e))
								this.FinishInvalidateFlags();
							break;
						}
					default: break;
				}
			}
		}
		/// <summary>
		/// True when any layout flag is pending.
		/// </summary>
		private bool IsLayoutFlags
		{
			get
			{
				return _flags != ChartExplorerLayoutFlags.None;
			}
		}

		private bool IsLayoutFlagAxesNodes
		{
			get
			{
				return (_flags & ChartExplorerLayoutFlags.AxesNodes) != ChartExplorerLayoutFlags.None;
			}
		}

		private bool IsLayoutFlagSeriesNodes
		{
			get
			{
				return (_flags & ChartExplorerLayoutFlags.SeriesNodes) != ChartExplorerLayoutFlags.None;
			}
		}

		private void InvalidateFlagAll()
		{
			_flags |= ChartExplorerLayoutFlags.All;
		}

		private void InvalidateFlagCurrentPanel()
		{
			_flags |= ChartExplorerLayoutFlags.CurrentPanel;
		}

		private void InvalidateFlagAxesNodes()
		{
			// Each node-specific invalidation also sets CurrentPanel, so the panel is refreshed
			// after its nodes are rebuilt.
			_flags |= ChartExplorerLayoutFlags.AxesNodes | ChartExplorerLayoutFlags.CurrentPanel;
		}

		private void InvalidateFlagSeriesNodes()
		{
			_flags |= ChartExplorerLayoutFlags.SeriesNodes | ChartExplorerLayoutFlags.CurrentPanel;
		}

		private void InvalidateFlagTrendlineNodes()
		{
			_flags |= ChartExplorerLayoutFlags.TrendlineNodes | ChartExplorerLayoutFlags.CurrentPanel;
		}

		/// <summary>
		/// Updates run in a fixed order: axes, series, series values for trendlines, and the panel
		/// last, after the nodes it may show. TrendlineNodes leads to UpdateSeriesValues.
		/// </summary>
		private void CheckLayout(ChartExplorerLayoutFlags layoutFlags)
		{
			if ((layoutFlags & ChartExplorerLayoutFlags.AxesNodes) != 0)
				this.ChartNode.UpdateAxes();
			if ((layoutFlags & ChartExplorerLayoutFlags.SeriesNodes) != 0)
				this.ChartNode.UpdateSeries();
			if ((layoutFlags & ChartExplorerLayoutFlags.TrendlineNodes) != 0)
				this.ChartNode.UpdateSeriesValues();
			if ((layoutFlags & ChartExplorerLayoutFlags.CurrentPanel) != 0)
				this.RefreshSelectedPanel();
		}

		/// <summary>
		/// The flags are copied and cleared before any rebuilding starts, so any flag raised during
		/// RemoveNodes or CheckLayout is kept for the next pass and not lost. RelayOut runs even
		/// when no flag was pending.
		/// </summary>
		private void FinishInvalidateFlags()
		{
			if (this.IsLayoutFlags)
			{
				// For example, flags of TrendlineNodes and CurrentPanel give expand false; adding
				// SeriesNodes makes it true.
				bool expand = this.IsLayoutFlagAxesNodes || this.IsLayoutFlagSeriesNodes;
				ChartExplorerLayoutFlags snap = _flags;
				_flags = ChartExplorerLayoutFlags.None;
				this.RemoveNodes(expand);
				this.CheckLayout(snap);
				this.CheckSelectedNode();
			}
			this.RelayOut();
		}

		internal ChartExplorerCategoryFlags CategoryFlags
		{
			get
			{
				return _categoryFlags;
			}
		}

		/// <summary>
		/// The node panels go in the right-hand Panel2; the tree sits in Panel1.
		/// </summary>
		internal override Panel MainPanel
		{
			get
			{
				return this.splitContainerMain.Panel2;
			}
		}

		/// <summary>
		/// This and the next two settings use their own ChartExplorer keys, so this window's saved
		/// layout is kept apart from that of other explorer windows.
		/// </summary>
		internal override Size SettingSize
		{
			get
			{
				return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerSize;
			}
			set
			{
				global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerSize = value;
			}
		}

		internal override int SettingSplitterDistance
		{
			get
			{
				return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerSplitterDistance;
			}
			set
			{
				global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerSplitterDistance = value;
			}
		}

		internal override string SettingTreeViewState
		{
			get
			{
				return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerTreeViewState;
			}
			set
			{
				global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerTreeViewState = value;
			}
		}
		
		internal override SplitContainer SplitContainer
		{
			get
			{
				return this.splitContainerMain;
			}
		}

		internal override ToolStripStatusLabel StatusLabel
		{
			get
			{
				return this.statusLabel;
			}
		}

		internal override TreeView TreeView
		{
			get
			{
				return this.treeViewMain;
			}
		}

		// Event handlers...
		//
		// Close the chart explorer when the Close button is clicked.
		//
		private void StatusClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ExpandAll_Click(object sender, System.EventArgs e)
		{
			this.ExpandAll();
		}

		private void CollapseAll_Click(object sender, System.EventArgs e)
		{
			this.CollapseAll();
		}

		//
		//	Call AddSeries method on the selected Chart Node object.
		//
		private void AddSeries_Click(object sender, System.EventArgs e)
		{
			this.SelectedChartExplorerNode.AddSeries();
		}

		//
		//	Call AddTrendline method on the selected Chart Node object.
		//
		private void AddTrendline_Click(object sender, System.EventArgs e)
		{
			this.SelectedChartExplorerNode.AddTrendline();
		}

		//
		//	Call Delete method on the selected node.
		//	Called when a user choose the "Delete" command from the Tree's context menu. 
		//
		private void Delete_Click(object sender, System.EventArgs e)
		{
			this.SelectedNode.Delete();
		}

		//
		// Remove focus rectangles from the menu as soon as it is opened.
		//
		private void Menu_Opened(object sender, System.EventArgs e)
		{
			// Only the tree's context menu is wired to this handler, so the sender cast holds.
			MenuUtils.RemoveFocusRectangles(((ContextMenuStrip)sender).Items);
		}

		//
		//	Called when the context menu is opened for the Tree View. It puts the correct menu buttons 
		// in enable/ disable mode and visible/ not visible mode.
		//
		private void Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The menu state is read from the selected node while the lock is held.
			this.EnterLock();
			try
			{
				ChartExplorerNode selectedNode = this.SelectedChartExplorerNode;
				// Visible decides whether a command applies to this node at all; Enabled decides
				// whether it can run now.
				this.expandAllMenuItem.Enabled = selectedNode.HasChildren();
				this.collapseAllMenuItem.Enabled = selectedNode.HasExpandedChildren();
				this.addSeriesMenuItem.Visible = selectedNode.IsAddSeries();
				this.addSeriesMenuItem.Enabled = selectedNode.CanAddSeries();
				this.addTrendlineMenuItem.Visible = selectedNode.IsAddTrendline();
				this.addTrendlineMenuItem.Enabled = selectedNode.CanAddTrendline();
				this.deleteMenuItem.Visible = selectedNode.IsDelete();
				this.deleteMenuItem.Enabled = selectedNode.CanDelete();
			}
			finally
			{
				this.ExitLock();
			}
		}

		private ChartRootNode ChartNode
		{
			get
			{
				return _chartNode;
			}
		}

		/// <summary>
		/// A direct cast, so every node in the tree is expected to be a ChartExplorerNode.
		/// </summary>
		private ChartExplorerNode SelectedChartExplorerNode
		{
			get
			{
				return (ChartExplorerNode)this.TreeView.SelectedNode;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ChartExplorer"/> and optionally releases the
		/// managed resources.
		/// </summary>
		/// <param name="disposing"/>
		protected override void Dispose(bool disposing)
		{
			// components owns the context menu strip, which was created with it, so disposing it
			// also disposes the menu.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainerMain = new System.Windows.Forms.SplitContainer();
			this.treeViewMain = new System.Windows.Forms.TreeView();
			this.treeViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.expandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.collapseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.addSeriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addTrendlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusButtonClose = new System.Windows.Forms.ToolStripDropDownButton();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			this.treeViewContextMenuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = DockStyle.Fill;
			this.splitContainerMain.FixedPanel = FixedPanel.Panel1;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
			this.splitContainerMain.Name = "splitContainerMain";
			// 
			// splitContainerMain.Panel1
			// 
			this.splitContainerMain.Panel1.Controls.Add(this.treeViewMain);
			// 
			// splitContainerMain.Panel2
			// 
			this.splitContainerMain.Panel2.Padding = new Padding(2);
			this.splitContainerMain.Size = new System.Drawing.Size(312, 188);
			this.splitContainerMain.TabIndex = 0;
			// 
			// treeViewMain
			// 
			this.treeViewMain.AllowDrop = true;
			this.treeViewMain.ContextMenuStrip = this.treeViewContextMenuStrip;
			this.treeViewMain.Dock = DockStyle.Fill;
			this.treeViewMain.HideSelection = false;
			this.treeViewMain.HotTracking = true;
			this.treeViewMain.Location = new System.Drawing.Point(0, 0);
			this.treeViewMain.Name = "treeViewMain";
			this.treeViewMain.Size = new System.Drawing.Size(180, 188);
			this.treeViewMain.TabIndex = 0;
			// 
			// treeViewContextMenuStrip
			// 
			this.treeViewContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.expandAllMenuItem,
            this.collapseAllMenuItem,
            this.toolStripSeparator1,
            this.addSeriesMenuItem,
            this.addTrendlineMenuItem,
            this.deleteMenuItem});
			this.treeViewContextMenuStrip.Name = "treeViewContextMenuStrip";
			this.treeViewContextMenuStrip.Size = new System.Drawing.Size(209, 120);
			this.treeViewContextMenuStrip.Opened += new EventHandler(Menu_Opened);
			this.treeViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(Menu_Opening);
			// 
			// expandAllMenuItem
			// 
			this.expandAllMenuItem.Name = "expandAllMenuItem";
			this.expandAllMenuItem.Size = new System.Drawing.Size(208, 22);
			this.expandAllMenuItem.Text = "E&xpand All";
			this.expandAllMenuItem.Click += new System.EventHandler(this.ExpandAll_Click);
			// 
			// collapseAllMenuItem
			// 
			this.collapseAllMenuItem.Name = "collapseAllMenuItem";
			this.collapseAllMenuItem.Size = new System.Drawing.Size(208, 22);
			this.collapseAllMenuItem.Text = "Co&llapse All";
			this.collapseAllMenuItem.Click += new System.EventHandler(this.CollapseAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
			// 
			// addSeriesMenuItem
			// 
			this.addSeriesMenuItem.Name = "addSeriesMenuItem";
			this.addSeriesMenuItem.Size = new System.Drawing.Size(208, 22);
			this.addSeriesMenuItem.Text = "&New Series";
			this.addSeriesMenuItem.Click += new System.EventHandler(this.AddSeries_Click);
			// 
			// addTrendlineMenuItem
			// 
			this.addTrendlineMenuItem.Name = "addTrendlineMenuItem";
			this.addTrendlineMenuItem.Size = new System.Drawing.Size(208, 22);
			this.addTrendlineMenuItem.Text = "&New Trendline";
			this.addTrendlineMenuItem.Click += new System.EventHandler(this.AddTrendline_Click);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Name = "deleteMenuItem";
			this.deleteMenuItem.Size = new System.Drawing.Size(208, 22);
			this.deleteMenuItem.Text = "&Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.Delete_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.statusLabel,
            this.statusButtonClose});
			this.statusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.statusStrip.Location = new System.Drawing.Point(0, 188);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(312, 22);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "statusStrip";
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(43, 17);
			this.statusLabel.Text = "Ready";
			// 
			// statusButtonClose
			// 
			this.statusButtonClose.Alignment = ToolStripItemAlignment.Right;
			this.statusButtonClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.statusButtonClose.Margin = new Padding(0, 2, 10, 0);
			this.statusButtonClose.Name = "statusButtonClose";
			this.statusButtonClose.ShowDropDownArrow = false;
			this.statusButtonClose.Size = new System.Drawing.Size(42, 20);
			this.statusButtonClose.Text = "Close";
			this.statusButtonClose.Click += new System.EventHandler(this.StatusClose_Click);
			// 
			// ChartExplorer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(312, 210);
			this.Controls.Add(this.splitContainerMain);
			this.Controls.Add(this.statusStrip);
			this.DataBindings.Add(new Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "ChartExplorerLocation", true, DataSourceUpdateMode.OnPropertyChanged));
			this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.ChartExplorerLocation;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(320, 240);
			this.Name = "ChartExplorer";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "SpreadsheetGear Chart Explorer";
			this.splitContainerMain.Panel1.ResumeLayout(false);
			this.splitContainerMain.ResumeLayout(false);
			this.treeViewContextMenuStrip.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
