/*
 * Abstract mouse-move data: start and current points, capture state, the button, a handled setter
 * and a repeat flag.
 */
using System.Runtime.CompilerServices;

internal abstract class MouseMoveData
{
	[SpecialName]
	internal abstract 扝 GetStartPoint();

	[SpecialName]
	internal abstract 扝 GetCurrentPoint();

	[SpecialName]
	internal abstract bool GetIsCaptured();

	[SpecialName]
	internal abstract void SetHandled(bool value);

	[SpecialName]
	internal abstract bool GetRepeatEnabled();

	[SpecialName]
	internal abstract 㷜 GetButton();

	/// <summary>
	/// MouseDragHandler calls this only when the pane reports true and GetRepeatEnabled is true.
	/// </summary>
	internal abstract void ScheduleRepeat();
}
