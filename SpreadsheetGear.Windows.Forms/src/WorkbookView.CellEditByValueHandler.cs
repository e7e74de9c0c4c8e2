/*
 * Edits a cell's value through a borderless multiline text box hosted in a custom control, which
 * is placed on the workbook view's control collection. Attach and Detach add and remove that
 * control, and Release disposes it. PrepareAsync hides the editor and zeroes its bounds.
 * BeginEditAsync shows it, and that posts a layout job to the active-cell overlay's dispatcher.
 * The job reads the active-cell layout, sizes the outer control to the edit bounds and the text
 * box to the cell bounds, then maps the cell's horizontal alignment onto the text box.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using WorkbookView = SpreadsheetGear.WorkbookView;

internal partial class CellEditByValueHandler : CellEditHandler
{
  /// <summary>
  /// Created once in the constructor, then disposed and cleared by Release.
  /// </summary>
  private CellEditor editor;

  internal CellEditByValueHandler(IViewHost viewHost) : base(viewHost)
  {
    this.editor = new CellEditor(this);
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal WorkbookView GetWorkbookView()
  {
    return (WorkbookView) base.GetView();
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal override IEditControl GetEditControl()
  {
    return this.editor.GetTextBox();
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal WorkbookView GetContentHost()
  {
    return (WorkbookView) base.GetControl();
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal override EditState GetEditState()
  {
    return EditState.EditByValue;
  }

  internal override void UpdateVisibility(bool scheduleLayout)
  {
    // Visible is assigned only when it differs from the handler's state, so repeated calls cause
    // no extra visibility changes.
    if (this.editor.Visible != base.IsEditorVisible())
    {
      this.editor.Visible = base.IsEditorVisible();
    }
    // Even when requested, ScheduleLayout posts nothing unless the editor is active.
    if (scheduleLayout)
    {
      this.editor.ScheduleLayout();
    }
  }

  internal override void Attach(ScreenOverlays.ActiveCellOverlay activeCellOverlay)
  {
    // Base attach runs before the editor is added; Detach reverses this by removing the editor
    // before the base detach.
    base.Attach(activeCellOverlay);
    this.GetContentHost().Controls.Add(this.editor);
  }

  internal override void Detach()
  {
    this.GetContentHost().Controls.Remove(this.editor);
    base.Detach();
  }

  internal override void Release()
  {
    base.Release();
    // The null check lets Release run more than once without disposing twice.
    if (this.editor != null)
    {
      this.editor.Dispose();
      this.editor = null;
    }
  }

  internal override Task PrepareAsync(UiJob job)
  {
    // Hiding the editor and zeroing its bounds keeps a previous edit's position from showing
    // before the new layout job runs.
    this.editor.ResetLayout();
    return CompletedTask.Value;
  }

  internal void ForwardMouseWheel(MouseEventArgs e)
  {
    this.GetWorkbookView().HandleMouseWheel(e);
  }

  internal override Task BeginEditAsync(UiJob job)
  {
    // The base edit start is not awaited, so the returned task is already complete whether or not
    // that work has finished.
    TaskHelper.Forget(base.BeginEditAsync(job));
    this.editor.ShowEditor();
    return CompletedTask.Value;
  }

  internal override void OnScreenUpdate(object sender, ActiveCellLayout layout)
  {
    // The overlay is updated only for a sender that is not ignored and a layout that differs from
    // the current one.
    if (base.IsIgnoredSender(sender) || ((ScreenOverlays.ActiveCellOverlay) base.GetContext()).GetCurrentLayout().Matches(layout))
      return;
    ((ScreenOverlays.ActiveCellOverlay) base.GetContext()).Update(layout);
  }

  internal partial class CellEditor : Control
  {
    private CellEditByValueHandler owner;

    internal CellEditor(CellEditByValueHandler owner)
    {
      this.owner = owner;
      // User painting, WM_PAINT-only painting and double buffering together reduce flicker when
      // the editor is resized.
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.SuspendLayout();
      this.Cursor = Cursors.IBeam;
      this.DoubleBuffered = true;
      this.Margin = new Padding(0, 0, 0, 0);
      this.Padding = new Padding(0, 0, 0, 0);
      this.textBox = new CellTextBox(this);
      this.textBox.BorderStyle = BorderStyle.None;
      this.textBox.Margin = new Padding(0, 0, 0, 0);
      this.textBox.Padding = new Padding(0, 0, 0, 0);
      this.textBox.Multiline = true;
      this.Controls.Add((Control) this.textBox);
      // Layout is resumed without running it immediately; ResetLayout then starts the control
      // hidden with empty bounds.
      this.ResumeLayout(false);
      this.ResetLayout();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal CellTextBox GetTextBox()
    {
      return this.textBox;
    }

    protected override void Dispose(bool disposing)
    {
      // The text box is disposed and cleared only on an explicit dispose, not from a finalizer.
      if (disposing && this.textBox != null)
      {
        this.textBox.Dispose();
        this.textBox = null;
      }
      base.Dispose(disposing);
    }

    internal void ResetLayout()
    {
      this.Visible = false;
      this.ClearBounds();
      this.textBox.ResetEditor();
    }

    internal void ScheduleLayout()
    {
      // No layout job is posted while the editor is inactive, so a hidden editor keeps its empty
      // bounds.
      if (!this.GetOwner().IsEditorActive())
        return;
      ((ScreenOverlays.ActiveCellOverlay) this.GetOwnerContext()).GetDispatcher().Post(UiJob.Priority.Layout, new Action<UiJob>(this.ApplyLayout));
    }

    /// <summary>
    /// Focus that reaches the outer control is passed on to the text box, so keystrokes go to the
    /// text box.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      ((Control) this.textBox).Focus();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // A click on the editor's margin focuses the control, and OnGotFocus then moves that focus
      // into the text box.
      this.Focus();
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      // The wheel event goes to the workbook view and base handling is skipped, so scrolling still
      // works during an edit.
      this.GetOwner().ForwardMouseWheel(e);
    }

    internal void ShowEditor()
    {
      // The layout is only posted here, so the editor becomes visible with empty bounds and is
      // sized later when the dispatcher runs ApplyLayout.
      this.textBox.ApplyShapeFormat();
      this.ClearBounds();
      this.Visible = true;
      this.ScheduleLayout();
      ((Control) this.textBox).Focus();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    private CellEditByValueHandler GetOwner()
    {
      return this.owner;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    private CellEditHandler.EditContext GetOwnerContext()
    {
      return ((CellEditHandler) this.GetOwner()).GetContext();
    }

    private void ClearBounds()
    {
      // SetBounds is skipped when the bounds are already empty.
      if (this.Bounds.IsEmpty)
        return;
      this.SetBounds(0, 0, 0, 0);
    }

    private void ApplyLayout(UiJob job)
    {
      // The layout is requested with the editor's current visibility and waited on synchronously
      // through the job.
      ActiveCellLayout layout = TaskHelper.Result<ActiveCellLayout>(job, this.GetOwnerContext().GetLayout(job, this.Visible, true));
      ItemRange editBounds = ((BaseItemRangeOverlay) layout).GetEditBounds();
      ItemRange cellBounds = layout.GetCellBounds();
      HAlign effectiveHAlign = ((FormatOverlay) layout).GetEffectiveHAlign();
      ((FormatOverlay) layout).GetIsRightToLeft();
      // The outer control takes the edit bounds, and the text box takes the cell bounds relative
      // to the outer control's client area.
      this.SetBounds(editBounds.GetLeft(), editBounds.GetTop(), editBounds.GetWidth(), editBounds.GetHeight());
      ((Control) this.textBox).SetBounds(cellBounds.GetLeft(), cellBounds.GetTop(), cellBounds.GetWidth(), cellBounds.GetHeight());
      // A hidden editor is still sized, but its text alignment is left unchanged.
      if (!this.Visible)
        return;
      // Any alignment other than Left, Right or Center keeps the text box's previous TextAlign.
      switch (effectiveHAlign)
      {
        case HAlign.Left:
          this.textBox.TextAlign = HorizontalAlignment.Left;
          break;
        case HAlign.Right:
          this.textBox.TextAlign = HorizontalAlignment.Right;
          break;
        case HAlign.Center:
          this.textBox.TextAlign = HorizontalAlignment.Center;
          break;
        default:
          break;
      }
    }
  }
}
