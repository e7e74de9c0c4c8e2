/*
 * Abstract event data whose only state is a readable and settable handled flag.
 */
using System.Runtime.CompilerServices;

internal abstract class HandledEventData
{
	[SpecialName]
	internal abstract bool GetHandled();

	[SpecialName]
	internal abstract void SetHandled(bool value);
}
