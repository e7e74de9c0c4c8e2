/*
 * Declares WPF-side classes that each hand their constructor arguments, such as a
 * CellTypeTimerImp, a selection info, a hit-test result or a ShapeView, straight to a base class.
 * Only three of them add behavior. ShapeActionTracker raises shape actions on the concrete
 * WorkbookView. ScrollTracker shifts mouse Y coordinates into the scroll area before the base
 * class handles them. ShapeViewHost builds fill and line visuals through ShapeVisualFactory at the
 * host's scale.
 */
using HitTestInfo = SpreadsheetGear.Windows.Internal.HitTestInfo;
using System.Threading.Tasks;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
	class SelectionTracker : SelectionTrackerImp
	{
		/// <summary>
		/// The timer is typed as CellTypeTimerImp, so any subclass can be passed, such as the
		/// dispatcher-timer based ControlCursor.CellTypeTimer.
		/// </summary>
		internal SelectionTracker(CellTypeTimerImp timer, SelectionInfo info) : base(timer, info)
		{
		}
	}

	class SplitterTracker : SplitterTrackerImp
	{
		internal SplitterTracker(CellTypeTimerImp timer) : base(timer)
		{
		}
	}

	class RowResizeTracker : RowResizeTrackerImp
	{
		internal RowResizeTracker(CellTypeTimerImp timer, HitTestInfo hit) : base(timer, hit)
		{
		}
	}

	class ColumnResizeTracker : ColumnResizeTrackerImp
	{
		internal ColumnResizeTracker(CellTypeTimerImp timer, HitTestInfo hit) : base(timer, hit)
		{
		}
	}

	class ShapeActionTracker : ShapeActionTrackerImp
	{
		internal ShapeActionTracker(CellTypeTimerImp timer, HitTestInfo hit) : base(timer, hit)
		{
		}

		/// <summary>
		/// The shape action runs synchronously, so an already completed task is returned.
		/// </summary>
		internal override Task FireShapeAction(InputContext context, IShape shape, bool singleClick)
		{
			// singleClick chooses the action type: true raises ShapeActionType.Click and false
			// raises ShapeActionType.DoubleClick.
			WorkbookView.FireShapeAction(shape, singleClick ? ShapeActionType.Click : ShapeActionType.DoubleClick, null);
			return Task.CompletedTask;
		}

		/// <summary>
		/// The cast throws InvalidCastException if WorkbookViewBase is not this WPF WorkbookView
		/// type.
		/// </summary>
		WorkbookView WorkbookView { get { return (WorkbookView)base.WorkbookViewBase; } }
	}

	class ScrollTracker : ScrollTrackerImp
	{
		internal ScrollTracker(CellTypeTimerImp timer) : base(timer)
		{
		}

		internal override Task<bool> HandleMouse(InputContext context, MouseEventInfo info)
		{
			// Without a horizontal scrollbar presenter the tracker does nothing and reports the
			// event as not handled.
			if (WorkbookView.HasHorizontalScrollbarsPresenter)
			{
				// The coordinates are adjusted before the base call, so the base handler sees only
				// Y values relative to the scroll area.
				info = this.AdjustMouse(info);
				return base.HandleMouse(context, info);
			}
			return Task.FromResult(false);
		}

		internal override MouseEventInfo AdjustMouse(MouseEventInfo info)
		{
			// The Y coordinate is made relative to the scroll area by subtracting its top; for
			// example, a mouse at Y 510 with Layout.Top 500 becomes 10.
			return new MouseEventInfo(info.Button, info.Clicks, info.X, info.Y - base.Layout.Top, info.Delta, info.Shift, info.Control, info.Alt);
		}

		/// <summary>
		/// Like the other trackers, this casts the base view to reach WPF-only members such as
		/// HasHorizontalScrollbarsPresenter.
		/// </summary>
		WorkbookView WorkbookView { get { return (WorkbookView)base.WorkbookViewBase; } }
	}

	class ShapeMoveTracker : ShapeMoveTrackerImp
	{
		internal ShapeMoveTracker(CellTypeTimerImp timer, ShapeView shape) : base(timer, shape)
		{
		}
	}

	class ShapeResizeTracker : ShapeResizeTrackerImp
	{
		internal ShapeResizeTracker(CellTypeTimerImp timer, ShapeView shape) : base(timer, shape)
		{
		}
	}

	class ShapeRotateTracker : ShapeRotateTrackerImp
	{
		internal ShapeRotateTracker(CellTypeTimerImp timer, ShapeView shape) : base(timer, shape)
		{
		}
	}

	class ShapeAdjustTracker : ShapeAdjustTrackerImp
	{
		internal ShapeAdjustTracker(CellTypeTimerImp timer, ShapeView shape) : base(timer, shape)
		{
		}
	}

	class ShapeSelectTracker : ShapeSelectTrackerImp
	{
		internal ShapeSelectTracker(CellTypeTimerImp timer, ShapeView shape) : base(timer, shape)
		{
		}
	}

	class ShapeViewHost : ShapeViewHostImp
	{
		internal ShapeViewHost(ShapeView shape) : base(shape)
		{
		}

		/// <summary>
		/// Returning false marks hosted shapes as live, interactive views rather than fixed
		/// renderings.
		/// </summary>
		internal override bool IsStatic { get { return false; } }

		internal override ShapeVisual CreateFillVisual(ShapeData.Part part, IShape shape)
		{
			// Fill and line visuals both take base.Scale, so the parts of one shape are drawn at
			// the same scale.
			return ShapeVisualFactory.CreateFill(base.Owner.WorkbookViewBase, part, shape, base.Scale);
		}

		internal override ShapeVisual CreateLineVisual(ShapeData.Part part, IShape shape)
		{
			return ShapeVisualFactory.CreateLine(base.Owner.WorkbookViewBase, part, shape, base.Scale);
		}
	}
}
