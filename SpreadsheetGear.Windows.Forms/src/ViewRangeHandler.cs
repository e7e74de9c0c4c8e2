/// <summary>
/// Passes both constructor arguments unchanged to the 朻 base class.
/// </summary>
internal class ViewRangeHandler : 朻
{
	internal ViewRangeHandler(MouseTracker P_0, SelectionController P_1)
		: base(P_0, P_1)
	{
	}
}
