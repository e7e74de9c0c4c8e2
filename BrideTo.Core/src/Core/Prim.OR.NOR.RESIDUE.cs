/*
 * Implements the element loops for three dyadic primitives, OR, NOR and RESIDUE, with each private
 * static method handling one combination of left, right and result storage (Bool, Int, Double,
 * Aval). Each method unwraps its untyped operands into typed arrays or sequential bit readers,
 * then picks one of three pairings from the Conf flags. When Extend is clear, the operands are
 * paired element by element. When Extend and SameLeft are set, the left array is paired with the
 * first right element. Otherwise the first left element is paired with the right array.
 * Per-element work goes to helpers such as ORddb, NORaaaA and RESIDUEiii, the Apl value reaches
 * only the helpers whose names end in A, and results leave only through vRes, since every method
 * returns void.
 */
using System;
using System.Collections.Concurrent;
using System.Numerics;
using System.Security.Cryptography;
using AlbeTix.CseOptions;
using AlbeTix.Logger.Enum;
using AlbeTix.WreTools;
using BrideTo.Base;
using BrideTo.Base.CpcTools;
using BrideTo.Base.Cse;
using BrideTo.Base.Cse.Helpers;
using BrideTo.Base.Files;
using BrideTo.Base.LibraryInfo;
using BrideTo.Base.Logging;
using BrideTo.Base.WreTools;
using BrideTo.Data;
using BrideTo.Files;
using BrideTo.Sql.Common;
using MathNet.Numerics.LinearAlgebra;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.Data.SqlClient;
using MySql.Data.MySqlClient;
using RDotNet;
using Newtonsoft.Json;
using IBM.Data.Db2;
using Microsoft.CodeAnalysis;
using AlbeTix.Cse.ScriptEngine;
using System.Runtime.Loader;
namespace BrideTo.Core;

public partial class Prim
{
    /// <summary>
    /// Sets result bits for OR on two double operands; ORddb decides each bit and the apl argument
    /// is not passed on.
    /// </summary>
    static private void Dyadic_OR_Double_Double_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        // Only true outcomes reach res.Set, so result positions where ORddb is false are never
        // written here and keep whatever bits vRes already held.
        var res = new BoolWriter(vRes);
        // Extend clear pairs left[i] with right[i]; the count is taken from right.Length, so left
        // must have at least that many elements.
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
                if (ORddb(left[i], right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); double right = _Double(vRight)[0];
            // Extend and SameLeft both set: left is walked and right shrinks to its first element,
            // so left [1,2,3] with right [5] makes the calls (1,5), (2,5) and (3,5).
            for (int i = 0; i < left.Length; i++)
                if (ORddb(left[i], right)) res.Set(i);
        }
        else
        { double left = _Double(vLeft)[0]; double[] right = _Double(vRight);
            // Extend set without SameLeft mirrors the previous case: the left's first element
            // meets each right element, and the right's length fixes the number of results.
            for (int i = 0; i < right.Length; i++)
                if (ORddb(left, right[i])) res.Set( i);
        }
    }
    
    /// <summary>
    /// OR with a double left and Aval right, storing the value returned by ORdaaA, which also
    /// receives apl, into the result slots.
    /// </summary>
    static private void Dyadic_OR_Double_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        // Unlike the bit writers, each slot the loop visits is assigned outright, so nothing
        // previously stored there survives.
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); var right = _Aval(vRight);
            // The lockstep loop bound is res.Length, so both inputs must hold at least as many
            // elements as the result.
            for (int i = 0; i < res.Length; i++) res[i] = ORdaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); var right = _Aval(vRight)[0];
            // The scalar right is right[0], read once before the loop rather than re-indexed per
            // element.
            for (int i = 0; i < left.Length; i++) res[i] = ORdaaA(left[i], right, apl);
        }
        else
        { double left = _Double(vLeft)[0]; var right = _Aval(vRight);
            // The left double is fixed at element 0 and the result count follows the right.
            for (int i = 0; i < right.Length; i++) res[i] = ORdaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// OR of an Aval left with a bit-packed Bool right, producing Aval results through ORabaA.
    /// </summary>
    static private void Dyadic_OR_Aval_Bool_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); var right = new BoolReader(vRight);
            // The BoolReader hands out the right's bits in order, one per GetNextBool call, so the
            // call must happen once per iteration to keep bit i aligned with left[i].
            for (int i = 0; i < res.Length; i++) res[i] = ORabaA(left[i], right.GetNextBool(), apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); bool right = _Bool(vRight)[0];
            // A single-value right is read as a plain bool through _Bool(vRight)[0] instead of a
            // reader, since no cursor is needed.
            for (int i = 0; i < left.Length; i++) res[i] = ORabaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; var right = new BoolReader(vRight);
            // The reader advances once per result slot while left[0] is reused; the count is
            // res.Length, so the right must supply that many bits.
            for (int i = 0; i < res.Length; i++) res[i] = ORabaA(left, right.GetNextBool(), apl);
        }
    }
    
    /// <summary>
    /// OR of an Aval left with an int right into an Aval result.
    /// </summary>
    static private void Dyadic_OR_Aval_Int_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); int[] right = _Int(vRight);
            // In lockstep, left [a,b] with right [3,4] stores ORaiaA(a,3) in res[0] and
            // ORaiaA(b,4) in res[1].
            for (int i = 0; i < res.Length; i++) res[i] = ORaiaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); int right = _Int(vRight)[0];
            // The left's length sets the count when the int right is reduced to its first element.
            for (int i = 0; i < left.Length; i++) res[i] = ORaiaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; int[] right = _Int(vRight);
            // The right's length sets the count; the left is its first Aval element.
            for (int i = 0; i < right.Length; i++) res[i] = ORaiaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// OR of an Aval left with a double right, following the int variant with ORadaA doing the
    /// per-element work.
    /// </summary>
    static private void Dyadic_OR_Aval_Double_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = ORadaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = ORadaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = ORadaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// OR where both inputs and the result are Aval; all three modes call ORaaaA with apl.
    /// </summary>
    static private void Dyadic_OR_Aval_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = ORaaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); var right = _Aval(vRight)[0];
            // The single right Aval is fetched once as _Aval(vRight)[0], and that same value is
            // passed to every call.
            for (int i = 0; i < left.Length; i++) res[i] = ORaaaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = ORaaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR on two Bool operands with a bit result; both inputs are read through sequential readers
    /// and apl is not used.
    /// </summary>
    static private void Dyadic_NOR_Bool_Bool_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        // As with the OR bit writer, positions where NORbbb is false are left untouched.
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); var right = new BoolReader(vRight);
            // Both readers advance together, one bit each per iteration, so left and right stay
            // aligned by position over res.Length steps.
            for (int i = 0; i < res.Length; i++) if (NORbbb(left.GetNextBool(), right.GetNextBool())) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); bool right = _Bool(vRight)[0];
            // The count comes from the left reader's Length, and the right's first bit is reused
            // on every step.
            for (int i = 0; i < left.Length; i++) if (NORbbb(left.GetNextBool(), right)) res.Set(i);
        }
        else
        { bool left = _Bool(vLeft)[0]; var right = new BoolReader(vRight);
            // The left collapses to its first bit, and the right reader's length sets the count.
            for (int i = 0; i < right.Length; i++) if (NORbbb(left, right.GetNextBool())) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of a Bool left and an int right into bits via NORbib.
    /// </summary>
    static private void Dyadic_NOR_Bool_Int_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); int[] right = _Int(vRight);
            // The lockstep loop counts right.Length, so the left reader must hold at least as many
            // bits as the int array has elements.
            for (int i = 0; i < right.Length; i++) if (NORbib(left.GetNextBool(), right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (NORbib(left.GetNextBool(), right)) res.Set(i);
        }
        else
        { bool left = _Bool(vLeft)[0]; int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++) if (NORbib(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of a Bool left and a double right into bits via NORbdb, with the same three pairings.
    /// </summary>
    static private void Dyadic_NOR_Bool_Double_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) if (NORbdb(left.GetNextBool(), right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (NORbdb(left.GetNextBool(), right)) res.Set(i);
        }
        else
        { bool left = _Bool(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) if (NORbdb(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of a Bool left and an Aval right, giving Aval results from NORbaaA with apl.
    /// </summary>
    static private void Dyadic_NOR_Bool_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORbaaA(left.GetNextBool(), right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); var right = _Aval(vRight)[0];
            // In this SameLeft branch the count is res.Length rather than the reader's length, so
            // the left must supply at least res.Length bits.
            for (int i = 0; i < res.Length; i++) res[i] = NORbaaA(left.GetNextBool(), right, apl);
        }
        else
        { bool left = _Bool(vLeft)[0]; var right = _Aval(vRight);
            // The left is its first bit; the loop runs res.Length times and indexes right[i], so
            // the right needs at least that many elements.
            for (int i = 0; i < res.Length; i++) res[i] = NORbaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR of an int left and a Bool right into bits via NORibb.
    /// </summary>
    static private void Dyadic_NOR_Int_Bool_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); var right = new BoolReader(vRight);
            // Here the lockstep bound is left.Length, and the right reader is advanced in step
            // with it.
            for (int i = 0; i < left.Length; i++) if (NORibb(left[i], right.GetNextBool())) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (NORibb(left[i], right)) res.Set( i);
        }
        else
        { int left = _Int(vLeft)[0]; var right = new BoolReader(vRight);
            for (int i = 0; i < right.Length; i++) if (NORibb(left, right.GetNextBool())) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR over two int arrays into bits via NORiib.
    /// </summary>
    static private void Dyadic_NOR_Int_Int_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); int[] right = _Int(vRight);
            // With left [0,5] and right [0,0], the calls are NORiib(0,0) then NORiib(5,0), and a
            // bit is set only where the call returns true.
            for (int i = 0; i < right.Length; i++)
                if (NORiib(left[i], right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                if (NORiib(left[i], right)) res.Set(i);
        }
        else
        { int left = _Int(vLeft)[0]; int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORiib(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of an int left and a double right into bits via NORidb.
    /// </summary>
    static private void Dyadic_NOR_Int_Double_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORidb(left[i], right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                if (NORidb(left[i], right)) res.Set(i);
        }
        else
        { int left = _Int(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORidb(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of an int left and an Aval right into Aval via NORiaaA; every slot in range is assigned.
    /// </summary>
    static private void Dyadic_NOR_Int_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORiaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); var right = _Aval(vRight)[0];
            // The count is left.Length here, so res must have at least that many slots.
            for (int i = 0; i < left.Length; i++) res[i] = NORiaaA(left[i], right, apl);
        }
        else
        { int left = _Int(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = NORiaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR of a double left and a Bool right into bits; the lockstep bound is left.Length.
    /// </summary>
    static private void Dyadic_NOR_Double_Bool_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); var right = new BoolReader(vRight);
            for (int i = 0; i < left.Length; i++) if (NORdbb(left[i], right.GetNextBool())) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (NORdbb(left[i], right)) res.Set( i);
        }
        else
        { double left = _Double(vLeft)[0]; var right = new BoolReader(vRight);
            // The right reader supplies one bit per step while the left stays fixed at its first
            // double.
            for (int i = 0; i < right.Length; i++) if (NORdbb(left, right.GetNextBool())) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of a double left and an int right into bits via NORdib.
    /// </summary>
    static private void Dyadic_NOR_Double_Int_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORdib(left[i], right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                if (NORdib(left[i], right)) res.Set(i);
        }
        else
        { double left = _Double(vLeft)[0]; int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORdib(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR over two double arrays into bits via NORddb, with the same loop shape as the double OR
    /// method.
    /// </summary>
    static private void Dyadic_NOR_Double_Double_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORddb(left[i], right[i])) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                if (NORddb(left[i], right)) res.Set(i);
        }
        else
        { double left = _Double(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++)
                if (NORddb(left, right[i])) res.Set(i);
        }
    }
    
    /// <summary>
    /// NOR of a double left and an Aval right into Aval via NORdaaA.
    /// </summary>
    static private void Dyadic_NOR_Double_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { double[] left = _Double(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORdaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { double[] left = _Double(vLeft); var right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = NORdaaA(left[i], right, apl);
        }
        else
        { double left = _Double(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = NORdaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR of an Aval left and a Bool right into Aval via NORabaA.
    /// </summary>
    static private void Dyadic_NOR_Aval_Bool_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); var right = new BoolReader(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORabaA(left[i], right.GetNextBool(), apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = NORabaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; var right = new BoolReader(vRight);
            // The count is res.Length, and the reader is advanced once per slot alongside left[0].
            for (int i = 0; i < res.Length; i++) res[i] = NORabaA(left, right.GetNextBool(), apl);
        }
    }
    
    /// <summary>
    /// NOR of an Aval left and an int right into Aval via NORaiaA.
    /// </summary>
    static private void Dyadic_NOR_Aval_Int_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); int[] right = _Int(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORaiaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = NORaiaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = NORaiaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR of an Aval left and a double right into Aval via NORadaA.
    /// </summary>
    static private void Dyadic_NOR_Aval_Double_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORadaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = NORadaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = NORadaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// NOR where both inputs and the result are Aval; NORaaaA receives apl in every mode.
    /// </summary>
    static private void Dyadic_NOR_Aval_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = _Aval(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = NORaaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = _Aval(vLeft); var right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = NORaaaA(left[i], right, apl);
        }
        else
        { var left = _Aval(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = NORaaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// RESIDUE on two Bool operands into bits via RESIDUEbbb; apl is not used.
    /// </summary>
    static private void Dyadic_RESIDUE_Bool_Bool_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = new BoolWriter(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); var right = new BoolReader(vRight);
            // Both readers are advanced once per result bit; dropping a call would shift every
            // later pair.
            for (int i = 0; i < res.Length; i++) if (RESIDUEbbb(left.GetNextBool(), right.GetNextBool())) res.Set(i);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) if (RESIDUEbbb(left.GetNextBool(), right)) res.Set(i);
        }
        else
        { bool left = _Bool(vLeft)[0]; var right = new BoolReader(vRight);
            for (int i = 0; i < right.Length; i++) if (RESIDUEbbb(left, right.GetNextBool())) res.Set(i);
        }
    }
    
    /// <summary>
    /// RESIDUE of a Bool left and an int right yields an int result, so each slot is assigned
    /// rather than bit-set.
    /// </summary>
    static private void Dyadic_RESIDUE_Bool_Int_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Int(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); int[] right = _Int(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbii(left.GetNextBool(), right[i]);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); int right = _Int(vRight)[0];
            // The SameLeft bound is res.Length, so the left reader must supply that many bits.
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbii(left.GetNextBool(), right);
        }
        else
        { bool left = _Bool(vLeft)[0]; int[] right = _Int(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEbii(left, right[i]);
        }
    }
    
    /// <summary>
    /// RESIDUE of a Bool left and a double right into doubles via RESIDUEbddA, which also takes
    /// apl.
    /// </summary>
    static private void Dyadic_RESIDUE_Bool_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Double(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); double[] right = _Double(vRight);
            // Each result slot receives the call's return value, so a false left bit still
            // produces an assigned value, not a skipped slot.
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbddA(left.GetNextBool(), right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbddA(left.GetNextBool(), right, apl);
        }
        else
        { bool left = _Bool(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEbddA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// RESIDUE of a Bool left and an Aval right into Aval via RESIDUEbaaA.
    /// </summary>
    static private void Dyadic_RESIDUE_Bool_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { var left = new BoolReader(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbaaA(left.GetNextBool(), right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { var left = new BoolReader(vLeft); var right = _Aval(vRight)[0];
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEbaaA(left.GetNextBool(), right, apl);
        }
        else
        { bool left = _Bool(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEbaaA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// RESIDUE of an int left and a Bool right into ints via RESIDUEibi, with no apl.
    /// </summary>
    static private void Dyadic_RESIDUE_Int_Bool_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Int(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); var right = new BoolReader(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEibi(left[i], right.GetNextBool());
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = RESIDUEibi(left[i], right);
        }
        else
        { int left = _Int(vLeft)[0]; var right = new BoolReader(vRight);
            // The left is fixed at its first int, and the reader yields one right bit per slot for
            // res.Length steps.
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEibi(left, right.GetNextBool());
        }
    }
    
    /// <summary>
    /// RESIDUE over two int arrays into ints via RESIDUEiii.
    /// </summary>
    static private void Dyadic_RESIDUE_Int_Int_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Int(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); int[] right = _Int(vRight);
            // With left [3,3] and right [7,8], RESIDUEiii(3,7) goes to res[0] and RESIDUEiii(3,8)
            // to res[1]; the argument order is always left then right.
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEiii(left[i], right[i]);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = RESIDUEiii(left[i], right);
        }
        else
        { int left = _Int(vLeft)[0]; int[] right = _Int(vRight);
            // With Extend set and SameLeft clear, left [3] against right [7,8] produces the same
            // two calls as the lockstep example, and the right's length sets the count.
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEiii(left, right[i]);
        }
    }
    
    /// <summary>
    /// RESIDUE of an int left and a double right into doubles via RESIDUEiddA.
    /// </summary>
    static private void Dyadic_RESIDUE_Int_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Double(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); double[] right = _Double(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEiddA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++) res[i] = RESIDUEiddA(left[i], right, apl);
        }
        else
        { int left = _Int(vLeft)[0]; double[] right = _Double(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEiddA(left, right[i], apl);
        }
    }
    
    /// <summary>
    /// RESIDUE of an int left and an Aval right into Aval via RESIDUEiaaA, using the same three-way
    /// dispatch.
    /// </summary>
    static private void Dyadic_RESIDUE_Int_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        var res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        { int[] left = _Int(vLeft); var right = _Aval(vRight);
            for (int i = 0; i < res.Length; i++) res[i] = RESIDUEiaaA(left[i], right[i], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        { int[] left = _Int(vLeft); var right = _Aval(vRight)[0];
            // The right's Aval element 0 is shared by all calls, and left.Length sets the count.
            for (int i = 0; i < left.Length; i++) res[i] = RESIDUEiaaA(left[i], right, apl);
        }
        else
        { int left = _Int(vLeft)[0]; var right = _Aval(vRight);
            for (int i = 0; i < right.Length; i++) res[i] = RESIDUEiaaA(left, right[i], apl);
        }
    }
}
