/*
 * Drag-moves a set of shapes: each mouse move, and each timer tick from the fifth on, updates the
 * auto-scroller and then shifts the shapes by the current X/Y delta without changing their size.
 * BeginAsync always returns false. A mouse down ends tracking and, if a child tracker exists,
 * returns it in place of the base result. Starting needs an editable sheet that is either
 * unprotected or allows object edits, while continuing always needs object edits allowed.
 */
using System;
using System.Threading.Tasks;

internal abstract class ShapeMoveTracker : ShapeTracker
{
    internal ShapeMoveTracker(TrackerHost host, ShapeList shapes) : base(host, shapes)
    {
    }

    internal override ShapeCursor GetCursor(MouseEventData args)
    {
        return ShapeCursor.SizeAll;
    }

    internal override Task<bool> BeginAsync(EventContext context, MouseEventData args)
    {
        return AsyncHelper.FromResult(false);
    }

    internal override async Task<Tracker> MouseUpAsync(EventContext context, MouseEventData args)
    {
        Tracker result = await AsyncHelper.Ensure(context, base.MouseUpAsync(context, args));
        RefreshView();
        return result;
    }

    internal override async Task TimerTickAsync(EventContext context, MouseEventData args, int ticks)
    {
        // Ticks below 5 are ignored; from then on every tick scrolls first and then reapplies the
        // move, so the shapes follow the scrolled view.
        if (ticks >= 5)
        {
            await AsyncHelper.EnsureTask(context, AutoScroller().ScrollAsync(context, args));
            ApplyMove();
        }
    }

    internal override Task MouseMoveAsync(EventContext context, MouseEventData args)
    {
        return AsyncHelper.EnsureTask(context, UpdateScope.Get(context).RunAsync(new Func<Task>(async () =>
        {
            await AsyncHelper.EnsureTask(context, AutoScroller().UpdateAsync(context, args));
            ApplyMove();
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
        // Read before tracking is ended; the child tracker is activated only when this gesture
        // made no move.
        bool notMoved = !HasMoved();
        AsyncHelper.Ensure(EndTrackingAsync(context));
        if (GetChildTracker() != null)
        {
            if (notMoved)
            {
                IClickTarget target = GetChildTracker() as IClickTarget;
                if (target != null)
                {
                    target.Activate();
                }
            }
            // The child tracker replaces the base result and is then cleared, so this tracker no
            // longer holds it.
            result = AsyncHelper.FromResult(GetChildTracker());
            SetChildTracker(null);
        }
        return result;
    }

    internal override bool CanContinue(MouseEventData args)
    {
        return GetPermissions().AllowEditObjects() && GetPermissions().IsEditable();
    }

    internal override async Task EndAsync(EventContext context, bool cancel)
    {
        await AsyncHelper.EnsureTask(context, EndTrackingAsync(context));
        if (GetChildTracker() != null)
        {
            await AsyncHelper.EnsureTask(context, GetChildTracker().EndAsync(context, cancel));
            SetChildTracker(null);
        }
    }

    private void ApplyMove()
    {
        // The same deltas fill both pairs, so all edges shift equally: dx 10, dy -4 gives (10, -4,
        // 10, -4).
        MoveShapes(GetDeltaX(), GetDeltaY(), GetDeltaX(), GetDeltaY(), HandleHit.None);
    }
}
