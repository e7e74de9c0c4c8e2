/*
 * Runs a left-button drag as a state machine. Mouse-down sets Pressed, each mouse-move sets
 * Dragging and passes the move offsets to the active pane, and mouse-up either hands a drop to
 * CompleteDrag or cancels. Input is ignored unless the button is left and Ⳡ on the view state
 * returns true. The two moved flags latch during a drag and are cleared on cancel.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SpreadsheetGear;

internal abstract partial class MouseDragHandler
{
	/// <summary>
	/// Latches true once a move reports a nonzero horizontal offset; the cancel path of
	/// OnMouseUpAsync clears it.
	/// </summary>
	private bool horizontalMoved;

	private bool verticalMoved;

	private 擌 state;

	private 抶 dragKind;

	protected abstract void CompleteDrag(object sender, MouseUpData args);

	protected abstract void ResetDrag();

	internal MouseDragHandler(廣 owner)
	{
		this.dzq = owner;
		this.SetDragKind(抶.Default);
	}

	[SpecialName]
	internal bool GetHorizontalMoved()
	{
		return this.horizontalMoved;
	}

	[SpecialName]
	internal void SetHorizontalMoved(bool value)
	{
		this.horizontalMoved = value;
	}

	[SpecialName]
	internal bool GetVerticalMoved()
	{
		return this.verticalMoved;
	}

	[SpecialName]
	internal void SetVerticalMoved(bool value)
	{
		this.verticalMoved = value;
	}

	[SpecialName]
	internal 毀 GetActivePane()
	{
		return this.GetPaneContainer().ggm();
	}

	[SpecialName]
	internal 牛 GetPaneContainer()
	{
		// The as cast yields null when the content is not a 牛.
		return (object)this.GetLayout().ⲇ() as 牛;
	}

	[SpecialName]
	internal PaneViewBase GetContent()
	{
		return this.GetLayout().ⲇ();
	}

	[SpecialName]
	internal 澓 GetLayout()
	{
		return this.dzq.娒();
	}

	[SpecialName]
	internal 爂 GetController()
	{
		return this.dzq.寏();
	}

	[SpecialName]
	internal 擌 GetState()
	{
		return this.state;
	}

	[SpecialName]
	internal void SetState(擌 value)
	{
		// The owner is notified only on a real change, so repeated Dragging moves notify once.
		if (this.state != value)
		{
			this.state = value;
			this.dzq.㠀(this.state);
		}
	}

	[SpecialName]
	internal 抶 GetDragKind()
	{
		return this.dragKind;
	}

	[SpecialName]
	internal void SetDragKind(抶 value)
	{
		this.dragKind = value;
	}

	internal async Task OnMouseDownAsync(ᡐ context, object sender, MouseDownData args)
	{
		if (args.GetButton() != 㷜.Left || !this.GetViewState().Ⳡ())
		{
			return;
		}
		// Subclass drag data is reset before the state becomes Pressed.
		this.ResetDrag();
		this.SetState(擌.Pressed);
		args.SetHandled(true);
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, ((コ)this.dzq).㤋(context));
	}

	internal async Task OnMouseMoveAsync(ᡐ context, object sender, MouseMoveData args)
	{
		if (args.GetButton() != 㷜.Left || !this.GetViewState().Ⳡ())
		{
			return;
		}
		// Any left-button move sets Dragging, even if no Pressed state came first.
		this.SetState(擌.Dragging);
		扝 point = args.GetCurrentPoint();
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, ((コ)this.dzq).㤋(context));
		毀 pane = this.GetActivePane();
		// An axis offset is forced to 0 when the pane's check for that axis fails, so that axis
		// cannot latch.
		float horizontal = pane.㤋() ? point.ebf.__nbc987b8a2ef6c371173c3c4c() : 0f;
		float vertical = pane.㢲() ? point.ebf.__nd4fe012e34da90638e4e5613() : 0f;
		float depth = point.ebe;
		bool changed = false;
		// Example: a move of (5,0) latches horizontal and sets changed; a later move of (3,4)
		// latches vertical; after that, changed stays false.
		if (!this.GetHorizontalMoved())
		{
			this.SetHorizontalMoved(horizontal != 0f);
			changed |= this.GetHorizontalMoved();
		}
		if (!this.GetVerticalMoved())
		{
			this.SetVerticalMoved(vertical != 0f);
			changed |= this.GetVerticalMoved();
		}
		// The pane's eya call always runs first; a repeat is scheduled only if it returns true and
		// repeat is enabled.
		if (await pane.eya(context, (double)horizontal, (double)vertical, (double)depth, this) && args.GetRepeatEnabled())
		{
			args.ScheduleRepeat();
		}
		this.dzq.㨖(changed);
		args.SetHandled(true);
	}

	internal async Task OnMouseUpAsync(ᡐ context, object sender, MouseUpData args)
	{
		if (args.GetButton() != 㷜.Left || !this.GetViewState().Ⳡ())
		{
			return;
		}
		bool cancel = true;
		// A release while still Pressed leaves cancel true and takes the reset path.
		if (this.GetState() == 擌.Dragging)
		{
			await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, ((コ)this.dzq).㤋(context));
			bool requireBoth = true;
			// The first pass takes the first pane where both eyt and eyh are true; if none
			// matches, a second pass takes the first pane where either is true. With panes A
			// (true,false) and B (true,true), pass one picks B; with A alone, pass two picks A.
			while (true)
			{
				for (int i = 0; i < ((阷.UIList<毀>)this.GetPaneContainer().ㄌ()).Count; i++)
				{
					毀 pane = ((阷.UIList<毀>)this.GetPaneContainer().ㄌ())[i];
					bool first = pane.eyt();
					bool second = pane.eyh();
					if (requireBoth ? (first && second) : (first || second))
					{
						await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, pane.eya(context, this));
						cancel = false;
						break;
					}
				}
				if (cancel && requireBoth)
				{
					requireBoth = false;
					continue;
				}
				break;
			}
			// The handled flag is set only for a release during Dragging.
			args.SetHandled(true);
		}
		if (cancel)
		{
			this.ResetDrag();
			this.GetActivePane().exz();
			MouseDragHandler handler = this;
			bool moved = false;
			this.SetVerticalMoved(moved);
			handler.SetHorizontalMoved(moved);
			this.SetState(擌.None);
		}
		else
		{
			// On success, state and moved flags are left for CompleteDrag to handle.
			this.CompleteDrag(sender, args);
		}
	}

	[SpecialName]
	private MouseTracker GetViewState()
	{
		return this.dzq.塕();
	}

	[SpecialName]
	internal virtual bool IsActive()
	{
		// True only for Pressed or Dragging.
		擌 current = this.GetState();
		switch (current)
		{
		case 擌.Dragging:
			break;
		default:
			if (current != 擌.Pressed)
			{
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Marks the event handled and returns at once without awaiting anything.
	/// </summary>
	internal virtual Task OnEventAsync(ᡐ context, object sender, SimpleEventData args)
	{
		args.SetHandled(true);
		return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
	}
}
