using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Folds NAND right to left over pcount0 ints (at least one) read downward from lfcs.px, each
    /// through Prim.ToBool, with the lower element as the left operand. Pushes the bool onto zfcs
    /// and stores both positions.
    /// </summary>
    internal static void ScexFn2172(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      var li = lfcs.i;
      var zb = zfcs.b;
      bool r, rr;
      int p0 = state.pcount0;
      r = Prim.ToBool(li [ll--]);
      rr = r;
      while (--p0 > 0)
      {
        r = Prim.ToBool(li [ll--]);
        r = !(r & rr);
        rr = r;
      }
      zb [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
