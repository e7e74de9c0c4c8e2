/*
 * Reads two bools from lfcs.px with stride inc1 + 1 and pushes the second minus the first as an
 * int, under checked arithmetic, onto zfcs, then stores both advanced positions.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    internal static void ScexFn2185(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.b;
      var zi = zfcs.i;
      int r;
      bool r1, r2;
      r1 = li [ll]; ll += inc;
      r2 = r1;
      r1 = li [ll]; ll += inc;
      r = checked (Prim.ToInt (r1) - Prim.ToInt (r2));
      zi [zz++] = r;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
