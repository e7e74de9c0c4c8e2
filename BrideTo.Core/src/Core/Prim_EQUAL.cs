/*
 * Element-wise equality kernels for the partial Prim class, one static method per left, right and
 * result type combination, each comparing two typed operands and recording a result for each
 * element. Every method checks the Conf flags in the same order. With Extend clear, both operands
 * are walked pairwise by index. With Extend and SameLeft set, each left element is compared
 * against element [0] of the right. With Extend alone, element [0] of the left is compared against
 * every right element. Boolean operands are consumed through a BoolReader that advances on each
 * GetNextBool call, and Boolean results go through a BoolWriter that is called only for matches.
 * Aval-result methods instead assign one slot of the _Aval result array per loop index and pass
 * apl into the element comparison.
 */
using Microsoft.Extensions.Logging;
using BrideTo.Data;
using RDotNet;
using MySql.Data;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using AlbeTix.Common;

namespace BrideTo.Core
{
  public partial class Prim
  {
    // binary

    private static void Dyadic_EQUAL_Char_Ucs_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      // This method compares Char on the left with Ucs on the right. The writer gets a Set call
      // only for indexes where EQUALcub returns true, so unequal positions are never touched.
      // Example with Extend and SameLeft: left 'x','y','x' against right scalar 'x'. If EQUALcub
      // is true for 'x' against 'x' and false for 'y', Set runs for 0 and 2 and index 1 gets no
      // call.
      var res = new BoolWriter (vRes);
      // With the Extend bit clear, the two operands are treated as the same length and compared
      // index by index.
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        var right = _Ucs (vRight);
        // The loop count comes from the right operand, so the left must hold at least right.Length
        // elements for left[i1] to be valid.
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcub (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        // Extend with SameLeft: the left is the full operand and the right contributes a single
        // value.
        var left = _Char (vLeft);
        // Only element [0] of the right is read and reused on every iteration, so the left's
        // length sets how many results are produced.
        var right = _Ucs (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcub (left[i1], right)) res.Set (i1);
      }
      else
      {
        // Extend without SameLeft mirrors the previous branch: element [0] of the left is the
        // fixed value and the right's length drives the loop.
        var left = _Char (vLeft)[0];
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcub (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Char on the left with String on the right, using the same three-way Conf dispatch.
    /// EQUALcsb decides each match, and the writer is called only on true.
    /// </summary>
    private static void Dyadic_EQUAL_Char_String_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcsb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Char (vLeft);
        var right = _String (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcsb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Char (vLeft)[0];
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcsb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Char on the left with a Boolean right operand. In the pairwise and scalar-left
    /// branches, the right is read in order through a BoolReader rather than by index.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Bool_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        // GetNextBool advances the reader on every call. It must be called exactly once per
        // iteration to stay aligned with i1; an extra or skipped call would shift every later
        // comparison by one position.
        var right = new BoolReader (vRight);
        // Because the reader supplies values on demand rather than by index, the pairwise loop is
        // bounded by left.Length. The reader must therefore supply at least that many values.
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcbb (left[i1], right.GetNextBool ())) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Char (vLeft);
        // When only one right value is needed, it is taken as element [0] of _Bool's result
        // instead of through a reader.
        var right = _Bool (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcbb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Char (vLeft)[0];
        var right = new BoolReader (vRight);
        // Here the reader's own Length bounds the loop, and one value is pulled per result index.
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcbb (left, right.GetNextBool ())) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Char on the left with Int on the right, with EQUALcib making each element decision.
    /// Dispatch on Extend and SameLeft is unchanged.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Int_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcib (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Char (vLeft);
        var right = _Int (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcib (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Char (vLeft)[0];
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcib (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Char on the left with Double on the right through EQUALcdb. Unlike EQUALbdbA in the
    /// Bool-Double kernel, this helper receives no apl argument.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Double_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcdb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Char (vLeft);
        var right = _Double (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALcdb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Char (vLeft)[0];
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALcdb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Char with Aval and produces an Aval result. Each iteration stores the return value
    /// of EQUALcaaA directly into res and passes apl through, instead of setting bits for matches
    /// only.
    /// </summary>
    private static void Dyadic_EQUAL_Char_Aval_Aval (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      // The result comes from _Aval as an indexable array, so positions are assigned by index
      // rather than through a BoolWriter.
      var res = _Aval (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Char (vLeft);
        var right = _Aval (vRight);
        // The pairwise loop is bounded by the result length, so both operands must hold at least
        // res.Length elements.
        for (int i1 = 0; i1 < res.Length; i1++)
          res[i1] = EQUALcaaA (left[i1], right[i1], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Char (vLeft);
        var right = _Aval (vRight)[0];
        // The single right Aval at [0] is reused for every left element, and left.Length decides
        // how many result slots are written.
        for (int i1 = 0; i1 < left.Length; i1++)
          res[i1] = EQUALcaaA (left[i1], right, apl);
      }
      else
      {
        var left = _Char (vLeft)[0];
        var right = _Aval (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          res[i1] = EQUALcaaA (left, right[i1], apl);
      }
    }
    /// <summary>
    /// Compares Ucs on the left with _Zc on the right, using EQUALuzb for each pair. Branch order
    /// and loop bounds follow the Char kernels above.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Zc_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Zc (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuzb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Zc (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALuzb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Zc (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuzb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// This kernel swaps the sides of the Char-Ucs kernel: EQUALucb receives the Ucs value first
    /// and the Char value second.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Char_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALucb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Char (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALucb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALucb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares two Ucs operands through EQUALuub. The pairwise branch is bounded by right.Length.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Ucs_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuub (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        // Reading [0] requires the right operand to hold at least one element whenever both Extend
        // and SameLeft are set. The same requirement applies to the scalar side in every Extend
        // branch of this file.
        var right = _Ucs (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALuub (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuub (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Ucs on the left with String on the right, deciding each match with EQUALusb.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_String_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALusb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _String (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALusb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALusb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// The Boolean right operand is handled as in the Char-Bool kernel. A BoolReader serves the
    /// pairwise and scalar-left branches, and element [0] of _Bool serves the scalar-right branch.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Bool_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = new BoolReader (vRight);
        // left.Length bounds the pairwise loop, and exactly one GetNextBool call per iteration
        // keeps the reader aligned with i1.
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALubb (left[i1], right.GetNextBool ())) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Bool (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALubb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = new BoolReader (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALubb (left, right.GetNextBool ())) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Ucs on the left with Int on the right through EQUALuib.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Int_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuib (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Int (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALuib (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALuib (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Ucs on the left with Double on the right through EQUALudb, which takes no apl
    /// argument.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Double_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALudb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Double (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALudb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALudb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares Ucs with Aval and produces an Aval result. EQUALuaaA receives apl, and its return
    /// value is stored per index.
    /// </summary>
    private static void Dyadic_EQUAL_Ucs_Aval_Aval (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = _Aval (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _Ucs (vLeft);
        var right = _Aval (vRight);
        // As in the other Aval kernels, res.Length bounds the pairwise loop, so neither operand
        // may be shorter than the result.
        for (int i1 = 0; i1 < res.Length; i1++)
          res[i1] = EQUALuaaA (left[i1], right[i1], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _Ucs (vLeft);
        var right = _Aval (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          res[i1] = EQUALuaaA (left[i1], right, apl);
      }
      else
      {
        var left = _Ucs (vLeft)[0];
        var right = _Aval (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          res[i1] = EQUALuaaA (left, right[i1], apl);
      }
    }
          
    /// <summary>
    /// Compares String on the left with _Zc on the right through EQUALszb, with the usual three-way
    /// Conf dispatch.
    /// </summary>
    private static void Dyadic_EQUAL_String_Zc_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Zc (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALszb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Zc (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALszb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Zc (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALszb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String on the left with Char on the right through EQUALscb, the mirror of the
    /// Char-String kernel.
    /// </summary>
    private static void Dyadic_EQUAL_String_Char_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALscb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Char (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALscb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALscb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String on the left with Ucs on the right through EQUALsub.
    /// </summary>
    private static void Dyadic_EQUAL_String_Ucs_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsub (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Ucs (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALsub (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsub (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares two String operands through EQUALssb. The pairwise loop uses right.Length as its
    /// bound.
    /// </summary>
    private static void Dyadic_EQUAL_String_String_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALssb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        // With SameLeft, the single right string at [0] is compared against each left element in
        // turn.
        var right = _String (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALssb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALssb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String with a Boolean right operand. The pairwise and scalar-left branches read the
    /// right through a BoolReader, and the scalar-right branch takes _Bool's element [0].
    /// </summary>
    private static void Dyadic_EQUAL_String_Bool_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = new BoolReader (vRight);
        // The reader is pulled once per left element, so the left's length governs how many
        // Booleans are consumed.
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALsbb (left[i1], right.GetNextBool ())) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Bool (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALsbb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = new BoolReader (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsbb (left, right.GetNextBool ())) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String on the left with Int on the right through EQUALsib.
    /// </summary>
    private static void Dyadic_EQUAL_String_Int_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsib (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Int (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALsib (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsib (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String on the left with Double on the right through EQUALsdb, with no apl argument.
    /// </summary>
    private static void Dyadic_EQUAL_String_Double_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsdb (left[i1], right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Double (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALsdb (left[i1], right)) res.Set (i1);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALsdb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares String with Aval and produces an Aval result. Each slot receives what EQUALsaaA
    /// returns for its pair, with apl passed through.
    /// </summary>
    private static void Dyadic_EQUAL_String_Aval_Aval (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = _Aval (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = _String (vLeft);
        var right = _Aval (vRight);
        for (int i1 = 0; i1 < res.Length; i1++)
          res[i1] = EQUALsaaA (left[i1], right[i1], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = _String (vLeft);
        var right = _Aval (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          res[i1] = EQUALsaaA (left[i1], right, apl);
      }
      else
      {
        var left = _String (vLeft)[0];
        var right = _Aval (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          res[i1] = EQUALsaaA (left, right[i1], apl);
      }
    }
          
    /// <summary>
    /// From here on the left operand is Boolean. The pairwise and SameLeft branches consume it
    /// through a BoolReader, while the scalar-left branch takes element [0] of _Bool.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Zc_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Zc (vRight);
        // The loop is bounded by right.Length, and each iteration pulls the next left Boolean, so
        // the left must supply at least that many values.
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbzb (left.GetNextBool (), right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Zc (vRight)[0];
        // With SameLeft the left is the full operand, so the reader's Length bounds the loop and
        // _Zc's [0] is the fixed right value.
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbzb (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        // Scalar-left: a single Boolean from _Bool [0] is compared against every right element, so
        // no reader is created.
        var left = _Bool (vLeft)[0];
        var right = _Zc (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbzb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with a Char right through EQUALbcb. The left reader advances once
    /// per index in the first two branches.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Char_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbcb (left.GetNextBool (), right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Char (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbcb (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _Char (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbcb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with a Ucs right through EQUALbub.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Ucs_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbub (left.GetNextBool (), right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Ucs (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbub (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _Ucs (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbub (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with a String right through EQUALbsb.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_String_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbsb (left.GetNextBool (), right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _String (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbsb (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _String (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbsb (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Both sides are Boolean. In the pairwise branch, two readers advance in lockstep with one
    /// GetNextBool call on each per index.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Bool_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = new BoolReader (vRight);
        // This pairwise loop takes res.Length as its bound, so the writer's length decides how
        // many pairs are drawn from each reader. Example: a result of length 3 consumes three
        // values from each side and calls Set only where EQUALbbb returns true.
        for (int i1 = 0; i1 < res.Length; i1++)
          if (EQUALbbb (left.GetNextBool (), right.GetNextBool ())) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        // In the scalar-right branch, the right's first element from _Bool is paired with each
        // successive left Boolean.
        var right = _Bool (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbbb (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = new BoolReader (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbbb (left, right.GetNextBool ())) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with an Int right through EQUALbib.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Int_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbib (left.GetNextBool (), right[i1])) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Int (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbib (left.GetNextBool (), right)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _Int (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbib (left, right[i1])) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with a Double right. This is the only Boolean-result kernel in this
    /// file whose comparison helper, EQUALbdbA, also receives apl.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Double_Bool (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = new BoolWriter (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Double (vRight);
        // apl is passed on every call, including the scalar branches, so each comparison uses the
        // same apl instance supplied by the caller.
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbdbA (left.GetNextBool (), right[i1], apl)) res.Set (i1);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Double (vRight)[0];
        for (int i1 = 0; i1 < left.Length; i1++)
          if (EQUALbdbA (left.GetNextBool (), right, apl)) res.Set (i1);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _Double (vRight);
        for (int i1 = 0; i1 < right.Length; i1++)
          if (EQUALbdbA (left, right[i1], apl)) res.Set (i1);
      }
    }

    /// <summary>
    /// Compares a Boolean left with an Aval right and writes each EQUALbaaA result into the Aval
    /// result array.
    /// </summary>
    private static void Dyadic_EQUAL_Bool_Aval_Aval (object vLeft, object vRight, object vRes, Prim.Conf conf,
      Apl apl)
    {
      var res = _Aval (vRes);
      if ((conf & Conf.Extend) == 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Aval (vRight);
        // Pairwise: the loop is bounded by res.Length, with one left Boolean read per result slot.
        for (int i1 = 0; i1 < res.Length; i1++)
          res[i1] = EQUALbaaA (left.GetNextBool (), right[i1], apl);
      }
      else if ((conf & Conf.SameLeft) != 0)
      {
        var left = new BoolReader (vLeft);
        var right = _Aval (vRight)[0];
        // Here the SameLeft loop is bounded by res.Length rather than left.Length, so the result
        // array's length decides how many left Booleans are read against the fixed right Aval.
        for (int i1 = 0; i1 < res.Length; i1++)
          res[i1] = EQUALbaaA (left.GetNextBool (), right, apl);
      }
      else
      {
        var left = _Bool (vLeft)[0];
        var right = _Aval (vRight);
        // Scalar-left: right.Length bounds the loop, and the single Boolean from _Bool [0] is
        // reused for each right element.
        for (int i1 = 0; i1 < right.Length; i1++)
          res[i1] = EQUALbaaA (left, right[i1], apl);
      }
    }
  }
}
