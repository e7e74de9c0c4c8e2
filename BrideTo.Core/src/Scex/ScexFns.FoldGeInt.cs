/*
 * Folds r >= rr right to left over pcount0 ints read downward from lfcs.px, giving 1 or 0; for
 * 5,3,2 it is 3>=2 → 1, then 5>=1 → 1. Pushes the result onto zfcs and stores both positions.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    internal static void ScexFn2161(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      var li = lfcs.i;
      var zi = zfcs.i;
      int r, rr;
      int p0 = state.pcount0;
      r = li [ll--];
      rr = r;
      while (--p0 > 0)
      {
        r = li [ll--];
        r = (r >= rr) ? 1 : 0;
        rr = r;
      }
      zi [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
