/// <summary>
/// Passes both constructor arguments unchanged to the 楑 base class.
/// </summary>
internal class ViewCellsHandler : 楑
{
	internal ViewCellsHandler(MouseTracker P_0, 牛 P_1)
		: base(P_0, P_1)
	{
	}
}
