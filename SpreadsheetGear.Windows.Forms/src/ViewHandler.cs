/// <summary>
/// Passes its single constructor argument unchanged to the 昰 base class.
/// </summary>
internal class ViewHandler : 昰
{
	internal ViewHandler(MouseTracker P_0)
		: base(P_0)
	{
	}
}
