/// <summary>
/// Passes both constructor arguments unchanged to the 恇 base class.
/// </summary>
internal class HostedOptionsHandler : 恇
{
	internal HostedOptionsHandler(憫 P_0, 㚏 P_1)
		: base(P_0, P_1)
	{
	}
}
