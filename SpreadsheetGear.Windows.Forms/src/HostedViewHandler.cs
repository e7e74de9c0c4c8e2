/// <summary>
/// Passes its single constructor argument unchanged to the 悠 base class.
/// </summary>
internal class HostedViewHandler : 悠
{
	internal HostedViewHandler(憫 P_0)
		: base(P_0)
	{
	}
}
