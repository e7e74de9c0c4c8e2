/*
 * Other wraps a single OType value and shows it through that value's ToString.
 */
using AlbeTix.Member;

namespace BrideTo.Data
{
  public class Other
  {
    public OType OType { get; }

    public Other(OType otype)
    {
      this.OType = otype;
    }

    public override string ToString()
    {
      return this.OType.ToString();
    }
  }
}
