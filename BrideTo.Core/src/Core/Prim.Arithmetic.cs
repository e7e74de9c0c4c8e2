/*
 * Holds the element-by-element kernels for the minus, plus and times primitives. Each method
 * handles one pairing of left, right and result element types and fills a preallocated result
 * buffer vRes in place. Arguments arrive as object and are unwrapped with _Aval, _Int, _Double,
 * _Bool or _String, or wrapped in a BoolReader. Every dyadic kernel uses the Extend and SameLeft
 * bits of conf to choose one of three loops: both operands walked in step, the left walked against
 * the right's first element, or the left's first element against the walked right. Boolean inputs
 * are read through a BoolReader whose GetNextBool advances its own position, so each reader must
 * be consumed exactly once per index, in ascending order.
 */
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.Linq.Expressions;

using System.Runtime.CompilerServices;

using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Fills an Aval result from Aval left elements and boolean right elements through
        /// MINUSabaA, passing apl along on each call. The branch is chosen from conf alone; operand
        /// lengths are never compared here.
        /// </summary>
        private static void Dyadic_MINUS_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            // The 0 | adds nothing, so only the Extend bit is tested. When that bit is clear, both
            // operands are treated as the same length and walked together up to io.Length, so each
            // must hold at least that many elements.
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray  ia = _Aval(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    // GetNextBool is called exactly once per pass, which keeps the reader aligned
                    // with i. A second call in the body would shift every later pairing by one.
                    io[i] = MINUSabaA(ia[i], ib.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray  ia  = _Aval(vLeft);
                // The right's first boolean is read once, before the loop. The loop is bounded by
                // the left's length, so the result buffer needs at least ia.Length slots.
                Boolean    ib0 = _Bool(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = MINUSabaA(ia[i], ib0, apl);
                }
            }
            else
            {
                // With Extend set and SameLeft clear, the left's first element is broadcast across
                // every right boolean. The reader supplies the walked side and io.Length bounds
                // the loop.
                Aval       ia0 = _Aval(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = MINUSabaA(ia0, ib.GetNextBool(), apl);
                }
            }
        }

        /// <summary>
        /// Uses the same three-way layout as the boolean-right variant, but the right side is a
        /// plain Int32 array indexed directly, so no reader position has to be kept in step. Each
        /// pair goes through MINUSaiaA with apl.
        /// </summary>
        private static void Dyadic_MINUS_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                Int32[]   ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = MINUSaiaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                // Taking [0] requires the right array to hold at least one element even though it
                // is the broadcast side. Any further elements are never read.
                Int32     ib0 = _Int(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = MINUSaiaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Aval    ia0 = _Aval(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                // Here the loop runs to the right array's length rather than io.Length, so the
                // right operand and the result buffer are expected to match in size. With one left
                // Aval and four right ints, exactly four results are written.
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = MINUSaiaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Pairs Aval left elements with Double right elements through MINUSadaA. The branch
        /// selection and the loop bounds match the Int32 variant above.
        /// </summary>
        private static void Dyadic_MINUS_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                Double[]  ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = MINUSadaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                // Only the first Double of the right operand is used in this branch, and it is
                // fetched once rather than on every pass.
                Double    ib0 = _Double(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = MINUSadaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Aval     ia0 = _Aval(vLeft)[0];
                Double[] ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = MINUSadaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Both sides are Aval arrays and every pair goes through MINUSaaaA with apl. In the two
        /// broadcast branches the single element is fetched once, and the same value is handed to
        /// every call.
        /// </summary>
        private static void Dyadic_MINUS_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                AvalArray ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = MINUSaaaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                Aval      ib0 = _Aval(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = MINUSaaaA(ia[i], ib0, apl);
                }
            }
            else
            {
                // The left's element 0 is the broadcast value, and the right's length sets how
                // many result slots are written.
                Aval      ia0 = _Aval(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = MINUSaaaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Monadic kernels take apl first and have no conf argument: there is only one operand, so
        /// there is nothing to broadcast. Here booleans are read in order and each MINUSbi result
        /// is stored as an Int32.
        /// </summary>
        private static void Monadic_MINUS_Bool_Int(Apl apl, object vRight, object vRes)
        {
            BoolReader ib = new BoolReader(vRight);
            Int32[]    io = _Int(vRes);
            // The loop runs to the result's length, so the boolean source must supply at least
            // io.Length values.
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = MINUSbi(ib.GetNextBool());
            }
        }

        /// <summary>
        /// Applies MINUSii to each Int32, writing result index i from input index i. The input must
        /// be at least as long as the result.
        /// </summary>
        private static void Monadic_MINUS_Int_Int(Apl apl, object vRight, object vRes)
        {
            Int32[] ia = _Int(vRight);
            Int32[] io = _Int(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = MINUSii(ia[i]);
            }
        }

        /// <summary>
        /// Applies MINUSdd to each Double in order. The result length decides how many input
        /// elements are read.
        /// </summary>
        private static void Monadic_MINUS_Double_Double(Apl apl, object vRight, object vRes)
        {
            Double[] ia = _Double(vRight);
            Double[] io = _Double(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = MINUSdd(ia[i]);
            }
        }

        /// <summary>
        /// Applies MINUSaaA to each Aval, passing apl on every call because the Aval helpers take
        /// it.
        /// </summary>
        private static void Monadic_MINUS_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            AvalArray ia = _Aval(vRight);
            AvalArray io = _Aval(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = MINUSaaA(ia[i], apl);
            }
        }

        /// <summary>
        /// Takes Int32 input with a Double result buffer. It is kept apart from the Int-to-Int
        /// kernel so the result element type can differ from the input's, and MINUSid handles each
        /// element.
        /// </summary>
        private static void Monadic_MINUS_Int_Double(Apl apl, object vRight, object vRes)
        {
            Int32[]  ia = _Int(vRight);
            Double[] io = _Double(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = MINUSid(ia[i]);
            }
        }

        /// <summary>
        /// Pairs strings from both sides through PLUSsss with the same three-branch broadcast as
        /// the numeric kernels. In the final branch, a left string s with right strings x and y
        /// produces PLUSsss(s,x) and PLUSsss(s,y).
        /// </summary>
        private static void Dyadic_PLUS_String_String_String(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            String[] io = _String(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                String[] ia = _String(vLeft);
                String[] ib = _String(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSsss(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                String[] ia  = _String(vLeft);
                // Only the right's first string is used, so a right operand holding more than one
                // string contributes only its element 0.
                String   ib0 = _String(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSsss(ia[i], ib0);
                }
            }
            else
            {
                String  ia0 = _String(vLeft)[0];
                String[] ib  = _String(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSsss(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Two boolean operands produce Int32 results. In the in-step branch both readers advance
        /// together, one GetNextBool each per index, so the values consumed match the result index.
        /// </summary>
        private static void Dyadic_PLUS_Bool_Bool_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Int32[] io = _Int(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbbi(ia.GetNextBool(), ib.GetNextBool());
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The left stays a reader and the loop is bounded by io.Length rather than by the
                // left's own length. The reader therefore has to supply at least as many values as
                // the result holds.
                Boolean    ib0 = _Bool(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbbi(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                // The broadcast left boolean comes from the indexable _Bool view rather than from
                // a reader, because only element 0 is needed.
                Boolean    ia0 = _Bool(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbbi(ia0, ib.GetNextBool());
                }
            }
        }

        /// <summary>
        /// Pairs boolean left values with Int32 right values into an Int32 result through PLUSbii.
        /// The reader on the left is advanced once per index in every branch that walks it.
        /// </summary>
        private static void Dyadic_PLUS_Bool_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Int32[] io = _Int(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                Int32[]    ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbii(ia.GetNextBool(), ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The right's first Int32 is held fixed while the left reader is drained up to the
                // result's length.
                Int32      ib0 = _Int(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbii(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                // Here the walked side is the right Int32 array, so its length bounds the loop and
                // must not exceed the result's.
                Boolean ia0 = _Bool(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSbii(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses boolean left and Double right to fill a Double result through PLUSbdd. The layout
        /// matches the Bool-Int kernels.
        /// </summary>
        private static void Dyadic_PLUS_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                Double[]   ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbdd(ia.GetNextBool(), ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // Only the right's first Double is read in this branch, and it is reused on every
                // pass.
                Double     ib0 = _Double(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbdd(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                // The left boolean at index 0 is paired with each right Double; the right's length
                // sets the loop count.
                Boolean   ia0 = _Bool(vLeft)[0];
                Double[]  ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSbdd(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses boolean left and Aval right to fill an Aval result. Each pair goes through PLUSbaaA
        /// with apl.
        /// </summary>
        private static void Dyadic_PLUS_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                AvalArray  ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbaaA(ia.GetNextBool(), ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The single right Aval is fetched once, and the same value is paired with each
                // left boolean.
                Aval       ib0 = _Aval(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbaaA(ia.GetNextBool(), ib0, apl);
                }
            }
            else
            {
                // The left's element 0 is broadcast against every right Aval; the right's length
                // bounds the loop.
                Boolean   ia0 = _Bool(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSbaaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Has the same operand types as the Bool-Int-Int kernel but fills a Double result buffer
        /// through PLUSbid.
        /// </summary>
        private static void Dyadic_PLUS_Bool_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                Int32[]    ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbid(ia.GetNextBool(), ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The right's first Int32 is broadcast; the left reader is consumed once per
                // result slot.
                Int32      ib0 = _Int(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSbid(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                Boolean   ia0 = _Bool(vLeft)[0];
                Int32[]   ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSbid(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Pairs Int32 left values with boolean right values into an Int32 result through PLUSibi.
        /// The right reader advances once per index in the branches that walk it.
        /// </summary>
        private static void Dyadic_PLUS_Int_Bool_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Int32[] io = _Int(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[]    ia = _Int(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSibi(ia[i], ib.GetNextBool());
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[]   ia  = _Int(vLeft);
                // The right boolean at index 0 is read once; the loop is bounded by the left Int32
                // array's length.
                Boolean   ib0 = _Bool(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSibi(ia[i], ib0);
                }
            }
            else
            {
                // The left's first Int32 is broadcast while the right reader supplies one boolean
                // per result slot up to io.Length.
                Int32      ia0 = _Int(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSibi(ia0, ib.GetNextBool());
                }
            }
        }

        /// <summary>
        /// Adds nothing beyond the shared layout: both sides are Int32 and PLUSiii produces each
        /// Int32 result.
        /// </summary>
        private static void Dyadic_PLUS_Int_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Int32[] io = _Int(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[] ia = _Int(vLeft);
                Int32[] ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSiii(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[] ia  = _Int(vLeft);
                Int32   ib0 = _Int(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSiii(ia[i], ib0);
                }
            }
            else
            {
                // Mirrors the branch above with the roles swapped: the left's element 0 meets
                // every right element in order.
                Int32   ia0 = _Int(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSiii(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses Int32 left and Double right to fill a Double result through PLUSidd. The three
        /// branches follow the shared layout.
        /// </summary>
        private static void Dyadic_PLUS_Int_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[]  ia = _Int(vLeft);
                Double[] ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSidd(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[]  ia  = _Int(vLeft);
                // The right's first Double is fixed for every left Int32, and the left's length
                // bounds the loop.
                Double   ib0 = _Double(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSidd(ia[i], ib0);
                }
            }
            else
            {
                Int32    ia0 = _Int(vLeft)[0];
                Double[] ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSidd(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses Int32 left and Aval right to fill an Aval result, passing apl to PLUSiaaA on every
        /// pair.
        /// </summary>
        private static void Dyadic_PLUS_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[]   ia = _Int(vLeft);
                AvalArray ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSiaaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[]   ia  = _Int(vLeft);
                // Only element 0 of the right Aval array is used; it is fetched before the loop
                // and reused.
                Aval      ib0 = _Aval(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSiaaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Int32     ia0 = _Int(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSiaaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Pairs Int32 left values with boolean right values but writes Double results through
        /// PLUSibd, unlike the Int32-result kernel with the same operands.
        /// </summary>
        private static void Dyadic_PLUS_Int_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[]    ia = _Int(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSibd(ia[i], ib.GetNextBool());
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[]   ia  = _Int(vLeft);
                // The right boolean at index 0 is paired with every left Int32 up to the left
                // array's length.
                Boolean   ib0 = _Bool(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSibd(ia[i], ib0);
                }
            }
            else
            {
                Int32      ia0 = _Int(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSibd(ia0, ib.GetNextBool());
                }
            }
        }

        /// <summary>
        /// Two Int32 operands fill a Double result buffer through PLUSiid, so each result slot
        /// holds a Double even though both inputs are integers.
        /// </summary>
        private static void Dyadic_PLUS_Int_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Int32[] ia = _Int(vLeft);
                Int32[] ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSiid(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Int32[] ia  = _Int(vLeft);
                // The right's first Int32 is broadcast across the left array, and the left array's
                // length sets the loop count.
                Int32   ib0 = _Int(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSiid(ia[i], ib0);
                }
            }
            else
            {
                Int32   ia0 = _Int(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSiid(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses Double left and boolean right to fill a Double result through PLUSdbd. The right
        /// reader advances once per index in the walking branches.
        /// </summary>
        private static void Dyadic_PLUS_Double_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Double[]   ia = _Double(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSdbd(ia[i], ib.GetNextBool());
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Double[]   ia  = _Double(vLeft);
                Boolean    ib0 = _Bool(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSdbd(ia[i], ib0);
                }
            }
            else
            {
                // The left's first Double is broadcast, and the loop is bounded by io.Length
                // because the right is a reader.
                Double     ia0 = _Double(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSdbd(ia0, ib.GetNextBool());
                }
            }
        }

        /// <summary>
        /// Uses Double left and Int32 right to fill a Double result through PLUSdid, with the
        /// shared three-branch selection on conf.
        /// </summary>
        private static void Dyadic_PLUS_Double_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Double[] ia = _Double(vLeft);
                Int32[]  ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSdid(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Double[] ia  = _Double(vLeft);
                // The right's first Int32 is fetched once and paired with each left Double.
                Int32    ib0 = _Int(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSdid(ia[i], ib0);
                }
            }
            else
            {
                Double   ia0 = _Double(vLeft)[0];
                Int32[]  ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSdid(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Both operands and the result are Double arrays, and each pair goes through PLUSddd.
        /// </summary>
        private static void Dyadic_PLUS_Double_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Double[] ia = _Double(vLeft);
                Double[] ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSddd(ia[i], ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Double[] ia  = _Double(vLeft);
                // For example, left 1.5 and 2.5 with a right holding 0.5 writes PLUSddd(1.5,0.5)
                // and PLUSddd(2.5,0.5) into io[0..1].
                Double   ib0 = _Double(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSddd(ia[i], ib0);
                }
            }
            else
            {
                Double   ia0 = _Double(vLeft)[0];
                Double[] ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSddd(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses Double left and Aval right to fill an Aval result, passing apl to PLUSdaaA for
        /// every pair.
        /// </summary>
        private static void Dyadic_PLUS_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                Double[]  ia = _Double(vLeft);
                AvalArray ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSdaaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                Double[]  ia  = _Double(vLeft);
                // Only the right's first Aval is read, and it is reused for each left Double.
                Aval      ib0 = _Aval(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSdaaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Double    ia0 = _Double(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSdaaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Uses Aval left and boolean right to fill an Aval result through PLUSabaA. The right
        /// reader is consumed once per index when it is the walked side.
        /// </summary>
        private static void Dyadic_PLUS_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray  ia = _Aval(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSabaA(ia[i], ib.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray  ia  = _Aval(vLeft);
                // The right boolean at index 0 is fixed, and the left Aval array's length bounds
                // the loop.
                Boolean    ib0 = _Bool(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSabaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Aval       ia0 = _Aval(vLeft)[0];
                BoolReader ib  = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSabaA(ia0, ib.GetNextBool(), apl);
                }
            }
        }

        /// <summary>
        /// Uses Aval left and Int32 right to fill an Aval result through PLUSaiaA, with apl passed
        /// on each call.
        /// </summary>
        private static void Dyadic_PLUS_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                Int32[]   ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSaiaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                Int32     ib0 = _Int(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSaiaA(ia[i], ib0, apl);
                }
            }
            else
            {
                // The left's element 0 is broadcast, and the right Int32 array's length decides
                // how many slots are written.
                Aval    ia0 = _Aval(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSaiaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Uses Aval left and Double right to fill an Aval result through PLUSadaA.
        /// </summary>
        private static void Dyadic_PLUS_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                Double[]  ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSadaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                // The right's first Double is read once and paired with every left Aval.
                Double    ib0 = _Double(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSadaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Aval     ia0 = _Aval(vLeft)[0];
                Double[] ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSadaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Both operands and the result are Aval arrays, and each pair goes through PLUSaaaA with
        /// apl.
        /// </summary>
        private static void Dyadic_PLUS_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                AvalArray ia = _Aval(vLeft);
                AvalArray ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = PLUSaaaA(ia[i], ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray ia  = _Aval(vLeft);
                // The single right Aval is fetched before the loop; the left's length sets the
                // count.
                Aval      ib0 = _Aval(vRight)[0];
                for (var i = 0; i < ia.Length; ++i)
                {
                    io[i] = PLUSaaaA(ia[i], ib0, apl);
                }
            }
            else
            {
                Aval      ia0 = _Aval(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = PLUSaaaA(ia0, ib[i], apl);
                }
            }
        }

        /// <summary>
        /// Boolean in and boolean out, through a writer. A bit is set only when PLUSbb returns
        /// true, and a false result leaves the bit untouched, so vRes must start with every bit
        /// clear for the output to follow the input.
        /// </summary>
        private static void Monadic_PLUS_Bool_Bool(Apl apl, object vRight, object vRes)
        {
            BoolReader ib = new BoolReader(vRight);
            BoolWriter io = new BoolWriter(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                if (PLUSbb(ib.GetNextBool())) io.Set(i);
            }
        }

        /// <summary>
        /// Applies PLUSii to each Int32, writing result index i from input index i up to the
        /// result's length.
        /// </summary>
        private static void Monadic_PLUS_Int_Int(Apl apl, object vRight, object vRes)
        {
            Int32[] ia = _Int(vRight);
            Int32[] io = _Int(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = PLUSii(ia[i]);
            }
        }

        /// <summary>
        /// Applies PLUSdd to each Double, with the result length deciding how many input elements
        /// are read.
        /// </summary>
        private static void Monadic_PLUS_Double_Double(Apl apl, object vRight, object vRes)
        {
            Double[] ia = _Double(vRight);
            Double[] io = _Double(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = PLUSdd(ia[i]);
            }
        }

        /// <summary>
        /// Applies PLUSaaA to each Aval, passing apl on every call.
        /// </summary>
        private static void Monadic_PLUS_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            AvalArray ia = _Aval(vRight);
            AvalArray io = _Aval(vRes);
            for (var i = 0; i < io.Length; ++i)
            {
                io[i] = PLUSaaA(ia[i], apl);
            }
        }

        /// <summary>
        /// This is the only dyadic kernel here with a boolean result. Like monadic plus on
        /// booleans, it calls Set only for true results, so the result buffer is expected to start
        /// with all bits clear.
        /// </summary>
        private static void Dyadic_TIMES_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter io = new BoolWriter(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                BoolReader ib = new BoolReader(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    // Bit i is set exactly when TIMESbbb returns true for the i-th pair. Both
                    // readers advance once per pass to stay aligned.
                    if (TIMESbbb(ia.GetNextBool(), ib.GetNextBool())) io.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                Boolean    ib0 = _Bool(vRight)[0];
                // The loop is bounded by the left reader's Length and the right's first boolean is
                // held fixed.
                for (var i = 0; i < ia.Length; ++i)
                {
                    if (TIMESbbb(ia.GetNextBool(), ib0)) io.Set(i);
                }
            }
            else
            {
                Boolean     ia0 = _Bool(vLeft)[0];
                BoolReader  ib  = new BoolReader(vRight);
                // The broadcast left boolean meets each value from the right reader, whose Length
                // sets the loop count.
                for (var i = 0; i < ib.Length; ++i)
                {
                    if (TIMESbbb(ia0, ib.GetNextBool())) io.Set(i);
                }
            }
        }

        /// <summary>
        /// Uses boolean left and Int32 right to fill an Int32 result through TIMESbii. The reader
        /// is advanced once per index in the branches that walk it.
        /// </summary>
        private static void Dyadic_TIMES_Bool_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Int32[] io = _Int(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                Int32[]    ib = _Int(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbii(ia.GetNextBool(), ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The right's first Int32 is fixed, and the left reader is drained up to
                // io.Length.
                Int32      ib0 = _Int(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbii(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                Boolean ia0 = _Bool(vLeft)[0];
                Int32[] ib  = _Int(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = TIMESbii(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses boolean left and Double right to fill a Double result through TIMESbdd, following
        /// the shared three-branch layout.
        /// </summary>
        private static void Dyadic_TIMES_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            Double[] io = _Double(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                Double[]   ib = _Double(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbdd(ia.GetNextBool(), ib[i]);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // Only the right's element 0 is used, and it is paired with each boolean read from
                // the left.
                Double     ib0 = _Double(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbdd(ia.GetNextBool(), ib0);
                }
            }
            else
            {
                Boolean   ia0 = _Bool(vLeft)[0];
                Double[]  ib  = _Double(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = TIMESbdd(ia0, ib[i]);
                }
            }
        }

        /// <summary>
        /// Uses boolean left and Aval right to fill an Aval result through TIMESbaaA, passing apl
        /// on each call.
        /// </summary>
        private static void Dyadic_TIMES_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray io = _Aval(vRes);
            if ((conf & (0 | Conf.Extend)) == 0)
            {
                BoolReader ia = new BoolReader(vLeft);
                AvalArray  ib = _Aval(vRight);
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbaaA(ia.GetNextBool(), ib[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader ia  = new BoolReader(vLeft);
                // The single right Aval is fetched once and paired with each left boolean up to
                // io.Length.
                Aval       ib0 = _Aval(vRight)[0];
                for (var i = 0; i < io.Length; ++i)
                {
                    io[i] = TIMESbaaA(ia.GetNextBool(), ib0, apl);
                }
            }
            else
            {
                // The left boolean at index 0 is broadcast, and the right Aval array's length
                // bounds the loop.
                Boolean   ia0 = _Bool(vLeft)[0];
                AvalArray ib  = _Aval(vRight);
                for (var i = 0; i < ib.Length; ++i)
                {
                    io[i] = TIMESbaaA(ia0, ib[i], apl);
                }
            }
        }
    }
}
