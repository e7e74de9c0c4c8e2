using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Folds NAND right to left over pcount0 bools (at least one) read downward from lfcs.px, with
    /// the lower element as the left operand; true,true,true gives true. Pushes the bool onto zfcs.
    /// </summary>
    internal static void ScexFn2170(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      var lb = lfcs.b;
      var zb = zfcs.b;
      bool r, rr;
      int p0 = state.pcount0;
      r = lb [ll--];
      rr = r;
      while (--p0 > 0)
      {
        r = lb [ll--];
        r = !(r & rr);
        rr = r;
      }
      zb [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
