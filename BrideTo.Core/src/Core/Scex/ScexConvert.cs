namespace BrideTo.Core.Scex {
  /// <summary>
  /// The element conversions of Prim in the form the ScexFns kernels call them (x.ToDouble()).
  /// </summary>
  internal static class ScexConvert {
    internal static double ToDouble(this bool b) => Prim.ToDouble(b);
    internal static double ToDouble(this int i) => Prim.ToDouble(i);
    internal static int ToInt(this bool b) => Prim.ToInt(b);
    internal static bool ToBool(this int i) => Prim.ToBool(i);
    internal static bool ToBool(this double d) => Prim.ToBool(d);
  }
}
