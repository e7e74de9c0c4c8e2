/*
 * Computes the dyadic MINUS primitive element by element for pairings of Bool, Int, Double and
 * Aval operands. It writes into a result buffer the caller has already sized and typed. Each
 * kernel unwraps the result with _Int, _Double or _Aval and then picks one of three loops from the
 * Conf flags. When Extend is clear, both sides are paired index by index. When Extend and SameLeft
 * are set, the left side is walked against the first right element; otherwise the first left
 * element is walked against the right side. The per-element work goes to MINUS helpers whose
 * letter suffix follows the left, right and result types in the kernel name, and only helpers
 * ending in A receive apl.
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
  /// Bool minus Bool into Int. Both sides are read through BoolReader, so every loop here runs to
  /// res.Length rather than to an operand length. apl is not used here; every dyadic kernel in this
  /// file takes the same parameter list.
  /// </summary>
  internal static void Dyadic_MINUS_Bool_Bool_Int
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    // The result buffer is written in place and nothing is returned, so the caller must have
    // allocated it with its final length.
    var res = _Int(vRes);
    // With Extend clear, both operands supply one element per result element and are consumed in
    // step.
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      // GetNextBool advances the reader, so it must be called exactly once per iteration to keep
      // bit i aligned with res[i].
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = new BrideTo.Data.BoolReader(vRight);
      // In the paired case the bound comes from res, so both operands must supply at least
      // res.Length elements.
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbbi(lft.GetNextBool(), rht.GetNextBool());
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      // SameLeft case: the left keeps all its bits and the right contributes only its first value.
      // For example, left true false true with right true gives MINUSbbi(true,true),
      // MINUSbbi(false,true), MINUSbbi(true,true).
      var lft = new BrideTo.Data.BoolReader(vLeft);
      // Index 0 is read before the loop, so the scalar side must hold at least one element even
      // when res is empty.
      var vl = _Bool(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbbi(lft.GetNextBool(), vl);
      }
    }
    else
    {
      // In the remaining Extend case the left is the single value and the right supplies
      // res.Length bits in order.
      var vl = _Bool(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbbi(vl, rht.GetNextBool());
      }
    }
  }

  /// <summary>
  /// Bool left with Int right and Int result. Only the right side can be indexed, so its branches
  /// bound the loop by rht.Length, while the branches that walk the Bool reader use res.Length.
  /// </summary>
  internal static void Dyadic_MINUS_Bool_Int_Int
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Int(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbii(lft.GetNextBool(), rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      // Despite its name, vl holds the first element of the right operand, and it is paired with
      // every left bit.
      var vl = _Int(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbii(lft.GetNextBool(), vl);
      }
    }
    else
    {
      var vl = _Bool(vLeft)[0];
      var rht = _Int(vRight);
      // The loop bound here is rht.Length, so res must be at least as long as the right operand.
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSbii(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Same three-way layout as the Bool–Int kernel, with a Double right side and a Double result
  /// computed through MINUSbdd.
  /// </summary>
  internal static void Dyadic_MINUS_Bool_Double_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = _Double(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbdd(lft.GetNextBool(), rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var vl = _Double(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbdd(lft.GetNextBool(), vl);
      }
    }
    else
    {
      var vl = _Bool(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSbdd(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Aval result. Each element is produced by MINUSbaaA, which, unlike the numeric helpers in this
  /// kernel family, also receives apl.
  /// </summary>
  internal static void Dyadic_MINUS_Bool_Aval_Aval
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
        res[i] = MINUSbaaA(lft.GetNextBool(), rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var vl = _Aval(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbaaA(lft.GetNextBool(), vl, apl);
      }
    }
    else
    {
      var vl = _Bool(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSbaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Bool and Int operands yielding Double. It differs from Dyadic_MINUS_Bool_Int_Int only in the
  /// result buffer type and the helper MINUSbid, so the result type the caller chose decides which
  /// of the two runs.
  /// </summary>
  internal static void Dyadic_MINUS_Bool_Int_Double
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Double(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbid(lft.GetNextBool(), rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = new BrideTo.Data.BoolReader(vLeft);
      var vl = _Int(vRight)[0];
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSbid(lft.GetNextBool(), vl);
      }
    }
    else
    {
      var vl = _Bool(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSbid(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Int left, Bool right into Int. Branches that walk the Int array bound the loop by lft.Length,
  /// while branches that walk the Bool reader use res.Length.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Bool_Int
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Int(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSibi(lft[i], rht.GetNextBool());
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      // The scalar right bit is fetched once and reused for every left element.
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSibi(lft[i], vr);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSibi(vl, rht.GetNextBool());
      }
    }
  }

  /// <summary>
  /// Int minus Int into Int. Neither side needs a reader, so all three branches index buffers
  /// directly.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Int_Int
    (object vLeft, object vRight, object vRes
    , Prim.Conf conf, Apl apl)
  {
    var res = _Int(vRes);
    if ((conf & (Prim.Conf.Extend)) == 0)
    {
      var lft = _Int(vLeft);
      var rht = _Int(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSiii(lft[i], rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      // Worked case with Extend and SameLeft: left 5 7 9 and right holding 2 give
      // res[0]=MINUSiii(5,2), res[1]=MINUSiii(7,2) and res[2]=MINUSiii(9,2).
      var lft = _Int(vLeft);
      var vr = _Int(vRight)[0];
      // The bound is the left length, so res must not be shorter than lft.
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSiii(lft[i], vr);
      }
    }
    else
    {
      // Mirror case: the left's first value is paired with each right element. For example, left
      // 10 with right 1 2 gives MINUSiii(10,1) and then MINUSiii(10,2).
      var vl = _Int(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSiii(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Int with Double into Double through MINUSidd, with the same structure as the Int–Int kernel.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Double_Double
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
        res[i] = MINUSidd(lft[i], rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Double(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSidd(lft[i], vr);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSidd(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Int with Aval into Aval, where apl is passed to MINUSiaaA for every element.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Aval_Aval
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
        res[i] = MINUSiaaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Aval(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSiaaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSiaaA(vl, rht[i], apl);
      }
    }
  }

  /// <summary>
  /// Int with Bool into Double. The Bool right is read through BoolReader in the paired and
  /// left-scalar branches, and only its first element is read in the SameLeft branch.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Bool_Double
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
        res[i] = MINUSibd(lft[i], rht.GetNextBool());
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSibd(lft[i], vr);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSibd(vl, rht.GetNextBool());
      }
    }
  }

  /// <summary>
  /// Int with Int into Double. The inputs are the same as for Dyadic_MINUS_Int_Int_Int; only the
  /// result buffer and MINUSiid differ.
  /// </summary>
  internal static void Dyadic_MINUS_Int_Int_Double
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
        res[i] = MINUSiid(lft[i], rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Int(vLeft);
      var vr = _Int(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSiid(lft[i], vr);
      }
    }
    else
    {
      var vl = _Int(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSiid(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Double left with Bool right into Double via MINUSdbd. The Double array sets the bound where it
  /// is walked, and the reader branches use res.Length.
  /// </summary>
  internal static void Dyadic_MINUS_Double_Bool_Double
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
        res[i] = MINUSdbd(lft[i], rht.GetNextBool());
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Bool(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSdbd(lft[i], vr);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = new BrideTo.Data.BoolReader(vRight);
      for (int i = 0; i < res.Length; i++)
      {
        res[i] = MINUSdbd(vl, rht.GetNextBool());
      }
    }
  }

  /// <summary>
  /// Double with Int into Double via MINUSdid.
  /// </summary>
  internal static void Dyadic_MINUS_Double_Int_Double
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
        res[i] = MINUSdid(lft[i], rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Int(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSdid(lft[i], vr);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Int(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSdid(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Double minus Double into Double. All three branches index plain buffers.
  /// </summary>
  internal static void Dyadic_MINUS_Double_Double_Double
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
        res[i] = MINUSddd(lft[i], rht[i]);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Double(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSddd(lft[i], vr);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Double(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSddd(vl, rht[i]);
      }
    }
  }

  /// <summary>
  /// Double with Aval into Aval, passing apl to MINUSdaaA.
  /// </summary>
  internal static void Dyadic_MINUS_Double_Aval_Aval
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
        res[i] = MINUSdaaA(lft[i], rht[i], apl);
      }
    }
    else if ((conf & (Prim.Conf.SameLeft)) != 0)
    {
      var lft = _Double(vLeft);
      var vr = _Aval(vRight)[0];
      for (int i = 0; i < lft.Length; i++)
      {
        res[i] = MINUSdaaA(lft[i], vr, apl);
      }
    }
    else
    {
      var vl = _Double(vLeft)[0];
      var rht = _Aval(vRight);
      for (int i = 0; i < rht.Length; i++)
      {
        res[i] = MINUSdaaA(vl, rht[i], apl);
      }
    }
  }
}
