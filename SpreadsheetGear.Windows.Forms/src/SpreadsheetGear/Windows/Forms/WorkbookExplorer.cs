/*
 * Shows a workbook set as a tree with a context menu and status strip, and turns user commands and
 * workbook change notifications into tree and panel updates. Menu clicks are forwarded to the
 * selected WorkbookTreeNode, and Menu_Opening asks that same node which commands to show and
 * enable. OnStateChange does not rebuild anything directly. It ORs bits into _flags, and
 * FinishInvalidateFlags later takes a snapshot of those bits, clears them and runs CheckLayout,
 * which refreshes only the marked parts of the tree and then the detail panel. Size, splitter
 * distance and tree state are stored in Settings.Default through the overridden Setting*
 * properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SpreadsheetGear;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Windows.Forms.Properties;

namespace SpreadsheetGear.Windows.Forms
{   
    /// <summary>
    /// A form which shows the workbooks of a workbook set in a tree and lets the user manage them.
    /// </summary>
    public partial class WorkbookExplorer : RENNOTIA.Windows.Forms.ExplorerBase
    {
        /// <summary>
        /// Creates an explorer for the specified <see cref="SpreadsheetGear.IWorkbookSet"/>.
        /// </summary>
        public WorkbookExplorer(IWorkbookSet workbookSet) : base(workbookSet)
        {
            // InitializeComponent must run first: InitializeEvents subscribes to TreeView, which
            // returns treeViewMain, and that control only exists once InitializeComponent has
            // created it.
            InitializeComponent();
            InitializeEvents();
            InitializeHighDpi();
            // Explorer layout stays suspended while the root node is built, and the finally block
            // resumes it even if node construction throws.
            SuspendExplorerLayout();

            try
            { 
                // Setting the backing field here leaves _allowWorkbookDesignerPropertySet false.
                // The getter therefore ignores this value until the public setter is called.
                _allowWorkbookDesigner = true;
                // The root node is kept in _workbookSetNode because every refresh in CheckLayout
                // starts from it.
                _workbookSetNode = new WorkbookTreeNode.WorkbookSetNode(this, workbookSet);
                // The initial activation is built on the root node. The meaning of the remaining
                // arguments is defined by ActivationInfo.Create.
                ActivateInfo = ActivationInfo.Create(_workbookSetNode, null, true, false, false, false);
            }
            finally
            {
                ResumeExplorerLayout();
            }
        }

        private WorkbookTreeNode.WorkbookSetNode _workbookSetNode;
        private bool _allowWorkbookDesigner;
        /// <summary>
        /// Lets the getter tell an explicit false apart from a value that was never set. Once the
        /// setter has run, this flag is never cleared again.
        /// </summary>
        private bool _allowWorkbookDesignerPropertySet;
        /// <summary>
        /// Pending refresh work, as a bit set of LayoutFlags. The InvalidateFlag* methods add bits,
        /// and FinishInvalidateFlags is the only place that resets them to None.
        /// </summary>
        private LayoutFlags _flags;

        /// <summary>
        /// True if the workbook designer functionality is enabled.
        /// False if not.
        /// </summary>
        /// <value>Returns the value which has been set.  If this property has not been set,
        /// the value is determined by the shared user interface settings.
        /// </value>
        /// <remarks>
        /// <para>Set this property to False to hide the command which shows the selected
        /// item in the workbook designer.
        /// </para>
        /// </remarks>
        /// <seealso cref="WorkbookDesigner"/>
        public bool AllowWorkbookDesigner
        {
            // An explicitly set value always wins. Otherwise the result is true whenever the UI is
            // unrestricted, and in any other case it falls back to the workbook designer's own
            // setting.
            get
            {
                if (_allowWorkbookDesignerPropertySet)
                {
                    return _allowWorkbookDesigner;
                }
                return UIManager.IsUnrestricted
                    || UIManager.WorkbookDesigner.AllowWorkbookDesigner;
            }
            set 
            { 
                // After this, the UIManager settings no longer affect the getter, whatever value
                // was assigned.
                _allowWorkbookDesigner = value;
                _allowWorkbookDesignerPropertySet = true; 
            }
        }

        // Called from the AddDefinedName menu item.
        internal void AddDefinedName()
        {
            // The action is carried out by the node selected in the tree. The node's own type
            // decides what adding a defined name means at that point.
            SelectedWorkbookExplorerNode.AddDefinedName();
        }

        // Called from the AddCustomDocumentProperty menu item.
        internal void AddCustomDocumentProperty()
        {
            // Like AddDefinedName, this goes through the cast in SelectedWorkbookExplorerNode, so
            // the selected node must be a WorkbookTreeNode.
            SelectedWorkbookExplorerNode.AddCustomDocumentProperty();
        }

        #region StateChange Handler

        internal override void OnStateChange(StateChangeEventArgs e)
        {
            // Notifications that arrive before the tree has any nodes are dropped, so no flags
            // build up during that time.
            if (HasNodes)
            {
                StateChange stateChange = e.StateChange;

                switch (stateChange)
                {
                    // A change of active workbook marks all six layout flags, including page setup
                    // images and the current panel.
                    case StateChange.WorkbookSet_ActiveWorkbookChanged:
                        InvalidateFlagAll();
                        return;
                    case StateChange.WorkbookSet_WorkbooksCollectionChanged:
                        WorkbooksCollectionAction workbooksCollectionAction = e.WorkbooksCollectionAction;
                        // Workbook collection changes only matter here when a defined name is
                        // selected, and then only the panel is redrawn. For example, adding a
                        // workbook while a worksheet is selected sets no flag.
                        if ((workbooksCollectionAction == WorkbooksCollectionAction.Add ||
                            workbooksCollectionAction == WorkbooksCollectionAction.Remove ||
                            workbooksCollectionAction == WorkbooksCollectionAction.Replace) &&
                            SelectedObject is IName)
                        {
                            InvalidateFlagCurrentPanel();
                        }
                        return;
                    // End of a batch update: all flags gathered during the batch are applied in a
                    // single pass.
                    case StateChange.WorkbookSet_EndUpdate:
                        FinishInvalidateFlags();
                        return;
                    case StateChange.Sheet_Changed:
                        switch (e.SheetAction)
                        {
                            case SheetAction.Moved:
                                InvalidateFlagSheetNodes();
                                return;
                            // A removed sheet marks both the sheet nodes and the defined name
                            // nodes.
                            case SheetAction.Removed:
                                InvalidateFlagSheetNodes();
                                InvalidateFlagDefinedNameNodes();
                                return;
                            case SheetAction.PageSetupChanged:
                                // Page setup changes on a chart sheet are ignored. For a
                                // worksheet, they matter only while a page setup object is
                                // selected.
                                if (e.Sheet is IWorksheet && SelectedObject is IPageSetup)
                                {
                                    InvalidateFlagCurrentPanel();
                                    InvalidateFlagPageSetupImageNodes();
                                }
                                return;
                            case SheetAction.NameChanged:
                                // Renaming a sheet sets no SheetNodes flag here. Only the panel is
                                // refreshed, when it shows that sheet or, for a worksheet, that
                                // sheet's outline.
                                if (SelectedObject == e.Sheet)
                                {
                                    InvalidateFlagCurrentPanel();
                                    return;
                                }
                                // The pattern match fails for chart sheets, so their outline case
                                // is never checked.
                                if (e.Sheet is IWorksheet worksheet && SelectedObject == worksheet.Outline)
                                {
                                    InvalidateFlagCurrentPanel();
                                }
                                return;
                            case SheetAction.VisibilityChanged:
                            case SheetAction.TabColorChanged:
                                if (SelectedObject == e.Sheet)
                                {
                                    InvalidateFlagCurrentPanel();
                                }
                                return;
                            default:
                                return;
                        }
                    // The set-level and the workbook-level name-change notifications both mark
                    // only the workbook nodes.
                    case StateChange.Workbook_NameChanged:
                        InvalidateFlagWorkbookNodes();
                        return;
                    case StateChange.Workbook_Changed:
                        switch (e.WorkbookAction)
                        {
                            case WorkbookAction.DocumentPropertiesChanged:
                                InvalidateFlagDocumentPropertyNodes();
                                return;
                            case WorkbookAction.StylesChanged:
                                InvalidateFlagCurrentPanel();
                                return;
                            case WorkbookAction.DefinedNamesChanged:
                                InvalidateFlagDefinedNameNodes();
                                return;
                            // A reset marks the sheet, defined name and document property nodes.
                            // It does not mark the workbook nodes or the current panel.
                            case WorkbookAction.Reset:
                                InvalidateFlagSheetNodes();
                                InvalidateFlagDefinedNameNodes();
                                InvalidateFlagDocumentPropertyNodes();
                                return;
                            case WorkbookAction.NameChanged:
                                InvalidateFlagWorkbookNodes();
                                return;
                            case WorkbookAction.Saved:
                            case WorkbookAction.ProtectionChanged:
                            case WorkbookAction.FullNameChanged:
                                // Save, protection and full-name changes refresh the panel only
                                // when the affected workbook is the selected object.
                                if (SelectedObject == e.SourceWorkbook)
                                {
                                    InvalidateFlagCurrentPanel();
                                }
                                return;
                            default:
                                return;
                        }
                    case StateChange.WorkbookSet_WorkbookClosed:
                        // Closing a workbook is flushed at once, together with any flags already
                        // pending, instead of waiting for an end-of-update notification.
                        InvalidateFlagWorkbookNodes();
                        FinishInvalidateFlags();
                        return;
                    case StateChange.Workbook_StateChange:
                        WorkbookStateChange workbookStateChange = e.WorkbookStateChange;
                        if ((workbookStateChange == WorkbookStateChange.Saving ||
                            workbookStateChange == WorkbookStateChange.SaveComplete) &&
                            SelectedObject == e.Workbook)
                        {
                            InvalidateFlagCurrentPanel();
                        }
                        return;
                    case StateChange.Range_Changed:
                        RangeAction rangeAction = e.RangeAction;
                        // Cell value, formula, format and clear changes refresh the panel only
                        // when a whole workbook is selected. A selected worksheet in that workbook
                        // does not trigger it.
                        if ((rangeAction == RangeAction.ValueChanged ||
                            rangeAction == RangeAction.FormulaChanged ||
                            rangeAction == RangeAction.FormatChanged ||
                            rangeAction == RangeAction.Cleared) &&
                            SelectedObject == e.Range.Workbook)
                        {
                            InvalidateFlagCurrentPanel();
                        }
                        return;
                    case StateChange.Object_Changed:
                        switch (e.ObjectAction)
                        {
                            case ObjectAction.ShapeAdded:
                            case ObjectAction.ShapeRemoved:
                            case ObjectAction.ShapeChanged:
                            case ObjectAction.ChartChanged:
                                ObjectWrapper wrapper = e.Object as ObjectWrapper;
                                // The owner of the changed shape or chart is turned into its
                                // public object and compared with the selection. The panel is
                                // refreshed only if they are the same object.
                                if (SelectedObject == wrapper.Owner.ToPublicObject())
                                {
                                    InvalidateFlagCurrentPanel();
                                }
                                return;
                            case ObjectAction.NameChanged:
                                if (SelectedObject is IName)
                                {
                                    InvalidateFlagCurrentPanel();
                                }
                                return;
                            default:
                                return;
                        }
                    case StateChange.Workbook_ImplicitStylesChanged:
                        InvalidateFlagCurrentPanel();
                        return;
                    case StateChange.Name_DefaultsChanged:
                    case StateChange.Name_ValuesChanged:
                        if (SelectedObject is IName)
                        {
                            InvalidateFlagCurrentPanel();
                        }
                        return;
                    case StateChange.Workbook_WindowChanged:
                        // A window change refreshes the panel only when the selected workbook or
                        // sheet has more than one window info. With a count of 1, no flag is set.
                        object selectedObject = SelectedObject;
                        if (selectedObject is IWorkbook workbook && workbook.WindowInfos.Count > 1 ||
                            selectedObject is IWorksheet worksheet2 && worksheet2.WindowInfos.Count > 1 ||
                            selectedObject is IChartSheet chartSheet && chartSheet.WindowInfos.Count > 1)
                        {
                            InvalidateFlagCurrentPanel();
                        }
                        // This is the only case that uses break instead of return. It is therefore
                        // the only path that reaches the IsLast check below.
                        break;

                    default:
                        return;
                }

                // The flags are flushed only when CommandBars.IsLast reports true for this event.
                // Otherwise they stay pending for a later flush.
                if (CommandBars.IsLast(e))
                {
                    FinishInvalidateFlags();
                }
            }
        }
        #endregion

        #region Layout Methods

        /// <summary>
        /// These predicates only read _flags. CurrentPanel and PageSetupImageNodes have no
        /// predicate of their own here.
        /// </summary>
        private bool IsLayoutFlags => _flags != 0;
        private bool IsLayoutFlagWorkbookNodes => (_flags & LayoutFlags.WorkbookNodes) != 0;
        private bool IsLayoutFlagSheetNodes => (_flags & LayoutFlags.SheetNodes) != 0;
        private bool IsLayoutFlagDefinedNameNodes => (_flags & LayoutFlags.DefinedNameNodes) != 0;
        private bool IsLayoutFlagDocumentPropertyNodes => (_flags & LayoutFlags.DocumentPropertyNodes) != 0;

        private void InvalidateFlagAll()
        {
            // Six bits are set, one for every refresh step that CheckLayout knows about.
            _flags |= LayoutFlags.CurrentPanel | LayoutFlags.WorkbookNodes | LayoutFlags.SheetNodes |
                LayoutFlags.DefinedNameNodes | LayoutFlags.DocumentPropertyNodes | LayoutFlags.PageSetupImageNodes;
        }

        private void InvalidateFlagCurrentPanel()
        {
            _flags |= LayoutFlags.CurrentPanel;
        }

        private void InvalidateFlagWorkbookNodes()
        {
            _flags |= LayoutFlags.WorkbookNodes;
        }

        private void InvalidateFlagSheetNodes()
        {
            _flags |= LayoutFlags.SheetNodes;
        }

        private void InvalidateFlagDefinedNameNodes()
        {
            _flags |= LayoutFlags.DefinedNameNodes;
        }

        private void InvalidateFlagDocumentPropertyNodes()
        {
            _flags |= LayoutFlags.DocumentPropertyNodes;
        }

        private void InvalidateFlagPageSetupImageNodes()
        {
            _flags |= LayoutFlags.PageSetupImageNodes;
        }

        /// <summary>
        /// The tree refreshes run in a fixed order: workbooks, sheets, names, page setups, then
        /// properties. The selected-object panel is checked last, after every tree refresh asked
        /// for in the same pass.
        /// </summary>
        private void CheckLayout(LayoutFlags layoutFlags)
        {
            if ((layoutFlags & LayoutFlags.WorkbookNodes) != 0)
            {
                WorkbookSetNode.RefreshNodes();
            }
            if ((layoutFlags & LayoutFlags.SheetNodes) != 0)
            {
                WorkbookSetNode.RefreshWorkbookSheets();
            }
            if ((layoutFlags & LayoutFlags.DefinedNameNodes) != 0)
            {
                WorkbookSetNode.RefreshWorkbookNames();
            }
            if ((layoutFlags & LayoutFlags.PageSetupImageNodes) != 0)
            {
                WorkbookSetNode.RefreshWorkbookPageSetups();
            }
            if ((layoutFlags & LayoutFlags.DocumentPropertyNodes) != 0)
            {
                WorkbookSetNode.RefreshWorkbookProperties();
            }
            if ((layoutFlags & LayoutFlags.CurrentPanel) != 0)
            {
                CheckLayoutSelectedObject();
            }
        }

        /// <summary>
        /// The pass does nothing when no flag is set, so the after-layout event is raised only when
        /// some refresh was requested.
        /// </summary>
        private void FinishInvalidateFlags()
        {
            if (IsLayoutFlags)
            {
                // This is true when any tree-node flag is pending; CurrentPanel and
                // PageSetupImageNodes do not count. For example, SheetNodes|CurrentPanel gives
                // true, while CurrentPanel alone gives false.
                bool isSelectedObjectDefinedName = IsLayoutFlagSheetNodes ||
                    IsLayoutFlagWorkbookNodes || IsLayoutFlagDefinedNameNodes ||
                    IsLayoutFlagDocumentPropertyNodes;
                LayoutFlags layoutFlags = _flags;
                // _flags is cleared before any refresh runs. Flags set by notifications raised
                // during the refresh are then kept for the next flush instead of being wiped out
                // at the end.
                _flags = LayoutFlags.None;
                // The defined-name lookup runs before CheckLayout, so it sees the tree as it was
                // before this pass.
                SelectFoundDefinedName(isSelectedObjectDefinedName);
                CheckLayout(layoutFlags);
                RaiseAfterLayoutEvent();
            }
        }

        #endregion

        #region Control Overrides

        /// <summary>
        /// The right-hand pane holds the detail view. The left pane holds the tree and, through
        /// FixedPanel, keeps its width when the form is resized.
        /// </summary>
        internal override Panel MainPanel => splitContainerMain.Panel2;

        internal override Size SettingSize
        {
            // Form size, splitter distance and tree state are read from and written to the shared
            // Settings.Default instance. The form location is bound to it separately through the
            // DataBindings entry in InitializeComponent.
            get => Settings.Default.WorkbookExplorerSize;
            set => Settings.Default.WorkbookExplorerSize = value;
        }

        internal override int SettingSplitterDistance
        {
            get => Settings.Default.WorkbookExplorerSplitterDistance;
            set => Settings.Default.WorkbookExplorerSplitterDistance = value;
        }

        internal override string SettingTreeViewState
        {
            get => Settings.Default.WorkbookExplorerTreeViewState;
            set => Settings.Default.WorkbookExplorerTreeViewState = value;
        }

        internal override SplitContainer SplitContainer => splitContainerMain;
        internal override ToolStripStatusLabel StatusLabel => statusLabel; 
        internal override TreeView TreeView => treeViewMain;

        #endregion

        #region Event Handlers

        private void StatusClose_Click(object sender, System.EventArgs e)
        {
            // The Close button on the status strip closes the whole explorer form, not the
            // selected workbook.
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

        private void AddWorkbook_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.AddWorkbook();
        }

        private void OpenWorkbook_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.OpenWorkbook();
        }

        private void Save_Click(object sender, System.EventArgs e)
        {
            // Save and Save As call the same node method; only the first argument differs, false
            // here and true for Save As.
            SelectedWorkbookExplorerNode.Save(false, false);
        }

        private void SaveAs_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.Save(true, false);
        }

        private void Close_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.Close();
        }

        private void AddWorksheet_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.AddWorksheet();
        }

        private void InsertWorksheet_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.InsertWorksheet();
        }

        private void CopySheet_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.CopySheet();
        }

        private void AddDefinedName_Click(object sender, System.EventArgs e)
        {
            AddDefinedName();
        }

        private void AddCustomDocumentProperty_Click(object sender, System.EventArgs e)
        {
            AddCustomDocumentProperty();
        }

        private void Delete_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.Delete();
        }

        private void Rename_Click(object sender, System.EventArgs e)
        {
            // Rename goes through the base class helper RenameChildNode rather than through a
            // method on the node itself.
            RenameChildNode(SelectedWorkbookExplorerNode);
        }

        private void Hide_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.Hide();
        }

        private void Unhide_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.UnHide();
        }

        private void MakeVeryHidden_Click(object sender, System.EventArgs e)
        {
            SelectedWorkbookExplorerNode.MakeVeryHidden();
        }

        private void ShowInDesigner_Click(object sender, System.EventArgs e)
        {
            // The node is passed to the base ShowInDesigner. The menu item is visible only when
            // AllowWorkbookDesigner is true.
            ShowInDesigner(SelectedWorkbookExplorerNode);
        }

        private void Menu_Opened(object sender, System.EventArgs e)
        {
            // The sender is the tree's ContextMenuStrip, which is a ToolStripDropDownMenu. Its
            // items are handed to CommandBars after the menu has opened.
            CommandBars.PostRouteCommandBarEvents(((ToolStripDropDownMenu)sender).Items);
        }

        private void Menu_Opening(object sender, CancelEventArgs e)
        {
            // Explorer layout is suspended while about twenty items change Visible and Enabled,
            // and the finally block resumes it.
            SuspendExplorerLayout();

            try
            {
                WorkbookTreeNode node = SelectedWorkbookExplorerNode;

                // Expand All and Collapse All are only enabled or disabled, never hidden. The
                // remaining items get both visibility and enabled state from the node.
                expandAllMenuItem.Enabled = node.CanExpandAll;
                collapseAllMenuItem.Enabled = node.CanCollapseAll;

                addWorkbookMenuItem.Visible = node.IsAddWorkbookVisible;
                addWorkbookMenuItem.Enabled = node.IsAddWorkbookEnabled;
                openWorkbookMenuItem.Visible = node.IsOpenWorkbookVisible;
                openWorkbookMenuItem.Enabled = node.IsOpenWorkbookEnabled;
                // Save and Save As share one visibility flag and one enabled flag from the node.
                saveMenuItem.Visible = saveAsMenuItem.Visible = node.IsSaveVisible;
                saveMenuItem.Enabled = saveAsMenuItem.Enabled = node.IsSaveEnabled;
                addWorksheetMenuItem.Visible = node.IsAddWorksheetVisible;
                addWorksheetMenuItem.Enabled = node.IsAddWorksheetEnabled;
                insertWorksheetMenuItem.Visible = node.IsInsertWorksheetVisible;
                insertWorksheetMenuItem.Enabled = node.IsInsertWorksheetEnabled;
                copySheetMenuItem.Visible = node.IsCopySheetVisible;
                copySheetMenuItem.Enabled = node.IsCopySheetEnabled;
                addDefinedNameMenuItem.Visible = node.IsAddDefinedNameVisible;
                addDefinedNameMenuItem.Enabled = node.IsAddDefinedNameEnabled;
                addCustomDocumentPropertyMenuItem.Visible = node.IsAddCustomPropertyVisible;
                addCustomDocumentPropertyMenuItem.Enabled = node.IsAddCustomPropertyEnabled;
                closeMenuItem.Visible = node.IsCloseVisible;
                closeMenuItem.Enabled = node.IsCloseEnabled;
                deleteMenuItem.Visible = node.IsDeleteVisible;
                deleteMenuItem.Enabled = node.IsDeleteEnabled;
                renameMenuItem.Visible = node.IsRenameVisible;
                renameMenuItem.Enabled = node.IsRenameEnabled;
                hideMenuItem.Visible = node.IsHideVisible;
                hideMenuItem.Enabled = node.IsHideEnabled;
                unHideMenuItem.Visible = node.IsUnHideVisible;
                unHideMenuItem.Enabled = node.IsUnHideEnabled;
                makeVeryHiddenMenuItem.Visible = node.IsMakeVeryHiddenVisible;
                makeVeryHiddenMenuItem.Enabled = node.IsMakeVeryHiddenEnabled;
                // Visibility also depends on AllowWorkbookDesigner, but the enabled state comes
                // from the node alone.
                showInDesignerMenuItem.Visible = AllowWorkbookDesigner && node.IsShowInDesignerVisible;
                showInDesignerMenuItem.Enabled = node.IsShowInDesignerEnabled;
            }
            finally
            {
                ResumeExplorerLayout();
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gives null when no node is selected. It throws InvalidCastException if the selected node
        /// is not a WorkbookTreeNode.
        /// </summary>
        private WorkbookTreeNode SelectedWorkbookExplorerNode => (WorkbookTreeNode)TreeView.SelectedNode;
        /// <summary>
        /// This is the same root node that the constructor stored, and it is used by every refresh
        /// in CheckLayout.
        /// </summary>
        private WorkbookTreeNode.WorkbookSetNode WorkbookSetNode => _workbookSetNode;
        #endregion

        #region Methods
        internal override void InitializeEvents()
        {
            // The base subscriptions are added before the drag and label-edit handlers below. This
            // method needs treeViewMain to exist already.
            base.InitializeEvents();
            TreeView.DragDrop += new DragEventHandler(this.TreeView_DragDrop);
            TreeView.DragOver += new DragEventHandler(this.TreeView_DragOver);
            TreeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.TreeView_AfterLabelEdit);
            TreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.TreeView_BeforeLabelEdit);
            TreeView.ItemDrag += new ItemDragEventHandler(this.TreeView_ItemDrag);
        }

        private void TreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // These wrappers only forward to the shared base class helpers, passing the original
            // sender and event arguments unchanged.
            TreeViewBeforeLabelEdit(sender, e);
        }
        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeViewAfterLabelEdit(sender, e);
        }
        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeViewItemDrag(sender, e);
        }
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            TreeViewDragOver(sender, e);
        }
        private void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            TreeViewDragDrop(sender, e);
        }
        #endregion
    }
}
