/*
 * Copies n elements between two Aval arrays along independent strides, converting the element type
 * where the pair of storage types allows it. WCopyStretch is the entry point: when n is greater
 * than zero it picks a routine from WcsTable by source type (row) and target type (column) and
 * passes its arguments on unchanged. Most table cells are typed loops that fetch both underlying
 * arrays once and then step both indices. Cells marked Wcsgg fall back to WCopy1Item for each
 * element, and unsupported pairs land on Wcsxx, which throws NonceError. The only shared state is
 * the static dispatch table, whose order must match the DT enum.
 */
namespace BrideTo.Core;

using System.Diagnostics;
using BrideTo.Data;

/// <summary>
/// Holds only static members, and every copy routine shares the WcsFn signature so that it can sit
/// in the dispatch table. The caller must keep every visited index, start + k*stride for k from 0
/// to n-1, inside both arrays.
/// </summary>
internal class CopyStretch
{
  //  H E T E R O G E N O U S   C A S E S

  internal static void Wcsbb(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    // Debug.Assert runs only in debug builds, so release builds rely on the table lookup having
    // chosen the matching routine. Each pass copies one element and then advances each index by
    // its own stride: with iT=0, iTs=2, iS=5, iSs=-1 and n=3 it writes tgt[0]=src[5],
    // tgt[2]=src[4] and tgt[4]=src[3].
    Debug.Assert(tgt.Type == DT.Bool && src.Type == DT.Bool);
    BoolArray tva = tgt.BoolValues;
    BoolArray sva = src.BoolValues;
    // A zero or negative n copies nothing; n is a by-value parameter, so counting it down does not
    // affect the caller.
    while (n > 0)
    {
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsbd(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Double && src.Type == DT.Bool);
    double[] tva = tgt.DoubleValues;
    BoolArray sva = src.BoolValues;
    while (n > 0)
    {
      // Each bool is read through BoolArray.GetInt, and the result is stored in the double slot.
      tva[iT] = sva.GetInt(iS);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsba(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Bool);
    AvalArray tva = tgt.AvalValues;
    BoolArray sva = src.BoolValues;
    while (n > 0)
    {
      // Booleans become Aval objects through Aval.Const, the same call used in the Bool branch of
      // WCopy1Item.
      tva[iT] = Aval.Const(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsbi(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Int && src.Type == DT.Bool);
    int[] tva = tgt.IntValues;
    BoolArray sva = src.BoolValues;
    while (n > 0)
    {
      // True maps to 1 and false to 0, matching the Bool-to-Int branch of WCopy1Item.
      tva[iT] = sva[iS] ? 1 : 0;
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcszz(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Zc && src.Type == DT.Zc);
    byte[] tva = tgt.ZcValues;
    byte[] sva = src.ZcValues;
    while (n > 0)
    {
      // Zc data lives in byte arrays, so this is a plain byte-for-byte strided copy.
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcszc(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Char && src.Type == DT.Zc);
    char[] tva = tgt.CharValues;
    byte[] sva = src.ZcValues;
    while (n > 0)
    {
      // Each byte is converted through Chars.ToChar; Wcszu does the same through Chars.ToUcs for a
      // uint target.
      tva[iT] = Chars.ToChar(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcszu(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Ucs && src.Type == DT.Zc);
    uint[] tva = tgt.UcsValues;
    byte[] sva = src.ZcValues;
    while (n > 0)
    {
      tva[iT] = Chars.ToUcs(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsza(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Zc);
    AvalArray tva = tgt.AvalValues;
    byte[] sva = src.ZcValues;
    while (n > 0)
    {
      // Each element gets its own new Aval, as in the other scalar-to-Aval routines except the
      // Bool one, while Wcsaa copies existing Aval references instead.
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcscc(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Char && src.Type == DT.Char);
    char[] tva = tgt.CharValues;
    char[] sva = src.CharValues;
    while (n > 0)
    {
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcscu(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Ucs && src.Type == DT.Char);
    uint[] tva = tgt.UcsValues;
    char[] sva = src.CharValues;
    while (n > 0)
    {
      // Chars.ToUcs is used for char sources here and for byte sources in Wcszu.
      tva[iT] = Chars.ToUcs(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsca(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Char);
    AvalArray tva = tgt.AvalValues;
    char[] sva = src.CharValues;
    while (n > 0)
    {
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsss(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.String && src.Type == DT.String);
    string[] tva = tgt.StringValues;
    string[] sva = src.StringValues;
    while (n > 0)
    {
      // String references are copied, not their characters.
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcssa(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.String);
    AvalArray tva = tgt.AvalValues;
    string[] sva = src.StringValues;
    while (n > 0)
    {
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsdd(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Double && src.Type == DT.Double);
    double[] tva = tgt.DoubleValues;
    double[] sva = src.DoubleValues;
    while (n > 0)
    {
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsda(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Double);
    AvalArray tva = tgt.AvalValues;
    double[] sva = src.DoubleValues;
    while (n > 0)
    {
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsgg(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    // Generic path for the table cells that have no typed loop: Int to Bool, Double to Bool or
    // Int, and any Aval source with a non-Aval target. The conversion is decided per element, so a
    // failure leaves earlier elements already written: copying Int values 1, 0, 2 into Bool slots
    // sets two slots and then throws NonceError on the third.
    while (n > 0)
    {
      WCopy1Item(tgt, iT, src, iS);
      iT += iTs;
      iS += iSs;
      n--;
    }
  }

  internal static void Wcsaa(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Aval);
    AvalArray tva = tgt.AvalValues;
    AvalArray sva = src.AvalValues;
    while (n > 0)
    {
      // References are copied, so afterwards the target and source slots point at the same Aval
      // objects.
      tva[iT] = sva[iS];
      iT += iTs;
      iS += iSs;
      n--;
    }
  }

  internal static void Wcsid(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Double && src.Type == DT.Int);
    double[] tva = tgt.DoubleValues;
    int[] sva = src.IntValues;
    while (n > 0)
    {
      // Every int is exactly representable as a double, so this widening loses nothing.
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsia(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Int);
    AvalArray tva = tgt.AvalValues;
    int[] sva = src.IntValues;
    while (n > 0)
    {
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsii(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(src.Type == DT.Int && src.Type == DT.Int);
    int[] tva = tgt.IntValues;
    int[] sva = src.IntValues;
    while (n > 0)
    {
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsiu(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Ucs && src.Type == DT.Int);
    uint[] tva = tgt.UcsValues;
    int[] sva = src.IntValues;
    while (n > 0)
    {
      // In an unchecked context the cast wraps negative ints, so -1 becomes 4294967295.
      tva[iT] = (uint)sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsui(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Int && src.Type == DT.Ucs);
    int[] tva = tgt.IntValues;
    uint[] sva = src.UcsValues;
    while (n > 0)
    {
      // In an unchecked context a value above int.MaxValue wraps negative, so 4294967295 becomes
      // -1.
      tva[iT] = (int)sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsuu(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(src.Type == DT.Ucs && src.Type == DT.Ucs);
    uint[] tva = tgt.UcsValues;
    uint[] sva = src.UcsValues;
    while (n > 0)
    {
      tva[iT] = sva[iS];
      iT += iTs; iS += iSs; n--;
    }
  }

  internal static void Wcsua(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
  {
    Debug.Assert(tgt.Type == DT.Aval && src.Type == DT.Ucs);
    AvalArray tva = tgt.AvalValues;
    uint[] sva = src.UcsValues;
    while (n > 0)
    {
      tva[iT] = new Aval(sva[iS]);
      iT += iTs; iS += iSs; n--;
    }
  }

  /// <summary>
  /// Fills every unsupported cell of the table and throws without touching either array.
  /// </summary>
  internal static void Wcsxx(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n)
      => throw new NonceError();

  //  S U P P O R T   F U N C T I O N S

  internal delegate void WcsFn(Aval tgt, int iT, int iTs,
      Aval src, int iS, int iSs,
      int n);

  // ****** THIS MUST BE IN SYNC WITH DT ENUM *********

  private static readonly CopyStretch.WcsFn[,] WcsTable =
  {
    //            tgt: ZZ          CC          UU          SS          BB          II          DD          AA
    //  src
    /* ZZ */  { Wcszz,      Wcszc,      Wcszu,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsza, },
    /* CC */  { Wcsxx,      Wcscc,      Wcscu,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsca, },
    /* UU */  { Wcsxx,      Wcsxx,      Wcsuu,      Wcsxx,      Wcsxx,      Wcsui,      Wcsxx,      Wcsua, },
    /* SS */  { Wcsxx,      Wcsxx,      Wcsxx,      Wcsss,      Wcsxx,      Wcsxx,      Wcsxx,      Wcssa, },
    /* BB */  { Wcsxx,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsbb,      Wcsbi,      Wcsbd,      Wcsba, },
    /* II */  { Wcsxx,      Wcsxx,      Wcsiu,      Wcsxx,      Wcsgg,      Wcsii,      Wcsid,      Wcsia, },
    /* DD */  { Wcsxx,      Wcsxx,      Wcsxx,      Wcsxx,      Wcsgg,      Wcsgg,      Wcsdd,      Wcsda, },
    /* AA */  { Wcsgg,      Wcsgg,      Wcsgg,      Wcsgg,      Wcsgg,      Wcsgg,      Wcsgg,      Wcsaa, },
  };

  /// <summary>
  /// Copies and converts one element, switching first on the source type (held in tct) and then on
  /// the target type (inCt). Pick* methods read the source element at iS as the requested type, and
  /// the target is written through its typed array. Unlisted pairs throw NonceError before the
  /// target slot is written. Some pairs accepted here are never routed here by the table, such as
  /// Zc or Char to String.
  /// </summary>
  internal static void WCopy1Item(Aval pmT, int iT, Aval pmS, int iS)
  {
    DT tct = pmS.Type, inCt = pmT.Type;
    switch (tct)
    {
      case DT.Zc:
        switch (inCt)
        {
          case DT.Zc:
            pmT.ZcValues[iT] = pmS.PickZc(iS);
            break;
          case DT.Char:
            pmT.CharValues[iT] = pmS.PickChar(iS);
            break;
          case DT.String:
            // A Zc element is read through PickString, so a Zc source can fill a String target
            // here even though the table's Zc-to-String cell is Wcsxx.
            pmT.StringValues[iT] = pmS.PickString(iS);
            break;
          case DT.Ucs:
            pmT.UcsValues[iT] = pmS.PickUcs(iS);
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = new Aval(pmS.PickZc(iS));
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.Char:
        switch (inCt)
        {
          case DT.Char:
            pmT.CharValues[iT] = pmS.PickChar(iS);
            break;
          case DT.String:
            pmT.StringValues[iT] = pmS.PickString(iS);
            break;
          case DT.Ucs:
            pmT.UcsValues[iT] = pmS.PickUcs(iS);
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = new Aval(pmS.PickChar(iS));
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.String:
        switch (inCt)
        {
          case DT.String:
            pmT.StringValues[iT] = pmS.PickString(iS);
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = new Aval(pmS.PickString(iS));
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.Bool:
        // The bool is read once before the inner switch, so every target branch uses the same
        // value.
        var bb = pmS.PickBool(iS);
        switch (inCt)
        {
          case DT.Bool:
            pmT.BoolValues[iT] = bb;
            break;
          case DT.Int:
            pmT.IntValues[iT] = bb ? 1 : 0;
            break;
          case DT.Double:
            pmT.DoubleValues[iT] = bb ? 1 : 0;
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = Aval.Const(bb);
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.Int:
        var ii = pmS.PickInt(iS);
        switch (inCt)
        {
          case DT.Bool:
            // Only 0 and 1 convert to Bool; any other int, such as 2 or -1, throws NonceError and
            // leaves the target slot unchanged.
            if (ii == 0 || ii == 1)
            {
              pmT.BoolValues[iT] = (ii == 1);
            }
            else
            {
              throw new NonceError();
            }
            break;
          case DT.Int:
            pmT.IntValues[iT] = ii;
            break;
          case DT.Double:
            pmT.DoubleValues[iT] = ii;
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = new Aval(ii);
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.Double:
        // A Double source converts only to Double or Aval in this method; there is no narrowing to
        // Int or Bool.
        var dd = pmS.PickDouble(iS);
        switch (inCt)
        {
          case DT.Double:
            pmT.DoubleValues[iT] = dd;
            break;
          case DT.Aval:
            pmT.AvalValues[iT] = new Aval(dd);
            break;
          default:
            throw new NonceError();
        }
        break;
      case DT.Aval:
        // When HasHet is set, the source element is taken as an Aval and its own Type decides
        // whether it fits the target. The only widenings allowed are Bool to Int and Int or Bool
        // to Double; every other mismatch throws.
        if (pmS.HasHet)
        {
          var sValue = pmS.Pick(iS);
          var sValueType = sValue.Type;
          switch (inCt)
          {
            case DT.Zc:
              if (sValueType == DT.Zc)
              {
                pmT.ZcValues[iT] = sValue.GetZc();
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Char:
              if (sValueType == DT.Char)
              {
                pmT.CharValues[iT] = sValue.GetChar();
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.String:
              if (sValueType == DT.String)
              {
                pmT.StringValues[iT] = sValue.GetString();
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Bool:
              if (sValueType == DT.Bool)
              {
                pmT.BoolValues[iT] = sValue.GetBool();
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Int:
              if (sValueType == DT.Int)
              {
                pmT.IntValues[iT] = sValue.GetInt();
              }
              else if (sValueType == DT.Bool)
              {
                // A Bool element held in an Aval array converts to 1 or 0 for an Int target.
                pmT.IntValues[iT] = sValue.GetBool() ? 1 : 0;
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Double:
              if (sValueType == DT.Double)
              {
                pmT.DoubleValues[iT] = sValue.GetDouble();
              }
              else if (sValueType == DT.Int)
              {
                pmT.DoubleValues[iT] = sValue.GetInt();
              }
              else if (sValueType == DT.Bool)
              {
                pmT.DoubleValues[iT] = sValue.GetBool() ? 1 : 0;
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Ucs:
              if (sValueType == DT.Ucs)
              {
                pmT.UcsValues[iT] = sValue.GetUcs();
              }
              else
              {
                throw new NonceError();
              }
              break;
            case DT.Aval:
              // For an Aval target the stored reference is copied straight from AvalValues rather
              // than from sValue.
              pmT.AvalValues[iT] = pmS.AvalValues[iS];
              break;
            default:
              throw new NonceError();
          }
          break;
        }
        else if (pmS.IsSimple && !pmS.IsSimpleScalar || pmS.IsNested && pmS.IsNoshish)
        {
          switch (inCt)
          {
            case DT.Aval:
              pmT.AvalValues[iT] = pmS.AvalValues[iS];
              break;
            default:
              throw new NonceError();
          }
        }
        break;
      case DT.Ucs:
        // The code point is read once, and the only targets accepted are Ucs and Aval.
        var uu = pmS.PickUcs(iS);
        switch (inCt)
        {
          case DT.Ucs:
            pmT.UcsValues[iT] = uu;
            break;
          case DT.Aval:
            // A fresh Aval holding the code point is stored in the target slot.
            pmT.AvalValues[iT] = new Aval(uu);
            break;
          default:
            throw new NonceError();
        };
        break;
      default:
        // Any source type without a case above throws NonceError.
        throw new NonceError();
    }
  }

  /// <summary>
  /// t and s are the starting indices, ts and ss their strides, and n the element count. A stride
  /// of 0 repeats one slot: ss=0 broadcasts src[s] into n target slots, while ts=0 overwrites
  /// tgt[t] n times, so the last element copied wins. A negative stride walks backwards.
  /// </summary>
  internal static void WCopyStretch(Aval tgt, int t, int ts,
      Aval src, int s, int ss,
      int n)
  {
    // Skipping n <= 0 means even an unsupported type pair does not throw when there is nothing to
    // copy.
    if (n > 0)
    {
      // The row is the source type and the column the target type, both cast from DT to int, so
      // the table assumes the DT values 0 to 7 run in the order Zc, Char, Ucs, String, Bool, Int,
      // Double, Aval. For example, an Int source with a Double target selects row II, column DD,
      // which is Wcsid.
      WcsTable[(int)src.Type, (int)tgt.Type](tgt, t, ts, src, s, ss, n);
    }
  }
}
