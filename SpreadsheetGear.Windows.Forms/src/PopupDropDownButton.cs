/*
 * Implements the item grid used inside the drop-down buttons, together with a picker specialized
 * for arrowhead sizes. ItemPicker builds its item list through CreateModel in its constructor and
 * drives two per-item flags: Focused, the hover or keyboard highlight, and Selected, the chosen
 * value. Mouse moves and arrow keys move the highlight, while a click, Enter or Space makes the
 * hit or highlighted item the selection. Any change of selected item clears the highlight and
 * raises Changed. When hosted by a drop-down button, the picker drops its own border and focus
 * rectangle and takes its layout from that button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ArrowheadSizePicker : ItemPicker<ArrowheadSizeItem>
{
    /// <summary>
    /// Assigned by CreateModel during the base constructor; every property below reads and writes
    /// this list.
    /// </summary>
    private ArrowheadSizeItemList itemList;

    public ArrowheadSizePicker()
    {
    }

    internal override PickerItemList<ArrowheadSizeItem> CreateModel()
    {
        // Runs inside the ItemPicker constructor, before this class's constructor body.
        return this.itemList = new ArrowheadSizeItemList(this);
    }

    internal SpreadsheetGear.Color LineColor
    {
        get
        {
            return this.itemList.LineColor;
        }
        set
        {
            if (this.itemList.LineColor != value)
            {
                this.itemList.LineColor = value;
                base.Invalidate();
            }
        }
    }

    internal SpreadsheetGear.Shapes.ArrowheadStyle HeadStyle
    {
        get
        {
            return this.itemList.HeadStyle;
        }
        set
        {
            if (this.itemList.HeadStyle != value)
            {
                this.itemList.HeadStyle = value;
                base.Invalidate();
            }
        }
    }

    internal SpreadsheetGear.IWorksheet Worksheet
    {
        get
        {
            return this.itemList.Worksheet;
        }
        set
        {
            if (this.Worksheet != value)
            {
                this.itemList.Worksheet = value;
                base.Invalidate();
            }
        }
    }

    internal ArrowheadSizeKind ArrowheadSize
    {
        get
        {
            ArrowheadSizeItem item = this.SelectedSizeItem;
            if (item == null)
            {
                // With no selected item the reported size is Medium, so callers always get a
                // value.
                return ArrowheadSizeKind.Medium;
            }
            return item.GetArrowheadSize();
        }
        set
        {
            // Selects every item whose size equals the value and deselects the rest, so a value
            // that no item has leaves nothing selected. Changed is raised only if the selected
            // item changes.
            this.SetHoveredWhere(item => item.GetArrowheadSize() == value);
        }
    }

    private ArrowheadSizeItem SelectedSizeItem
    {
        get
        {
            return this.GetSelectedItem();
        }
    }
}

internal abstract class ItemPicker<T> : Control, PickerItemList<T>.IRenderContextProvider where T : PickerItem
{
    #region Fields

    private DropDownPickerButton<T> dropDown;
    private PickerItemList<T> model;
    private IContainer components;
    private ToolTip toolTip;
    private bool border;
    private PickerLayout layout;
    /// <summary>
    /// Sentinel for no item. It is below any index that IsValidIndex accepts, including the -1
    /// bounds of an empty list.
    /// </summary>
    internal const int NoIndex = -100;
    /// <summary>
    /// Starts away from any real pointer position, so the first move event is always processed.
    /// </summary>
    private Point lastMousePosition = new Point(-1, -1);

    #endregion

    public event EventHandler Changed;

    internal abstract PickerItemList<T> CreateModel();

    #region Constructor

    public ItemPicker()
    {
        // CreateModel is abstract and called here, so the subclass override runs before its own
        // constructor body.
        this.model = this.CreateModel();
        this.components = new Container();
        this.toolTip = new ToolTip(this.components);
        this.border = true;
        this.dropDown = null;
        this.AutoSize = true;
        this.DoubleBuffered = true;
        base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        base.SetStyle(ControlStyles.UserPaint, true);
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.FixedHeight, true);
    }

    #endregion

    #region Selection

    internal void ClearHover()
    {
        // Focuses the NoIndex sentinel so that no item with a real index stays highlighted.
        this.FocusIndex(NoIndex);
    }

    internal void ClearSelection()
    {
        // Inside SelectIndex, an index with no item leaves the target null, which deselects every
        // item.
        this.SelectIndex(NoIndex);
    }

    internal bool HasSelection()
    {
        return this.GetSelectedItem() != null;
    }

    internal int GetSelectedIndex()
    {
        T selectedItem = this.GetSelectedItem();
        if (selectedItem == null)
        {
            return NoIndex;
        }
        return selectedItem.Index;
    }

    internal T GetSelectedItem()
    {
        return this.GetModel().GetSelectedItem();
    }

    internal bool HasDropDown()
    {
        return this.GetDropDown() != null;
    }

    internal DropDownPickerButton<T> GetDropDown()
    {
        return this.dropDown;
    }

    internal void SetDropDown(DropDownPickerButton<T> value)
    {
        this.dropDown = value;
    }

    internal PickerItemList<T> GetModel()
    {
        return this.model;
    }

    internal bool ShowsBorder()
    {
        // A picker hosted by a drop-down button never draws its own border, whatever was passed to
        // SetBorder.
        return this.border && !this.HasDropDown();
    }

    internal void SetBorder(bool value)
    {
        this.border = value;
    }

    private List<T> Items
    {
        get
        {
            return this.GetModel().GetItems();
        }
    }

    internal T ItemAt(int x, int y)
    {
        // Returns the first item, in list order, whose HitTest accepts the point; if none does, it
        // returns null.
        foreach (T item in this.Items)
        {
            if (item.HitTest(x, y))
            {
                return item;
            }
        }
        return null;
    }

    #endregion

    #region Object overrides

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
            if (this.model != null)
            {
                this.model.Detach();
            }
        }
        base.Dispose(disposing);
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
        // Asks the item list for its size under the current layout. Passing true first resets the
        // cached size if the layout object changed.
        return this.model.GetSize(this.GetLayout(true));
    }

    protected override void OnDpiChangedBeforeParent(EventArgs e)
    {
        base.OnDpiChangedBeforeParent(e);
        this.GetModel().ResetSize();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        base.Invalidate();
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // Focus feedback is drawn only when standalone, so a hosted picker skips the repaint.
        if (!this.HasDropDown())
        {
            base.Invalidate();
        }
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        if (!this.HasDropDown())
        {
            this.ClearHover();
            base.Invalidate();
        }
    }

    protected override bool IsInputKey(Keys key)
    {
        Keys keys = key & Keys.KeyCode;
        // Arrow keys are claimed as input keys so that they reach ProcessKey instead of moving
        // focus to another control.
        return keys == Keys.Left || keys == Keys.Up || keys == Keys.Right || keys == Keys.Down || base.IsInputKey(key);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        this.ProcessKey(e);
    }

    internal void InvalidateDropDown()
    {
        if (this.HasDropDown())
        {
            this.dropDown.Invalidate();
        }
    }

    internal void InvalidateAll()
    {
        base.Invalidate();
        this.InvalidateDropDown();
    }

    internal void ResetLayout()
    {
        this.GetModel().ResetSize();
    }

    internal void ProcessKey(KeyEventArgs e)
    {
        // Shared by this control's OnKeyDown and the drop-down's, which acts on whatever stays
        // unhandled. A disabled picker handles nothing. Tab moves the highlight forward like
        // Right, the arrows move it through the item list's NextIndex, and Enter or Space commit
        // the highlighted item, counting as handled only if the selection changed.
        Keys keyCode = e.KeyCode;
        if (base.Enabled)
        {
            e.Handled = true;
            switch (keyCode)
            {
                case Keys.Tab:
                    e.Handled = this.MoveFocus(Keys.Right);
                    return;
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    e.Handled = this.MoveFocus(keyCode);
                    return;
                case Keys.Enter:
                case Keys.Space:
                    e.Handled = this.SelectFocused();
                    return;
                default:
                    e.Handled = false;
                    return;
            }
        }
        e.Handled = false;
    }

    private bool MoveFocus(Keys key)
    {
        bool vertical = key == Keys.Up || key == Keys.Down;
        bool forward = key == Keys.Right || key == Keys.Down;
        int index = this.FocusedIndex;
        // The starting point falls back from the highlighted item to the selected one. With
        // neither, the highlight goes to index 0. The method returns true in every case, so the
        // key always counts as handled.
        if (!this.IsValidIndex(index))
        {
            index = this.GetSelectedIndex();
        }
        if (this.IsValidIndex(index))
        {
            index = this.GetModel().NextIndex(index, vertical, forward);
        }
        else
        {
            index = 0;
        }
        this.FocusIndex(index);
        return true;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (base.Enabled)
        {
            // Only a standalone picker takes focus on click; a hosted one leaves focus where it
            // is.
            if (!this.HasDropDown())
            {
                base.Focus();
            }
            this.SelectAt(e.X, e.Y);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        this.ClearHover();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (base.Enabled)
        {
            Point location = e.Location;
            // Repeated move events at the same point are skipped, so hover and tooltip updates run
            // only on real movement.
            if (location != this.lastMousePosition)
            {
                this.FocusAt(location.X, location.Y);
                this.lastMousePosition = location;
            }
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        bool enabled = base.Enabled;
        Graphics graphics = e.Graphics;
        Rectangle clientRectangle = base.ClientRectangle;
        using (SolidBrush solidBrush = new SolidBrush(ProfessionalColors.ToolStripDropDownBackground))
        {
            graphics.FillRectangle(solidBrush, clientRectangle);
        }
        // The item list draws the items over the drop-down background color, using the current
        // layout.
        this.GetModel().Draw(graphics, this.GetLayout(), enabled);
        if (this.ShowsBorder())
        {
            Rectangle rect = clientRectangle;
            // Shrinking by one keeps the right and bottom edges of the outline inside the client
            // area, since DrawRectangle covers Width + 1 pixels.
            rect.Width--;
            rect.Height--;
            graphics.DrawRectangle(SystemPens.ControlDark, rect);
        }
        if (enabled && !this.HasDropDown() && this.Focused)
        {
            Rectangle rect2 = clientRectangle;
            rect2.Inflate(-1, -1);
            ControlPaint.DrawFocusRectangle(graphics, rect2);
        }
    }

    protected override void OnPaintBackground(PaintEventArgs pe)
    {
    }

    #endregion

    #region Focus and selection handling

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

    private void FocusAt(int x, int y)
    {
        // The highlight follows the pointer: each item hit by the point is focused and every other
        // one is unfocused, and a tooltip is shown for the focused item.
        T previous = this.GetFocusedItem();
        foreach (T item in this.Items)
        {
            bool focused = item.HitTest(x, y);
            this.SetFocused(item, focused);
        }
        this.UpdateToolTip(previous, true);
    }

    private void FocusIndex(int index)
    {
        T previous = this.GetFocusedItem();
        foreach (T item in this.Items)
        {
            // Keyboard counterpart of FocusAt: items are matched by Index, and the tooltip is
            // removed rather than shown.
            bool focused = item.Index == index;
            this.SetFocused(item, focused);
        }
        this.UpdateToolTip(previous, false);
    }

    private void SetFocused(T item, bool focused)
    {
        // Only real flag changes cause an invalidate, so repainting is limited to items whose
        // highlight changed.
        if (focused != item.Focused)
        {
            item.Focused = focused;
            this.InvalidateItem(item);
        }
    }

    private void UpdateToolTip(T previous, bool showToolTip)
    {
        T focusedItem = this.GetFocusedItem();
        if (showToolTip && focusedItem != null && !string.IsNullOrEmpty(focusedItem.ToolTipText))
        {
            this.toolTip.SetToolTip(this, focusedItem.ToolTipText);
        }
        else
        {
            this.toolTip.RemoveAll();
        }
        // Update paints the invalidated item areas at once instead of waiting for the next paint
        // message.
        base.Update();
    }

    private int FocusedIndex
    {
        get
        {
            T focusedItem = this.GetFocusedItem();
            if (focusedItem == null)
            {
                return NoIndex;
            }
            return focusedItem.Index;
        }
    }

    private T GetFocusedItem()
    {
        foreach (T item in this.Items)
        {
            if (item.Focused)
            {
                return item;
            }
        }
        return null;
    }

    private void SelectAt(int x, int y)
    {
        // Clicks that hit no item change nothing.
        if (this.ItemAt(x, y) != null)
        {
            T target = null;
            foreach (T item in this.Items)
            {
                if (item.HitTest(x, y))
                {
                    // A non-selectable item keeps the current selection as the target, so clicking
                    // it changes nothing.
                    target = item.IsSelectable ? item : this.GetSelectedItem();
                    break;
                }
            }
            this.SetHoveredWhere(candidate => object.ReferenceEquals(candidate, target));
        }
    }

    private bool SelectIndex(int index)
    {
        T target = null;
        foreach (T item in this.Items)
        {
            if (item.Index == index)
            {
                // An index with no item leaves target null, which clears the selection.
                target = item.IsSelectable ? item : this.GetSelectedItem();
                break;
            }
        }
        return this.SetHoveredWhere(candidate => object.ReferenceEquals(candidate, target));
    }

    private bool SelectFocused()
    {
        int index = this.FocusedIndex;
        // Returns false when there is no valid highlight or when the highlighted item is already
        // selected.
        return this.IsValidIndex(index) && this.SelectIndex(index);
    }

    /// <summary>
    /// Sets each item's Selected flag to the predicate's result and invalidates only the items
    /// whose flag changed, then commits. The return value is true only if the selected item
    /// changed.
    /// </summary>
    internal bool SetHoveredWhere(Predicate<T> match)
    {
        T previous = this.GetSelectedItem();
        foreach (T item in this.GetModel().GetItems())
        {
            bool selected = match(item);
            if (selected != item.Selected)
            {
                item.Selected = selected;
                this.InvalidateItem(item);
            }
        }
        return this.CommitSelection(previous);
    }

    private bool CommitSelection(T previous)
    {
        // Compared by reference. When the list's selected item differs from the earlier one, the
        // highlight is cleared, Changed is raised and pending repaints run at once.
        if (!object.ReferenceEquals(previous, this.GetSelectedItem()))
        {
            this.ClearHover();
            this.RaiseChanged();
            base.Update();
            return true;
        }
        return false;
    }

    private int FirstIndex
    {
        get
        {
            if (this.ItemCount <= 0)
            {
                // With no items, FirstIndex and LastIndex are both -1. Otherwise valid indexes run
                // from 0 to Count - 1, for example 0 to 4 for five items.
                return -1;
            }
            return 0;
        }
    }

    private int LastIndex
    {
        get
        {
            return this.ItemCount - 1;
        }
    }

    private bool IsValidIndex(int index)
    {
        return index >= this.FirstIndex && index <= this.LastIndex;
    }

    private int ItemCount
    {
        get
        {
            return this.Items.Count;
        }
    }

    private void InvalidateItem(T item)
    {
        Rectangle bounds = item.Bounds;
        // Invalidates two pixels beyond the item on every side; for example, bounds at 10,10 of
        // size 20x20 become 8,8 of size 24x24.
        bounds.Inflate(2, 2);
        base.Invalidate(bounds);
    }

    #endregion

    #region Layout

    internal PickerLayout GetLayout()
    {
        return this.GetLayout(false);
    }

    internal PickerLayout GetLayout(bool resetIfChanged)
    {
        PickerLayout previous = this.layout;
        Control referenceControl;
        // A hosted picker measures against its button rather than itself, so the button and the
        // picker paint with the same layout.
        if (this.HasDropDown())
        {
            referenceControl = this.dropDown;
        }
        else
        {
            referenceControl = this;
        }
        PickerLayout current = PickerLayout.Update(referenceControl, ref this.layout);
        // PickerLayout.Update may return a different instance. Only then, and only when the caller
        // asks for it, is the item list's cached size reset.
        if (resetIfChanged && !object.ReferenceEquals(previous, current))
        {
            this.GetModel().ResetSize();
        }
        return current;
    }

    PickerLayout PickerItemList<T>.IRenderContextProvider.CreateContext()
    {
        // Lets the item list get the current layout whenever it needs one.
        return this.GetLayout();
    }

    #endregion
}
