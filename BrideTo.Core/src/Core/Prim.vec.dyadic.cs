/*
 * Element-wise kernels for two dyadic primitives, one per pairing of left type, right type and
 * result type, each filling a preallocated result vRes from vLeft and vRight. Every kernel picks
 * one of three pairings from conf: with Extend clear, elements are paired by index; with Extend
 * and SameLeft set, each left element meets the right operand's first element; with Extend set and
 * SameLeft clear, the left operand's first element meets each right element. Kernels with a bit
 * result go through BoolWriter and call Set only where the per-element helper returns true, so
 * false positions keep whatever vRes already held. Kernels with an Aval result store every helper
 * return by index. Boolean operands are read in order through BoolReader.GetNextBool, which
 * advances on each call, so each loop calls it exactly once per iteration to stay aligned with i.
 */
using System.Runtime.CompilerServices;
using AlbeTix.Common.Extensions;
using BrideTo.Data;
using BrideTo.Core.Values;
using MySql.Data.MySqlClient;
using AlbeTix.Cpc.Tools;
using AlbeTix.Cse;
using System.IO.Pipes;
using BrideTo.Core.Backup;
using System.Diagnostics.Eventing.Reader;
using System.Data.Common;
using System.Security.Principal;
using BrideTo.Core.LangGlue;
using BrideTo.Core.NEdit;
using BrideTo.Core.PyLanguage;
using System.Text.Json;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using BrideTo.Data.Locker;
using Newtonsoft.Json;
using BrideTo.Data.Image;
using System.Net.Sockets;
using RDotNet;
using AlbeTix.Core.Interfaces;
using AlbeTix.WreTools;
using BrideTo.Core.Enlist;
using BrideTo.Core.Symbol;
using AlbeTix.Logger;
using AlbeTix.LibraryInfo.Interfaces;
using BrideTo.Core.Components.Cpc;
using BrideTo.Core.Components.XArray;
using BrideTo.Core.Components.BrideTo;
using BrideTo.Core.Components.Fnc;
using BrideTo.Core.Components.Trap;
using BrideTo.Core.Components.Sql;
using BrideTo.Core.Components.Darray;
using BrideTo.Core.Components.Has;
using BrideTo.Core.Components.Treq;
using BrideTo.Core.Components.Can;
using BrideTo.Core.Components.Fmt;
using BrideTo.Core.Components.Nums;
using BrideTo.Core.Components.Tregister;
using BrideTo.Core.Components.Conn;
using BrideTo.Files;
namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Both operands and the result are bit vectors here: the inputs are read through
        /// BoolReader and the result is written through BoolWriter. A bit is set wherever NEQUALbbb
        /// returns true for the paired booleans. Positions where it returns false are never
        /// written, so the caller must supply a zero-filled vRes for those positions to read as
        /// false.
        /// </summary>
        static void Dyadic_NEQUAL_Bool_Bool_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            // With Extend clear, the operands are paired by index and the loop runs on res.Length.
            // Both readers must therefore hold at least as many elements as the result.
            if ((conf & Conf.Extend) == 0)
            {
                var left = new BoolReader(vLeft);
                var right = new BoolReader(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    // Both readers advance once per iteration, so the two values passed in are
                    // element i of each side. An extra GetNextBool call anywhere in this loop
                    // would put one operand a position out of step.
                    if (NEQUALbbb(left.GetNextBool(), right.GetNextBool()))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = new BoolReader(vLeft);
                    // Element 0 is fetched once, outside the loop, so the right operand needs at
                    // least one element. A reader is not needed because only this single value is
                    // used.
                    var right = _Bool(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALbbb(left.GetNextBool(), right))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Bool(vLeft)[0];
                    var right = new BoolReader(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALbbb(left, right.GetNextBool()))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// This follows the same three-way pairing as the all-boolean kernel, but the right operand
        /// is an integer array indexed directly. The left booleans still come from a sequential
        /// BoolReader. NEQUALbib decides each position, and only true results reach BoolWriter.Set.
        /// </summary>
        static void Dyadic_NEQUAL_Bool_Int_Bool(
            object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = new BoolReader(vLeft);
                var right = _Int(vRight);
                // The loop length is taken from the integer side, so the left reader and the
                // result must each cover right.Length elements. The reader is advanced once per i,
                // which keeps it on the same index as right[i].
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALbib(left.GetNextBool(), right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = new BoolReader(vLeft);
                    // This single integer is compared with every left boolean. With a left of 0 1
                    // 1, the helper is called as (0,r), (1,r) and (1,r), where r is this value.
                    var right = _Int(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALbib(left.GetNextBool(), right))
                            res.Set(i);
                    }
                }
                else
                {
                    // A scalar left only needs its first boolean, so it is taken with _Bool(..)[0]
                    // and no reader is created.
                    var left = _Bool(vLeft)[0];
                    var right = _Int(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALbib(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// This works like the boolean–integer kernel but with double elements on the right. Unlike
        /// the integral comparisons, NEQUALbdbA is also handed apl on each call, so every
        /// per-element decision has access to that instance.
        /// </summary>
        static void Dyadic_NEQUAL_Bool_Double_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = new BoolReader(vLeft);
                var right = _Double(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    // The same apl reference is passed for every element. This differs from the
                    // double–double kernel, which reads QuadCT once before looping and passes only
                    // that number.
                    if (NEQUALbdbA(left.GetNextBool(), right[i], apl))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = new BoolReader(vLeft);
                    // The scalar double is read once here and reused at each of the left.Length
                    // positions.
                    var right = _Double(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALbdbA(left.GetNextBool(), right, apl))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Bool(vLeft)[0];
                    var right = _Double(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALbdbA(left, right[i], apl))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// The right side is Aval, so the result is an Aval array rather than bits. Each position
        /// receives whatever NEQUALbaaA returns, and every position in the loop range is
        /// overwritten. No zero-filled result is needed here.
        /// </summary>
        private static void Dyadic_NEQUAL_Bool_Aval_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = new BoolReader(vLeft);
                var right = _Aval(vRight);
                // The loop is bounded by res.Length, so the left reader and the right array must
                // each supply at least that many elements.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALbaaA(left.GetNextBool(), right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = new BoolReader(vLeft);
                    var right = _Aval(vRight)[0];
                    // In this branch the loop also runs on res.Length, and the left reader yields
                    // one boolean per result position. The left operand must therefore be at least
                    // as long as the result.
                    for (int i = 0; i < res.Length; i++)
                    {
                        res[i] = NEQUALbaaA(left.GetNextBool(), right, apl);
                    }
                }
                else
                {
                    // Left scalar: its first boolean is paired with each right Aval, and the loop
                    // follows right.Length.
                    var left = _Bool(vLeft)[0];
                    var right = _Aval(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALbaaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// An integer array on the left is compared with a _Zc array on the right, and the result
        /// is written as bits. NEQUALizb takes no apl argument, so each result depends only on the
        /// two elements. Both sides are indexed arrays, so there is no reader position to keep in
        /// step.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Zc_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Zc(vRight);
                // Elements are paired by index. right.Length sets the count, so left must be at
                // least as long; lengths 4 and 4 give calls for i = 0 to 3, each with left[i] and
                // right[i].
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALizb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // The right operand's first element is reused at every position, so it must
                    // hold at least one element.
                    var right = _Zc(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALizb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left scalar is taken as the first integer of vLeft and compared with
                    // each right element in turn.
                    var left = _Int(vLeft)[0];
                    var right = _Zc(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALizb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// This is the integer–character variant. Each NEQUALicb call receives one integer and one
        /// element of the _Char array, and positions where it returns false are skipped without a
        /// write.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Char_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Char(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALicb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // With SameLeft, the right operand's first character is reused for all
                    // left.Length positions, so a one-element right operand still produces a
                    // full-length result.
                    var right = _Char(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALicb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left scalar integer is reused for each of the right.Length characters.
                    // Result positions at or beyond right.Length are never touched.
                    var left = _Int(vLeft)[0];
                    var right = _Char(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALicb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// The same pairing logic applies with _Ucs elements on the right, and NEQUALiub serves as
        /// the per-element test. As in the other integer kernels without a double, the helper gets
        /// no apl.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Ucs_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Ucs(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    // Both arrays are indexed by the same i, so a right operand longer than the
                    // left would read past the end of the left array.
                    if (NEQUALiub(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // This single _Ucs value is compared with each left integer; a left of 3
                    // elements yields 3 helper calls.
                    var right = _Ucs(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALiub(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // Left scalar: the first integer of vLeft is compared with each _Ucs element,
                    // and only result positions 0 through right.Length-1 are touched.
                    var left = _Int(vLeft)[0];
                    var right = _Ucs(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALiub(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Integers on the left are compared with elements of a _String array. NEQUALisb returns
        /// the bit for each pair, and false results leave the bit in vRes as it was.
        /// </summary>
        static void Dyadic_NEQUAL_Int_String_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _String(vRight);
                // The loop count comes from the _String side, and the left array is indexed with
                // the same i.
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALisb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // Element 0 of the _String operand is fetched once and reused across the
                    // left.Length iterations.
                    var right = _String(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALisb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // The first integer of vLeft is reused against every right element.
                    var left = _Int(vLeft)[0];
                    var right = _String(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALisb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// This mirrors the boolean–integer kernel: integers sit on the left and are indexed, while
        /// booleans on the right come through a BoolReader. The non-extended loop therefore runs on
        /// left.Length and advances the reader once per step.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Bool_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = new BoolReader(vRight);
                for (int i = 0; i < left.Length; i++)
                {
                    // GetNextBool is called once per iteration and in index order. This keeps the
                    // reader's position equal to i, so each integer meets the boolean at the same
                    // position.
                    if (NEQUALibb(left[i], right.GetNextBool()))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // The scalar right boolean is fetched via _Bool(..)[0] rather than a reader,
                    // because only one value is needed.
                    var right = _Bool(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALibb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Int(vLeft)[0];
                    // Here the reader supplies the Length that bounds the loop, and each step
                    // consumes one of its booleans.
                    var right = new BoolReader(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALibb(left, right.GetNextBool()))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Both operands are integer arrays, and NEQUALiib decides each bit. As an example under
        /// SameLeft, a left of 5 6 7 with a right whose first element is 6 leads to the calls
        /// (5,6), (6,6) and (7,6).
        /// </summary>
        static void Dyadic_NEQUAL_Int_Int_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Int(vRight);
                // Elements are paired by index with the count taken from the right array. The left
                // array and the result must cover that many positions.
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALiib(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    var right = _Int(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALiib(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // Only element 0 of the left operand is used, paired with every element of the
                    // right array.
                    var left = _Int(vLeft)[0];
                    var right = _Int(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALiib(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// An integer left meets a double right, and NEQUALidbA receives apl in all three branches.
        /// The other kernels that compare a non-double value with a double are given apl in the
        /// same way.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Double_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Double(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALidbA(left[i], right[i], apl))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    // The right operand's first double is reused for each of the left.Length
                    // integers, all passed with the same apl.
                    var right = _Double(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALidbA(left[i], right, apl))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left operand's first integer is compared with each double on the right.
                    var left = _Int(vLeft)[0];
                    var right = _Double(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALidbA(left, right[i], apl))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// The right operand is Aval, so NEQUALiaaA's return value is stored per index into an Aval
        /// result instead of being set as a bit. Every position the loop covers is replaced.
        /// </summary>
        static void Dyadic_NEQUAL_Int_Aval_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Int(vLeft);
                var right = _Aval(vRight);
                // The loop runs on res.Length and indexes both operands with i, so each operand
                // must be at least as long as the result.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALiaaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Int(vLeft);
                    var right = _Aval(vRight)[0];
                    // This branch loops on left.Length rather than res.Length, so the result must
                    // have room for every left element.
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALiaaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Int(vLeft)[0];
                    var right = _Aval(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALiaaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Doubles on the left are compared with _Zc elements on the right to produce bits.
        /// NEQUALdzb is not given apl, unlike the double comparisons against integers, booleans or
        /// other doubles.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Zc_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Zc(vRight);
                // The count comes from the right array, and left[i] is read at the same index.
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALdzb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    var right = _Zc(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdzb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left scalar double is read once and compared against each element of the
                    // right array.
                    var left = _Double(vLeft)[0];
                    var right = _Zc(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdzb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Doubles are compared with characters, one NEQUALdcb call per position. Only true results
        /// write into vRes.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Char_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Char(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALdcb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    // The first character of vRight serves every position of the left array.
                    var right = _Char(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdcb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    var right = _Char(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdcb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Doubles are compared with _Ucs elements. The structure matches the other double kernels
        /// that pass no apl to the helper.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Ucs_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Ucs(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALdub(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    // A right operand of one _Ucs element is compared with each of the left
                    // doubles.
                    var right = _Ucs(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdub(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    var right = _Ucs(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdub(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Doubles are compared with _String elements, with NEQUALdsb deciding each bit.
        /// </summary>
        static void Dyadic_NEQUAL_Double_String_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _String(vRight);
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALdsb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    // Element 0 of the _String operand is taken once and passed with every left
                    // double.
                    var right = _String(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdsb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    var right = _String(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdsb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Doubles on the left are indexed, while booleans on the right are read through a
        /// BoolReader. The non-extended loop is therefore bounded by left.Length. NEQUALdbbA is
        /// given apl on each call.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Bool_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = new BoolReader(vRight);
                for (int i = 0; i < left.Length; i++)
                {
                    // The reader is advanced exactly once per iteration. With a left of 2.5 0 1
                    // and right bits 1 0 1, the calls are (2.5,1), (0,0) and (1,1) in that order.
                    if (NEQUALdbbA(left[i], right.GetNextBool(), apl))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    // A scalar right boolean is fetched with _Bool(..)[0], so no reader is needed
                    // in this branch.
                    var right = _Bool(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdbbA(left[i], right, apl))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    // The reader's Length bounds the loop, and each step pairs the scalar left
                    // double with the next boolean.
                    var right = new BoolReader(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdbbA(left, right.GetNextBool(), apl))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// Doubles are compared with integers, with NEQUALdibA receiving apl for each pair. Only
        /// positions where it returns true are set.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Int_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Int(vRight);
                // The count is taken from the integer side, and left[i] must exist for each of
                // those positions.
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALdibA(left[i], right[i], apl))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    var right = _Int(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALdibA(left[i], right, apl))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left operand's first double is reused across all right.Length integers.
                    var left = _Double(vLeft)[0];
                    var right = _Int(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALdibA(left, right[i], apl))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// In this all-double kernel, NEQUALddbT receives the QuadCT value read from apl instead of
        /// apl itself. That value is the same for every element of the call.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Double_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // QuadCT is read once, before any branch is taken. All three loops therefore pass one
            // fixed number, and the property is not re-read per element.
            double ct = apl.QuadCT;
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Double(vRight);
                // Elements are paired by index over right.Length, so left must have at least that
                // many doubles.
                for (int i = 0; i < right.Length; i++)
                {
                    if (NEQUALddbT(left[i], right[i], ct))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    // The single right double and the one ct value are reused at each of the
                    // left.Length positions.
                    var right = _Double(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (NEQUALddbT(left[i], right, ct))
                            res.Set(i);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    var right = _Double(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (NEQUALddbT(left, right[i], ct))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// A double left meets an Aval right. Each NEQUALdaaA result is stored by index into the
        /// Aval result, so every covered position is replaced rather than conditionally set.
        /// </summary>
        static void Dyadic_NEQUAL_Double_Aval_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Double(vLeft);
                var right = _Aval(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALdaaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Double(vLeft);
                    var right = _Aval(vRight)[0];
                    // Element 0 of the right Aval array is paired with each left double, and the
                    // loop follows left.Length.
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALdaaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Double(vLeft)[0];
                    var right = _Aval(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALdaaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// The left operand is Aval, so the result is Aval too. The value NEQUALazaA returns for
        /// each left element and _Zc element is assigned to res[i].
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Zc_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Zc(vRight);
                // The bound is res.Length, and both operands are indexed by the same i.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALazaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    var right = _Zc(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALazaA(left[i], right, apl);
                    }
                }
                else
                {
                    // The first Aval of vLeft is compared with every _Zc element, filling
                    // right.Length result positions.
                    var left = _Aval(vLeft)[0];
                    var right = _Zc(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALazaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements are compared with characters, and each result is stored as the Aval
        /// NEQUALacaA returns.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Char_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Char(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALacaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // The right operand's first character is reused for all left.Length elements.
                    var right = _Char(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALacaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = _Char(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALacaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements are compared with _Ucs elements through NEQUALauaA, with one assignment
        /// per result position.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Ucs_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Ucs(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALauaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // A single _Ucs value taken from element 0 is paired with every left Aval.
                    var right = _Ucs(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALauaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = _Ucs(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALauaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements are compared with _String elements, and NEQUALasaA's return value fills
        /// each result slot.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_String_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _String(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALasaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // The first element of the _String operand is reused across the left array.
                    var right = _String(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALasaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = _String(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALasaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements on the left are compared with booleans read sequentially through a
        /// BoolReader, and each result is stored as an Aval. The reader advances once per loop step
        /// so that it stays on index i.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Bool_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = new BoolReader(vRight);
                // The non-extended loop runs on res.Length, so both the left array and the reader
                // must supply at least that many elements.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALabaA(left[i], right.GetNextBool(), apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // The scalar right boolean comes from _Bool(..)[0] and is reused at every left
                    // position.
                    var right = _Bool(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALabaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = new BoolReader(vRight);
                    // This branch bounds the loop by res.Length, so the right reader must hold at
                    // least as many booleans as the result has slots.
                    for (int i = 0; i < res.Length; i++)
                    {
                        res[i] = NEQUALabaA(left, right.GetNextBool(), apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements are compared with integers, and NEQUALaiaA's return value goes into res[i]
        /// for each position.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Int_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Int(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALaiaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // The right operand's first integer is paired with each left Aval.
                    var right = _Int(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALaiaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = _Int(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALaiaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Aval elements are compared with doubles, one NEQUALadaA call per position, each given
        /// apl.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Double_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Double(vRight);
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALadaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // A single double from element 0 of vRight serves all left.Length positions.
                    var right = _Double(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALadaA(left[i], right, apl);
                    }
                }
                else
                {
                    var left = _Aval(vLeft)[0];
                    var right = _Double(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALadaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// Both operands and the result are Aval. Each position receives NEQUALaaaA's return value
        /// for the pair, or for the scalar and the element when extended.
        /// </summary>
        static void Dyadic_NEQUAL_Aval_Aval_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Aval(vLeft);
                var right = _Aval(vRight);
                // The loop runs on res.Length, so a result longer than either operand would index
                // past that operand's end.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = NEQUALaaaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _Aval(vLeft);
                    // The right operand's first Aval is compared with each left element.
                    var right = _Aval(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = NEQUALaaaA(left[i], right, apl);
                    }
                }
                else
                {
                    // The left operand's first Aval is compared with each element on the right,
                    // and the loop follows right.Length.
                    var left = _Aval(vLeft)[0];
                    var right = _Aval(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = NEQUALaaaA(left, right[i], apl);
                    }
                }
        }

        /// <summary>
        /// This is the GTHAN kernel for two _String arrays. GTHANssb decides each position, and a
        /// bit is set only where it returns true. The pairing follows the same Extend and SameLeft
        /// rules as the NEQUAL kernels.
        /// </summary>
        static void Dyadic_GTHAN_String_String_Bool
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = new BoolWriter(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _String(vLeft);
                var right = _String(vRight);
                // Elements are paired by index over right.Length, so the left array must be at
                // least that long.
                for (int i = 0; i < right.Length; i++)
                {
                    if (GTHANssb(left[i], right[i]))
                        res.Set(i);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _String(vLeft);
                    // Element 0 of the right _String array is reused as the second argument for
                    // every left element.
                    var right = _String(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (GTHANssb(left[i], right))
                            res.Set(i);
                    }
                }
                else
                {
                    // The left operand's first element becomes the first argument of each call,
                    // and each right element becomes the second. Argument order is kept as left
                    // then right in every branch.
                    var left = _String(vLeft)[0];
                    var right = _String(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (GTHANssb(left, right[i]))
                            res.Set(i);
                    }
                }
        }

        /// <summary>
        /// This GTHAN kernel compares a _String left with an Aval right. Each GTHANsaaA return
        /// value is assigned to res[i] in the Aval result, so no position within the loop range
        /// keeps its prior content.
        /// </summary>
        static void Dyadic_GTHAN_String_Aval_Aval
        (object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Aval(vRes);

            if ((conf & Conf.Extend) == 0)
            {
                var left = _String(vLeft);
                var right = _Aval(vRight);
                // The loop is bounded by res.Length, and both operands are read at index i.
                for (int i = 0; i < res.Length; i++)
                {
                    res[i] = GTHANsaaA(left[i], right[i], apl);
                }
            }
            else
                if ((conf & Conf.SameLeft) != 0)
                {
                    var left = _String(vLeft);
                    // The right operand's first Aval is paired with each left element across
                    // left.Length positions.
                    var right = _Aval(vRight)[0];
                    for (int i = 0; i < left.Length; i++)
                    {
                        res[i] = GTHANsaaA(left[i], right, apl);
                    }
                }
                else
                {
                    // The left operand's first element is compared with each right Aval in order.
                    var left = _String(vLeft)[0];
                    var right = _Aval(vRight);
                    for (int i = 0; i < right.Length; i++)
                    {
                        res[i] = GTHANsaaA(left, right[i], apl);
                    }
                }
        }
    }
}
