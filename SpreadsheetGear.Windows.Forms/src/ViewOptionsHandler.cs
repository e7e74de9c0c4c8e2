/// <summary>
/// Passes both constructor arguments unchanged to the 旗 base class.
/// </summary>
internal class ViewOptionsHandler : 旗
{
	internal ViewOptionsHandler(MouseTracker P_0, 㚏 P_1)
		: base(P_0, P_1)
	{
	}
}
