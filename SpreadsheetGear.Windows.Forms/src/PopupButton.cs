/*
 * Provides a self-painted drop-down button for a workbook view, together with the drop-downs it
 * opens: a list box drop-down, and a menu drop-down with a checkable-tree variant that carries OK
 * and Cancel buttons. The button creates its drop-down once in its constructor and shows it
 * through the derived UpdateDropDown. Each drop-down reports back through SetOpenState from its
 * OnOpened and OnClosed, which keeps the button's open flag and look in step. Menu drop-downs
 * rebuild their content on each opening, inside a workbook update begun by WorksheetIsReady, and
 * run item actions as UI jobs. All parts take scaled sizes from the button's SizeHelper.
 */
using MenuItemKind = SpreadsheetGear.Windows.Controls.MenuItemKind;
using SpreadsheetGear.Windows.Forms;
using WorkbookView = SpreadsheetGear.WorkbookView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Threading.Tasks;
using System.Windows.Forms;

using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows.Forms.Properties;

abstract partial class PopupButton : Control
{
    /// <summary>
    /// Derived buttons decide here whether a mouse-down may open the drop-down, build the drop-down
    /// once, and show it when SetDropDownVisible(true) is called.
    /// </summary>
    protected abstract bool HandleToolStripMouseUp();
    protected abstract ToolStripDropDown CreateDropDown();
    protected abstract void UpdateDropDown();

    #region Constructor

    /// <summary>
    /// sheet must be non-null because its WorkbookSet is read; _worksheet is null when the sheet
    /// isn't a worksheet.
    /// </summary>
    internal PopupButton(WorkbookView workbookView, ISheet sheet)
    {
        _workbookView = workbookView;
        _worksheet = sheet as IWorksheet;
        _context = WorkbookContext.Get(sheet.WorkbookSet);
        _components = new Container();
        // CreateDropDown runs inside this constructor, before any derived constructor body, so
        // overrides can't rely on state a derived constructor sets.
        _dropDown = CreateDropDown();
        _isDropped = false;

        // With user painting, all painting in WM_PAINT and the empty OnPaintBackground below,
        // everything on screen comes from OnPaint.
        this.DoubleBuffered = true;
        this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                      ControlStyles.UserPaint |
                      ControlStyles.ResizeRedraw |
                      ControlStyles.FixedHeight,
                      true);
    }

    #endregion

    internal ToolStripDropDown GetDropDown()
    {
        return _dropDown;
    }

    internal void SetDropDownVisible(bool dropDown)
    {
        // The state compared here is _isDropped, which the drop-downs update through SetOpenState
        // when they open and close, so a call with the current state does nothing.
        if (IsDropDownVisible() != dropDown)
        {
            if (dropDown)
                UpdateDropDown();
            else
            {
                this.Focus(); //so that the focus exits the dropdown
                _dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
        }
    }

    #region Properties and Worksheet Accessors
    protected CommandManager GetCommandManager() { return GetWorkbookContext().GetCommandManager(); }
    protected bool IsDropDownVisible() { return _isDropped; }
    /// <summary>
    /// Closing also clears _highlighted, so a mouse-down that arrives before the button is
    /// repainted doesn't reopen the drop-down; the Invalidate call leads to the repaint that sets
    /// the flag again.
    /// </summary>
    protected void SetOpenState(bool open)
    {
        if (_isDropped != open)
        {
            _isDropped = open;
            if (!_isDropped)
                _highlighted = false;
            Invalidate();
        }
    }
    protected WorkbookView GetOwner() { return _workbookView; }
    protected RenderContext GetRenderContext() { return GetOwner().GetRenderContext(); }
    protected IWorksheet GetWorksheet() { return _worksheet; }
    protected WorkbookContext GetWorkbookContext() { return _context; }
    #endregion

    #region Internal variables
    private IContainer          _components;
    private ToolStripDropDown   _dropDown;
    private readonly WorkbookContext _context;
    private readonly IWorksheet _worksheet;
    private bool                _highlighted;
    private bool                _isDropped;
    private SizeHelper          _cachedSizeHelper;
    #endregion

    #region Overrides

    protected override void Dispose(bool disposing)
    {
        if (disposing && _components != null)
            _components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// A true result means BeginUpdate has been called; RebuildContent calls RefreshWorkbook only
    /// in that case. The result is false when the worksheet is disposed or the render context isn't
    /// ready for it.
    /// </summary>
    protected virtual bool WorksheetIsReady()
    {
        if (!GetWorksheet().IsDisposed && GetRenderContext().IsReady(GetWorksheet()))
                { GetWorkbookContext().BeginUpdate(); return true; }
        return false;
    }

    protected void RefreshWorkbook() { GetWorkbookContext().RefreshWorkbook(); }
    /// <summary>
    /// Up, Down and Return count as input keys so they reach OnKeyDown instead of being used for
    /// dialog navigation; masking with KeyCode drops modifiers, so Shift+Down qualifies too.
    /// </summary>
    protected override bool IsInputKey(Keys key)
    {
        switch ((key) & Keys.KeyCode)
        {
        case Keys.Up:
        case Keys.Down:
        case Keys.Return:
            return true;
        default:
            break;
        }
        return base.IsInputKey(key);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (Enabled)
        {
            // When enabled, Return, Up and Down open the drop-down and are marked handled; any
            // other key, and every key while disabled, stays unhandled.
            e.Handled = true;
            switch (e.KeyCode)
            {
            case Keys.Return:
            case Keys.Up:
            case Keys.Down:
                SetDropDownVisible(true);
                break;
            default:
                e.Handled = false;
                break;
            }
            return;
        }
        e.Handled = false;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // Needs both the derived rule and _highlighted, which is false from a close until the next
        // paint.
        if (Enabled && HandleToolStripMouseUp() && _highlighted)
            SetDropDownVisible(true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var graphics = e.Graphics;
        var rect = ClientRectangle;
        OnPaint(graphics, rect);
        _highlighted = true; //only highlight after NOT the first paint.
    }

    protected override void OnPaintBackground(PaintEventArgs pe) {} // do nothing here

    /// <summary>
    /// Passes _isDropped so the drawn button can reflect the open state; derived buttons may draw
    /// differently.
    /// </summary>
    protected virtual void OnPaint(Graphics graphics, Rectangle rect)
    {
        RendererHelpers.PaintToolStripDropDownButton(graphics, rect, rect, _isDropped);
    }

    #endregion

    /// <summary>
    /// The cached instance lives in _cachedSizeHelper and is shared with the drop-downs, whose
    /// GetLayout calls come back here.
    /// </summary>
    protected SizeHelper GetLayout()
    {
        return SizeHelper.GetCachedInstance(this, ref _cachedSizeHelper);
    }

    /// <summary>
    /// Menu drop-down that hosts a checkbox tree above a right-aligned OK and Cancel row. OK closes
    /// the drop-down and then runs the item action with the OK button as the item; Cancel only
    /// closes.
    /// </summary>
    internal abstract class CheckTreeMenu : PopupButton.DropDownMenuBase
    {
        private TreeView _tree;
        private MenuButton _okButton;
        private MenuButton _cancelButton;
        private UserControl _buttonPanel;
        private bool _dividerVisible;
        private bool _mouseDownOnTree;
        private bool _expandStateChanged;
        private bool _updatingChecks;

        internal CheckTreeMenu(PopupButton editor) : base(editor)
        {
        }

        protected bool IsDividerVisible()
        {
            return _dividerVisible;
        }

        protected void SetDividerVisible(bool visible)
        {
            _dividerVisible = visible;
        }

        internal TreeView GetTree()
        {
            return _tree;
        }

        /// <summary>
        /// Adds items in the order separator, tree, separator, button row; the tree and panel must
        /// already exist, which CreateContent ensures during construction.
        /// </summary>
        internal virtual void AddHostedControls()
        {
            Items.Add(new ToolStripSeparator());
            Items.Add(new ToolStripControlHost(_tree));
            Items.Add(new ToolStripSeparator());
            Items.Add(new ToolStripControlHost(_buttonPanel));
        }

        /// <summary>
        /// Name and Text both take the label, so key lookups in the tree's node collections find a
        /// node by its text.
        /// </summary>
        internal MenuTreeNode CreateNode(object tag, string text, bool isChecked)
        {
            return new CheckableTreeNode { Checked = isChecked, Name = text, Text = text, Tag = tag };
        }

        /// <summary>
        /// Runs from the DropDownMenuBase constructor; the base call at the end sets the background
        /// and installs the ColorMenuRenderer that OnPaint casts Renderer to.
        /// </summary>
        protected override void CreateContent()
        {
            _tree = new TreeView();
            _buttonPanel = new UserControl();
            _okButton = new MenuButton();
            _cancelButton = new MenuButton();
            _tree.BorderStyle = BorderStyle.None;
            _tree.CheckBoxes = true;
            _tree.AfterCheck += OnTreeAfterCheck;
            _tree.BeforeCheck += OnTreeBeforeCheck;
            // The mouse and expand handlers work together so that a click on a node toggles its
            // check unless that click expanded or collapsed the node.
            _tree.MouseDown += OnTreeMouseDown;
            _tree.NodeMouseClick += OnTreeNodeMouseClick;
            _tree.AfterCollapse += OnTreeAfterCollapse;
            _tree.AfterExpand += OnTreeAfterExpand;
            _okButton.Name = "buttonOK";
            _okButton.Text = "OK";
            _okButton.Click += OnOkClick;
            _cancelButton.Text = "Cancel";
            _cancelButton.Click += OnCancelClick;
            _buttonPanel.Controls.Add(_okButton);
            _buttonPanel.Controls.Add(_cancelButton);
            base.CreateContent();
        }

        /// <summary>
        /// Every size passes through SizeHelper.Scale. If Scale returns its argument unchanged,
        /// buttonsWidth is 75*2+5 = 155 and the panel is max(155, 200) = 200 wide, so OK sits at 45
        /// and Cancel at 125. Both buttons are flush right with a 5-pixel gap between them.
        /// </summary>
        protected override void UpdateContent()
        {
            SizeHelper layout = GetLayout();
            int gap = layout.Scale(5);
            int treeWidth = layout.Scale(200);
            int treeHeight = layout.Scale(200);
            int buttonWidth = layout.Scale(75);
            int buttonHeight = layout.Scale(23);
            int buttonsWidth = buttonWidth * 2 + gap;
            int panelWidth = Math.Max(buttonsWidth, treeWidth);
            _tree.Font = this.Font;
            _tree.Width = treeWidth;
            _tree.Height = treeHeight;
            _okButton.Width = buttonWidth;
            _okButton.Height = buttonHeight;
            _cancelButton.Width = buttonWidth;
            _cancelButton.Height = buttonHeight;
            _buttonPanel.Width = panelWidth;
            _buttonPanel.Height = buttonHeight;
            _okButton.Left = panelWidth - buttonsWidth;
            _cancelButton.Left = panelWidth - buttonWidth;
            base.UpdateContent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var graphics = e.Graphics;
            // The two vertical lines run from the tree's top to its bottom, each 2 pixels left of
            // the button panel's left or right edge.
            int left = _buttonPanel.Left - 2;
            int right = _buttonPanel.Right - 2;
            int top = _tree.Top;
            int bottom = _tree.Bottom;
            graphics.DrawLine(SystemPens.ControlDark, left, top, left, bottom);
            graphics.DrawLine(SystemPens.ControlDark, right, top, right, bottom);
            if (IsDividerVisible())
            {
                // This cast holds because CreateContent installs a ColorMenuRenderer; the divider
                // reuses the renderer's item bounds moved to the tree's top.
                Rectangle bounds = ((ColorMenuRenderer)Renderer).ItemBounds;
                bounds.Y = top;
                RendererHelpers.PaintDivider(graphics, GetLayout(), bounds);
            }
        }

        /// <summary>
        /// Return acts on the focused control: OK for the OK button or the tree, Cancel for the
        /// Cancel button. Any other key, or Return elsewhere, goes to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool handled = false;
            if (keyData == Keys.Return)
            {
                if (_okButton.Focused || _tree.Focused)
                {
                    OnOkClick(_okButton, EventArgs.Empty);
                    handled = true;
                }
                if (_cancelButton.Focused)
                {
                    OnCancelClick(_cancelButton, EventArgs.Empty);
                    handled = true;
                }
            }
            return handled || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Closes first, then hands the OK button to ExecuteItemAction as the item.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            CloseEditor();
            ExecuteItemAction(sender);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            CloseEditor();
        }

        /// <summary>
        /// Events raised while RebuildContent fills the tree are ignored. Any Checked change made
        /// by the two propagation calls raises AfterCheck again, and _updatingChecks makes those
        /// nested calls return at once, so propagation runs once per user check.
        /// </summary>
        private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (IsRebuilding() || _updatingChecks)
                return;
            _updatingChecks = true;
            MenuTreeNode node = e.Node as MenuTreeNode;
            ArrayEx.CheckChildren(node);
            ArrayEx.CheckParents(node);
            _updatingChecks = false;
        }

        /// <summary>
        /// An expand or collapse during a press on the tree marks that press, so
        /// OnTreeNodeMouseClick won't also toggle the check.
        /// </summary>
        private void OnTreeAfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (_mouseDownOnTree)
                _expandStateChanged = true;
        }

        private void OnTreeAfterExpand(object sender, TreeViewEventArgs e)
        {
            if (_mouseDownOnTree)
                _expandStateChanged = true;
        }

        /// <summary>
        /// While a press on the tree is in progress, checks the TreeView would make on its own are
        /// cancelled. OnTreeNodeMouseClick clears _mouseDownOnTree before toggling, so its own
        /// toggle goes through.
        /// </summary>
        private void OnTreeBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (_mouseDownOnTree)
                e.Cancel = true;
        }

        private void OnTreeMouseDown(object sender, MouseEventArgs e)
        {
            _mouseDownOnTree = true;
            _expandStateChanged = false;
        }

        /// <summary>
        /// Toggles the clicked node's check unless this click changed its expanded state, then
        /// selects the node. For example, a click on a node's plus sign raises AfterExpand, which
        /// sets _expandStateChanged and leaves the check unchanged.
        /// </summary>
        private void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!_expandStateChanged)
            {
                _mouseDownOnTree = false;
                e.Node.Checked = !e.Node.Checked;
            }
            if (GetTree().SelectedNode != e.Node)
                GetTree().SelectedNode = e.Node;
            _expandStateChanged = false;
        }
    }

    /// <summary>
    /// Drop-down that holds one borderless list box. Its items are rebuilt on construction and
    /// again before each opening, so the list takes the editor's current font, and its open and
    /// closed state flows back to the editor.
    /// </summary>
    internal abstract class ListDropDown : ToolStripDropDown
    {
        #region Constructor

        internal ListDropDown(PopupButton editor)
        {
            _editor = editor;
            SuspendLayout();
            BuildItems();
            ResumeLayout();
        }

        #endregion

        #region Properties
        internal PopupButton GetEditor() { return _editor; }
        internal PopupButton.ListDropDown.DropDownListBox GetListBox() { return _listBox; }
        #endregion
        #region Variables
        private PopupButton _editor;
        private PopupButton.ListDropDown.DropDownListBox _listBox;
        #endregion

        #region Internal Methods
        protected void CloseDropDown()
        {
            GetEditor().SetDropDownVisible(false);
        }

        protected void BuildItems()
        {
            // Removes from the end so the remaining indices stay valid.
            for (int i = Items.Count; --i >= 0; )
                Items.RemoveAt(i);

            BackColor = ProfessionalColors.ToolStripDropDownBackground;

            Padding = new Padding(1);

            // The list box is created once; each rebuild re-hosts it in a new ToolStripControlHost
            // with zero margin and padding inside the drop-down's 1-pixel padding.
            if (_listBox == null)
            {
                _listBox = new PopupButton.ListDropDown.DropDownListBox(this);
                _listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }

            _listBox.Font = GetEditor().Font;

            var listBoxHost = new ToolStripControlHost(_listBox);
            listBoxHost.Margin =
                listBoxHost.Padding = new Padding(0);

            Items.Add(listBoxHost);
        }

        protected override void OnClosed(System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            GetEditor().SetOpenState(false);
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // Focus goes to the list so arrow keys and Return reach it right after opening.
            _listBox.Focus();
            GetEditor().SetOpenState(true);
        }

        protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
        {
            BuildItems();
            base.OnOpening(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool altDown = (Control.ModifierKeys & Keys.Alt) != 0;

            switch (keyData & Keys.KeyCode)
            {
            // Alt with Up or Down closes the drop-down here; without Alt the base call moves the
            // list selection.
            case Keys.Up:
            case Keys.Down:
                if (altDown)
                    CloseDropDown();
                break;
            default:
                break;
            }

            // With Alt held, every key is reported handled without the base call, not only Up and
            // Down.
            return altDown || base.ProcessDialogKey(keyData);
        }

        internal SizeHelper GetLayout()
        {
            return GetEditor().GetLayout();
        }

        #region ListBox
        /// <summary>
        /// List box whose preferred size is computed from its items and cached in _preferredSize;
        /// the setters that change the items, the minimum width or the visible-item limit clear the
        /// cache.
        /// </summary>
        internal class DropDownListBox : System.Windows.Forms.ListBox
        {
            internal DropDownListBox(PopupButton.ListDropDown listDropDown)
            {
                _listDropDown = listDropDown;
                _maxDropDownItems = 8; //default
                Invalidate();
            }

            internal int GetMinWidth()
            {
                return _minDropDownWidth;
            }

            internal void SetMinWidth(int value)
            {
                if (_minDropDownWidth != value)
                {
                    _minDropDownWidth = value;
                    Invalidate();
                }
            }

            internal int GetMaxVisibleItems()
            {
                return _maxDropDownItems;
            }

            internal void SetMaxVisibleItems(int value)
            {
                if (_maxDropDownItems != value)
                {
                    _maxDropDownItems = value;
                    Invalidate();
                }
            }

            /// <summary>
            /// Replaces the items only when they differ from strItems, between BeginUpdate and
            /// EndUpdate, and clears the cached size.
            /// </summary>
            internal void SetItems(string[] strItems)
            {
                var items = Items;
                if (!ArrayEx.Equals(strItems, items))
                {
                    BeginUpdate();
                    items.Clear();
                    items.AddRange(strItems);
                    Invalidate();
                    EndUpdate();
                }
            }

            /// <summary>
            /// Width is the widest item plus text padding, plus a scroll bar width when the items
            /// exceed the visible limit. It is capped at MaxToolbarColumnWidth, then raised to at
            /// least the minimum width less 2 and to Scale(64). Height with 20 items and the
            /// default limit of 8 is 8 item heights; with no items it is still one.
            /// </summary>
            public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
            {
                if (NeedsLayout)
                {
                    using (var graphics = CreateGraphics())
                    {
                        var sizes = _listDropDown.GetLayout();
                        var strings = new List<string>();
                        var items = Items;
                        int length = items.Count;
                        for (int i = 0; i < length; i++)
                        {
                            strings.Add(items[i].ToString());
                        }
                        int widestItemPixels = RendererHelpers.ComputeSizeForStrings(graphics, Font, strings, length);
                        widestItemPixels += sizes.TextPaddingWidth();
                        if (length > GetMaxVisibleItems())
                            widestItemPixels += sizes.ScrollBarWidth();

                        // Constrain width to a minimum and maximum.
                        var dropDownWidth = Math.Min(widestItemPixels, sizes.MaxToolbarColumnWidth());
                        var width = Math.Max(_minDropDownWidth - 2, dropDownWidth);
                        width = Math.Max(width, sizes.Scale(_minDropDownWidthDefault));

                        // Height of list box = {visible items} x {height of item}.
                        int height = Math.Max(Math.Min(length, GetMaxVisibleItems()), /* Must be at least one */ 1) * ItemHeight;

                        _preferredSize = new System.Drawing.Size(width, height);
                    }
                }
                return _preferredSize;
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (e.KeyCode == Keys.Return)
                    _listDropDown.CloseDropDown();
            }

            /// <summary>
            /// Any mouse release over the list closes the drop-down, keeping whatever selection the
            /// press made.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                _listDropDown.CloseDropDown();
            }

            private bool NeedsLayout
            {
                get { return _preferredSize.IsEmpty; }
            }

            /// <summary>
            /// Hides Control.Invalidate within this class: it only clears the cached size, making
            /// NeedsLayout true so the next GetPreferredSize recomputes; it does not repaint.
            /// </summary>
            private void Invalidate()
            {
                _preferredSize = System.Drawing.Size.Empty;
            }

            private PopupButton.ListDropDown _listDropDown;
            private int _maxDropDownItems; // default to eight
            private int _minDropDownWidth;
            private System.Drawing.Size _preferredSize;
            private const int _minDropDownWidthDefault = 64;
        }

        #endregion ListBox

        #endregion Internal Methods
    }

    /// <summary>
    /// Menu drop-down base whose content is created once in the constructor through the virtual
    /// CreateContent and refreshed through UpdateContent on each opening. Item clicks and custom
    /// paints are routed to the virtual OnItemActionAsync and PaintItem.
    /// </summary>
    internal abstract class DropDownMenuBase : ToolStripDropDownMenu
    {
        private PopupButton _editor;
        private bool _rebuilding;

        internal DropDownMenuBase(PopupButton editor)
        {
            _editor = editor;
            SuspendLayout();
            CreateContent();
            ResumeLayout();
        }

        internal PopupButton GetEditor()
        {
            return _editor;
        }

        internal void RebuildContent()
        {
            // _rebuilding lets handlers ignore events that UpdateContent triggers.
            _rebuilding = true;
            SuspendLayout();
            // UpdateContent runs only when TryCommit reports the worksheet ready, which begins a
            // workbook update, and only that case ends with RefreshWorkbook. Exceptions from
            // UpdateContent are reported, not thrown, and the finally block restores the flag and
            // layout.
            bool ready = TryCommit();
            try
            {
                if (ready)
                    UpdateContent();
            }
            catch (Exception ex)
            {
                GetWorkbookContext().ReportException(ex);
            }
            finally
            {
                _rebuilding = false;
                if (ready)
                    RefreshWorkbook();
                ResumeLayout();
            }
        }

        internal PopupMenuEntry CreateMenuItem(MenuItemKind kind, MenuItemFlags flags, string name, string text)
        {
            var item = new PopupMenuItem();
            item.Name = name;
            item.Text = text;
            // Check and Option items are drawn by PaintItem. Caption items get a blank image with
            // black as the transparent color, are disabled, and are custom-painted too; other
            // kinds keep default drawing. Only items flagged Clickable run the item action on
            // click.
            bool clickable = (flags & MenuItemFlags.Clickable) != 0;
            bool customPaint = false;
            switch (kind)
            {
            case MenuItemKind.Check:
            case MenuItemKind.Option:
                customPaint = true;
                break;
            case MenuItemKind.Caption:
                item.Image = Resources.blank_Image;
                item.ImageTransparentColor = Color.Black;
                item.Enabled = false;
                customPaint = true;
                break;
            default:
                break;
            }
            if (clickable)
                item.Click += OnItemClick;
            if (customPaint)
                item.Paint += OnItemPaint;
            return item;
        }

        internal PopupMenuEntry CreateSeparator()
        {
            return new PopupMenuSeparator();
        }

        protected CommandManager GetCommandManager()
        {
            return GetEditor().GetCommandManager();
        }

        protected bool IsRebuilding()
        {
            return _rebuilding;
        }

        protected WorkbookContext GetWorkbookContext()
        {
            return GetEditor().GetWorkbookContext();
        }

        protected IWorkbookSet GetWorkbookSet()
        {
            return GetWorkbookContext().WorkbookSet;
        }

        protected IWorksheet GetWorksheet()
        {
            return GetEditor().GetWorksheet();
        }

        protected bool ExecuteCommand(Command command)
        {
            return GetCommandManager().Execute(command);
        }

        protected bool TryCommit()
        {
            return GetEditor().WorksheetIsReady();
        }

        protected void RefreshWorkbook()
        {
            GetEditor().RefreshWorkbook();
        }

        protected void CloseEditor()
        {
            GetEditor().SetDropDownVisible(false);
        }

        protected virtual void CreateContent()
        {
            BackColor = ProfessionalColors.ToolStripDropDownBackground;
            Renderer = new ColorMenuRenderer(GetEditor());
        }

        protected virtual void UpdateContent()
        {
        }

        /// <summary>
        /// Entries that aren't ToolStripMenuItem are skipped, and an empty array gives false.
        /// </summary>
        protected bool AnyItemChecked(ToolStripItem[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                var menuItem = items[i] as ToolStripMenuItem;
                if (menuItem != null && menuItem.Checked)
                    return true;
            }
            return false;
        }

        protected void OnItemClick(object sender, EventArgs e)
        {
            ExecuteItemAction(sender);
        }

        protected void OnItemPaint(object sender, PaintEventArgs e)
        {
            // Reached for Check, Option and Caption items; the item is null when the sender isn't
            // a ToolStripMenuItem.
            PaintItem(e.Graphics, sender as ToolStripMenuItem);
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            GetEditor().SetOpenState(false);
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            GetEditor().SetOpenState(true);
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            // Rebuilding before the base call makes the content current before the menu is laid
            // out and shown.
            RebuildContent();
            base.OnOpening(e);
        }

        protected virtual void PaintItem(Graphics graphics, ToolStripMenuItem item)
        {
        }

        protected void ExecuteItemAction(object item)
        {
            // Queues OnItemActionAsync as a menu-command job with the editor's render context; the
            // returned task goes to TaskHelpers.Forget, so callers don't wait for it.
            TaskHelpers.Forget(GetWorkbookContext().RunJob(GetEditor().GetRenderContext(), UiJob.Kind.MenuCommand, job => OnItemActionAsync(job, item)));
        }

        /// <summary>
        /// The default action does nothing; the item may be a menu item or, from CheckTreeMenu, its
        /// OK button.
        /// </summary>
        protected virtual Task OnItemActionAsync(UiJob job, object item)
        {
            return CompletedTask.Instance;
        }

        protected SizeHelper GetLayout()
        {
            return GetEditor().GetLayout();
        }
    }
}
