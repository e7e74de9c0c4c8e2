/*
 * Sends a command to a target view fetched asynchronously from the layout's content, then waits
 * for the target to handle it. For 㭭 commands it then passes the command to the view-state
 * tracker. Only the owner is stored; every other accessor reads its value fresh through the owner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SpreadsheetGear;

internal partial class CommandRunner
{
	internal CommandRunner(廣 owner)
	{
		this.dyo = owner;
	}

	[SpecialName]
	internal MouseTracker GetViewState()
	{
		return this.GetOwner().塕();
	}

	[SpecialName]
	internal 浽 GetSettings()
	{
		return this.GetOwner().奠();
	}

	[SpecialName]
	internal PaneViewBase GetContent()
	{
		return this.GetLayout().ⲇ();
	}

	[SpecialName]
	internal 澓 GetLayout()
	{
		return this.GetOwner().娒();
	}

	[SpecialName]
	internal 廣 GetOwner()
	{
		return this.dyo;
	}

	internal void Reset()
	{
	}

	internal async Task RunCommandAsync(ᡐ context, 㭭 command)
	{
		// The target is fetched again on every call, so a change of content between commands is
		// picked up.
		忮 target = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<忮>(context, this.GetTargetAsync(context));
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, target.doz(context, command));
		// The tracker is updated only after the target's task finishes; if that await throws, this
		// step is skipped.
		this.GetViewState().etr(command);
	}

	/// <summary>
	/// Unlike the 㭭 overload, this one does not pass the command to the view-state tracker.
	/// </summary>
	internal async Task ApplyCommandAsync(ᡐ context, 㯆 command)
	{
		忮 target = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<忮>(context, this.GetTargetAsync(context));
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, target.dor(context, command));
	}

	internal async Task ApplyCommandAsync(ᡐ context, 㭭 command)
	{
		忮 target = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<忮>(context, this.GetTargetAsync(context));
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, target.dor(context, command));
		this.GetViewState().etr(command);
	}

	private Task<忮> GetTargetAsync(ᡐ context)
	{
		return this.GetContent().__n0f2e93d0abc8becb5d4f6357(context);
	}
}
