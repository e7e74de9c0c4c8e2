using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    internal static void ScexFn2188(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.b;
      var zd = zfcs.d;
      double r, rr;
      double r1, r2;
      int p0 = state.pcount0;
      r1 = Prim.ToDouble (li [ll]); ll += inc;
      r2 = r1;
      r1 = Prim.ToDouble (li [ll]); ll += inc;
      r = Num.Check (r1 - r2);
      rr = r;
      while (--p0 > 0)
      {
        r1 = Prim.ToDouble (li [ll]); ll += inc;
        r2 = r1;
        // Each new element minus the running result, so a,b,c gives c - (b - a); every step passes
        // through Num.Check.
        r = Num.Check (r2 - rr);
        rr = r;
      }
      zd [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
