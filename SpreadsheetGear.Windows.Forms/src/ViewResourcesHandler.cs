/// <summary>
/// Passes its single constructor argument unchanged to the 柭 base class.
/// </summary>
internal class ViewResourcesHandler : 柭
{
	internal ViewResourcesHandler(MouseTracker P_0)
		: base(P_0)
	{
	}
}
