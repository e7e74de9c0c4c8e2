/// <summary>
/// Passes both constructor arguments unchanged to the 慒 base class.
/// </summary>
internal class HostedListHandler : 慒
{
	internal HostedListHandler(憫 P_0, 牛 P_1)
		: base(P_0, P_1)
	{
	}
}
