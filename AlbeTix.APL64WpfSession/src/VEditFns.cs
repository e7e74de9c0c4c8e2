using System;
using System.Linq;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
  internal class VEditFns
  {
    /// <summary>
    /// Returns a single element at a position in the given Aval array
    /// </summary>
    internal static Aval IndexFrom(Aval source, int index)
    {
      // The one-element result is picked, so the caller gets the item itself and not a vector that
      // holds it.
      return IndexFrom(source, new int[] { index }).Pick(0);
    }

    /// <summary>
    /// Returns an array with values at the requested index/indices
    /// </summary>
    internal static Aval IndexFrom(Aval source, int[] indexes)
    {
      // The target is a vector whose length equals the number of indices and whose type category
      // matches the source, whatever the rank of the source.
      Aval target = new Aval(source.TypeCat, new int[] { indexes.Length });

      CopyCs cs = new CopyCs(source);
      CopyCs cdest = new CopyCs(target);

      var copyFn = CopyFns.For(source.Type, target.Type);

      for (int i = 0; i < indexes.Length; ++i) {
        // Only the source position moves; the destination index is left at its start, so it is
        // assumed the copy function moves it forward.
        cs.x = indexes[i];
        cs.count = 1;
        copyFn(cs, cdest);
      }

      if (target.Type == DT.Aval) {
        // Picking items from a nested array may leave only simple items, so the result is demoted
        // to the simplest type that fits.
        target.IpDemote(); // May be all char/integers/doubles
      }

      return target;
    }

    /// <summary>
    /// Inserts the given item at the given index in the target plane's Aval. Target and source must be scalars.
    /// </summary>
    internal static void IndexInto(VEditPlane plane, int index, Aval source)
    {
      IndexInto(ref plane.Aval, ref plane.IsDirty, index, source);
    }

    /// <summary>
    /// Inserts the given item at the given index in the target plane's Aval. Target and source must be scalars.
    /// </summary>
    internal static void IndexInto(ref Aval target, ref bool isCloned, int index, Aval source)
    {
      if (!source.IsSimpleScalar) {
        // A source that is not a simple scalar is wrapped as a single item, so it fills one slot
        // and is not spread across several indices.
        source = new Aval(source);
      }
      IndexInto(ref target, ref isCloned, new int[] { index }, source);
    }

    /// <summary>
    /// Inserts the given items at the given indices in the target plane's Aval
    /// </summary>
    internal static void IndexInto(ref Aval target, ref bool isCloned, int[] indexes, Aval source)
    {

      DTX joinType = DTX.JoinType(source, target);

      // When the source needs a wider type, the coerced result is already a new array; otherwise
      // the target is cloned once, and isCloned stops a second clone on later calls.
      if (!DTX.IsEqual(joinType, target.TypeEx)) {
        isCloned = true;
        target = target.Coerce(joinType);
      }
      else if (!isCloned) {
        isCloned = true;
        target = target.Clone(); // protect the source against modification
      }

      CopyCs cs = new CopyCs(source);
      CopyCs cdest = new CopyCs(target);

      // A single value is repeated into every index, and any other count must match the number of
      // indices or a LengthError is thrown.
      if (source.Nelm == 1) {  // scalar extension
        cs.scalext = true;
      }
      else if (source.Nelm != indexes.Length) {
        throw new LengthError();
      }

      var copyFn = CopyFns.For(source.Type, target.Type);

      for (int i = 0; i < indexes.Length; ++i) {
        cdest.x = indexes[i];
        cs.count = 1;
        copyFn(cs, cdest);
      }

      if (target.Type == DT.Aval) {
        target.IpDemote(); // May be all char/integers/doubles
      }
    }

    internal static bool IsSame(Aval a, Aval b)
    {
      // When both refer to the same object they are equal at once, which also covers the case
      // where both are null.
      if ((object)a == (object)b)
        return true;
      if (a.Type != b.Type)
        return false;
      if (a.Rank != b.Rank)
        return false;
      for (int i = 0; i < a.Rank; ++i)
        if (a.Shape[i] != b.Shape[i])
          return false;

      switch (a.Type) {
        case DT.Zc:
          return a.ZcValues.SequenceEqual(b.ZcValues);
        case DT.Char:
          return a.CharValues.SequenceEqual(b.CharValues);
        case DT.Ucs:
          return a.UcsValues.SequenceEqual(b.UcsValues);
        case DT.String:
          return a.StringValues.SequenceEqual(b.StringValues);
        case DT.Bool:
          // Boolean data is packed, so it is compared with the primitive over Nelm elements and
          // not with a sequence compare.
          return Prim.IsMatchbb.Invoke(a.BoolValues, b.BoolValues, a.Nelm);
        case DT.Int:
          return a.IntValues.SequenceEqual(b.IntValues);
        case DT.Double:
          return a.DoubleValues.SequenceEqual(b.DoubleValues);
        case DT.Aval:
          var aa = a.AvalValues;
          var ab = b.AvalValues;
          int len = aa.Length;
          // The shapes were already found equal above, so both item arrays have the same length.
          for (int i = 0; i < len; ++i)
            if (!IsSame(aa[i], ab[i]))
              return false;
          return true;
        default:
          return false;
      }
    }
  }
}
