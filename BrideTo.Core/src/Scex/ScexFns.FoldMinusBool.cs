/*
 * Reads bools forward from lfcs.px with stride inc1 + 1, converting each via Prim.ToInt, and
 * pushes one int onto zfcs. Reads pcount0 + 1 elements, or two when pcount0 is below 1.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    internal static void ScexFn2187(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.b;
      var zi = zfcs.i;
      int r, rr;
      int r1, r2;
      int p0 = state.pcount0;
      r1 = Prim.ToInt (li [ll]); ll += inc;
      r2 = r1;
      r1 = Prim.ToInt (li [ll]); ll += inc;
      r = checked (r1 - r2);
      rr = r;
      while (--p0 > 0)
      {
        r1 = Prim.ToInt (li [ll]); ll += inc;
        r2 = r1;
        // Each new element minus the running result, so a,b,c gives c - (b - a); checked
        // arithmetic throws on int overflow.
        r = checked (r2 - rr);
        rr = r;
      }
      zi [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
