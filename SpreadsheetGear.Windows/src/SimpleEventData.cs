/*
 * Abstract event data with only a handled flag, which OnEventAsync sets.
 */
using System.Runtime.CompilerServices;

internal abstract class SimpleEventData
{
	[SpecialName]
	internal abstract bool GetHandled();

	[SpecialName]
	internal abstract void SetHandled(bool value);
}
