/// <summary>
/// Passes both constructor arguments unchanged to the 橜 base class.
/// </summary>
internal class ViewColumnsHandler : 橜
{
	internal ViewColumnsHandler(MouseTracker P_0, 牛 P_1)
		: base(P_0, P_1)
	{
	}
}
