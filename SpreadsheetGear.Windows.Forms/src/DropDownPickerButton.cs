/*
 * Combo-style control that shows the selected item of an item picker beside a drop-down arrow.
 * When it is clicked, or when Enter, Up or Down is pressed, it opens the picker below itself
 * inside a tool strip drop-down. The subclass supplies the picker through CreatePicker, which is
 * called from the constructor. The button listens to the picker's Changed and MouseDown events to
 * close the drop-down and re-raise Changed. The nested drop-down forwards keys to the picker and
 * reports opening and closing back, keeping the droppedDown flag, the hosted item and the picker's
 * hover state in step.
 */
using ControlHelper = SpreadsheetGear.ControlHelper;
using RenderContext = SpreadsheetGear.RenderContext;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal abstract class DropDownPickerButton<T> : Control where T : PickerItem
{
    #region Fields

    private IContainer components;
    private ItemPicker<T> picker;
    private PickerDropDown dropDown;
    /// <summary>
    /// Cleared when the drop-down closes and set again on mouse enter or mouse up. While it is
    /// false, a mouse down only focuses the button and does not reopen the drop-down.
    /// </summary>
    private bool reopenAllowed;
    private bool droppedDown;

    #endregion

    public event EventHandler Changed;

    internal abstract ItemPicker<T> CreatePicker();

    #region Constructor

    public DropDownPickerButton()
    {
        this.components = new Container();
        this.droppedDown = false;
        this.reopenAllowed = true;
        // This is an abstract call made from the constructor, so the override runs before the
        // subclass constructor body.
        this.picker = this.CreatePicker();
        // Adding the picker to the container means it is disposed together with this button in
        // Dispose.
        this.components.Add(this.picker);
        // Marks the picker as hosted. A hosted picker stops drawing its own border and focus
        // rectangle, and it takes its layout from this button.
        this.picker.SetDropDown(this);
        this.picker.Changed += new EventHandler(this.OnPickerChanged);
        this.picker.MouseDown += new MouseEventHandler(this.OnPickerMouseDown);
        this.dropDown = new PickerDropDown(this);
        this.dropDown.BackColor = ProfessionalColors.ToolStripDropDownBackground;
        this.AutoSize = true;
        this.DoubleBuffered = true;
        base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        base.SetStyle(ControlStyles.UserPaint, true);
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.FixedHeight, true);
    }

    #endregion

    #region Methods

    internal ItemPicker<T> GetPicker()
    {
        return this.picker;
    }

    internal void ClearSelection()
    {
        this.GetPicker().ClearSelection();
    }

    internal virtual T DisplayedItem
    {
        get
        {
            return this.GetSelectedItem();
        }
    }

    internal bool HasSelection()
    {
        return this.GetPicker().HasSelection();
    }

    internal virtual bool FillsItemArea
    {
        get
        {
            return false;
        }
    }

    internal int GetSelectedIndex()
    {
        return this.GetPicker().GetSelectedIndex();
    }

    internal T GetSelectedItem()
    {
        return this.GetPicker().GetSelectedItem();
    }

    #endregion

    #region Object overrides

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
        // Passing true lets the picker reset the item list's cached size if the layout object
        // changed.
        PickerLayout layout = this.GetPicker().GetLayout(true);
        return new Size(layout.PreferredWidth, layout.PreferredHeight);
    }

    protected override void OnDpiChangedBeforeParent(EventArgs e)
    {
        base.OnDpiChangedBeforeParent(e);
        this.GetPicker().ResetLayout();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        base.Invalidate();
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        base.Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        base.Invalidate();
    }

    protected override bool IsInputKey(Keys key)
    {
        // Enter, Up and Down are claimed as input keys so that they reach OnKeyDown below instead
        // of being used for dialog navigation.
        Keys keys = key & Keys.KeyCode;
        if (keys == Keys.Enter || keys == Keys.Up || keys == Keys.Down)
        {
            return true;
        }
        return base.IsInputKey(key);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (base.Enabled)
        {
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.Up:
                case Keys.Down:
                    this.ShowDropDown(true);
                    return;
                default:
                    // Other keys stay unhandled so that normal key processing continues.
                    e.Handled = false;
                    return;
            }
        }
        e.Handled = false;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        this.reopenAllowed = true;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (base.Enabled)
        {
            base.Focus();
            if (this.reopenAllowed)
            {
                this.ShowDropDown(true);
            }
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        this.reopenAllowed = true;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        bool enabled = base.Enabled;
        Graphics graphics = e.Graphics;
        PickerLayout layout = this.GetPicker().GetLayout();
        int inset = layout.Inset;
        // With an item height of 20 and an inset of 3, the square arrow is 14 pixels wide; on a
        // client 100 pixels wide it starts at X 83.
        int arrowSize = layout.ItemHeight - inset * 2;
        Rectangle clientRectangle = base.ClientRectangle;
        Rectangle arrowBounds = Rectangle.Empty;
        Rectangle itemBounds = Rectangle.Empty;
        arrowBounds.X = clientRectangle.Right - arrowSize - inset;
        arrowBounds.Width = arrowSize;
        arrowBounds.Height = arrowSize;
        // When the item fills its area, it takes the whole height left of the arrow. Otherwise it
        // is inset on all sides: with inset 3 and arrow X 83 it spans X 3 to 80, and for a client
        // height of 24 it is 18 pixels tall.
        if (this.FillsItemArea)
        {
            itemBounds.X = 0;
            itemBounds.Y = 0;
            itemBounds.Width = arrowBounds.X;
            itemBounds.Height = clientRectangle.Height;
        }
        else
        {
            itemBounds.X = inset;
            itemBounds.Y = inset;
            itemBounds.Width = arrowBounds.X - inset - itemBounds.X;
            itemBounds.Height = clientRectangle.Height - inset * 2;
        }
        // Centers the arrow vertically on the item area; in the example above, (18 - 14) / 2 = 2
        // gives Y 5.
        arrowBounds.Y = itemBounds.Y + (itemBounds.Height - arrowBounds.Height) / 2;
        graphics.FillRectangle(enabled ? SystemBrushes.Window : SystemBrushes.Control, clientRectangle);
        ControlHelper.DrawDropDownArrow(graphics, arrowBounds, arrowBounds, this.DroppedDown);
        ControlHelper.DrawBorder(graphics, clientRectangle, false);
        // The item is drawn one pixel inside its bounds, and the focus rectangle gets that pixel
        // back only in the inset case.
        itemBounds.Inflate(-1, -1);
        this.DrawDisplayedItem(graphics, layout, itemBounds, enabled);
        if (enabled)
        {
            if (this.Focused || this.DroppedDown)
            {
                if (!this.FillsItemArea)
                {
                    itemBounds.Inflate(1, 1);
                }
                ControlPaint.DrawFocusRectangle(graphics, itemBounds);
            }
        }
    }

    internal virtual void DrawDisplayedItem(Graphics graphics, PickerLayout layout, Rectangle bounds, bool enabled)
    {
        T item = this.DisplayedItem;
        if (item != null)
        {
            // A render context is created for each paint from the picker's item list and disposed
            // right after the item has drawn into it.
            using (RenderContext context = this.GetPicker().GetModel().CreateRenderContext(graphics, layout))
            {
                item.Render(context, graphics, layout, bounds, true, enabled);
            }
        }
    }

    /// <summary>
    /// Left empty because OnPaint fills the whole client rectangle itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pe)
    {
    }

    #endregion

    #region Drop-down handling

    private bool DroppedDown
    {
        get
        {
            return this.droppedDown;
        }
        set
        {
            // Acts only on a real change. On closing, the hosted picker is removed from the
            // drop-down (ShowDropDown adds it back on the next open), the picker's hover is
            // cleared, and reopening is blocked until the next mouse up or mouse enter.
            if (this.droppedDown != value)
            {
                this.droppedDown = value;
                if (!this.droppedDown)
                {
                    this.reopenAllowed = false;
                    this.dropDown.Items.Clear();
                    this.GetPicker().ClearHover();
                }
                base.Invalidate();
            }
        }
    }

    private void ShowDropDown(bool show)
    {
        if (this.DroppedDown != show)
        {
            if (show)
            {
                // The host is added only when missing, because closing clears the drop-down's
                // items.
                if (this.dropDown.Items.Count == 0)
                {
                    this.dropDown.Items.Add(new ToolStripControlHost(this.picker));
                }
                // Opens aligned to the button's left edge, just under its bottom. The flag itself
                // is set by the drop-down's OnOpened, not here.
                this.dropDown.Show(this, new Point(0, base.Height), ToolStripDropDownDirection.BelowRight);
                return;
            }
            // Closing likewise reaches DroppedDown through the drop-down's OnClosed.
            this.dropDown.Close();
        }
    }

    private void OnPickerMouseDown(object sender, MouseEventArgs e)
    {
        // The picker raises MouseDown before it selects, so this compares the clicked item with
        // the old selection. Clicking the already-selected item raises no Changed event, so the
        // drop-down is closed here instead. A click on no item while nothing is selected also
        // matches, since both are null, and closes it.
        if (object.ReferenceEquals(this.GetPicker().ItemAt(e.X, e.Y), this.GetSelectedItem()))
        {
            this.ShowDropDown(false);
        }
    }

    private void OnPickerChanged(object sender, EventArgs e)
    {
        // A new selection first closes the drop-down, then re-raises Changed from the button and
        // repaints it to show the new item.
        this.ShowDropDown(false);
        this.RaiseChanged();
        base.Invalidate();
    }

    protected virtual void OnChanged(EventArgs e)
    {
        if (this.Changed != null)
        {
            this.Changed(this, e);
        }
    }

    private void RaiseChanged()
    {
        this.OnChanged(EventArgs.Empty);
    }

    #endregion

    private class PickerDropDown : ToolStripDropDown
    {
        private DropDownPickerButton<T> owner;

        internal PickerDropDown(DropDownPickerButton<T> owner)
        {
            this.owner = owner;
        }

        protected override bool IsInputKey(Keys key)
        {
            Keys keys = key & Keys.KeyCode;
            // Tab and the arrow keys (Left through Down are consecutive key codes) are claimed so
            // that they reach OnKeyDown below.
            if (keys == Keys.Tab || (keys >= Keys.Left && keys <= Keys.Down))
            {
                return true;
            }
            return base.IsInputKey(key);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The picker handles keys first: arrows and Tab move its highlight, and Enter and
            // Space select. For keys it leaves unhandled, Tab and the arrows are swallowed here.
            // Enter or Space, which stay unhandled when there is no highlight or the selection did
            // not change, close the drop-down.
            this.Picker.ProcessKey(e);
            if (!e.Handled)
            {
                Keys keyCode = e.KeyCode;
                e.Handled = true;
                switch (keyCode)
                {
                    case Keys.Tab:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        return;
                    case Keys.Enter:
                    case Keys.Space:
                        this.ShowDropDown(false);
                        return;
                }
                e.Handled = false;
            }
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            // Keeps the owner's flag in step with the drop-down however it was closed.
            this.owner.DroppedDown = false;
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            this.owner.DroppedDown = true;
        }

        private ItemPicker<T> Picker
        {
            get
            {
                return this.owner.GetPicker();
            }
        }

        private void ShowDropDown(bool show)
        {
            this.owner.ShowDropDown(show);
        }
    }
}
