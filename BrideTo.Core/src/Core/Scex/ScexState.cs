/*
 * Holds mutable state tied to an Apl: two flags, four counters and three ScexFcs objects, with
 * text output through Debug.WriteLine.
 */
using BrideTo.Base;
using System.Diagnostics;

namespace BrideTo.Core.Scex {
  internal class ScexState {
    public Apl Apl;
    public bool blowup;
    public int pcount0;
    public int pcount1;
    public int pcount2;
    public int pcount3;
    public bool ipfnR;
    internal ScexFcs lfcs = new ScexFcs();
    internal ScexFcs rfcs = new ScexFcs();
    internal ScexFcs zfcs = new ScexFcs();

    public ScexState(Apl apl) {
      this.Apl = apl;
    }

    /// <summary>
    /// Resets only the three ScexFcs objects and the four counters, while Apl, blowup and ipfnR
    /// keep their current values.
    /// </summary>
    public void Clear() {
      lfcs.Clear();
      rfcs.Clear();
      zfcs.Clear();
      pcount3 = pcount2 = pcount1 = pcount0 = 0;
    }

    public void WriteLine(string s) {
      Debug.WriteLine(s);
    }
  }
}
