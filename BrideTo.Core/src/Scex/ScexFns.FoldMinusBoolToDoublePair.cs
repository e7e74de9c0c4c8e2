using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Reads two bools from lfcs.px with stride inc1 + 1, converts each via Prim.ToInt, and pushes
    /// the second minus the first, passed through Num.Check, onto zfcs as a double, then stores
    /// both positions.
    /// </summary>
    internal static void ScexFn2186(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.b;
      var zd = zfcs.d;
      double r;
      bool r1, r2;
      r1 = li [ll]; ll += inc;
      r2 = r1;
      r1 = li [ll]; ll += inc;
      r = Num.Check (Prim.ToInt (r1) - Prim.ToInt (r2));
      zd [zz++] = r;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
