/*
 * Element-wise dyadic kernels for the partial Prim class. Each kernel takes left, right and result
 * operands as plain objects, views them as typed buffers through _Double, _Int, _String, _Aval,
 * _Bool or BoolReader, and fills the result by calling one per-element helper from the LTHAN, LEQ
 * or GEQ families. The conf bits pick one of three shapes: with Conf.Extend clear, both sides are
 * paired by index. With Extend and SameLeft set, the right side gives only its first element; with
 * Extend alone, the left side gives only its first element. apl reaches only helpers whose names
 * end in A.
 */
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography;
using BrideTo.Data;
using Newtonsoft.Json;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Double left and Double right, with a Bool result written through a BoolWriter. Set(i) is
        /// called only when LTHANddbA returns true, so positions where it returns false keep
        /// whatever vRes already held. The helper's result alone decides which indices are marked.
        /// </summary>
        private static void Dyadic_LTHAN_Double_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            // With Extend clear, SameLeft is never consulted and both views are walked with the
            // same index. Here the count comes from the right view, so the left view must be at
            // least as long.
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LTHANddbA(aaLeft[i],aaRight[i], apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                // The right operand's first element is fetched once, before the loop, so vRight
                // must hold at least one element. For example, left [1,2,3] with right [2] makes
                // the calls LTHANddbA(1,2), (2,2) and (3,2), which fill result indices 0, 1 and 2.
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LTHANddbA(aaLeft[i],rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                // This is the scalar-left shape: the left view's element 0 is paired with every
                // right element, and the right view's length sets the count. For example, left [4]
                // with right [1,5] makes the calls (4,1) and (4,5), which fill indices 0 and 1.
                var lVal = _Double(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LTHANddbA(lVal, aaRight[i], apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, Aval right and Aval result. Unlike the Bool-result kernels, every visited
        /// slot of the Aval result is overwritten with the value LTHANdaaA returns. In the
        /// Extend-clear path the count is aaRes.Length, so both operand views must hold at least
        /// that many elements.
        /// </summary>
        private static void Dyadic_LTHAN_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANdaaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                // One right-hand element is taken from the Aval view, and that same element is
                // handed to LTHANdaaA on every iteration. The left index advances from 0 up to
                // aaLeft.Length minus one.
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANdaaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Double(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LTHANdaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, String right and Aval result, with the same three-way dispatch as the kernels
        /// above. The Extend-clear loop runs over the result view, so vLeft and vRight must each
        /// cover aaRes.Length positions. In the SameLeft branch, vRight must yield at least one
        /// String-view element for index 0.
        /// </summary>
        private static void Dyadic_LTHAN_Aval_String_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANasaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _String(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANasaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LTHANasaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Bool right and Aval result. The right side is read through a BoolReader
        /// rather than an indexed view. The pairing relies on each GetNextBool call yielding the
        /// next value in order, with exactly one call per iteration. An extra or skipped call would
        /// shift every later pairing against aaLeft[i] and aaRes[i].
        /// </summary>
        private static void Dyadic_LTHAN_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANabaA(aaLeft[i],aaRight.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                // When only one right value is needed, it is read by indexing _Bool(vRight) at 0
                // instead of opening a reader.
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANabaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                // The scalar-left Bool path takes its count from the result view, not from the
                // reader. So the reader is consumed once per result slot, and vRight must supply
                // aaRes.Length values.
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANabaA(lVal,aaRight.GetNextBool(), apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Int right and Aval result, with LTHANaiaA doing the per-element work. In the
        /// scalar-left branch the loop runs to the Int view's length, so vRes must offer at least
        /// that many Aval slots. In the Extend-clear branch the count comes from aaRes.
        /// </summary>
        private static void Dyadic_LTHAN_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANaiaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Int(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANaiaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LTHANaiaA(lVal,aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Double right and Aval result. Trace of the Extend-clear path with a result
        /// length of 2: it makes the calls LTHANadaA(left[0], right[0], apl) and LTHANadaA(left[1],
        /// right[1], apl), and stores their returns at indices 0 and 1.
        /// </summary>
        private static void Dyadic_LTHAN_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANadaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                // The right scalar is read once here, so a Double view with no elements cannot
                // reach the loop.
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANadaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LTHANadaA(lVal,aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// All three operands are Aval views. In each branch the per-element work is one LTHANaaaA
        /// call whose return replaces the result slot. The left and right values are passed in
        /// their original order in every shape, so the scalar cases never swap operands.
        /// </summary>
        private static void Dyadic_LTHAN_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LTHANaaaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LTHANaaaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LTHANaaaA(lVal,aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// String left and String right, with a Bool result. LEQssb receives no apl, so each bit
        /// depends only on the two string elements. The Extend-clear count is the right view's
        /// length, and a bit is set only where LEQssb is true.
        /// </summary>
        private static void Dyadic_LEQ_String_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _String(vLeft);
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQssb(aaLeft[i],aaRight[i])) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _String(vLeft);
                var rVal = _String(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQssb(aaLeft[i],rVal)) aaRes.Set(i);
                }
            }
            else
            {
                // In the scalar-left shape, the first left string is compared with each right
                // string in turn. The result bit positions follow the right index.
                var lVal = _String(vLeft)[0];
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQssb(lVal, aaRight[i])) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// String left, Aval right and Aval result, using LEQsaaA, which does take apl. The
        /// SameLeft loop is bounded by the String view's length and reuses element 0 of the Aval
        /// view for every call.
        /// </summary>
        private static void Dyadic_LEQ_String_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _String(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQsaaA(aaLeft[i],aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _String(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQsaaA(aaLeft[i],rVal, apl);
                }
            }
            else
            {
                var lVal = _String(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQsaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Bool on both sides, with a Bool result. In the Extend-clear branch two readers are
        /// advanced in lock step, one GetNextBool each per iteration. The loop is bounded by
        /// aaRes.Length, and Set(i) uses the loop index. The written position matches the read
        /// position only because each reader yields exactly one value per pass.
        /// </summary>
        private static void Dyadic_LEQ_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    if (LEQbbb(aaLeft.GetNextBool(),aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = new BoolReader(vLeft);
                // The scalar right Bool comes from _Bool rather than a reader. The left reader's
                // own Length bounds the loop.
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQbbb(aaLeft.GetNextBool(),rVal)) aaRes.Set(i);
                }
            }
            else
            {
                // This mirrors the branch above: the left value is fixed, and the count comes from
                // the right reader's Length.
                var lVal = _Bool(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQbbb(lVal,aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Bool left, Int right and Bool result, using LEQbib without apl. With Extend clear, the
        /// count is the Int view's length. The left reader must therefore supply at least
        /// aaRight.Length values, taken in order by GetNextBool.
        /// </summary>
        private static void Dyadic_LEQ_Bool_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQbib(aaLeft.GetNextBool(),aaRight[i])) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var rVal = _Int(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQbib(aaLeft.GetNextBool(),rVal)) aaRes.Set(i);
                }
            }
            else
            {
                // A single left Bool is taken by indexing _Bool(vLeft) at 0, so the scalar-left
                // case needs no reader.
                var lVal = _Bool(vLeft)[0];
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQbib(lVal, aaRight[i])) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Bool left, Double right and Bool result. LEQbdbA receives apl, so unlike LEQbib its
        /// outcome can depend on that argument. The Extend-clear loop is bounded by the right
        /// Double view, and only true returns mark a bit.
        /// </summary>
        private static void Dyadic_LEQ_Bool_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQbdbA(aaLeft.GetNextBool(), aaRight[i], apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = new BoolReader(vLeft);
                // The first right Double is read once and reused for every left reader value. The
                // loop length comes from the left reader.
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQbdbA(aaLeft.GetNextBool(), rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _Bool(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQbdbA(lVal, aaRight[i], apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Bool left, Aval right and Aval result. Unlike the other SameLeft branches, this one
        /// loops to aaRes.Length rather than to the left operand's length. So the left reader is
        /// drained for as many values as the result view holds, and every such slot receives
        /// LEQbaaA's return.
        /// </summary>
        private static void Dyadic_LEQ_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQbaaA(aaLeft.GetNextBool(), aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQbaaA(aaLeft.GetNextBool(), rVal, apl);
                }
            }
            else
            {
                var lVal = _Bool(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQbaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Int left, Bool right and Bool result. In the Extend-clear branch the count is the left
        /// Int view's length, not the right's. The right reader must therefore yield at least
        /// aaLeft.Length values, one per iteration, in index order.
        /// </summary>
        private static void Dyadic_LEQ_Int_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Int(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQibb(aaLeft[i], aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Int(vLeft);
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQibb(aaLeft[i], rVal)) aaRes.Set(i);
                }
            }
            else
            {
                // The scalar-left Int is fixed at element 0. The right reader's Length sets how
                // many result bits can be set.
                var lVal = _Int(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQibb(lVal, aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Int on both sides, with a Bool result. LEQiib receives no apl, so each result bit
        /// depends only on the two ints. All three branches read their ints by index, so no reader
        /// ordering applies here.
        /// </summary>
        private static void Dyadic_LEQ_Int_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Int(vLeft);
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQiib(aaLeft[i], aaRight[i])) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Int(vLeft);
                var rVal = _Int(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQiib(aaLeft[i], rVal)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _Int(vLeft)[0];
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQiib(lVal, aaRight[i])) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Int left, Double right and Bool result. LEQidbA is passed apl alongside the mixed Int
        /// and Double pair. The Extend-clear count is the Double view's length, which bounds how
        /// many left ints are read.
        /// </summary>
        private static void Dyadic_LEQ_Int_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Int(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQidbA(aaLeft[i], aaRight[i], apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Int(vLeft);
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQidbA(aaLeft[i], rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _Int(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQidbA(lVal, aaRight[i], apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Int left, Aval right and Aval result. Every visited result slot is replaced by LEQiaaA's
        /// return. With Extend clear the count comes from aaRes, so both operand views must reach
        /// that length.
        /// </summary>
        private static void Dyadic_LEQ_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Int(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQiaaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Int(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQiaaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Int(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQiaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Double left, Bool right and Bool result. As in the Int-Bool kernel, the Extend-clear
        /// loop is bounded by the left view, and the right reader must keep pace with one
        /// GetNextBool per index.
        /// </summary>
        private static void Dyadic_LEQ_Double_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQdbbA(aaLeft[i], aaRight.GetNextBool(), apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQdbbA(aaLeft[i], rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                // The scalar-left shape pairs the first Double with each Bool from the reader
                // until the reader's Length is reached.
                var lVal = _Double(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQdbbA(lVal, aaRight.GetNextBool(), apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, Int right and Bool result, using LEQdibA with apl. Each branch indexes both
        /// views directly. The Extend-clear count comes from the Int side, so the Double view must
        /// be at least that long.
        /// </summary>
        private static void Dyadic_LEQ_Double_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQdibA(aaLeft[i], aaRight[i], apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                var rVal = _Int(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQdibA(aaLeft[i], rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _Double(vLeft)[0];
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQdibA(lVal, aaRight[i], apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Double on both sides, with a Bool result, using LEQddbA. This has the same shape as the
        /// Double-Double kernel at the top of the file, but calls the LEQ-family helper instead of
        /// LTHANddbA.
        /// </summary>
        private static void Dyadic_LEQ_Double_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQddbA(aaLeft[i], aaRight[i], apl)) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                // The right operand's first Double is reused for every left element. For example,
                // left [0.5,1.5] with right [1.0] makes the calls (0.5,1.0) and (1.5,1.0).
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (LEQddbA(aaLeft[i], rVal, apl)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _Double(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (LEQddbA(lVal, aaRight[i], apl)) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, Aval right and Aval result. Every visited slot takes LEQdaaA's return. The
        /// loop bound is aaRes.Length when Extend is clear, aaLeft.Length in the SameLeft case, and
        /// aaRight.Length in the scalar-left case.
        /// </summary>
        private static void Dyadic_LEQ_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Double(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQdaaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Double(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQdaaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Double(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQdaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, String right and Aval result, with LEQasaA and apl. This is the LEQ
        /// counterpart of the Aval-String kernel above, keeping the same loop bounds in each
        /// branch.
        /// </summary>
        private static void Dyadic_LEQ_Aval_String_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQasaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _String(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQasaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQasaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Bool right and Aval result. Both the Extend-clear branch and the scalar-left
        /// branch loop to aaRes.Length and pull one reader value per slot. Only the SameLeft
        /// branch, which reads one Bool by index, takes its count from the left view.
        /// </summary>
        private static void Dyadic_LEQ_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQabaA(aaLeft[i], aaRight.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQabaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQabaA(lVal, aaRight.GetNextBool(), apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Int right and Aval result, using LEQaiaA. In the scalar-left branch the count
        /// follows the Int view. In the Extend-clear branch it follows the result view, so the two
        /// bounds need not agree.
        /// </summary>
        private static void Dyadic_LEQ_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQaiaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Int(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQaiaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Int(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQaiaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval left, Double right and Aval result. LEQadaA's return replaces each visited slot.
        /// vRight must hold at least one element whenever the SameLeft shape is chosen, because
        /// index 0 is read before the loop.
        /// </summary>
        private static void Dyadic_LEQ_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQadaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Double(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQadaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Double(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQadaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Aval on all three operands, with LEQaaaA. Left and right keep their positions in every
        /// shape: the fixed scalar is passed as the second argument in the SameLeft branch and as
        /// the first argument in the scalar-left branch.
        /// </summary>
        private static void Dyadic_LEQ_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _Aval(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = LEQaaaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _Aval(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = LEQaaaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _Aval(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = LEQaaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// String left, String right and Bool result, using GEQssb without apl. The loop bounds
        /// match the LEQ string kernel: the right view in the Extend-clear and scalar-left
        /// branches, and the left view when SameLeft is set.
        /// </summary>
        private static void Dyadic_GEQ_String_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _String(vLeft);
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (GEQssb(aaLeft[i], aaRight[i])) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _String(vLeft);
                var rVal = _String(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (GEQssb(aaLeft[i], rVal)) aaRes.Set(i);
                }
            }
            else
            {
                var lVal = _String(vLeft)[0];
                var aaRight = _String(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (GEQssb(lVal, aaRight[i])) aaRes.Set(i);
                }
            }
        }
        /// <summary>
        /// String left, Aval right and Aval result, using GEQsaaA with apl. Each visited slot
        /// receives the helper's return; nothing in this kernel's loops skips an index.
        /// </summary>
        private static void Dyadic_GEQ_String_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = _String(vLeft);
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    aaRes[i] = GEQsaaA(aaLeft[i], aaRight[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = _String(vLeft);
                var rVal = _Aval(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    aaRes[i] = GEQsaaA(aaLeft[i], rVal, apl);
                }
            }
            else
            {
                var lVal = _String(vLeft)[0];
                var aaRight = _Aval(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    aaRes[i] = GEQsaaA(lVal, aaRight[i], apl);
                }
            }
        }
        /// <summary>
        /// Bool on all three operands, using GEQbbb. As in the LEQ Bool kernel, the two readers
        /// must each be advanced exactly once per pass, so that index i of the BoolWriter lines up
        /// with the i-th value taken from each side.
        /// </summary>
        private static void Dyadic_GEQ_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var aaRes = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRes.Length; i++)
                {
                    if (GEQbbb(aaLeft.GetNextBool(), aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var aaLeft = new BoolReader(vLeft);
                var rVal = _Bool(vRight)[0];
                for (var i = 0; i < aaLeft.Length; i++)
                {
                    if (GEQbbb(aaLeft.GetNextBool(), rVal)) aaRes.Set(i);
                }
            }
            else
            {
                // The fixed left Bool comes from _Bool(vLeft) at 0. The right reader's Length
                // bounds the loop, and a bit is set only where GEQbbb returns true.
                var lVal = _Bool(vLeft)[0];
                var aaRight = new BoolReader(vRight);
                for (var i = 0; i < aaRight.Length; i++)
                {
                    if (GEQbbb(lVal, aaRight.GetNextBool())) aaRes.Set(i);
                }
            }
        }
    }
}
