/*
 * Abstract mouse-down data: a handled flag, the pressed button and a Capture operation, all
 * implemented by subclasses.
 */
using System.Runtime.CompilerServices;

internal abstract class MouseDownData
{
	[SpecialName]
	internal abstract bool GetHandled();

	[SpecialName]
	internal abstract void SetHandled(bool value);

	[SpecialName]
	internal abstract 㷜 GetButton();

	internal abstract void Capture();
}
