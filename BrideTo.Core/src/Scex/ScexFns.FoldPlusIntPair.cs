using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {

    /// <summary>
    /// Reads two ints from lfcs.px with stride inc1 + 1 and pushes their sum onto zfcs under
    /// checked arithmetic, which throws on overflow, then stores both positions.
    /// </summary>
    internal static void ScexFn2179(ScexState state)
    {
      var lfcs = state.lfcs;
      var zfcs = state.zfcs;
      int ll = lfcs.px;
      int zz = zfcs.px;
      int inc = lfcs.inc1 + 1;
      var li = lfcs.i;
      var zi = zfcs.i;
      int r;
      int r1, r2;
      r1 = li [ll]; ll += inc;
      r2 = r1;
      r1 = li [ll]; ll += inc;
      r = checked (r1 + r2);
      zi [zz++] = r;
      lfcs.px = ll;
      zfcs.px = zz;
    }
  }
}
