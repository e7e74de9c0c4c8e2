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
  /// products of the scalar primitives as plain loops over Prim.Dyadic. The ScexFns kernels compile
  /// but are not reached: the map from expressions to kernels is not in the code.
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

    /// <summary>
    /// The operators below run as plain loops over Prim.Dyadic and keep no map of compiled
    /// expressions (SxCache entries), so there is nothing to reset.
    /// </summary>
    internal void ReInitSxMap() { }

    /// <summary>
    /// Identity of each scalar function (by DSF) for the reduction of an empty axis; null where the
    /// function has none (DOMAIN ERROR).
    /// </summary>
    static readonly Aval[] identities = {
      new Aval(0), new Aval(0), new Aval(1), new Aval(1), new Aval(1), null, null, new Aval(0),
      new Aval(double.MaxValue), new Aval(-double.MaxValue), new Aval(1), new Aval(true),
      new Aval(false), new Aval(false), new Aval(true), new Aval(false), new Aval(true),
      new Aval(true), new Aval(false), null, null };

    /// <summary>
    /// pfn/[axis] right: the items along the axis are combined right to left.
    /// </summary>
    internal Aval redpfnc(Prim.DSF pfn, Aval right, int axis) {
      if (right.Rank == 0) return right.Clone();
      Aval[] s = Slices(right, axis, out int[] shape);
      if (s.Length == 0) return Fill(identities[(int)pfn] ?? throw new DomainError(), shape);
      return Fold(pfn, s, s.Length);
    }

    /// <summary>
    /// pfn\[axis] right: item j of the result is the reduction of the first j+1 items.
    /// </summary>
    internal Aval scnpfnc(Prim.DSF pfn, Aval right, int axis) {
      if (right.Rank == 0 || right.Nelm == 0) return right.Clone();
      Aval[] s = Slices(right, axis, out _);
      Code.reddim(right, axis, out int n0, out int n1, out int n2);
      Aval z = new Aval(s[0].Type, right.Shape);
      for (int j = 0; j < n1; j++) {
        MoveCs m = new MoveCs(Fold(pfn, s, j + 1), z);
        for (int a = 0; a < n0; a++)
          for (int c = 0; c < n2; c++) m.Move(a * n2 + c, (a * n1 + j) * n2 + c);
      }
      return z;
    }

    /// <summary>
    /// left ∘.pfn right, shape (⍴left),⍴right. XJDPFN passes the left argument (the top of the
    /// stack) first.
    /// </summary>
    internal Aval outerp(Prim.DSF pfn, Aval left, Aval right) {
      int[] shape = left.Shape.Concat(right.Shape).ToArray();
      int nl = left.Nelm, nr = right.Nelm;
      Aval l = new Aval(left.Type, shape), r = new Aval(right.Type, shape);
      MoveCs ml = new MoveCs(left, l), mr = new MoveCs(right, r);
      for (int i = 0; i < nl; i++)
        for (int j = 0; j < nr; j++) {
          ml.Move(i, i * nr + j);
          mr.Move(j, i * nr + j);
        }
      return Prim.Dyadic(apl, pfn, l, r);
    }

    /// <summary>
    /// left leftFn.rightFn right: leftFn/ over rightFn of each row of left with each column of
    /// right; a length of 1 (or a scalar) extends. XPFNDOTPFN passes the left argument (the top of
    /// the stack) first.
    /// </summary>
    internal Aval ippfns(Prim.DSF leftFn, Prim.DSF rightFn, Aval left, Aval right) {
      int[] ls = left.Shape, rs = right.Shape;
      int la = ls.Length == 0 ? 1 : ls[ls.Length - 1], ra = rs.Length == 0 ? 1 : rs[0];
      if (la != ra && la != 1 && ra != 1) throw new LengthError();
      int n = la == 1 ? ra : la;
      int[] shape = ls.Take(Math.Max(ls.Length - 1, 0)).Concat(rs.Skip(1)).ToArray();
      int rows = la == 0 ? Aval.ProdShape(ls.Take(ls.Length - 1).ToArray()) : left.Nelm / la;
      int cols = ra == 0 ? Aval.ProdShape(rs.Skip(1).ToArray()) : right.Nelm / ra;
      Aval[] s = new Aval[n];
      for (int k = 0; k < n; k++) {
        Aval l = new Aval(left.Type, shape), r = new Aval(right.Type, shape);
        MoveCs ml = new MoveCs(left, l), mr = new MoveCs(right, r);
        for (int i = 0; i < rows; i++)
          for (int j = 0; j < cols; j++) {
            ml.Move(i * la + (la == 1 ? 0 : k), i * cols + j);
            mr.Move((ra == 1 ? 0 : k) * cols + j, i * cols + j);
          }
        s[k] = Prim.Dyadic(apl, rightFn, l, r);
      }
      if (n == 0) return Fill(identities[(int)leftFn] ?? throw new DomainError(), shape);
      return Fold(leftFn, s, n);
    }

    /// <summary>
    /// The items of a along axis, each shaped like the result of a reduction (shape).
    /// </summary>
    static Aval[] Slices(Aval a, int axis, out int[] shape) {
      if (axis < 0 || axis >= a.Rank) throw new AxisError();
      shape = a.SplitShape(axis);
      Code.reddim(a, axis, out int n0, out int n1, out int n2);
      Aval[] s = new Aval[n1];
      for (int j = 0; j < n1; j++) {
        s[j] = new Aval(a.Type, shape);
        MoveCs m = new MoveCs(a, s[j]);
        for (int i = 0; i < n0; i++)
          for (int k = 0; k < n2; k++) m.Move((i * n1 + j) * n2 + k, i * n2 + k);
      }
      return s;
    }

    /// <summary>
    /// s[0] pfn s[1] pfn … s[n-1], evaluated right to left.
    /// </summary>
    Aval Fold(Prim.DSF pfn, Aval[] s, int n) {
      Aval z = s[n - 1];
      for (int j = n - 2; j >= 0; j--) z = Prim.Dyadic(apl, pfn, s[j], z);
      return z;
    }

    /// <summary>
    /// The identity of pfn in every item of shape (a reduction over no items).
    /// </summary>
    internal static Aval Identity(Prim.DSF pfn, int[] shape) => Fill(identities[(int)pfn] ?? throw new DomainError(), shape);

    static Aval Fill(Aval item, int[] shape) {
      Aval z = new Aval(item.Type, shape);
      MoveCs m = new MoveCs(item, z);
      for (int i = 0; i < z.Nelm; i++) m.Move(0, i);
      return z;
    }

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
      // n: the window (negative: reversed); m windows along the axis of n1 items, n2 items after it;
      // zs: the result item being reduced; j: the next item of its window.
      internal int n, m, n1, n2, zs, j;

      internal xnwredgstruct() { }

      internal xnwredgstruct(Ser ser) {
        n = ser.GetInt32(nameof(n)); m = ser.GetInt32(nameof(m)); n1 = ser.GetInt32(nameof(n1));
        n2 = ser.GetInt32(nameof(n2)); zs = ser.GetInt32(nameof(zs)); j = ser.GetInt32(nameof(j));
      }

      internal void GetObjectData(Ser ser) {
        ser.AddValue(nameof(n), n); ser.AddValue(nameof(m), m); ser.AddValue(nameof(n1), n1);
        ser.AddValue(nameof(n2), n2); ser.AddValue(nameof(zs), zs); ser.AddValue(nameof(j), j);
      }
    }
  }
}
