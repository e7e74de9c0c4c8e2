namespace BrideTo.Core {
  /// <summary>
  /// Cursor of one argument (lfcs, rfcs) or of the result (zfcs) of the scalar executor. The
  /// ScexFns kernels read their start position from px, walk the buffer of the argument's type
  /// with the strides inc1 (step minus one inside a run), inc2 (after each run) and inc3 (after
  /// each outer pass), and store the position they reach back into px.
  /// </summary>
  internal class ScexFcs {
    internal int px;
    internal int inc1;
    internal int inc2;
    internal int inc3;
    internal BoolArray b;
    internal double[] d;
    internal int[] i;
    internal char[] c;
    internal byte[] z;
    /// <summary>
    /// Element type of the buffer in use.
    /// </summary>
    internal DT type;

    /// <summary>
    /// Drops the buffers and resets position and strides.
    /// </summary>
    internal void Clear() {
      px = inc1 = inc2 = inc3 = 0;
      b = null;
      d = null;
      i = null;
      c = null;
      z = null;
      type = default;
    }
  }
}
