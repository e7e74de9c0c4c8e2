/*
 * Folds right to left over pcount0 doubles (at least one) read downward from lfcs.px, giving 1
 * when Num.qctcomp with apl.QuadCT returns below zero for the lower element against the running
 * result, else 0, and pushes it onto zfcs.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    internal static void ScexFn2150(ScexState state)
    {
      var apl = state.Apl;
      var qct = apl.QuadCT;
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      var ld = lfcs.d;
      var zd = zfcs.d;
      double r, rr;
      int p0 = state.pcount0;
      r = ld [ll--];
      rr = r;
      while (--p0 > 0)
      {
        r = ld [ll--];
        r = Num.qctcomp(r, rr, qct) < 0 ? 1 : 0;
        rr = r;
      }
      zd [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
