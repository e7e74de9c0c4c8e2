/*
 * Hosts the canvas on which the sheet grid and the in-cell editor are painted. CheckUIElements
 * must run before layout: it finds or creates the canvas and sets it to snap to device pixels
 * without layout rounding. Each arrange pass runs under the WorkbookView's layout job and lock,
 * sizes the canvas, lays out SheetPanel and EditorPainter in pixel-aligned bounds, draws whatever
 * they report as pending, and then refreshes scrolling. IsArrangeOverride suppresses InvalidateGUI
 * while that pass runs.
 */
using Canvas = System.Windows.Controls.Canvas;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xaml;

using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Windows.Media;
using SpreadsheetGear.Interop;
using SpreadsheetGear.Layout;
using SpreadsheetGear.Windows.Shapes;
using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Controls
{
	using Brush = System.Windows.Media.Brush;
    public sealed partial class SheetPresenter : Panel
    {
        public SheetPresenter()
            : base()
        {
        }

        private Canvas _canvas = null;

        internal bool IsArrangeOverride { get; set; }

        internal void CheckUIElements()
        {
            // Canvas lookup order: the name SheetCanvas first, then the first unnamed Canvas
            // child, else a new canvas anchored top-left.
            _canvas = base.FindName("SheetCanvas") as Canvas;
            if (_canvas == null)
            {
                for (int i = 0; i < base.Children.Count; ++i)
                {
                    var canvas = base.Children[i] as Canvas;
                    if (canvas != null && string.IsNullOrEmpty(canvas.Name))
                    {
                        _canvas = canvas;
                        break;
                    }
                }
            }
            if (_canvas == null)
            {
                _canvas = new Canvas();
                _canvas.HorizontalAlignment = HorizontalAlignment.Left;
                _canvas.VerticalAlignment = VerticalAlignment.Top;
                base.Children.Add(_canvas);
            }
            // Both settings apply to a found canvas as well as a created one.
            _canvas.UseLayoutRounding = false;
            _canvas.SnapsToDevicePixels = true;
        }

        /// <summary>
        /// The listener is unregistered before the view is cleared, because SheetPanel is reached
        /// through WorkbookView.
        /// </summary>
        internal void ClearUIElements()
        {
            SheetPanel.UnregisterListener();
            base.Children.Clear();
            this.WorkbookView = null;
        }

        /// <summary>
        /// Skipped during arrange, where a new request would queue another pass.
        /// </summary>
        internal void InvalidateGUI()
        {
            if (!IsArrangeOverride)
                InvalidateArrange();
        }

        internal void ResetUIElementSurface(IDrawingContextInternal g)
        {
            g.ResetUIElementSurface();
        }

        /// <summary>
        /// Points the drawing context at this presenter's canvas; pair it with
        /// ResetUIElementSurface once drawing ends.
        /// </summary>
        internal void SetUIElementSurface(IDrawingContextInternal g)
        {
            g.SetUIElementSurface(Canvas);
        }

        /// <summary>
        /// With no WorkbookView the lambda never runs, so nothing is laid out or arranged, yet
        /// finalSize is still returned.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            WithUIJobAndLock(uiJob =>
            {
                if (HasCanvas)
                {
                    this.IsArrangeOverride = true;
                    try
                    {
                        double finalSizeWidth = Math.Max(0d, finalSize.Width);
                        double finalSizeHeight = Math.Max(0d, finalSize.Height);
                        Rect finalRect = new Rect(0d, 0d, finalSizeWidth, finalSizeHeight);
                        SpreadsheetGear.Interop.Rect pxFinalRect = finalRect.ToPixelAlignedRect();
                        Canvas.SetBounds(new Rect(0d, 0d, finalSizeWidth, finalSizeHeight));
                        Canvas.SetBounds(pxFinalRect);

                        // The area beyond the sheet gets SheetExtraBrush, assigned only when it
                        // differs from the current background.
                        Brush background = WorkbookView.SheetExtraBrush;
                        if ((Canvas as Panel).Background != background)
                            (Canvas as Panel).Background = background;

                        uiJob.UpdateUIJobDependency(WorkbookView.CheckLayoutActiveAsync(uiJob));
                        // Both painters are laid out before either draws, and a drawing context is
                        // opened only when one of them has something to paint; the editor is drawn
                        // after the sheet.
                        SheetPanel.Layout(pxFinalRect);
                        EditorPainter.Layout(pxFinalRect);
                        if (SheetPanel.HasObjectsToPaint() || EditorPainter.HasObjectsToPaint())
                        {
                            using (var drawingContext = SheetPanel.OpenDrawingContext())
                            {
                                SetUIElementSurface(drawingContext);
                                if (SheetPanel.HasObjectsToPaint())
                                    uiJob.UpdateUIJobDependency(SheetPanel.Draw(uiJob, drawingContext));
                                if (EditorPainter.HasObjectsToPaint())
                                    EditorPainter.Draw(uiJob, drawingContext);
                                ResetUIElementSurface(drawingContext);
                            }
                        }
                        // Scroll state is refreshed after drawing, from the layout just computed.
                        WorkbookView.ScrollHandler.UpdateScrollWithLayoutDetail();

                        Canvas.Arrange(finalRect);
                    }
                    finally
                    {
                        this.IsArrangeOverride = false;
                    }
                }
            });
            return finalSize;
        }

        internal Canvas Canvas
        {
            get
            {
                return _canvas;
            }
        }

        private Painters.EditorPainter EditorPainter
        {
            get
            {
                if (HasWorkbookView == false)
                    return null;
                return WorkbookView.EditorPainter;
            }
        }

        private bool HasCanvas
        {
            get
            {
                return Canvas != null;
            }
        }

        private bool HasWorkbookView
        {
            get
            {
                return WorkbookView != null && !WorkbookView.IsDisposedView;
            }
        }

        private SheetPanel SheetPanel
        {
            get
            {
                if (HasWorkbookView == false)
                    return null;
                return WorkbookView.SheetPanel;
            }
        }

        /// <summary>
        /// Runs action under a Layout job; the job is cast to UIJob, so the view must supply a
        /// UIJob instance.
        /// </summary>
        private void WithUIJobAndLock(Action<UIJob> action)
        {
            WorkbookView?.WithUIJobAndLock(UIJob.Layout, (UIJobBase uiJob) => action((UIJob)uiJob));
        }
    }
}
