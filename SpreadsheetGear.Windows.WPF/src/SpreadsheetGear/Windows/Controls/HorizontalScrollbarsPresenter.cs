/*
 * Lays out the strip that holds two horizontal scroll bars and the sheet tab bar. CheckUIElements
 * must run first: it finds or creates the canvas and adds both scroll bars to it, and later
 * arrange passes draw the tab bar onto that same canvas. Layout code pushes positions and ranges
 * into two ScrollBarInfo objects through SetScrollbarBounds and SetScrollbarValues, and
 * UpdateScrollBarInfo copies them onto the real ScrollBar controls. The IsArrangeOverride flag,
 * set while ArrangeOverride runs, stops those setters and InvalidateGUI from requesting more
 * layout during the pass; user scrolling is forwarded to WorkbookView.Scroll with a main or
 * secondary flag.
 */
using Rect = System.Windows.Rect;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Interop;
using SpreadsheetGear.Layout;

namespace SpreadsheetGear.Windows.Controls
{
    public sealed partial class HorizontalScrollbarsPresenter : Panel
    {
        public HorizontalScrollbarsPresenter()
        {
        }

        private Canvas _canvas = null;
        private ScrollBar _scrollBar = null;
        private ScrollBar _scrollBarSecondary = null;
        /// <summary>
        /// Hold the pending bounds, range and visibility for each bar; the Set methods write them,
        /// and they reach the ScrollBar controls only when UpdateScrollBarInfo runs.
        /// </summary>
        private ScrollBarInfo _scrollBarInfo = null;
        private ScrollBarInfo _scrollBarInfoSecondary = null;

        /// <summary>
        /// Canvas lookup order: the element named HorizontalScrollbarsCanvas in the name scope,
        /// else the first unnamed Canvas child, else a new canvas anchored top-left. Every call
        /// builds a new pair of bars and info objects and adds the bars to the canvas.
        /// </summary>
        internal void CheckUIElements()
        {
            _canvas = base.FindName("HorizontalScrollbarsCanvas") as Canvas;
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

            _scrollBar = new ScrollBar();
            _scrollBarSecondary = new ScrollBar();
            _scrollBarInfo = new ScrollBarInfo();
            _scrollBarInfoSecondary = new ScrollBarInfo();

            _scrollBar.Cursor = Cursors.Arrow;
            // Keyboard Tab navigation skips both bars.
            _scrollBar.IsTabStop = false;
            _scrollBar.Orientation = Orientation.Horizontal;
            _scrollBarSecondary.Cursor = Cursors.Arrow;
            _scrollBarSecondary.IsTabStop = false;
            _scrollBarSecondary.Orientation = Orientation.Horizontal;

            // Both bars use one forwarding path that differs only by the main flag; see
            // Scroll(object, ScrollEventArgs, bool).
            _scrollBar.Scroll += new ScrollEventHandler(this.Scroll);
            _scrollBarSecondary.Scroll += new ScrollEventHandler(this.ScrollSecondary);

            _canvas.Children.Add(_scrollBar);
            _canvas.Children.Add(_scrollBarSecondary);
        }

        /// <summary>
        /// The listener is unregistered before WorkbookView is cleared, because TabBar is reached
        /// through WorkbookView and returns null once it is gone.
        /// </summary>
        internal void ClearUIElements()
        {
            TabBar.UnregisterListener();
            base.Children.Clear();
            this.WorkbookView = null;
        }

        /// <summary>
        /// Does nothing while ArrangeOverride runs, since a new request there would queue another
        /// pass; measure is invalidated only when the caller asks for it.
        /// </summary>
        internal void InvalidateGUI(bool measure)
        {
            if (!IsArrangeOverride)
            {
                if (measure)
                    InvalidateMeasure();
                InvalidateArrange();
            }
        }

        private Canvas Canvas
        {
            get
            {
                return _canvas;
            }
        }

        private bool HasCanvas
        {
            get
            {
                return Canvas != null;
            }
        }

        /// <summary>
        /// A disposed view counts as absent, so LayoutDetail, SheetPanel and TabBar all return null
        /// for it.
        /// </summary>
        private bool HasWorkbookView
        {
            get
            {
                return WorkbookView != null && !WorkbookView.IsDisposedView;
            }
        }

        private bool IsArrangeOverride { get; set; }

        private LayoutDetail LayoutDetail
        {
            get
            {
                if (HasWorkbookView == false)
                    return null;
                return WorkbookView.LayoutDetail;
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

        private TabBar TabBar
        {
            get
            {
                if (HasWorkbookView == false)
                    return null;
                return WorkbookView.TabBar;
            }
        }

        /// <summary>
        /// Last arrange size for which the viewport layout was rebuilt; ArrangeOverride compares
        /// against it to skip LayoutDetail.Layout when the size is unchanged.
        /// </summary>
        internal Size FinalSize
        {
            get
            {
                return _finalSize;
            }
        }
        private Size _finalSize;

        /// <summary>
        /// With a live view, and under the view's layout job and lock, rebuilds the viewport layout
        /// only when the size changed, checks layout controls and scroll state, draws the tab bar
        /// onto the canvas when layout is active, then pushes info and bounds to the bars. Without
        /// a view, both bars get defaults: main visible, secondary hidden, range 0 to 20, small
        /// change 1, large change 10, value 0.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            this.IsArrangeOverride = true;
            try
            {
                if (HasCanvas)
                {
                    // Negative sizes are clamped to zero before any rectangle is built.
                    double finalSizeWidth = Math.Max(0d, finalSize.Width);
                    double finalSizeHeight = Math.Max(0d, finalSize.Height);
                    Rect finalRect = new Rect(0d, 0d, finalSizeWidth, finalSizeHeight);
                    SpreadsheetGear.Interop.Rect pxFinalRect = finalRect.ToPixelAlignedRect();
                    Canvas.SetBounds(new Rect(0d, 0d, finalSizeWidth, finalSizeHeight));
                    Canvas.SetBounds(pxFinalRect);

                    if (HasWorkbookView)
                    {
                        WorkbookView.WithUIJobAndLock(UIJob.Layout, uiJob =>
                        {
                            // _finalSize is written only after Layout returns, so if Layout
                            // throws, the next arrange sees a different size and tries again.
                            if (_finalSize != finalSize)
                            {
                                LayoutDetail.Layout(LayoutUpdateLocations.Viewport);
                                _finalSize = finalSize;
                            }
                            uiJob.UpdateUIJobDependency(WorkbookView.CheckLayoutActiveAsync(uiJob));
                            WorkbookView.CheckLayoutControls();
                            WorkbookView.ScrollHandler.UpdateScrollWithLayoutDetail();

                            if (LayoutDetail.IsLayoutActive())
                            {
                                // The tab bar is painted through the sheet panel's drawing context
                                // pointed at this canvas, and the surface is reset before the
                                // context is disposed.
                                using (var drawingContext = SheetPanel.OpenDrawingContext())
                                {
                                    drawingContext.SetUIElementSurface(Canvas);
                                    TabBar.Draw(drawingContext);
                                    drawingContext.ResetUIElementSurface();
                                }
                            }

                            // Passes true for bounds, while SetScrollbarValues outside arrange
                            // passes false.
                            UpdateScrollBarInfo(true);
                        });
                    }
                    else
                    {
                        // The y value makes no difference, since SetScrollbarBounds always passes
                        // 0 for y.
                        SetScrollbarBounds(true, true, 0d, 0d, finalSizeWidth, finalSizeHeight);
                        SetScrollbarBounds(false, false, 0d, 0d, finalSizeWidth, finalSizeHeight);
                        SetScrollbarValues(true, 0d, 20d, 1d, 10d, 0d);
                        SetScrollbarValues(false, 0d, 20d, 1d, 10d, 0d);
                        UpdateScrollBarInfo(true);
                    }

                    Canvas.Arrange(finalRect);
                }
                // Returns finalSize whether or not a canvas exists, so the panel takes all the
                // space it is given.
                return finalSize;
            }
            finally
            {
                this.IsArrangeOverride = false;
            }
        }

        /// <summary>
        /// Desired size is zero unless tabs or the horizontal bar are shown, or no view is
        /// attached, where display stays true. In that case it is the main bar's desired width and
        /// at least 18 high: a bar wanting 17 gives 18, one wanting 22 gives 22.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = new Size(0d, 0d);
            if (HasCanvas)
            {
                bool display = true;
                if (HasWorkbookView)
                {
                    WorkbookView.WithUIJobAndLock(UIJob.Measure, uiJob =>
                    {
                        uiJob.UpdateUIJobDependency(WorkbookView.CheckLayoutActiveAsync(uiJob));
                        WorkbookView.CheckLayoutControls();
                        display = WorkbookView.DisplayWorkbookTabs || WorkbookView.DisplayHorizontalScrollBar;
                    });
                }
                if (display)
                {
                    var scrollBar = GetScrollBar(true);
                    // display is always true in this branch.
                    scrollBar.SetVisible(display);
                    scrollBar.Measure(availableSize);
                    Size dsScrollBar = scrollBar.DesiredSize;
                    double width = dsScrollBar.Width;
                    double height = Math.Max(dsScrollBar.Height, 18d);
                    desiredSize.Width = Math.Max(desiredSize.Width, width);
                    desiredSize.Height = Math.Max(desiredSize.Height, height);
                }
                Canvas.Measure(availableSize);
            }
            return desiredSize;
        }

        /// <summary>
        /// main selects the primary bar; false selects the secondary one.
        /// </summary>
        internal ScrollBarInfo GetScrollBarInfo(bool main)
        {
            if (!main)
                return _scrollBarInfoSecondary;
            return _scrollBarInfo;
        }

        internal bool IsScrollbarVisible(bool main)
        {
            return GetScrollBarInfo(main).GetVisible();
        }

        /// <summary>
        /// The y argument is not used: 0 is always passed, so bars sit at the top of the canvas.
        /// </summary>
        internal void SetScrollbarBounds(bool main, bool visible, double x, double y, double width, double height)
        {
            GetScrollBarInfo(main).SetVisibleBoundsValue(visible, x, 0d, width, height);
        }

        /// <summary>
        /// Values are stored first; outside arrange they go to the controls at once without bounds,
        /// while during arrange ArrangeOverride pushes them itself at its end.
        /// </summary>
        internal void SetScrollbarValues(bool main, double minimum, double maximum, double smallChange, double largeChange, double value)
        {
            GetScrollBarInfo(main).SetMinMaxSmallChangeLargeChangeValue(false, minimum, maximum, smallChange, largeChange, value);

            if (!IsArrangeOverride)
                UpdateScrollBarInfo(false);
        }

        /// <summary>
        /// A hidden tab bar gets zero width and height; x and y are kept.
        /// </summary>
        internal void SetTabBarBounds(bool visible, int x, int y, int width, int height)
        {
            if (!visible)
                width = height = 0;
            TabBar.SetVisibleBounds(visible, new SpreadsheetGear.Interop.Rect(x, y, width, height));
        }

        private ScrollBar GetScrollBar(bool main)
        {
            if (!main)
                return _scrollBarSecondary;
            return _scrollBar;
        }

        private void Scroll(object sender, ScrollEventArgs e)
        {
            Scroll(sender, e, true);
        }

        private void ScrollSecondary(object sender, ScrollEventArgs e)
        {
            Scroll(sender, e, false);
        }

        /// <summary>
        /// Scroll events are dropped once the view is missing or disposed.
        /// </summary>
        private void Scroll(object sender, ScrollEventArgs e, bool main)
        {
            if (HasWorkbookView)
                WorkbookView.Scroll(sender, e, main, false);
        }

        private void SetScrollBarInfo(bool main, bool bounds)
        {
            ScrollBar scrollBar = GetScrollBar(main);
            ScrollBarInfo scrollBarInfo = GetScrollBarInfo(main);
            scrollBar.SetScrollBarInfo(scrollBarInfo, bounds);
        }

        /// <summary>
        /// Main bar first, then secondary, both with the same bounds flag.
        /// </summary>
        private void UpdateScrollBarInfo(bool bounds)
        {
            SetScrollBarInfo(true, bounds);
            SetScrollBarInfo(false, bounds);
        }
    }
}
