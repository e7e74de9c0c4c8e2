/*
 * Shows the ranges of a workbook set as a tree with a detail panel, and keeps that view current by
 * turning workbook state-change events into pending layout work. The constructor builds the
 * controls, stores the category flags and creates the root selection node inside a tree-update
 * batch. OnStateChange marks what is stale by setting bits in _flags and clearing the cached
 * hyperlink and validation properties. FinishInvalidateFlags then applies those bits: it refreshes
 * nodes, checks the panel and buttons, and updates the status. The context menu sets each item's
 * state from the selected node as it opens, and the form's activation turns active-cell listening
 * on and off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SG = SpreadsheetGear;
using SGWF = SpreadsheetGear.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	public partial class RangeExplorer : RENNOTIA.Windows.Forms.ExplorerBase
	{
	#region Instance Fields

		/// <summary>
		/// Chosen at construction and never changed here; the one-argument constructor passes All.
		/// </summary>
		RangeExplorerCategoryFlags _categoryFlags;
		/// <summary>
		/// Root of the tree, created once in the constructor and used afterwards to query and
		/// refresh conditional-format nodes.
		/// </summary>
		RangeExplorerNode.RangeSelectionNode _rangeNode;
		/// <summary>
		/// Pending layout work, built up by the Invalidate methods and consumed, then reset to
		/// None, by FinishInvalidateFlags.
		/// </summary>
		LayoutFlags _flags;

	#endregion
	#region Constructor

		/// <summary>
		/// Construct a new <b>RangeExplorer</b> with a specified <see cref="IWorkbookSet"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="RangeExplorer"/> will inspect all ranges that are somehow associated with the
		/// specified <paramref name="workbookSet"/>.  It will also listen to events, notifying
		/// the user's explorer when anything changes.  Different exporer contents can
		/// be selected with the category flags argument of the other constructor.
		/// </para>
		/// </remarks>		
		public RangeExplorer(IWorkbookSet workbookSet)
			: this(
				workbookSet, 
				RangeExplorerCategoryFlags.All)
		{
		}

		/// <summary>
		/// Construct a new <b>RangeExplorer</b> with the specified <paramref name="workbookSet"/>
		/// and <paramref name="categoryFlags"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="RangeExplorer"/> will inspect all ranges that are somehow associated with the
		/// specified <paramref name="workbookSet"/>.  It will also listen to events, notifying
		/// the user's explorer when anything changes.  Different exporer contents can
		/// be selected with the <paramref name="categoryFlags"/> argument to this method.
		/// </para>
		/// </remarks>		
		public RangeExplorer(IWorkbookSet workbookSet, RangeExplorerCategoryFlags categoryFlags)
			: base(workbookSet)
		{
			// Creates the designer controls that the TreeView, SplitContainer, MainPanel and
			// StatusLabel overrides return, so it runs before event wiring.
			InitializeComponent();
			InitializeEvents();
			InitializeHighDpi();

			_categoryFlags = categoryFlags;

			// Batches tree changes while the root node is built; the finally keeps the Begin/End
			// pair balanced even if construction throws.
			BeginTreeUpdate();
			try
			{
				_rangeNode = new RangeExplorerNode.RangeSelectionNode(this);
				base.ActivateInfo = ActivateInfoFactory.Create(
					_rangeNode, null, true, false, false, false);
			}
			finally
			{
				EndTreeUpdate();
			}
		}

	#endregion
	#region State Change

		internal override void OnStateChange(StateChangeEvent e)
		{
			// Events that arrive while the tree has no nodes are ignored entirely, so no flags
			// build up before the root exists.
			if (!HasNodes)
				return;

			switch (e.GetCode())
			{
				// These codes leave every layout bit and cached property as it is.
				case StateChangeCode.CategoryChange:
				case StateChangeCode.NodeInsertInto:
				case StateChangeCode.NodeRemoveFrom:
				case StateChangeCode.RangeInsertInto:
				case StateChangeCode.RangeRemoveFrom:
				case StateChangeCode.LabelChange:
				case StateChangeCode.AreaChange:
				case StateChangeCode.ConditionalFormatFormulaChange:
				case StateChangeCode.ConditionalFormatSummaryChange:
				case StateChangeCode.ConditionalFormatModify:
					// No need to invalidate flags.
					break;
				// Marks all four layout bits and drops both caches, so the next check rebuilds the
				// hyperlink and validation properties.
				case StateChangeCode.CategoryFlagsChange:
					InvalidateFlagAll();
					break;
				case StateChangeCode.WorkbookModify:
					// A workbook modification is split by its subtype; only some subtypes affect
					// the panel or the conditional-format nodes.
					switch (e.GetWorkbookModifyType())
					{
						case WorkbookModifyType.ActiveCellChange:
						case WorkbookModifyType.HorizontalSplitChange:
						case WorkbookModifyType.VerticalSplitChange:
						case WorkbookModifyType.None:
							// No need to invalidate
							break;
						case WorkbookModifyType.ActiveSheetChange:
							InvalidateFlagCurrentPanel();
							break;
						case WorkbookModifyType.ModifyWorkbookName:
							InvalidateFlagCurrentPanel();
							InvalidateFlagConditionalFormatNodes();
							break;
						case WorkbookModifyType.ModifyOpen:
						case WorkbookModifyType.ModifyClose:
						case WorkbookModifyType.CalcSettingsChange:
						case WorkbookModifyType.ModifyFileFormat:
							// Passing false keeps the cached properties of the panel being shown,
							// so they can be compared afresh; the other cache is dropped.
							InvalidateFlagCurrentPanelChecked(false);
							InvalidateFlagConditionalFormatNodes();
							break;
						case WorkbookModifyType.ModifyNames:
							InvalidateFlagCurrentPanelChecked(false);
							break;
						default:
							break;
					}
					break;
				case StateChangeCode.WorkbookViewChange:
					// A view change is the point where the built-up flags are applied.
					FinishInvalidateFlags();
					break;
				case StateChangeCode.WorkbookInsert:
					// Only an insert typed First refreshes the panel; other inserts change
					// nothing.
					if (e.GetWorkbookInsertType() != WorkbookInsertType.First)
						break;
					InvalidateFlagCurrentPanel();
					break;
				case StateChangeCode.WorkbookRemove:
					// Only a removal typed Last refreshes the panel.
					if (e.GetWorkbookRemoveType() != WorkbookRemoveType.Last)
						break;
					InvalidateFlagCurrentPanel();
					break;
				case StateChangeCode.RangeFormatChange:
					if (e.GetRangeFormatChangeType() != RangeFormatChangeType.All)
						break;
					InvalidateFlagCurrentPanelChecked(true);
					InvalidateFlagConditionalFormatNodes();
					break;
				case StateChangeCode.SheetInsert:
					InvalidateFlagCurrentPanel();
					break;
				case StateChangeCode.RangeCopy:
					// A copy matters here only while the Workbook panel is shown.
					if (CurrentPanelType != LayoutPanelType.Workbook)
						break;
					InvalidateFlagCurrentPanel();
					break;
				case StateChangeCode.RangeValuesChange:
				case StateChangeCode.RangeFormulaChange:
				case StateChangeCode.RangeModify:
				case StateChangeCode.ValidationChange:
					InvalidateFlagCurrentPanelChecked(true);
					InvalidateCategoryFlags();
					InvalidateFlagConditionalFormatNodes();
					// When the event includes a range delete, the pending flags are applied at
					// once instead of waiting for a view change.
					if (UIUtil.HasRangeDelete(e))
						FinishInvalidateFlags();
					break;
				case StateChangeCode.RangeHorizontalAlignmentChange:
					InvalidateFlagCurrentPanelChecked(true);
					InvalidateFlagConditionalFormatNodes();
					break;
				default:
					break;
			}
		}

	#endregion
	#region Layout

		bool IsLayoutFlags
		{
			get { return _flags != LayoutFlags.None; }
		}

		bool IsLayoutFlagConditionalFormatNodes
		{
			get { return (_flags & LayoutFlags.ConditionalFormatNodes) != 0; }
		}

		void InvalidateFlagAll()
		{
			// Flags are ORed in, so repeated invalidations before a finish merge into one pass.
			_flags |=
				LayoutFlags.Panel |
				LayoutFlags.ConditionalFormatNodes |
				LayoutFlags.HyperlinkButtons |
				LayoutFlags.ValidationButtons;
			_propsHyperlink = null;
			_propsValidation = null;
		}

		void InvalidateFlagCurrentPanel()
		{
			_flags |= LayoutFlags.Panel;
		}

		/// <summary>
		/// On the Hyperlink or Validation panel this sets only that panel's button bit; any other
		/// panel gets the Panel bit. The cache of the shown panel is dropped only when delete is
		/// true. Example: on the Hyperlink panel with delete false, _propsHyperlink is kept and
		/// _propsValidation is cleared.
		/// </summary>
		void InvalidateFlagCurrentPanelChecked(bool delete)
		{
			bool wasHyperlink = true;
			bool wasValidation = true;
			switch (CurrentPanelType)
			{
				case LayoutPanelType.Hyperlink:
					_flags |= LayoutFlags.HyperlinkButtons;
					wasHyperlink = delete;
					break;
				case LayoutPanelType.Validation:
					_flags |= LayoutFlags.ValidationButtons;
					wasValidation = delete;
					break;
				default:
					InvalidateFlagCurrentPanel();
					break;
			}
			if (wasHyperlink)
				_propsHyperlink = null;
			if (wasValidation)
				_propsValidation = null;
		}

		void InvalidateFlagConditionalFormatNodes()
		{
			_flags |= LayoutFlags.ConditionalFormatNodes;
		}

		void CheckLayout(LayoutFlags layoutFlags)
		{
			// The hyperlink and validation checks run before the Panel test so that a change they
			// detect can still raise the Panel bit in the same pass. Example: with layoutFlags set
			// to HyperlinkButtons and CheckHyperlink returning true, Panel is added and
			// CheckLayoutPanel runs.
			if ((layoutFlags & LayoutFlags.ConditionalFormatNodes) != 0)
				RangeNode.RefreshConditionalFormats();
			if ((layoutFlags & LayoutFlags.HyperlinkButtons) != 0 && CheckHyperlink())
				layoutFlags |= LayoutFlags.Panel;
			if ((layoutFlags & LayoutFlags.ValidationButtons) != 0 && CheckValidation())
				layoutFlags |= LayoutFlags.Panel;
			if ((layoutFlags & LayoutFlags.Panel) != 0)
				CheckLayoutPanel();
		}

		bool CheckHyperlink()
		{
			// Reports dirty when the cache was just created or when SetSelectedHyperlink reports a
			// change. On other panels it returns false and leaves the cache untouched.
			bool dirty = false;
			if (CurrentPanelType == LayoutPanelType.Hyperlink)
			{
				if (_propsHyperlink == null)
				{
					_propsHyperlink = new Hyperlink2();
					dirty = true;
				}
				dirty |= _propsHyperlink.SetSelectedHyperlink(this.UIManager);
			}
			return dirty;
		}

		bool CheckValidation()
		{
			// Follows the same pattern as CheckHyperlink, using the validation cache and the
			// Validation panel.
			bool dirty = false;
			if (CurrentPanelType == LayoutPanelType.Validation)
			{
				if (_propsValidation == null)
				{
					_propsValidation = new InputMessageSettings();
					dirty = true;
				}
				dirty |= _propsValidation.SetSelectedValidation(this.UIManager);
			}
			return dirty;
		}

		void FinishInvalidateFlags()
		{
			if (IsLayoutFlags)
			{
				// Stays false unless the conditional-format bit is pending, in which case it holds
				// whether the root node has conditional formats.
				bool categoryFlags = false;
				if (IsLayoutFlagConditionalFormatNodes)
					categoryFlags = RangeNode.HasConditionalFormats();
				LayoutFlags layoutFlags = _flags;
				// The snapshot is taken and cleared before any updating, so invalidations raised
				// by the update steps build up for the next pass instead of being lost.
				_flags = LayoutFlags.None;
				UpdateRangeExplorerNodes(categoryFlags);
				CheckLayout(layoutFlags);
				UpdateCategoryFlags();
			}
			// Runs on every call, even when no flags were pending.
			UpdateStatus();
		}

	#endregion
	#region Category Flags

		internal RangeExplorerCategoryFlags CategoryFlags
		{
			get { return _categoryFlags; }
		}

	#endregion
	#region Explorer Overrides

		internal override Panel MainPanel
		{
			// Panel2 holds the detail content; the designer places the tree in Panel1.
			get { return splitContainerMain.Panel2; }
		}

		internal override System.Drawing.Size SettingSize
		{
			// The size, the splitter distance and the tree state are read from and written to the
			// application settings directly.
			get { return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerSize; }
			set { global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerSize = value; }
		}

		internal override int SettingSplitterDistance
		{
			get { return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerSplitterDistance; }
			set { global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerSplitterDistance = value; }
		}

		internal override string SettingTreeViewState
		{
			get { return global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerTreeViewState; }
			set { global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerTreeViewState = value; }
		}

		internal override SplitContainer SplitContainer
		{
			get { return splitContainerMain; }
		}

		internal override ToolStripStatusLabel StatusLabel
		{
			get { return statusLabel; }
		}

		internal override TreeView TreeView
		{
			get { return treeViewMain; }
		}

	#endregion
	#region Event Handling

		internal override void InitializeEvents()
		{
			base.InitializeEvents();
			// Active-cell listening runs while this form is active and stops when it loses
			// activation.
			Deactivate += new System.EventHandler(Form_Deactivate);
			Activated += new System.EventHandler(Form_Activated);
		}

		private void Form_Activated(object sender, System.EventArgs e)
		{
			this.UIManager.StartListeningActiveCellChange();
		}

		private void Form_Deactivate(object sender, System.EventArgs e)
		{
            this.UIManager.StopListeningActiveCellChange();
		}

		private void StatusClose_Click(object sender, System.EventArgs e)
		{
            Close();
		}

		private void ExpandAll_Click(object sender, System.EventArgs e)
		{
			ExpandAll();
		}

		private void CollapseAll_Click(object sender, System.EventArgs e)
		{
			CollapseAll();
		}

		private void AddConditionalFormat_Click(object sender, System.EventArgs e)
		{
            SelectedRangeExplorerNode.DoCmdAddConditionalFormat();
		}

		private void IncreaseCFPriority_Click(object sender, System.EventArgs e)
		{
            SelectedRangeExplorerNode.OnActivate();
		}

		private void DecreaseCFPriority_Click(object sender, System.EventArgs e)
		{
            SelectedRangeExplorerNode.OnRefresh();
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
            SelectedNode.DoCmdDelete();
		}

		private void Menu_Opened(object sender, System.EventArgs e)
		{
			ContextMenuStrip menu = (ContextMenuStrip)sender;
			// Runs after the menu is shown, so item positions are known.
			UIUtil.UpdateButtonLocations(menu.Items);
		}
		
		private void Menu_Opening(object sender, CancelEventArgs e)
		{
			// Each item's Visible and Enabled values are taken from the selected node while tree
			// updates are batched.
			BeginTreeUpdate();
			try
			{
				RangeExplorerNode node = SelectedRangeExplorerNode;
				expandAllMenuItem.Enabled = node.HasChildren();
				collapseAllMenuItem.Enabled = node.CmdWillCollapseAll();
				addConditionalFormatMenuItem.Visible = node.CmdWillAddConditionalFormat();
				addConditionalFormatMenuItem.Enabled = node.CmdCanAddConditionalFormat();
				increaseCFPriorityMenuItem.Visible = node.IsDirty();
				increaseCFPriorityMenuItem.Enabled = node.IsSelectable();
				decreaseCFPriorityMenuItem.Visible = node.IsExpanded();
				decreaseCFPriorityMenuItem.Enabled = node.IsVisible();
				deleteMenuItem.Visible = node.CmdWillDelete();
				deleteMenuItem.Enabled = node.CmdCanDelete();
			}
			finally
			{
				EndTreeUpdate();
			}
		}

	#endregion
	#region Private accessors

		RangeExplorerNode.RangeSelectionNode RangeNode
		{
			get { return _rangeNode; }
		}

		RangeExplorerNode SelectedRangeExplorerNode
		{
			// The cast requires every selected tree node to derive from RangeExplorerNode; a null
			// selection passes through as null.
			get { return (RangeExplorerNode)TreeView.SelectedNode; }
		}

	#endregion
	}
}
