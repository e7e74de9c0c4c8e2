using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Reads two doubles from lfcs.px with stride inc1 + 1 and pushes the second minus the first,
    /// passed through Num.Check, onto zfcs, then stores both advanced positions.
    /// </summary>
    internal static void ScexFn2193(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var ld = lfcs.d;
      var zd = zfcs.d;
      double r;
      double r1, r2;
      r1 = ld [ll]; ll += inc;
      r2 = r1;
      r1 = ld [ll]; ll += inc;
      r = Num.Check (r1 - r2);
      zd [zz++] = r;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
