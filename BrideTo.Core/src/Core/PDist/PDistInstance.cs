/*
 * Pairs a named random source and its named seed with a named distribution, kept as a dynamic
 * object alongside its Type.
 */
using System;

namespace BrideTo.Core.PDist {
  public class PDistInstance {
    public string rSrcName { get; set; }
    public Random rSrc { get; set; }
    public string rSeedName { get; set; }
    public int rSeed { get; set; }
    public string pDistName { get; set; }
    public Type distType { get; set; }
    public dynamic dist { get; set; }
  }
}
