/*
 * Hosts a main and a secondary vertical ScrollBar on a Canvas, each paired with a 㳑 info object
 * that is given its bounds and values. CheckUIElements finds or creates the canvas and builds the
 * bars; until it runs, measure and arrange skip all work. The layout passes consult the
 * WorkbookView under its UI job and lock, and arrange ends by passing each bar and its info object
 * on. Outside arrange, value changes are pushed at once, and the IsArrangeOverride flag suppresses
 * invalidation from inside arrange.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SpreadsheetGear.Windows.Controls
{
	public sealed partial class VerticalScrollbarsPresenter : Panel
	{
		private Canvas _canvas = null;
		private ScrollBar _scrollBar = null;
		private ScrollBar _scrollBarSecondary = null;
		private 㳑 _scrollBarInfo = null;
		private 㳑 _scrollBarInfoSecondary = null;

		/// <summary>
		/// Holds the last size arranged with a view. A different size triggers a Resize report to
		/// LayoutDetail.
		/// </summary>
		private Size _finalSize = new Size(0d, 0d);

		/// <summary>
		/// Constructs a new VerticalScrollbarsPresenter.
		/// </summary>
		public VerticalScrollbarsPresenter()
		{
		}

		internal Size FinalSize { get { return this._finalSize; } }

		internal void CheckUIElements()
		{
			// The canvas is looked up in this order: by name in the name scope, then the first
			// unnamed Canvas child, then a new Canvas aligned top-left.
			this._canvas = FindName("VerticalScrollbarsCanvas") as Canvas;

			if (this._canvas == null)
			{
				for (int i = 0;  i < Children.Count;  i++)
				{
					Canvas canvas = Children[i] as Canvas;
					if (canvas != null && string.IsNullOrEmpty(canvas.Name))
					{
						this._canvas = canvas;
						break;
					}
				}
			}
			
			if (this._canvas == null)
			{
				this._canvas = new Canvas();
				this._canvas.HorizontalAlignment = HorizontalAlignment.Left;
				this._canvas.VerticalAlignment = VerticalAlignment.Top;
				Children.Add(this._canvas);
			}

			// The bars are created new on each call. Both are vertical, use the arrow cursor, stay
			// out of the tab order and are wired to their own Scroll handlers.
			this._scrollBar = new ScrollBar();
			this._scrollBarSecondary = new ScrollBar();
			this._scrollBarInfo = new 㳑();
			this._scrollBarInfoSecondary = new 㳑();
			this._scrollBar.Cursor = Cursors.Arrow;
			this._scrollBar.IsTabStop = false;
			this._scrollBar.Orientation = Orientation.Vertical;
			this._scrollBarSecondary.Cursor = Cursors.Arrow;
			this._scrollBarSecondary.IsTabStop = false;
			this._scrollBarSecondary.Orientation = Orientation.Vertical;
			
			this._scrollBar.Scroll += Scroll;
			this._scrollBarSecondary.Scroll += ScrollSecondary;

			this._canvas.Children.Add(this._scrollBar);
			this._canvas.Children.Add(this._scrollBarSecondary);
		}

		internal void ClearUIElements()
		{
			// Removing the children drops the canvas from this panel, and WorkbookView is cleared
			// as well.
			Children.Clear();
			WorkbookView = null;
		}

		internal void InvalidateGUI(bool measure)
		{
			// Invalidation is skipped while ArrangeOverride runs, because arrange updates the bars
			// itself.
			if (!IsArrangeOverride)
			{
				if (measure)
					InvalidateMeasure();
				InvalidateArrange();
			}
		}

		/// <summary>
		/// ArrangeOverride.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The flag is reset in finally, so an exception in the view callback cannot leave
			// invalidation suppressed.
			IsArrangeOverride = true;
			try
			{
				if (HasCanvas)
				{
					// Negative sizes are clamped to zero.
					double w = Math.Max(0.0, finalSize.Width);
					double h = Math.Max(0.0, finalSize.Height);
					Rect rect = 쉑.sw(0.0, 0.0, w, h);
					鄀 margin = 쉑.sx(rect);

					쉑.sw(Canvas, 0.0, 0.0, w, h);
					쉑.sw((UIElement)Canvas, margin);

					if (HasWorkbookView)
					{
						WorkbookView.WithUIJobAndLock(ᡐ.__nd3d5aef8d9089b9a45e08a37.VerticalScrollbarsArrange, delegate(ᡐ uiJob)
						{
							if (this._finalSize != finalSize)
							{
								// Only a changed size is reported, so repeated arranges at the
								// same size do not report Resize again.
								LayoutDetail.__nd3d5aef8d9089b9a45e08a37(__n7f1d77d5e38baf25638efc9d.Resize);
								this._finalSize = finalSize;
							}
							㑹.__nd3d5aef8d9089b9a45e08a37(uiJob, WorkbookView.CheckLayoutActiveAsync(uiJob));
							WorkbookView.CheckLayoutControls();
							
							WorkbookView.ScrollHandler.__nd4fe012e34da90638e4e5613();
							
							UpdateScrollBarInfo(true);
						});
					}
					else
					{
						// Without a view, the bars get placeholder settings. The main bar is
						// visible over the whole area and the secondary is hidden. Each ranges
						// from 0 to 20, with steps of 1 and 10, at a value of 0.
						SetScrollbarBounds(true, true, 0.0, 0.0, w, h);
						SetScrollbarBounds(false, false, 0.0, 0.0, w, h);
						SetScrollbarValues(true, 0.0, 20.0, 1.0, 10.0, 0.0);
						SetScrollbarValues(false, 0.0, 20.0, 1.0, 10.0, 0.0);

						UpdateScrollBarInfo(true);
					}

					Canvas.Arrange(rect);
				}

				return finalSize;
			}
			finally
			{
				IsArrangeOverride = false;
			}
		}

		/// <summary>
		/// MeasureOverride.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			Size desiredSize = new Size();
			if (HasCanvas)
			{
				// Defaults to shown, so without a view the main bar is always measured.
				bool display = true;

				if (HasWorkbookView)
				{
					WorkbookView.WithUIJobAndLock(ᡐ.__nd3d5aef8d9089b9a45e08a37.VerticalScrollbarsMeasure, delegate(ᡐ uiJob)
					{
						㑹.__nd3d5aef8d9089b9a45e08a37(uiJob, WorkbookView.CheckLayoutActiveAsync(uiJob));
						WorkbookView.CheckLayoutControls();
						display = WorkbookView.DisplayVerticalScrollBar;
					});
				}

				if (display)
				{
					ScrollBar scrollBarVertical = GetScrollBar(true);
					쉑.sw(scrollBarVertical, display);
					scrollBarVertical.Measure(availableSize);
					Size verticalSize = scrollBarVertical.DesiredSize;

					// The width is at least 18, so a bar that asks for 16 reports 18; the height
					// is the bar's own.
					double width = Math.Max(verticalSize.Width, 18.0);
					double height = verticalSize.Height;
					desiredSize.Width = Math.Max(desiredSize.Width, width);
					desiredSize.Height = Math.Max(desiredSize.Height, height);
				}

				// The canvas is measured even when the bar is hidden, in which case the panel
				// still asks for 0 by 0.
				Canvas.Measure(availableSize);
			}
		
			return desiredSize;
		}
		
		internal 㳑 GetScrollBarInfo(bool main)
		{
			// true selects the main bar's info and false selects the secondary's; GetScrollBar
			// below follows the same rule.
			if (!main)
				return this._scrollBarInfoSecondary;
			return this._scrollBarInfo;
		}

		internal bool IsScrollbarVisible(bool main)
		{
			return GetScrollBarInfo(main).__nd3d5aef8d9089b9a45e08a37();
		}

		internal void SetScrollbarBounds(bool main, bool visible, double x, double y, double width, double height)
		{
			// Unlike SetScrollbarValues, this never calls UpdateScrollBarInfo, so nothing goes to
			// the bar until a later arrange or values update.
			GetScrollBarInfo(main).__nd3d5aef8d9089b9a45e08a37(visible, 0.0, y, width, height);
		}

		internal void SetScrollbarValues(bool main, double minimum, double maximum, double smallChange, double largeChange, double value)
		{
			GetScrollBarInfo(main).__nd3d5aef8d9089b9a45e08a37(true, minimum, maximum, smallChange, largeChange, value);
			// During arrange, the push is left to the UpdateScrollBarInfo call that ends
			// ArrangeOverride. Otherwise the values go out at once, without bounds.
			if (!IsArrangeOverride)
				UpdateScrollBarInfo(false);
		}

		private Canvas Canvas { get { return this._canvas; } }
		private bool HasCanvas { get { return this.Canvas != null; } }
		/// <summary>
		/// A disposed view counts as absent, so layout, locking and scrolling behave as if no view
		/// were set.
		/// </summary>
		private bool HasWorkbookView { get { return this.WorkbookView != null && !this.WorkbookView.IsDisposedView; } }
		private bool IsArrangeOverride { get; set; }
		private __n03bc9369f9184ab0da6a86e4 LayoutDetail { get { return !HasWorkbookView ? null : this.WorkbookView.LayoutDetail; } }

		private void GetLock()
		{
			if (HasWorkbookView)
				WorkbookView.GetLock();
		}

		private void ReleaseLock()
		{
			if (HasWorkbookView)
				WorkbookView.ReleaseLock();
		}

		private ScrollBar GetScrollBar(bool main)
		{
			if (!main)
				return this._scrollBarSecondary;
			return this._scrollBar;
		}

		private void Scroll(object sender, ScrollEventArgs e)
		{
			Scroll(sender, e, true);
		}

		private void ScrollSecondary(object sender, ScrollEventArgs e)
		{
			Scroll(sender, e, false);
		}

		private void Scroll(object sender, ScrollEventArgs e, bool main)
		{
			// Scrolling is forwarded with the bar's main flag. With no live view, it is ignored.
			if (HasWorkbookView)
				WorkbookView.Scroll(sender, e, main, true);
		}

		private void SetScrollBarInfo(bool main, bool bounds)
		{
			ScrollBar scrollBar = GetScrollBar(main);
			㳑 scrollBarInfo = GetScrollBarInfo(main);
			
			쉑.sw(scrollBar, scrollBarInfo, bounds);
		}

		private void UpdateScrollBarInfo(bool bounds)
		{
			// Both bars are updated together on every call, main first.
			SetScrollBarInfo(true, bounds);
			SetScrollBarInfo(false, bounds);
		}
	}
}
