/*
 * Implements the CIRCLE primitive over Bool, Int, Double and Aval operands. It has dyadic kernels
 * for many type pairings plus four monadic kernels, and each fills a result buffer the caller has
 * already allocated. The dyadic kernels share one branch scheme driven by Conf. With Extend clear,
 * both operands are paired index by index; with Extend and SameLeft, the left is walked against
 * the first right element; otherwise the first left element is walked against the right. Bool
 * operands are consumed in order through BoolReader, while the other types are unwrapped to
 * indexable buffers by _Int, _Double or _Aval. Every dyadic helper here ends in A and takes apl,
 * but among the monadic helpers only the Aval one does.
 */
using System.Numerics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using BrideTo.Data;
using static System.Math;

namespace BrideTo.Core;

public partial class Prim
{
  /// <summary>
  /// Bool left with Double right into Double. The branches that walk the Bool reader loop to
  /// res.Length, and the left-scalar branch loops to rht.Length.
  /// </summary>
  internal static void Dyadic_CIRCLE_Bool_Double_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    // The result is filled in place, and the kernel returns nothing.
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      // Each GetNextBool call consumes one bit, so calling it once per iteration keeps the left
      // bit aligned with res[i].
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = _Double(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEbddA(lft.GetNextBool(), rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      // SameLeft case: the left bits vary while the right's first value is reused. For example,
      // left true false with right 2.5 gives CIRCLEbddA(true,2.5,apl) and then
      // CIRCLEbddA(false,2.5,apl).
      var lft = new BrideTo.Data.BoolReader(vLeft);
      // vl here holds the right operand's first element, not a left value.
      var vl = _Double(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEbddA(lft.GetNextBool(), vl, apl);
      }
    }
    else
    {
      // Index 0 is read before the loop, so the scalar side needs at least one element even when
      // the result is empty.
      var vl = _Bool(vLeft)[0];
      var rht = _Double(vRight);
      // The bound is rht.Length, so res must be at least as long as the right operand.
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEbddA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Bool with Aval into Aval via CIRCLEbaaA, using the same three branches as the Bool–Double
  /// kernel.
  /// </summary>
  internal static void Dyadic_CIRCLE_Bool_Aval_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = _Aval(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEbaaA(lft.GetNextBool(), rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var vl = _Aval(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEbaaA(lft.GetNextBool(), vl, apl);
      }
    }
    else
    {
      var vl = _Bool(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEbaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Int left, Bool right into Double. Branches that walk the Int array use lft.Length, and
  /// branches that walk the reader use res.Length.
  /// </summary>
  internal static void Dyadic_CIRCLE_Int_Bool_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEibdA(lft[i], rht.GetNextBool(), apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      // The single right bit is read once and then paired with every left element.
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEibdA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEibdA(vl, rht.GetNextBool(), apl);
      }
    }
  }

  /// <summary>
  /// Int with Int, with the result of this pairing written as Double through CIRCLEiidA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Int_Int_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        // Worked paired case: left 1 2 with right 3 4 gives res[0]=CIRCLEiidA(1,3,apl) and
        // res[1]=CIRCLEiidA(2,4,apl).
        res[i] = CIRCLEiidA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Int(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEiidA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEiidA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Int with Double into Double via CIRCLEiddA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Int_Double_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = _Double(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEiddA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Double(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEiddA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEiddA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Int with Aval into Aval via CIRCLEiaaA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Int_Aval_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = _Aval(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEiaaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Aval(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEiaaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEiaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Double with Bool into Double. The right bits come from a reader except in the SameLeft branch,
  /// which reads only the first bit.
  /// </summary>
  internal static void Dyadic_CIRCLE_Double_Bool_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Double(vLeft);
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEdbdA(lft[i], rht.GetNextBool(), apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEdbdA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEdbdA(vl, rht.GetNextBool(), apl);
      }
    }
  }

  /// <summary>
  /// Double with Int into Double via CIRCLEdidA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Double_Int_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Double(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEdidA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Int(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEdidA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEdidA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Double with Double into Double. All three branches index plain buffers.
  /// </summary>
  internal static void Dyadic_CIRCLE_Double_Double_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Double(vLeft);
      var rht = _Double(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEdddA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Double(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEdddA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEdddA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Double with Aval into Aval via CIRCLEdaaA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Double_Aval_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Double(vLeft);
      var rht = _Aval(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEdaaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Aval(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEdaaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEdaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Aval left with Bool right. The Aval side is indexed, while the right bits come from a reader
  /// whose loop is bounded by res.Length.
  /// </summary>
  internal static void Dyadic_CIRCLE_Aval_Bool_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Aval(vLeft);
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEabaA(lft[i], rht.GetNextBool(), apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Aval(vLeft);
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEabaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Aval(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEabaA(vl, rht.GetNextBool(), apl);
      }
    }
  }

  /// <summary>
  /// Aval with Int into Aval via CIRCLEaiaA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Aval_Int_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Aval(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEaiaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Aval(vLeft);
      var vr = _Int(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEaiaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Aval(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEaiaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Aval with Double into Aval via CIRCLEadaA.
  /// </summary>
  internal static void Dyadic_CIRCLE_Aval_Double_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Aval(vLeft);
      var rht = _Double(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEadaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Aval(vLeft);
      var vr = _Double(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEadaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Aval(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEadaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Aval with Aval into Aval. Both sides are unwrapped by _Aval, so every branch indexes buffers
  /// directly.
  /// </summary>
  internal static void Dyadic_CIRCLE_Aval_Aval_Aval
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Aval(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Aval(vLeft);
      var rht = _Aval(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = CIRCLEaaaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Aval(vLeft);
      var vr = _Aval(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = CIRCLEaaaA(lft[i], vr, apl);
      }
    }
    else
    {
      // Left-scalar case: the left's first Aval is paired with each right element in order.
      var vl = _Aval(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = CIRCLEaaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Monadic kernels take apl first and no Conf, and each writes one result per element of res.
  /// </summary>
  internal static void Monadic_CIRCLE_Bool_Double
    (Apl apl, object vRight, object vRes)
  {
    // The reader yields bits in order, and the loop bound comes from res.
    var rht = new BrideTo.Data.BoolReader(vRight);
    var res = _Double(vRes);
    for (int i = 0; i < res.Length; i++)
    {
      // apl is accepted but not passed to CIRCLEbd.
      res[i] = CIRCLEbd(rht.GetNextBool());
    }
  }

  internal static void Monadic_CIRCLE_Int_Double
    (Apl apl, object vRight, object vRes)
  {
    // The Int input is indexed with the same i as res, so it must hold at least res.Length
    // elements.
    var rht = _Int(vRight);
    var res = _Double(vRes);
    for (int i = 0; i < res.Length; i++)
    {
      res[i] = CIRCLEid(rht[i]);
    }
  }

  internal static void Monadic_CIRCLE_Double_Double
    (Apl apl, object vRight, object vRes)
  {
    var rht = _Double(vRight);
    var res = _Double(vRes);
    for (int i = 0; i < res.Length; i++)
    {
      res[i] = CIRCLEdd(rht[i]);
    }
  }

  /// <summary>
  /// Only this monadic kernel forwards apl, passing it to CIRCLEaaA for each element.
  /// </summary>
  internal static void Monadic_CIRCLE_Aval_Aval
    (Apl apl, object vRight, object vRes)
  {
    var rht = _Aval(vRight);
    var res = _Aval(vRes);
    for (int i = 0; i < res.Length; i++)
    {
      res[i] = CIRCLEaaA(rht[i], apl);
    }
  }
}
