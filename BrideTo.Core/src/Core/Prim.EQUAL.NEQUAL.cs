/*
 * Computes the element-wise APL equal and not-equal comparisons for particular pairs of operand
 * storage types, one static routine for each left-type, right-type and result-type combination.
 * Each routine chooses one of three loop shapes from the Conf flags: paired operands of the same
 * length, a whole left operand against the right's first element, or the left's first element
 * against a whole right operand. Each element pair goes to a helper whose letters follow the types
 * in the routine's name. A Bool result is filled bit by bit through a BoolWriter over vRes, while
 * an Aval result is filled by assigning every slot.
 */
using BrideTo.Data;
namespace BrideTo.Core;

public partial class Prim
{
    #region EQUAL
    /// <summary>
    /// Every routine in this file uses the same branching on conf. If Extend is clear, element i of
    /// the left is compared with element i of the right. If Extend and SameLeft are both set, the
    /// whole left is compared with the right's first element. If Extend is set without SameLeft,
    /// the left's first element is compared with the whole right.
    /// </summary>
    static void Dyadic_EQUAL_Int_Zc_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      // The writer only ever calls Set, and only for matching positions, so a position that
      // compares unequal keeps whatever bit vRes already held there.
      var nVector = new BoolWriter(vRes);
      // In the paired case the loop runs to vr.Length and indexes vl with the same i, so the left
      // array must hold at least as many elements as the right.
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALizb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        // With SameLeft the right operand acts as a scalar: only its element 0 is read, once, and
        // the loop length comes from the left. For example, Int 4 7 4 against a right whose first
        // element equals 4 sets bits 0 and 2.
        var vl = _Int(vLeft);
        var vr = _Zc(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALizb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        // The reverse extension: the left's element 0 is fixed and the loop length comes from the
        // right. For example, a left of 5 against a right of 5 6 5 sets bits 0 and 2.
        var vl = _Int(vLeft)[0];
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALizb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Same three branches as the Int/Zc routine, with the right read as Char data and each pair
    /// decided by EQUALicb.
    /// </summary>
    static void Dyadic_EQUAL_Int_Char_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALicb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _Char(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALicb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALicb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Same shape again, with the right read as Ucs data and the test done by EQUALiub.
    /// </summary>
    static void Dyadic_EQUAL_Int_Ucs_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALiub(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _Ucs(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALiub(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALiub(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Int against String data: each element pair is tested by EQUALisb, using the same index
    /// pairing and the same scalar extension as the routines above.
    /// </summary>
    static void Dyadic_EQUAL_Int_String_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALisb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _String(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALisb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALisb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Bool operands are read through BoolReader rather than indexed as an array, because Bool data
    /// is consumed one value at a time.
    /// </summary>
    static void Dyadic_EQUAL_Int_Bool_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        // GetNextBool advances the reader on each call. The loop bound here is vl.Length, so the
        // reader must yield at least that many values, and result bit i lines up with the i-th
        // value read.
        var vrIt = new BoolReader(vRight);
        for (var i = 0; i < vl.Length; i++)
          if (EQUALibb(vl[i],vrIt.GetNextBool())) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        // When the right is extended as a scalar, only its first value is needed, so it is indexed
        // once from _Bool instead of going through a reader.
        var vr = _Bool(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALibb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        // A new reader starts at the right's first value, and the loop runs for vrIt.Length steps,
        // so every right value is compared once, in order, with the single left element.
        var vrIt = new BoolReader(vRight);
        for (var i = 0; i < vrIt.Length; i++)
          if (EQUALibb(vl, vrIt.GetNextBool())) nVector.Set(i);
      }
    }

    /// <summary>
    /// Int against Int: all three branches compare through EQUALiib, and no interpreter state is
    /// passed in.
    /// </summary>
    static void Dyadic_EQUAL_Int_Int_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALiib(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _Int(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALiib(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALiib(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Unlike the Int/Int case, the comparison helper receives apl, so the result of EQUALidbA can
    /// depend on interpreter settings as well as on the two values.
    /// </summary>
    static void Dyadic_EQUAL_Int_Double_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Double(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALidbA(vl[i], vr[i],apl)) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _Double(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALidbA(vl[i], vr,apl)) nVector.Set(i);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _Double(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALidbA(vl, vr[i],apl)) nVector.Set(i);
      }
    }

    /// <summary>
    /// The result is an Aval array rather than bits. Every slot is assigned by EQUALiaaA in each
    /// branch, so no earlier content of vRes survives inside the loop's range.
    /// </summary>
    static void Dyadic_EQUAL_Int_Aval_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Int(vLeft);
        var vr = _Aval(vRight);
        // The paired loop is bounded by the result length, so both vl and vr must have at least
        // nVector.Length elements.
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALiaaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Int(vLeft);
        var vr = _Aval(vRight)[0];
        // In the extended branches the loop bound comes from the non-scalar operand, so the result
        // array must be at least that long for the writes to fit.
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALiaaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Int(vLeft)[0];
        var vr = _Aval(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALiaaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// Double against Zc: each pair is tested by EQUALdzb without apl, so no interpreter setting
    /// takes part in this comparison.
    /// </summary>
    static void Dyadic_EQUAL_Double_Zc_Bool(object vLeft, object vRight,
  object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdzb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Zc(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdzb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdzb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Char: each pair is tested by EQUALdcb, with the same three loop shapes.
    /// </summary>
    static void Dyadic_EQUAL_Double_Char_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdcb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Char(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdcb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdcb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Ucs: each pair is tested by EQUALdub.
    /// </summary>
    static void Dyadic_EQUAL_Double_Ucs_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdub(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Ucs(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdub(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdub(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against String: each pair is tested by EQUALdsb, with no interpreter state involved.
    /// </summary>
    static void Dyadic_EQUAL_Double_String_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdsb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _String(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdsb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdsb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Bool passes apl to EQUALdbbA, so interpreter settings take part in comparing
    /// a double with a bit.
    /// </summary>
    static void Dyadic_EQUAL_Double_Bool_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vrIt = new BoolReader(vRight);
        // As in the Int/Bool case, the paired loop runs over the left length and pulls one bit per
        // iteration from the reader.
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdbbA(vl[i], vrIt.GetNextBool(), apl)) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Bool(vRight)[0];
        // The scalar right bit is read once, then reused for every left double.
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdbbA(vl[i], vr,apl)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        // This reader is separate from the one in the paired branch and starts at the right's
        // first bit.
        var vrIt = new BoolReader(vRight);
        for (var i = 0; i < vrIt.Length; i++)
          if (EQUALdbbA(vl, vrIt.GetNextBool(),apl)) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Int: the routine passes apl through to EQUALdibA in every branch.
    /// </summary>
    static void Dyadic_EQUAL_Double_Int_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdibA(vl[i], vr[i], apl)) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Int(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALdibA(vl[i], vr, apl)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALdibA(vl, vr[i], apl)) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Double uses EQUALddbT, which takes a tolerance value instead of the
    /// interpreter object.
    /// </summary>
    static void Dyadic_EQUAL_Double_Double_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      // QuadCT is read once before the loop, and the same value is passed to every element test. A
      // change to it made during the loop would not be seen by this call.
      var ct = apl.QuadCT;
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Double(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALddbT(vl[i], vr[i], ct)) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Double(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (EQUALddbT(vl[i], vr, ct)) nVector.Set(i);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Double(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (EQUALddbT(vl, vr[i], ct)) nVector.Set(i);
      }
    }

    /// <summary>
    /// Double against Aval: the result is Aval, and every slot in the loop range is assigned from
    /// EQUALdaaA.
    /// </summary>
    static void Dyadic_EQUAL_Double_Aval_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Double(vLeft);
        var vr = _Aval(vRight);
        // The paired loop is bounded by nVector.Length, so vl and vr must each cover the result
        // length.
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALdaaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Double(vLeft);
        var vr = _Aval(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALdaaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Double(vLeft)[0];
        var vr = _Aval(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALdaaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// From here down to the end of the EQUAL region, the left operand is Aval, so the results are
    /// Aval too. Each slot is assigned a value rather than having a bit set.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Zc_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Zc(vRight);
        // The paired loop is bounded by the result array, and it indexes both operands with the
        // same i.
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALazaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Zc(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALazaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALazaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// Aval against Char: each pair goes to EQUALacaA, which also receives apl.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Char_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Char(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALacaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Char(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALacaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALacaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// Aval against Ucs: each pair goes to EQUALauaA.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Ucs_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Ucs(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALauaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Ucs(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALauaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALauaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// Aval against String: each pair goes to EQUALasaA.
    /// </summary>
    static void Dyadic_EQUAL_Aval_String_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _String(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALasaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _String(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALasaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALasaA(vl, vr[i],apl);
      }
    }

    /// <summary>
    /// Aval against Bool combines an indexed Aval left with sequential bit reading on the right.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Bool_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vrIt = new BoolReader(vRight);
        // The loop is bounded by the result length, and each iteration takes exactly one bit, so
        // the right must supply at least nVector.Length bits.
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALabaA(vl[i],vrIt.GetNextBool(),apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        // A scalar right bit is read once from _Bool and paired with every left element.
        var vr = _Bool(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALabaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vrIt = new BoolReader(vRight);
        // This branch is bounded by nVector.Length rather than by the reader's own length. The
        // reader advances once per result slot, starting from the right's first bit.
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALabaA(vl, vrIt.GetNextBool(),apl);
      }
    }

    /// <summary>
    /// Aval against Int: each element pair is tested by EQUALaiaA.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Int_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Int(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALaiaA(vl[i], vr[i], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Int(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALaiaA(vl[i], vr, apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALaiaA(vl, vr[i], apl);
      }
    }

    /// <summary>
    /// Aval against Double: each element pair is tested by EQUALadaA.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Double_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Double(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALadaA(vl[i], vr[i], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Double(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALadaA(vl[i], vr, apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Double(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALadaA(vl, vr[i], apl);
      }
    }

    /// <summary>
    /// Both operands are Aval, and each pair, or each pair with the extended scalar, is passed to
    /// EQUALaaaA along with apl.
    /// </summary>
    static void Dyadic_EQUAL_Aval_Aval_Aval(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = _Aval(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Aval(vRight);
        for (var i = 0; i < nVector.Length; i++)
          nVector[i] = EQUALaaaA(vl[i], vr[i],apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Aval(vLeft);
        var vr = _Aval(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          nVector[i] = EQUALaaaA(vl[i], vr,apl);
      }
      else
      {
        var vl = _Aval(vLeft)[0];
        var vr = _Aval(vRight);
        for (var i = 0; i < vr.Length; i++)
          nVector[i] = EQUALaaaA(vl, vr[i],apl);
      }
    }

    #endregion EQUAL

    #region NEQUAL
    /// <summary>
    /// The not-equal routines mirror the equal ones: same Conf branching, same loop bounds and same
    /// scalar extension. The only difference is that a bit is set when the helper reports a
    /// difference.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_Zc_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      // As with equal, bits are only ever set, so positions where the operands match keep their
      // prior state in vRes.
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzzb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Zc(vRight)[0];
        // A left of three elements against a scalar right gives three tests, one for each left
        // element, all against the same right value.
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzzb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vr = _Zc(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzzb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Zc against Char: each pair is tested by NEQUALzcb, in the same three shapes.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_Char_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzcb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Char(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzcb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vr = _Char(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzcb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Zc against Ucs: each pair is tested by NEQUALzub.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_Ucs_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzub(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Ucs(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzub(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vr = _Ucs(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzub(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Zc against String: each pair is tested by NEQUALzsb.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_String_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzsb(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _String(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzsb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vr = _String(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzsb(vl, vr[i])) nVector.Set(i);
      }
    }

    /// <summary>
    /// Zc against Bool reads the right through BoolReader in the paired and left-scalar branches,
    /// and indexes _Bool once in the right-scalar branch.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_Bool_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vrIt = new BoolReader(vRight);
        // The paired loop runs over the left length and consumes one bit per step.
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzbb(vl[i], vrIt.GetNextBool())) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Bool(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzbb(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vrIt = new BoolReader(vRight);
        // The loop runs for the reader's length, so each right bit is compared once with the fixed
        // left element.
        for (var i = 0; i < vrIt.Length; i++)
          if (NEQUALzbb(vl, vrIt.GetNextBool())) nVector.Set(i);
      }
    }

    /// <summary>
    /// Zc against Int: each pair is tested by NEQUALzib. None of the NEQUAL routines passes apl to
    /// its helper.
    /// </summary>
    static void Dyadic_NEQUAL_Zc_Int_Bool(object vLeft, object vRight,
      object vRes, Conf conf, Apl apl)
    {
      var nVector = new BoolWriter(vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzib(vl[i], vr[i])) nVector.Set(i);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var vl = _Zc(vLeft);
        var vr = _Int(vRight)[0];
        for (var i = 0; i < vl.Length; i++)
          if (NEQUALzib(vl[i], vr)) nVector.Set(i);
      }
      else
      {
        var vl = _Zc(vLeft)[0];
        var vr = _Int(vRight);
        for (var i = 0; i < vr.Length; i++)
          if (NEQUALzib(vl, vr[i])) nVector.Set(i);
      }
    }

    #endregion NEQUAL
  }
