using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Sums ints read forward from lfcs.px with stride inc1 + 1 in double, passing each partial sum
    /// through Num.Check, and pushes the double total onto zfcs. Reads pcount0 + 1 elements, or two
    /// when pcount0 is below 1.
    /// </summary>
    internal static void ScexFn2182(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.i;
      var zd = zfcs.d;
      double r, rr;
      int r1, r2;
      int p0 = state.pcount0;
      r1 = li [ll]; ll += inc;
      r2 = r1;
      r1 = li [ll]; ll += inc;
      r = Num.Check ((double)r1 + (double)r2);
      rr = r;
      while (--p0 > 0)
      {
        r1 = li [ll]; ll += inc;
        r2 = r1;
        r = Num.Check ((double)r2 + rr);
        rr = r;
      }
      zd [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
