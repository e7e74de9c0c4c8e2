/*
 * Abstract mouse-up data: the release point, a handled flag, capture state and the button.
 */
using System.Runtime.CompilerServices;

internal abstract class MouseUpData
{
	[SpecialName]
	internal abstract 扝 GetPoint();

	[SpecialName]
	internal abstract bool GetHandled();

	[SpecialName]
	internal abstract void SetHandled(bool value);

	[SpecialName]
	internal abstract bool GetIsCaptured();

	[SpecialName]
	internal abstract 㷜 GetButton();

	/// <summary>
	/// isPrimary is fixed here and is readonly afterwards.
	/// </summary>
	internal MouseUpData(bool isPrimary)
	{
		this.isPrimary = isPrimary;
	}

	internal readonly bool isPrimary;
}
