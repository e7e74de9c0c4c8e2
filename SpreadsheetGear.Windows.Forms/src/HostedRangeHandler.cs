/// <summary>
/// Passes both constructor arguments unchanged to the 惹 base class.
/// </summary>
internal class HostedRangeHandler : 惹
{
	internal HostedRangeHandler(憫 P_0, SelectionController P_1)
		: base(P_0, P_1)
	{
	}
}
