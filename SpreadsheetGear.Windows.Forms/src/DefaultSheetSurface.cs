/// <summary>
/// Adds nothing to its base; it only hands the owner to the base constructor.
/// </summary>
internal class DefaultSheetSurface : 泋
{
  internal DefaultSheetSurface(浽 owner) : base(owner) { }
}
