using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Folds OR over pcount0 doubles (at least one) read downward from lfcs.px, each through
    /// Prim.ToBool, so one true input makes it true. Pushes the bool onto zfcs and stores both
    /// advanced positions.
    /// </summary>
    internal static void ScexFn2168(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      var ld = lfcs.d;
      var zb = zfcs.b;
      bool r, rr;
      int p0 = state.pcount0;
      r = Prim.ToBool(ld [ll--]);
      rr = r;
      while (--p0 > 0)
      {
        r = Prim.ToBool(ld [ll--]);
        r = r | rr;
        rr = r;
      }
      zb [zz++] = rr;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
