/// <summary>
/// When the base check __na51d692a2a39900fb89d01f7 passes, 龍 issues the Activate command through
/// the base class.
/// </summary>
internal class CommandSurface : 侗
{
  internal CommandSurface(浽 owner) : base(owner) { }

  protected override void 龍()
  {
    if (base.__na51d692a2a39900fb89d01f7())
      base.__nd3d5aef8d9089b9a45e08a37(CommandId.Activate);
  }
}
