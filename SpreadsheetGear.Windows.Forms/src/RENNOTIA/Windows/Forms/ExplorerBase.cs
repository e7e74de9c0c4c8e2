/*
 * A Windows Forms explorer window that pairs a tree of ExplorerNode items with a content panel:
 * selecting a node has that node build its panel through a PanelCache, and the panel is docked as
 * the only child of MainPanel. Derived forms supply the real controls by overriding MainPanel,
 * TreeView, SplitContainer and StatusLabel, and must call InitializeEvents to wire the handlers. A
 * pending ActiveInfo, set by a caller or built from saved tree state, is applied on load, on
 * activation or after a node-update batch; it picks the node to select, expand or edit and the
 * control to focus. Most user actions run between BeginBatch and EndBatch, which bracket UI
 * manager execution. Settings persist the window size, the splitter distance in logical units and
 * the tree state, and a DPI change tears the panel down and rebuilds it with its saved state.
 */
using IUIManager = SpreadsheetGear.Advanced.IUIManager;
using ActiveValidator = SpreadsheetGear.ActiveValidator;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RENNOTIA.Windows.Forms
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class ExplorerBase :
        System.Windows.Forms.Form,
        IExplorer,
        IDialog
    {
        #region Private Methods

        /// <summary>
        /// Assigned only by the workbook-set constructor; it stays null under the parameterless
        /// constructor, so every member that reaches through UIManager needs the other constructor.
        /// </summary>
        UIManager uiManager = null;
        /// <summary>
        /// Creates and reuses content panels; set to null on Dispose, and UpdateWindowContent and
        /// RecreatePanelOnDpiChanged test for null so no panel work happens after disposal.
        /// </summary>
        PanelCache panelCache;

        /// <summary>
        /// Pending activation request; ActivateInfoSet applies it once and then sets it to null.
        /// While it is non-null, DPI-change panel recreation is skipped.
        /// </summary>
        ActiveInfo activeInfo;
        /// <summary>
        /// Name of a control inside the current panel that should get focus; it is kept between
        /// ActivateInfoSet and GetContentControlName so a request made during Load can wait for
        /// OnShown.
        /// </summary>
        private string getContentControlName;
        /// <summary>
        /// True between SetUpdating(true) and EndNodeUpdate; while set, UpdateWindowContent and
        /// AssignPanelToNode return early and EndNodeUpdate performs the deferred content update.
        /// </summary>
        private bool batchStarted;
        /// <summary>
        /// Node selected before the most recent assignment through the SelectedNode setter;
        /// TreeViewBeforeLabelEdit compares it with the current selection.
        /// </summary>
        private ExplorerNode oldSelectedNode;
        /// <summary>
        /// False only while BeginEditNode runs, so an edit started from code skips the
        /// selection-changed test in TreeViewBeforeLabelEdit.
        /// </summary>
        private bool treeLabelEditOK = true;

        /// <summary>
        /// Last captured or loaded tree expansion and selection; filled by PrepareTreeViewState or
        /// LoadSettings and serialized by SaveSettings.
        /// </summary>
        TreeViewState treeViewState;
        /// <summary>
        /// Set by MarkStateRestorePending and cleared by LoadPendingTreeViewState, so a marked
        /// restore is attempted only once.
        /// </summary>
        bool applyTreeViewState;

        /// <summary>
        /// Node being dragged; set in TreeViewItemDrag and cleared after a drop, and
        /// TreeViewDragOver allows a drop only while it is non-null.
        /// </summary>
        ExplorerNode dragNode;
        /// <summary>
        /// Node currently painted as the drop target, remembered so TreeViewDragOver can remove the
        /// highlight when the pointer moves to another node.
        /// </summary>
        ExplorerNode targetDragNode;

        // Panel state kept while the panel is recreated after a DPI change.
        PanelState panelState;

        /// <summary>
        /// Passed by reference to SettingRestorer.Create in GetLayoutState, which can fill it or
        /// reuse it across calls.
        /// </summary>
        SettingRestorer settingRestorer;

        /// <summary>
        /// This base ctor is used when we're being designed in the Visual Studio UI
        /// designer and the SpreadsheetGear assembly is not loaded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ExplorerBase() : base()
        {
        }

        /// <summary>
        /// Protected constructor for the ExplorerBase class.
        /// </summary>
        /// <param name="workbookSet">This must be specified when not being used by the SpreadsheetGear designer.</param>
        internal ExplorerBase(SpreadsheetGear.IWorkbookSet workbookSet)
            : base()
        {
            this.treeLabelEditOK = true;
            // The UI manager must be resolved first, because DialogManager and the panel cache on
            // the next lines are reached through it.
            this.uiManager = UIManager.GetUIManager(workbookSet);
            this.DialogManager.Register(this);
            this.panelCache = new PanelCache(this.uiManager);
        }

        /// <summary>
        /// Escape closes the form; Delete with the tree focused deletes the selected node's object
        /// when the node allows both modification and deletion. A key counts as handled only when
        /// one of these acts, otherwise it goes to the base Form handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) // virtual in Form
        {
            bool ok = false;

            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    ok = true;
                    break;

                // Delete acts only when the tree has focus, so Delete typed into panel controls
                // keeps its normal meaning.
                case Keys.Delete:
                    if (this.TreeView.Focused)
                    {
                        ExplorerNode treeNode = this.SelectedNode;
                        if (treeNode != null)
                        {
                            // The batch brackets the deletion, and the finally block ends it even
                            // if DeleteObject throws.
                            this.BeginBatch();
                            try
                            {
                                if (treeNode.CanModifyObject() && treeNode.CanDeleteObject())
                                {
                                    treeNode.DeleteObject();
                                    // When the node refuses deletion ok stays false and the key
                                    // falls through to the base handler.
                                    ok = true;
                                }
                            }
                            finally
                            {
                                this.EndBatch();
                            }
                        }
                    }
                    break;
            }

            return ok || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Cached panels are disposed once; nulling panelCache also marks the form as disposed for
        /// UpdateWindowContent and the DPI handlers.
        /// </summary>
        protected override void Dispose(bool disposing) // virtual in Control
        {
            if (disposing && this.panelCache != null)
            {
                this.panelCache.DisposeAll();
                this.panelCache = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies and clears the pending activeInfo, returning false when nothing is pending,
        /// which EndNodeUpdate uses to fall back to UpdateWindowContent. The select flag decides
        /// whether the named control is focused now or left for OnShown.
        /// </summary>
        private bool ActivateInfoSet(bool select)
        {
            if (this.activeInfo != null)
            {
                ExplorerNode treeNode = null;

                object o = this.activeInfo.GetObject();
                bool expandObject = this.activeInfo.GetExpand();
                bool beginEdit = this.activeInfo.GetBeginEdit();
                string getContentControlName = this.activeInfo.GetGetContentControlName();

                // An ExplorerNode is used as is, a string is matched against node names, any other
                // object goes through each node's FindNode, and null leaves no target.
                if (o is ExplorerNode)
                    treeNode = (ExplorerNode)o;
                else if (o is string)
                    treeNode = FindTreeNode(this.TreeView.Nodes, (string)o);
                else if (o != null)
                    treeNode = FindTreeNode(this.TreeView.Nodes, o);

                // Saved tree state is applied to the tree; unless it was already applied, its
                // selected node replaces the target and expandObject is cleared so the restored
                // expansion is left untouched.
                TreeViewState treeViewState = (TreeViewState)this.activeInfo.GetTreeViewState();
                if (treeViewState != null)
                {
                    treeViewState.Apply(this.TreeView);
                    if (!this.activeInfo.GetTreeViewStateAlreadyApplied() && treeViewState.SelectedTreeNode() != null)
                    {
                        treeNode = (ExplorerNode)treeViewState.SelectedTreeNode();
                        expandObject = false;
                    }
                }

                if (treeNode != null)
                {
                    // A node may name a different node to activate in its place; that node
                    // replaces the target when it is non-null.
                    ExplorerNode activationNode = treeNode.GetActivationNode();
                    if (activationNode != null)
                        treeNode = activationNode;
                    // Going through the SelectedNode setter records oldSelectedNode before the
                    // tree changes its selection.
                    this.SelectedNode = treeNode;

                    if (expandObject)
                        treeNode.Expand();
                    treeNode.EnsureVisible();
                    if (beginEdit)
                        this.BeginEditNode(treeNode);
                }

                // Stored even when select is false, so OnShown can apply the focus request later.
                this.getContentControlName = getContentControlName;
                if (select)
                    this.GetContentControlName();
                // Cleared so the request is applied only once.
                this.activeInfo = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches the current panel and all nested children for the stored control name and
        /// focuses it only when exactly one control matches; the name is cleared whether or not
        /// anything was found or a panel existed.
        /// </summary>
        private void GetContentControlName()
        {
            if (this.getContentControlName != null)
            {
                PanelBase panel = this.CurrentPanel;
                if (panel != null)
                {
                    Control[] controls = panel.Controls.Find(this.getContentControlName, true);
                    if (controls != null && controls.Length == 1)
                        controls[0].Focus();
                }
                this.getContentControlName = null;
            }
        }

        /// <summary>
        /// Depth-first preorder search: each node's FindNode is asked before the search descends
        /// into that node's children, so the first non-null result in that order wins.
        /// </summary>
        private ExplorerNode FindTreeNode(TreeNodeCollection treeNodes, object item)
        {
            for (int i = 0; i < treeNodes.Count; i++)
            {
                ExplorerNode node = (ExplorerNode)treeNodes[i];
                ExplorerNode child = node.FindNode(item);
                if (child != null)
                    return child;
                child = this.FindTreeNode(node.Nodes, item);
                if (child != null)
                    return child;
            }
            return null;
        }

        /// <summary>
        /// Preorder search by exact, case-sensitive name; with duplicate names the first node met
        /// in preorder is returned.
        /// </summary>
        private ExplorerNode FindTreeNode(TreeNodeCollection treeNodes, string name)
        {
            for (int i = 0; i < treeNodes.Count; i++)
            {
                ExplorerNode node = (ExplorerNode)treeNodes[i];
                if (string.Equals(node.Name, name))
                    return node;
                node = this.FindTreeNode(node.Nodes, name);
                if (node != null)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// When isClientPoint is true, x and y go through PointToClient before the hit test, which
        /// suits the screen coordinates of drag events; mouse events pass false because their
        /// coordinates are already relative to the tree.
        /// </summary>
        private ExplorerNode GetNodeAt(int x, int y, bool isClientPoint)
        {
            return (ExplorerNode)(isClientPoint
                ? this.TreeView.GetNodeAt(this.TreeView.PointToClient(new System.Drawing.Point(x, y)))
                : this.TreeView.GetNodeAt(x, y));
        }

        /// <summary>
        /// True restores the default colours by setting Color.Empty; false paints the system
        /// highlight colours. A null node is ignored.
        /// </summary>
        private void UnhightlightTreeNode(ExplorerNode treeNode, bool unhighlight)
        {
            if (treeNode != null)
            {
                if (unhighlight)
                {
                    treeNode.BackColor = System.Drawing.Color.Empty;
                    treeNode.ForeColor = System.Drawing.Color.Empty;
                }
                else
                {
                    treeNode.BackColor = System.Drawing.SystemColors.Highlight;
                    treeNode.ForeColor = System.Drawing.SystemColors.HighlightText;
                }
            }
        }

        /// <summary>
        /// Runs a job in immediate event-firing mode that executes the node's object through the UI
        /// manager with this explorer as the sender.
        /// </summary>
        internal void QueueNodeActivation(ExplorerNode node)
        {
            this.UIManager.Execute(UiJob.EventFiringMode.Immediate, new Action<UiJob>(uiJob => this.UIManager.Execute(uiJob, this, node.GetObject())));
        }

        /// <summary>
        /// Creates the panel for the currently selected node, and
        /// adds it to the MainPanel.
        /// </summary>
        private void UpdateWindowContent()
        {
            // Don't do this while a batch is running or after disposal.
            if (this.batchStarted || this.panelCache == null)
                return;

            // This batch is separate from batchStarted; it brackets UI manager execution only,
            // while the check above guards against node-update batches.
            this.BeginBatch();

            try
            {
                // If the application controller had focus before the panel swap and loses it
                // during the swap, focus is restored afterwards.
                IApplicationController applicationController = ((IUIManager)this.UIManager).GetApplicationController();
                bool hadFocus = applicationController != null && ((IFocusTarget)applicationController).HasFocus();
                ExplorerNode selectedNode = this.SelectedNode;
                PanelBase currentPanel = this.CurrentPanel;
                // The node may hand back the panel already shown, in which case the controls are
                // left as they are and only the event below fires.
                PanelBase newPanel = selectedNode.CreatePanel(this.panelCache);

                if (currentPanel != newPanel)
                {
                    // Both layouts are suspended while the old panel is cleared and the new one
                    // added, then one PerformLayout lays out the result.
                    newPanel.SuspendLayout();
                    this.MainPanel.SuspendLayout();
                    this.MainPanel.Controls.Clear();
                    if (newPanel.Dock != DockStyle.Fill)
                        newPanel.Dock = DockStyle.Fill;
                    this.MainPanel.Controls.Add(newPanel);
                    // The accept button follows the panel, so Enter activates the new panel's
                    // default button.
                    this.AcceptButton = newPanel.GetAcceptButton();
                    newPanel.ResumeLayout(false);
                    this.MainPanel.ResumeLayout(false);
                    this.MainPanel.PerformLayout();
                }

                if (hadFocus && !((IFocusTarget)applicationController).HasFocus())
                    ((IFocusTarget)applicationController).RestoreFocus();

                // Fires the prepare-content notification on every call, even when the panel did
                // not change.
                Utility.FirePrepareWindowContent(this.UIManager, newPanel, new StatusInfo(null, StatusLevel.Default));
            }
            finally
            {
                this.EndBatch();
            }
        }

        /// <summary>
        /// Collapses the selected tree node.
        /// </summary>
        internal void CollapseSelectedNode()
        {
            // BeginUpdate and EndUpdate suppress tree repaints during the collapse.
            this.TreeView.BeginUpdate();
            this.SelectedNode.Collapse();
            this.TreeView.EndUpdate();
        }

        /// <summary>
        /// Expands the selected tree node and all of its children.
        /// </summary>
        internal void ExpandSelectedNode()
        {
            this.TreeView.BeginUpdate();
            this.SelectedNode.ExpandAll();
            // Called after ExpandAll so the selected node stays in view once its subtree has
            // grown.
            this.SelectedNode.EnsureVisible();
            this.TreeView.EndUpdate();
        }

        internal bool ExecuteCommand(SpreadsheetGear.Commands.Command command)
        {
            return this.CommandManager.Execute(command);
        }

        /// <summary>
        /// Stores the displayed panel on the selected node; skipped during a node-update batch and
        /// when either is null.
        /// </summary>
        internal void AssignPanelToNode()
        {
            if (this.batchStarted)
                return;
            ExplorerNode selectedNode = this.SelectedNode;
            PanelBase panel = this.CurrentPanel;
            if (selectedNode != null && panel != null)
                selectedNode.SetPanel(panel);
        }

        /// <summary>
        /// Assigns start to batchStarted and calls BeginUpdate only when it is true; passing false
        /// clears the flag with no EndUpdate and no content update, unlike EndNodeUpdate.
        /// </summary>
        internal void SetUpdating(bool start)
        {
            if (this.batchStarted = start)
                this.TreeView.BeginUpdate();
        }

        /// <summary>
        /// Closes a SetUpdating(true) batch: the tree repaints, then a pending activation is
        /// applied with focus, or else the panel is refreshed for the current selection, since
        /// selection changes during the batch did not update it.
        /// </summary>
        internal void EndNodeUpdate()
        {
            if (this.batchStarted)
            {
                this.batchStarted = false;
                this.TreeView.EndUpdate();
                if (this.ActivateInfoSet(true) == false)
                    this.UpdateWindowContent();
            }
        }

        #endregion

        #region Internal Properties

        internal ActiveInfo ActivateInfo
        {
            get { return this.activeInfo; }
            set { this.activeInfo = value; }
        }

        /// <summary>
        /// The panel is the first child of MainPanel, which UpdateWindowContent keeps as the only
        /// child; null when MainPanel is empty.
        /// </summary>
        internal PanelBase CurrentPanel
        {
            get
            {
                System.Windows.Forms.Control.ControlCollection cc = this.MainPanel.Controls;
                return (cc.Count > 0 ? (PanelBase)cc[0] : null);
            }
        }

        internal WindowContentType CurrentPanelType
        {
            get
            {
                PanelBase panel = this.CurrentPanel;
                // Unknown when no panel is shown.
                return (panel != null ? panel.GetWindowContentType() : WindowContentType.Unknown);
            }
        }

        internal ExplorerNode SelectedNode
        {
            get { return (ExplorerNode)(this.TreeView.SelectedNode); }
            set 
            {
                // The previous node is captured before the tree's selection changes, which is what
                // TreeViewBeforeLabelEdit relies on.
                this.oldSelectedNode = this.SelectedNode;
                this.TreeView.SelectedNode = value; 
            }
        }

        internal object SelectedObject
        {
            get
            {
                ExplorerNode treeNode = this.SelectedNode;
                return (treeNode != null ? treeNode.GetObject() : null);
            }
        }

        internal bool HasNodes
        {
            get { return this.TreeView.Nodes.Count > 0; }
        }

        #endregion

        #region Virtual Properties and Methods

        /// <summary>
        /// The base returns null; InitializeEvents, UpdateWindowContent and the splitter methods
        /// dereference these members, so a derived form supplying real controls must override them.
        /// </summary>
        internal virtual System.Windows.Forms.Panel MainPanel
        {
            get { return null; }
        }

        internal virtual System.Windows.Forms.SplitContainer SplitContainer
        {
            get { return null; }
        }

        internal virtual ToolStripStatusLabel StatusLabel
        {
            get { return null; }
        }

        internal virtual System.Windows.Forms.TreeView TreeView
        {
            get { return null; }
        }

        internal virtual void OnStateChange(StateChangeEventArgs e)
        {
        }

        /// <summary>
        /// Text is taken only from the current panel or a control inside it: the event's text
        /// first, then the panel's own status text. Any other sender, or no text, shows "Ready".
        /// For example, a text box in the panel reporting null text shows the panel's status text.
        /// </summary>
        internal virtual void OnStatusInfoChange(object sender, StatusInfo e)
        {
            if (this.StatusLabel != null)
            {
                string statusText = null;
                PanelBase panel = this.CurrentPanel;
                if (panel != null)
                {
                    if (sender == panel || (sender is System.Windows.Forms.Control && panel.Contains(sender as System.Windows.Forms.Control)))
                    {
                        statusText = e.GetText();
                        if (statusText == null)
                            statusText = panel.GetStatusText();
                    }
                }
                if (statusText == null)
                    statusText = "Ready";
                this.StatusLabel.Text = statusText;
            }
        }

        /// <summary>
        /// Brings the form forward, then applies any pending activation with focus.
        /// </summary>
        internal void ActivateAndApply()
        {
            this.Activate();
            this.ActivateInfoSet(true);
        }

        /// <summary>
        /// The base stores nothing; derived forms override these settings to persist values.
        /// </summary>
        internal virtual System.Drawing.Size SettingSize
        {
            get { return System.Drawing.Size.Empty; }
            set { }
        }

        internal virtual int SettingSplitterDistance
        {
            get { return 0; }
            set { }
        }

        internal virtual string SettingTreeViewState
        {
            get { return null; }
            set { }
        }

        #endregion

        #region IExplorer and IDialog Members

        ActiveInfo IExplorer.ActivateInfo
        {
            get { return this.ActivateInfo; }
            set { this.ActivateInfo = value; }
        }

        string IDialog.SettingsName
        {
            // GetType returns the runtime type, so each derived explorer stores its settings under
            // its own class name.
            get { return base.GetType().Name; }
        }

        /// <summary>
        /// The location comes from the form, but the size comes from the stored setting rather than
        /// the current size, and DPI scaling is always requested.
        /// </summary>
        void IDialog.GetPlacement(out int x, out int y, out int width, out int height, out int defaultWidth, out int defaultHeight, out bool scaleDPI)
        {
            System.Drawing.Point location = this.Location;
            System.Drawing.Size size = this.SettingSize;
            System.Drawing.Size defaultSize = this.SettingDefaultSize;
            x = location.X;
            y = location.Y;
            width = size.Width;
            height = size.Height;
            defaultWidth = defaultSize.Width;
            defaultHeight = defaultSize.Height;
            scaleDPI = true;
        }

        /// <summary>
        /// The splitter distance is restored from the stored logical value, and saved tree state is
        /// deserialized. When state exists and nothing is pending, an ActiveInfo is created only to
        /// carry it; the null-conditional call skips the assignment when no ActiveInfo exists.
        /// </summary>
        void IDialog.LoadSettings()
        {
            SettingRestorer settingRestorer = this.GetLayoutState();
            this.ApplySplitterDistance(settingRestorer);
            this.treeViewState = TreeViewState.Deserialize(this.SettingTreeViewState);
            if (this.treeViewState != null && this.ActivateInfo == null)
                this.ActivateInfo = ActiveInfo.Create(null, null, false, false, false, false);
            this.ActivateInfo?.SetTreeViewState(this.treeViewState);
        }

        private void ApplySplitterDistance(SettingRestorer settingRestorer)
        {
            // The stored distance is in logical units and is converted to device pixels for the
            // current DPI; SaveSplitterDistance does the reverse, so the stored value does not
            // depend on DPI.
            this.SplitContainer.SplitterDistance = settingRestorer.LogicalToDevice(this.SettingSplitterDistance);
        }

        private void SaveSplitterDistance(SettingRestorer settingRestorer)
        {
            this.SettingSplitterDistance = settingRestorer.DeviceToLogical(this.SplitContainer.SplitterDistance);
        }

        void IDialog.RestoreAndActivate()
        {
            // A minimized window is restored first, because Activate alone does not change its
            // state.
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            this.ActivateAndApply();
        }

        void IDialog.SaveSettings(int width, int height)
        {
            SettingRestorer settingRestorer = this.GetLayoutState();
            this.SettingSize = new System.Drawing.Size(width, height);
            this.SaveSplitterDistance(settingRestorer);
            // If no tree state has been captured yet, one is taken now so Serialize has an object
            // to work on.
            if (this.treeViewState == null)
                this.PrepareTreeViewState();
            this.SettingTreeViewState = this.treeViewState.Serialize();
        }

        void IDialog.Show(object owner)
        {
            // The pending ActiveInfo is handed over so it can be applied when the window is shown.
            Utility.ShowExplorer(this.UIManager, owner, this, this.ActivateInfo);
        }

        void IExplorer.HandleStatusInfoChange(object sender, StatusInfo e)
        {
            this.OnStatusInfoChange(sender, e);
        }

        void IExplorer.HandleStateChange(UiJob uiJob, object sender, StateChangeEventArgs e)
        {
            this.OnStateChange(e);
        }

        int IExplorer.SelectedNodeChildCount
        {
            get { return this.SelectedNode.Nodes.Count; }
        }

        string IExplorer.SelectedNodeName
        {
            get { return this.SelectedNode.Name; }
        }

        string IExplorer.SelectedNodeText
        {
            get { return this.SelectedNode.Text; }
        }

        void IExplorer.SelectAllNodes(int sleepTime)
        {
            this.SelectAllNodes(this.TreeView.Nodes, sleepTime);
        }

        /// <summary>
        /// Walks the tree in preorder, selecting each node directly on the tree (bypassing
        /// oldSelectedNode), repainting and pumping messages so each node's panel is built and
        /// drawn, and pausing sleepTime milliseconds when it is positive.
        /// </summary>
        private void SelectAllNodes(TreeNodeCollection treeNodes, int sleepTime)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                ExplorerNode node = (ExplorerNode)treeNode;
                this.TreeView.SelectedNode = node;
                this.Refresh();
                Application.DoEvents();
                if (sleepTime > 0)
                    System.Threading.Thread.Sleep(sleepTime);
                Application.DoEvents();
                this.SelectAllNodes(node.Nodes, sleepTime);
            }
        }

        #endregion

        #region UIManager Members

        /// <summary>
        /// Gets or sets the UIManager
        /// </summary>
        internal UIManager UIManager
        {
            get { return this.uiManager; }
            set { this.uiManager = value; }
        }

        /// <summary>
        /// Returns the CommandManager.
        /// </summary>
        internal SpreadsheetGear.Commands.CommandManager CommandManager
        {
            // Looked up through the UI manager on each access rather than cached.
            get { return this.UIManager.GetCommandManager(); }
        }

        /// <summary>
        /// Returns the DialogManager.
        /// </summary>
        internal DialogManager DialogManager
        {
            get { return this.UIManager.GetDialogManager(); }
        }

        /// <summary>
        /// Returns the ActiveValidator.
        /// </summary>
        internal ActiveValidator ActiveValidator
        {
            get { return this.CommandManager.ActiveValidator; }
        }

        internal SpreadsheetGear.IWorkbookSet WorkbookSet
        {
            get { return ((IUIManager)this.UIManager).WorkbookSet; }
        }

        /// <summary>
        /// Used by derived classes to suspend and resume event firing by calling 
        /// IUIManager.ExecuteStart() and ExecuteEnd().
        /// </summary>
        internal void BeginBatch()
        {
            ((IUIManager)this.UIManager).ExecuteStart();
        }

        /// <summary>
        /// Used by derived classes to suspend and resume event firing by calling 
        /// IUIManager.ExecuteStart() and ExecuteEnd().
        /// </summary>
        internal void EndBatch()
        {
            ((IUIManager)this.UIManager).ExecuteEnd();
        }

        #endregion

        #region TreeView State

        /// <summary>
        /// State is captured only once an activation has been applied or while the form has focus,
        /// so tree changes made during setup without focus do not replace the saved state.
        /// </summary>
        private void SaveTreeViewStateIfActive()
        {
            if ((this.activeInfo != null && this.activeInfo.GetTreeViewStateAlreadyApplied()) || this.ContainsFocus)
                this.PrepareTreeViewState();
        }

        /// <summary>
        /// Derived classes may override this to modify the state information being saved on exit.
        /// </summary>
        /// <param name="treeViewState">The <see cref="TreeViewState"/> information to save.</param>
        internal virtual void AfterTreeViewStateSaved(TreeViewState treeViewState)
        {
        }

        /// <summary>
        /// Derived classes may override this to modify the state information being loaded.
        /// </summary>
        /// <param name="treeViewState">The <see cref="TreeViewState"/> information to load.</param>
        internal virtual TreeViewState BeforeLoadTreeViewState(TreeViewState treeViewState)
        {
            return treeViewState;
        }

        /// <summary>
        /// Runs only when a restore was marked; it applies the saved state when nothing else is
        /// pending, and clears the mark in either case.
        /// </summary>
        internal void LoadPendingTreeViewState()
        {
            if (this.applyTreeViewState)
            {
                if (this.ActivateInfo == null && this.treeViewState != null)
                {
                    // Derived forms get a chance to change the state before it is applied.
                    this.treeViewState = this.BeforeLoadTreeViewState(this.treeViewState);
                    // The state is carried through an ActiveInfo so it follows the normal
                    // ActivateInfoSet path, including focus.
                    this.ActivateInfo = ActiveInfo.Create(null, null, false, false, false, false);
                    this.ActivateInfo.SetTreeViewState(this.treeViewState);
                    this.ActivateInfoSet(true);
                }
                this.applyTreeViewState = false;
            }
        }

        internal void MarkStateRestorePending()
        {
            this.applyTreeViewState = true;
        }

        private void PrepareTreeViewState()
        {
            // A fresh snapshot replaces any earlier one, and derived forms may adjust it through
            // AfterTreeViewStateSaved.
            this.treeViewState = new TreeViewState();
            this.treeViewState.Initialize(this.TreeView);
            this.AfterTreeViewStateSaved(this.treeViewState);
        }

        #endregion

        #region Overrides and Events

        /// <summary>
        /// Derived classes must override this so we know how to wire up events.
        /// Do not call this directly.
        /// </summary>
        internal virtual void InitializeEvents()
        {
            // Derived forms must call this after their controls exist, because every line
            // dereferences the overridden control properties.
            this.MainPanel.Paint += new PaintEventHandler(this.OnMainPanelPaint);

            this.TreeView.AfterCollapse += new TreeViewEventHandler(this.OnTreeViewAfterCollapse);
            this.TreeView.AfterExpand += new TreeViewEventHandler(this.OnTreeViewAfterExpand);
            this.TreeView.AfterSelect += new TreeViewEventHandler(this.OnTreeViewAfterSelect);
            this.TreeView.MouseDown += new MouseEventHandler(this.OnTreeViewMouseDown);
            this.TreeView.MouseUp += new MouseEventHandler(this.OnTreeViewMouseUp);

            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.FormClosed += new FormClosedEventHandler(this.Form_Closed);
            this.Load += new EventHandler(this.Form_Load);
            this.Shown += new EventHandler(this.OnShown);

            // The before and after DPI handlers form a pair: the first suspends layout and removes
            // the panel, the second rebuilds it and resumes layout.
            this.SplitContainer.DpiChangedBeforeParent += new EventHandler(this.OnSplitContainerDpiChangedBeforeParent);
            this.SplitContainer.DpiChangedAfterParent += new EventHandler(this.OnSplitContainerDpiChangedAfterParent);

            // The splitter position is saved as soon as it moves, not only when the form closes.
            this.SplitContainer.SplitterMoved += new SplitterEventHandler(this.OnSplitContainerSplitterMoved);
        }

        private void OnTreeViewAfterCollapse(object sender, TreeViewEventArgs e)
        {
            SaveTreeViewStateIfActive();
        }

        private void OnTreeViewAfterExpand(object sender, TreeViewEventArgs e)
        {
            SaveTreeViewStateIfActive();
        }

        private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The tree state is captured before the panel is rebuilt for the new selection.
            SaveTreeViewStateIfActive();
            UpdateWindowContent();
        }

        /// <summary>
        /// Selects the node under the pointer for any mouse button, so a right click also moves the
        /// selection; this is also the step that updates oldSelectedNode before a label edit
        /// starts.
        /// </summary>
        private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
        {
            this.BeginBatch();
            try
            {
                ExplorerNode node = this.GetNodeAt(e.X, e.Y, false);
                if (node != null)
                    this.SelectedNode = node;
            }
            finally
            {
                this.EndBatch();
            }
        }

        private void OnTreeViewMouseUp(object sender, MouseEventArgs e)
        {
        }

        internal void BeginEditNode(ExplorerNode node)
        {
            // While the flag is false, TreeViewBeforeLabelEdit skips its selection-changed test,
            // so a programmatic edit is not cancelled; it is set back to true right after.
            this.treeLabelEditOK = false;
            node.BeginEdit();
            this.treeLabelEditOK = true;
        }

        /// <summary>
        /// Cancels a user edit when the selection just changed, when the edited node is not the
        /// selected one, or when the node refuses renames. For example, a click on an unselected
        /// node records the previous node as oldSelectedNode, so they differ and the edit is
        /// cancelled; a later click on the same node records that node itself, so the edit
        /// proceeds.
        /// </summary>
        protected void TreeViewBeforeLabelEdit (object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            this.BeginBatch();
            try
            {
                bool isCancel = false;
                if (treeLabelEditOK == true && this.oldSelectedNode != this.SelectedNode)
                    isCancel = true;
                else if (this.SelectedNode != e.Node) 
                    isCancel = true;
                else if ((e.Node as ExplorerNode).CanRenameObject() == false)
                    isCancel = true;

                if (isCancel)
                    e.CancelEdit = true;
            }
            finally
            {
                this.EndBatch();
            }
        }

        protected void TreeViewAfterLabelEdit (object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            this.BeginBatch();
            try
            {
                // The object performs the rename; the panel is only notified when it succeeds.
                if ((e.Node as ExplorerNode).RenameObject(e.Label))
                {
                    Utility.FirePrepareWindowContent(this.UIManager, this.CurrentPanel, new StatusInfo(null, StatusLevel.Default));
                }
                // The label the tree would apply is always discarded, leaving node text to
                // whatever RenameObject does.
                e.CancelEdit = true;
            }
            finally
            {
                this.EndBatch();
            }
        }

        /// <summary>
        /// A left drag defaults to Move, or Copy while Ctrl is held; a right drag always defaults
        /// to Copy, and other buttons start no drag. DoDragDrop returns only when the drag ends, so
        /// this batch spans the whole drag.
        /// </summary>
        protected void TreeViewItemDrag (object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            this.BeginBatch();
            try
            {
                bool result = e.Button == System.Windows.Forms.MouseButtons.Left;
                bool rightDrag = e.Button == System.Windows.Forms.MouseButtons.Right;

                if (result || rightDrag)
                {
                    System.Windows.Forms.DragDropEffects defaultEffect = (rightDrag || ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0))
                        ? System.Windows.Forms.DragDropEffects.Copy
                        : System.Windows.Forms.DragDropEffects.Move;

                    ExplorerNode treeNode = e.Item as ExplorerNode;
                    this.dragNode = treeNode;

                    base.DoDragDrop(this.dragNode, defaultEffect);
                }
            }
            finally
            {
                this.EndBatch();
            }
        }

        protected void TreeViewDragOver (object sender, System.Windows.Forms.DragEventArgs e)
        {
            this.BeginBatch();
            try
            {
                // None is the default, so drops are refused unless a drag started in this tree and
                // both the dragged node and the node under the pointer accept the allowed effect.
                e.Effect = System.Windows.Forms.DragDropEffects.None;
                if (this.dragNode != null && sender == this.TreeView)
                {
                    ExplorerNode node = this.GetNodeAt(e.X, e.Y, true);

                    // Moving to another node first removes the highlight from the previous target.
                    if (this.targetDragNode != node)
                        this.UnhightlightTreeNode(this.targetDragNode, true);

                    if (node != null && this.dragNode.CanDragObject(e.AllowedEffect) && node.CanDropObject(this.dragNode, e.AllowedEffect))
                    {
                        e.Effect = e.AllowedEffect;
                        this.UnhightlightTreeNode(node, false);
                        this.targetDragNode = node;
                    }
                }
            }
            finally
            {
                this.EndBatch();
            }
        }

        protected void TreeViewDragDrop (object sender, System.Windows.Forms.DragEventArgs e)
        {
            this.BeginBatch();
            try
            {
                // Drag coordinates are in screen space, hence the conversion flag set to true.
                ExplorerNode node = this.GetNodeAt(e.X, e.Y, true);
                node.DropObject(this.dragNode, e.Effect);
                this.UnhightlightTreeNode(node, true);
                // Drag state is cleared so a later DragOver refuses drops until a new drag starts.
                this.dragNode = null;
                this.targetDragNode = null;
            }
            finally
            {
                this.EndBatch();
            }
        }

        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            // Forwards the close notification, then centres the form on screen.
            Utility.FirePrepareWindowContent(this.UIManager, sender, e);
            Utility.CenterFormOnScreen(this);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Forwards the load notification, marks the title in evaluation mode, then applies any
            // pending activation without moving focus; the focus request waits for OnShown.
            Utility.FirePrepareWindowContent(this.UIManager, sender, e);
            if (((IUIManager)this.UIManager).IsEvaluation())
                this.Text += " - Evaluation Version";

            this.ActivateInfoSet(false);
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Completes a focus request left by the Load step, once the controls can take focus.
            this.GetContentControlName();
        }

        private void OnMainPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Fills the whole client area of MainPanel on each paint.
            System.Windows.Forms.Panel panel = (System.Windows.Forms.Panel)sender;
            var bounds = new System.Drawing.Rectangle(0, 0, panel.Width, panel.Height);
            Utility.FillRectangle(e.Graphics, bounds, false);
        }

        /// <summary>
        /// Default size used for placement when no size has been stored.
        /// </summary>
        internal virtual System.Drawing.Size SettingDefaultSize => new System.Drawing.Size(672, 472);

        protected override void OnDpiChanged(DpiChangedEventArgs e) // virtual in Control
        {
            base.OnDpiChanged(e);
            // Reapplies the stored logical splitter distance at the new DPI scale.
            this.ApplySplitterDistance(this.GetLayoutState());
        }

        // The panel is removed before a DPI change of the SplitContainer and
        // recreated afterwards, keeping its state.

        private void OnSplitContainerDpiChangedAfterParent(object sender, EventArgs e)
        {
            // Builds a new panel for the selected node, since the cache was cleared before the
            // change, restores the saved panel state, then resumes the layouts suspended by the
            // before-change handler.
            if (this.RecreatePanelOnDpiChanged)
            {
                this.UpdateWindowContent();
                this.CurrentPanel?.RestoreState(this.panelState);

                this.MainPanel.ResumeLayout(true);

                // Resume the main form's layout...
                this.ResumeLayout(true);
            }
        }

        private void OnSplitContainerDpiChangedBeforeParent(object sender, EventArgs e)
        {
            // Runs before the parent's DPI handling; it suspends layout, saves the panel state,
            // removes the panel and disposes the cache so the panel is recreated at the new DPI.
            if (this.RecreatePanelOnDpiChanged)
            {
                // Suspend the main form's layout...
                this.SuspendLayout();

                // Suspend the MainPanel's layout and MainPanel.Controls.Clear()...
                this.MainPanel.SuspendLayout();

                // State is saved before the panel is removed; it stays null when there is no
                // panel.
                this.panelState = this.CurrentPanel?.SaveState();
                this.MainPanel.Controls.Clear();

                this.panelCache.DisposeAndClear();
            }
        }

        /// <summary>
        /// Recreation needs a live cache and a selected node for UpdateWindowContent to build from,
        /// and it is skipped while an activation is pending.
        /// </summary>
        private bool RecreatePanelOnDpiChanged =>
            this.panelCache != null &&
            this.SelectedNode != null &&
            this.activeInfo == null;

        private void OnSplitContainerSplitterMoved(object sender, SplitterEventArgs e)
        {
            // Saves the new distance in logical units right away.
            SettingRestorer settingRestorer = this.GetLayoutState();
            this.SaveSplitterDistance(settingRestorer);
        }

        /// <summary>
        /// Virtual method that when overriden allows explorers (at the moment) to set the
        /// MinimumSize to the DefaultMinimimSize and to apply anything else on shown that
        /// they need at this time.
        /// </summary>
        protected virtual void InitializeHighDpi()
        {
            // Applies the high-DPI setup, then sets the minimum size from DefaultMinimumSize.
            Utility.InitializeHighDpi(this);
            this.MinimumSize = this.DefaultMinimumSize;
        }

        /// <summary>
        /// This is the main SettingRestorer - for ExplorerBase this handles the SplitContainer
        /// distance and size.
        /// </summary>
        internal SettingRestorer GetLayoutState() => SettingRestorer.Create(this, ref this.settingRestorer);

        /// <summary>
        /// The IDialog geometry members pass straight through to the Form's own properties.
        /// </summary>
        int IDialog.Bottom
        {
            get { return base.Bottom; }
        }

        int IDialog.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        int IDialog.Left
        {
            get { return base.Left; }
            set { base.Left = value; }
        }

        int IDialog.Right
        {
            get { return base.Right; }
        }

        int IDialog.Top
        {
            get { return base.Top; }
            set { base.Top = value; }
        }

        int IDialog.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        void IDialog.Close()
        {
            base.Close();
        }

        void IDialog.Show()
        {
            base.Show();
        }

        #endregion
    }
}
