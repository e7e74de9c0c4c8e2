/*
 * Resizes shapes by dragging one of their handles. A hit test at begin, or a handle passed in by
 * the caller, stores the grabbed handle. Its position picks the cursor and, on each mouse move or
 * on timer ticks from the fifth on, decides which edges receive the current X/Y deltas before
 * MoveShapes runs with that handle. Begin succeeds only when a handle was hit. Mouse up finishes
 * the base gesture and refreshes the view only when the view's EndUpdateAsync returns true.
 * ClickTracker is a non-draggable variant with a hand cursor that runs the mouse-up logic only for
 * click-end events.
 */
using System;
using System.Threading.Tasks;

internal abstract partial class ShapeResizeTracker : ShapeTracker
{
    /// <summary>
    /// Written by BeginAsync, BeginWithHandleAsync and HitTestShapeAsync; GetCursor and ApplyResize
    /// read its position, so one of those writers must run before the first move.
    /// </summary>
    private HandleHit handle;

    internal ShapeResizeTracker(TrackerHost host, ShapeList shapes) : base(host, shapes)
    {
    }

    internal HandleHit Handle
    {
        get { return handle; }
    }

    private HandlePosition CurrentPosition
    {
        get { return handle.GetPosition(); }
    }

    internal override ShapeCursor GetCursor(MouseEventData args)
    {
        // Corner handles get diagonal cursors and edge handles single-axis ones; any other
        // position falls back to SizeAll.
        switch (CurrentPosition)
        {
            case HandlePosition.TopLeft:
            case HandlePosition.BottomRight:
                return ShapeCursor.SizeNWSE;
            case HandlePosition.TopRight:
            case HandlePosition.BottomLeft:
                return ShapeCursor.SizeNESW;
            case HandlePosition.Top:
            case HandlePosition.Bottom:
                return ShapeCursor.SizeNS;
            case HandlePosition.Left:
            case HandlePosition.Right:
                return ShapeCursor.SizeWE;
            default:
                return ShapeCursor.SizeAll;
        }
    }

    internal override Task<bool> BeginAsync(EventContext context, MouseEventData args)
    {
        HandleHit hit = default;
        ShapeReference shape = default;
        // The hit shape is discarded here; only the handle is kept and decides success.
        HitTester().HitTest(args.GetX(), args.GetY(), args.GetPane(), ref hit, ref shape);
        handle = hit;
        return AsyncHelper.FromResult(!handle.IsNone());
    }

    /// <summary>
    /// Starts a resize from a handle the caller already has, without a hit test; an empty handle
    /// still yields false.
    /// </summary>
    internal Task<bool> BeginWithHandleAsync(EventContext context, HandleHit hit)
    {
        handle = hit;
        return AsyncHelper.FromResult(!handle.IsNone());
    }

    /// <summary>
    /// Unlike BeginAsync, success here means a shape was hit even if no handle was, and the handle
    /// is still stored as a side effect.
    /// </summary>
    internal Task<Tuple<bool, ShapeReference>> HitTestShapeAsync(EventContext context, MouseEventData args)
    {
        HandleHit hit = default;
        ShapeReference shape = default;
        HitTester().HitTest(args.GetX(), args.GetY(), args.GetPane(), ref hit, ref shape);
        handle = hit;
        return AsyncHelper.FromResult(new Tuple<bool, ShapeReference>(shape != null, shape));
    }

    internal override async Task<Tracker> MouseUpAsync(EventContext context, MouseEventData args)
    {
        Tracker result = await AsyncHelper.Ensure(context, base.MouseUpAsync(context, args));
        // The refresh is skipped when EndUpdateAsync returns false.
        if (await AsyncHelper.Ensure(context, GetView().EndUpdateAsync(context)))
        {
            RefreshView();
        }
        return result;
    }

    internal override async Task TimerTickAsync(EventContext context, MouseEventData args, int ticks)
    {
        // Ticks below 5 are ignored; after that each tick scrolls and then reapplies the resize.
        if (ticks >= 5)
        {
            await AutoScroller().ScrollAsync(context, args);
            ApplyResize();
        }
    }

    internal override Task MouseMoveAsync(EventContext context, MouseEventData args)
    {
        return AsyncHelper.EnsureTask(context, UpdateScope.Get(context).RunAsync(new Func<Task>(async () =>
        {
            await AsyncHelper.EnsureTask(context, AutoScroller().UpdateAsync(context, args));
            ApplyResize();
        })));
    }

    internal override bool CanBegin(MouseEventData args)
    {
        return (!GetWorksheet().IsProtected() || GetPermissions().AllowEditObjects()) && GetPermissions().IsEditable();
    }

    internal override Task<Tracker> MouseDownAsync(EventContext context, MouseEventData args)
    {
        Task<Tracker> result = AsyncHelper.Ensure(base.MouseDownAsync(context, args));
        args.SetHandled(true);
        // Unlike the move tracker, mouse down here just ends tracking, with no child tracker
        // handoff.
        AsyncHelper.Ensure(EndTrackingAsync(context));
        return result;
    }

    internal override bool CanContinue(MouseEventData args)
    {
        return GetPermissions().AllowEditObjects() && GetPermissions().IsEditable();
    }

    internal override Task EndAsync(EventContext context, bool cancel)
    {
        // EndTrackingAsync is started through AsyncHelper.Ensure and an already completed task is
        // returned; cancel is not used.
        AsyncHelper.Ensure(EndTrackingAsync(context));
        return AsyncHelper.Completed;
    }

    private void ApplyResize()
    {
        // Edges the handle does not touch stay 0 and a position not listed leaves all four at 0;
        // TopRight with dx 6, dy -3 gives (0, -3, 6, 0).
        int left = 0;
        int top = 0;
        int right = 0;
        int bottom = 0;
        switch (CurrentPosition)
        {
            case HandlePosition.TopLeft:
                left = GetDeltaX();
                top = GetDeltaY();
                break;
            case HandlePosition.BottomRight:
                right = GetDeltaX();
                bottom = GetDeltaY();
                break;
            case HandlePosition.TopRight:
                right = GetDeltaX();
                top = GetDeltaY();
                break;
            case HandlePosition.BottomLeft:
                left = GetDeltaX();
                bottom = GetDeltaY();
                break;
            case HandlePosition.Top:
                top = GetDeltaY();
                break;
            case HandlePosition.Bottom:
                bottom = GetDeltaY();
                break;
            case HandlePosition.Left:
                left = GetDeltaX();
                break;
            case HandlePosition.Right:
                right = GetDeltaX();
                break;
        }
        MoveShapes(left, top, right, bottom, handle);
    }

    /// <summary>
    /// A resize tracker variant that cannot be dragged and shows a hand cursor.
    /// </summary>
    internal abstract class ClickTracker : ShapeResizeTracker
    {
        internal ClickTracker(TrackerHost host, ShapeList shapes) : base(host, shapes)
        {
        }

        internal override bool IsDraggable
        {
            get { return false; }
        }

        internal override ShapeCursor GetCursor(MouseEventData args)
        {
            return ShapeCursor.Hand;
        }

        internal override Task<Tracker> MouseUpAsync(EventContext context, MouseEventData args)
        {
            // Other mouse-up kinds return Tracker.NullResult without calling the resize mouse-up
            // logic.
            if (args.GetEventKind() == EventContext.EventKind.ClickEnd)
            {
                return base.MouseUpAsync(context, args);
            }
            return Tracker.NullResult;
        }
    }
}
