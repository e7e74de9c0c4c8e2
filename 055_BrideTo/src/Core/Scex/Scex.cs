using System.Reflection;

namespace BrideTo.Core.Scex {
  /// <summary>
  /// A compiled kernel of the scalar executor: one ScexFnNNN method of BrideTo.Scex.ScexFns.
  /// </summary>
  internal delegate void ScexFn(ScexState state);

  /// <summary>
  /// Operation codes of a compiled scalar expression (SxCache.prog); negative entries stand for
  /// operands.
  /// </summary>
  internal enum SX { }

  /// <summary>
  /// The scalar executor of one interpreter (Apl.Scex): runs reductions, scans, outer and inner
  /// products of the scalar primitives through the ScexFns kernels.
  /// </summary>
  internal partial class Scex {
    readonly Apl apl;

    internal Scex(Apl apl) {
      this.apl = apl;
    }

    /// <summary>
    /// True once the kernels (the ScexFnNNN methods) are part of the build; Gen can then compile
    /// the predefined expressions against them.
    /// </summary>
    internal static bool AreScexOpsDefined() {
      foreach (MethodInfo m in typeof(BrideTo.Scex.ScexFns).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)) {
        if (m.Name.StartsWith("ScexFn")) return true;
      }
      return false;
    }

    // The compiler of scalar expressions and its map of SxCache entries come with the operators
    // (issue 7: parser tables and code generation).
    internal void ReInitSxMap() => throw new NotImplementedException("Scex.ReInitSxMap");

    internal Aval redpfnc(Prim.DSF pfn, Aval right, int axis) => throw new NotImplementedException("Scex.redpfnc");

    internal Aval scnpfnc(Prim.DSF pfn, Aval right, int axis) => throw new NotImplementedException("Scex.scnpfnc");

    internal Aval outerp(Prim.DSF pfn, Aval right, Aval left) => throw new NotImplementedException("Scex.outerp");

    internal Aval ippfns(Prim.DSF leftFn, Prim.DSF rightFn, Aval right, Aval left) => throw new NotImplementedException("Scex.ippfns");

    /// <summary>
    /// One compiled scalar expression: its key, its program, the kernel that runs it, and the next
    /// entry of the chain.
    /// </summary>
    internal class SxCache {
      internal long key;
      internal SX[] prog;
      internal ScexFn fn;
      internal SxCache next;
      /// <summary>
      /// Name of the kernel method, e.g. "ScexFn776".
      /// </summary>
      internal string name;
    }

    /// <summary>
    /// Loop state of a generalized n-wise reduction (XNWREDGI/XNWREDGL), kept in the state
    /// indicator and saved with the workspace.
    /// </summary>
    internal class xnwredgstruct {
      internal xnwredgstruct() { }

      internal xnwredgstruct(Ser ser) { }

      internal void GetObjectData(Ser ser) { }
    }
  }
}
