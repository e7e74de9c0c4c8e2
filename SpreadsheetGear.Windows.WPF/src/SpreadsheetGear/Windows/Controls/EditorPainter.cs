/*
 * Drives the in-cell editor for one WorkbookView. The painter owns an EditorState that also serves
 * as the overlay visual, and it creates the EditControl that visual hosts when first needed.
 * Invalidate and SetVisibleRect mark layout, bounds or view as dirty, and a later UpdateLayout
 * call reads LayoutDetail to decide what to rebuild. While this view is the edit manager's active
 * view, UpdateLayout repositions, refetches text and paints the editor; otherwise it hides and
 * clears the state. Dispose releases the visual and drops the view reference.
 */
using System.Windows;
using SpreadsheetGear;
using SpreadsheetGear.Windows;

namespace SpreadsheetGear.Windows.Controls
{
    /// <summary>
    /// The EditorPainter class lays out and paints the EditControl used while editing.
    /// </summary>
    partial class EditorPainter
    {
        EditorState myPainterState;
        ViewRect myVisibleRect;

        internal EditorPainter(WorkbookView workbookView)
        {
            myWorkbookView = workbookView;
            // The same object is used both as editor state and, through the cast, as a visual
            // flagged as an overlay.
            myPainterState = new EditorState();
            ((EditorVisual)myPainterState).IsOverlay = true;
        }

        internal EditControl EditControl
        {
            get
            {
                // The control is created on first access, so the first read of this property
                // builds it and binds it to the view.
                EnsureEditControl();
                return ((EditorVisual)PainterState).Control as EditControl;
            }
        }

        internal IEditorSurface ActiveSurface { get { return EditControl.ActiveControl as IEditorSurface; } }
        internal bool IsLayoutPending { get { return LayoutDetail.IsPending; } }

        internal void Invalidate(bool invalidateLayout, bool invalidateBounds, bool invalidateView)
        {
            // Requests are dropped when there is no sheet presenter or when the presenter is
            // inside its arrange override, so calls made while it arranges have no effect.
            if (WorkbookView.HasSheetPresenter && !WorkbookView.SheetPresenterElement.IsArrangeOverride)
            {
                if (invalidateLayout)
                    LayoutDetail.RequestedStage = LayoutStage.Dirty;
                if (invalidateBounds)
                    PainterState.DirtyRect = ViewRect.All;
                if (invalidateView)
                    WorkbookView.InvalidateGUI(ViewRect.All, (SpreadsheetGear.InvalidateGUIType)InvalidateKind.Editor, InvalidateOptions.None);
            }
        }

        internal bool IsAttachedChild(RoutedEventArgs e)
        {
            return EditControl.IsAttachedChild(e);
        }

        internal void Dispose()
        {
            if (myPainterState != null)
            {
                ((EditorVisual)myPainterState).Dispose();
                // The field is nulled after disposal, so a second Dispose call skips disposing the
                // visual.
                myPainterState = null;
            }
            myWorkbookView = null;
        }

        internal void SetVisibleRect(ViewRect rect)
        {
            // Only a real change counts. While editing, it dirties layout and view but leaves the
            // bounds alone.
            if (myVisibleRect != rect)
            {
                myVisibleRect = rect;
                if (IsEditing)
                    Invalidate(true, false, true);
            }
        }

        internal void UpdateLayout(UIJob job, PaintContext context)
        {
            // The editor is laid out only for the view that owns the current edit; any other view
            // falls through to the hide branch below.
            if (IsEditing && (object)EditManager.ActiveView == (object)WorkbookView)
            {
                TextFont font = null;
                SheetScale scale = null;
                EditSource source = EditManager.Source;
                EditSource.Site site = EditManager.Site;
                ((EditorVisual)PainterState).Reset();
                PainterState.SetSource(source);
                PainterState.IsPositioned = false;
                // font and scale stay null unless the position changed, so Paint receives them
                // only on a position change.
                if (LayoutDetail.PositionChanged)
                {
                    PainterState.IsPositioned = true;
                    PainterState.DirtyRect = ViewRect.All;
                    font = context.GetTextFont(site.Cell, false);
                    scale = context.GetSheetScale(site.Worksheet);
                    LayoutDetail.Stage = LayoutStage.Sized;
                }
                // This runs after the position block, so when both flags are set the final stage
                // is Dirty, not Sized. The async state request is waited on synchronously, using
                // the dirty rectangle that the position block may have set to All.
                if (LayoutDetail.TextChanged)
                {
                    EditorState state = TaskRunner.WaitResult<EditorState>(source.GetEditorStateAsync(job, PainterState.DirtyRect));
                    PainterState.Apply(state);
                    LayoutDetail.Stage = LayoutStage.Dirty;
                }
                ((EditorVisual)PainterState).Paint(context, font, scale);
                return;
            }

            ((EditorVisual)PainterState).Hide(context, HideReason.Ended);
            // The state is cleared and the stage set to Hidden, so the next edit starts from an
            // empty layout.
            PainterState.Clear();
            LayoutDetail.Stage = LayoutStage.Hidden;
        }

        EditManager EditManager { get { return WorkbookView.EditManager; } }
        EditorState PainterState { get { return myPainterState; } }
        bool IsEditing { get { return ((IEditStatus)EditManager).IsEditing(); } }
        EditLayout LayoutDetail { get { return WorkbookView.LayoutDetail; } }
        WorkbookView WorkbookView { get { return myWorkbookView; } }

        void EnsureEditControl()
        {
            // HasControl prevents building a second control that would replace the one already
            // wired to this view.
            if (!((EditorVisual)PainterState).HasControl)
            {
                EditControl editControl = new EditControl();
                editControl.Initialize(WorkbookView);
                ((EditorVisual)myPainterState).Control = editControl;
            }
        }
    }
}
