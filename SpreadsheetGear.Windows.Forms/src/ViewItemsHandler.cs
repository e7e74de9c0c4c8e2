/// <summary>
/// Passes both constructor arguments unchanged to the 棸 base class.
/// </summary>
internal class ViewItemsHandler : 棸
{
	internal ViewItemsHandler(MouseTracker P_0, 牛 P_1)
		: base(P_0, P_1)
	{
	}
}
