/*
 * Fills a result buffer that has already been allocated, element by element, for the RESIDUE,
 * POWER and CIRCLE primitives. There is one method per combination of left, right and result
 * element type (boolean, int, double, Aval), plus monadic methods that take only a right argument.
 * Each dyadic method checks conf. Without Conf.Extend, both operands are walked in step with the
 * result. With Extend and SameLeft, the left is walked and element [0] of the right is reused.
 * Otherwise element [0] of the left is reused against the whole right. Booleans are read in order
 * through BoolReader and written through BoolWriter.Set, while the per-element arithmetic lives in
 * scalar helpers, some of which are also handed apl.
 */
using System;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core
{
    public partial class Prim
    {
        #region RESIDUE
        /// <summary>
        /// Double result from a double left and a boolean right, each pair passed to RESIDUEdbdA
        /// with apl. For example, with Extend clear, left [7.5, 3] and right bits [1, 0] give rA[0]
        /// = RESIDUEdbdA(7.5, true, apl) and rA[1] = RESIDUEdbdA(3, false, apl).
        /// </summary>
        private static void Dyadic_RESIDUE_Double_Bool_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            double[] rA = _Double(vRes);
            // Extend clear means no scalar extension: left, right and result are taken to have
            // equal lengths, and the result length bounds the loop.
            if ((conf & Conf.Extend) == 0)
            {
                var lA = _Double(vLeft);
                // A BoolReader yields the next bit on each GetNextBool call, so it must be called
                // exactly once per iteration, in index order, to stay aligned with i.
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEdbdA(lA[i], rB.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                // Only the first right element is read; the loop runs over the left length and
                // assumes the result has that same length.
                var lA = _Double(vLeft); var rv = _Bool(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEdbdA(lA[i], rv, apl);
            }
            else
            {
                // The left contributes only its first element, which is reused for every position;
                // the result length bounds the loop while the reader supplies successive right
                // bits.
                var lv = _Double(vLeft)[0]; var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEdbdA(lv, rB.GetNextBool(), apl);
            }
        }
        /// <summary>
        /// Double-by-double residue, the one variant in this region whose helper gets the
        /// comparison tolerance as a plain number instead of apl.
        /// </summary>
        private static void Dyadic_RESIDUE_Double_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            // QuadCT is read once, before any loop, so every element in this call uses the same
            // tolerance value.
            double ct = apl.QuadCT;
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var lD = _Double(vLeft);
                var rD2 = _Double(vRight);
                for (int i = 0; i < rD.Length; i++)
                    rD[i] = RESIDUEdddT(lD[i], rD2[i], ct);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var lD = _Double(vLeft); var rv = _Double(vRight)[0];
                for (int i = 0; i < lD.Length; i++)
                    rD[i] = RESIDUEdddT(lD[i], rv, ct);
            }
            else
            {
                var lv = _Double(vLeft)[0]; var rD2 = _Double(vRight);
                // Here the loop is bounded by the right operand's length rather than the result's,
                // so the result must be at least that long.
                for (int i = 0; i < rD2.Length; i++)
                    rD[i] = RESIDUEdddT(lv, rD2[i], ct);
            }
        }
        /// <summary>
        /// Double result from a double left and an int right, using RESIDUEdidA. In the left-scalar
        /// case a left of 2.5 against ints [4, 9] gives RESIDUEdidA(2.5, 4, apl) and
        /// RESIDUEdidA(2.5, 9, apl).
        /// </summary>
        private static void Dyadic_RESIDUE_Double_Int_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            double[] rA = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var lA = _Double(vLeft); var rI = _Int(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEdidA(lA[i], rI[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var lA = _Double(vLeft); var rv = _Int(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEdidA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Double(vLeft)[0]; var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; i++)
                    rA[i] = RESIDUEdidA(lv, rI[i], apl);
            }
        }
        /// <summary>
        /// Aval result from a double left and an Aval right, both read by index; the helper
        /// RESIDUEdaaA returns an Aval that is stored straight into the result array.
        /// </summary>
        private static void Dyadic_RESIDUE_Double_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var lA = _Double(vLeft);
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEdaaA(lA[i], rA2[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var lA = _Double(vLeft);
                // The single right Aval is fetched once and passed to every RESIDUEdaaA call
                // instead of being indexed again on each iteration.
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEdaaA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Double(vLeft)[0];
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA2.Length; i++)
                    rA[i] = RESIDUEdaaA(lv, rA2[i], apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and a boolean right, with the right always consumed bit by
        /// bit through a reader in the full and left-scalar cases.
        /// </summary>
        private static void Dyadic_RESIDUE_Aval_Bool_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray lA = _Aval(vLeft);
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEabaA(lA[i], rB.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                // In this case the right is a single bit taken from _Bool(vRight)[0], so no reader
                // is needed and the left length bounds the loop.
                AvalArray lA = _Aval(vLeft); var rv = _Bool(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEabaA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Aval(vLeft)[0];
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEabaA(lv, rB.GetNextBool(), apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and an int right, dispatched to RESIDUEaiaA in each of the
        /// three conf cases.
        /// </summary>
        private static void Dyadic_RESIDUE_Aval_Int_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray lA = _Aval(vLeft); var rI = _Int(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEaiaA(lA[i], rI[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray lA = _Aval(vLeft);
                var rv = _Int(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEaiaA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Aval(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; i++)
                    rA[i] = RESIDUEaiaA(lv, rI[i], apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and a double right, dispatched to RESIDUEadaA; the right
        /// scalar case reads element [0] of the double array.
        /// </summary>
        private static void Dyadic_RESIDUE_Aval_Double_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray lA = _Aval(vLeft); var rD = _Double(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEadaA(lA[i], rD[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray lA = _Aval(vLeft);
                var rv = _Double(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEadaA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Aval(vLeft)[0];
                var rD = _Double(vRight);
                for (int i = 0; i < rD.Length; i++)
                    rA[i] = RESIDUEadaA(lv, rD[i], apl);
            }
        }

        /// <summary>
        /// Both operands and the result are Aval arrays; every element pair goes through
        /// RESIDUEaaaA together with apl.
        /// </summary>
        private static void Dyadic_RESIDUE_Aval_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
        {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray lA = _Aval(vLeft);
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; i++)
                    rA[i] = RESIDUEaaaA(lA[i], rA2[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray lA = _Aval(vLeft);
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < lA.Length; i++)
                    rA[i] = RESIDUEaaaA(lA[i], rv, apl);
            }
            else
            {
                var lv = _Aval(vLeft)[0];
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA2.Length; i++)
                    rA[i] = RESIDUEaaaA(lv, rA2[i], apl);
            }
        }

        /// <summary>
        /// Monadic boolean residue. Only positions where RESIDUEbb returns true are written with
        /// Set; a false result leaves that position as it already was in vRes.
        /// </summary>
        private static void Monadic_RESIDUE_Bool_Bool(Apl apl, Object vRight, Object vRes) {
            var rA = new BoolReader(vRight);
            var rR = new BoolWriter(vRes);
            // The result length bounds the loop, and the reader is advanced once per position so
            // input bit i lines up with output bit i.
            for (int i = 0; i < rR.Length; ++i) if (RESIDUEbb(rA.GetNextBool())) rR.Set(i);
        }

        /// <summary>
        /// Monadic int-to-int residue, applying RESIDUEii to each element without consulting apl.
        /// </summary>
        private static void Monadic_RESIDUE_Int_Int(Apl apl, Object vRight, Object vRes) {
            var rA = _Int(vRight);
            var rR = _Int(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = RESIDUEii(rA[i]);
        }

        /// <summary>
        /// Monadic double-to-double residue through RESIDUEdd, one element per result position.
        /// </summary>
        private static void Monadic_RESIDUE_Double_Double(Apl apl, Object vRight, Object vRes) {
            var rA = _Double(vRight);
            var rR = _Double(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = RESIDUEdd(rA[i]);
        }

        /// <summary>
        /// Monadic Aval residue; RESIDUEaaA is the only monadic residue helper here that receives
        /// apl.
        /// </summary>
        private static void Monadic_RESIDUE_Aval_Aval(Apl apl, Object vRight, Object vRes) {
            AvalArray rA = _Aval(vRight);
            AvalArray rR = _Aval(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = RESIDUEaaA(rA[i], apl);
        }

        /// <summary>
        /// Monadic residue that widens int input to a double result via RESIDUEid, used when the
        /// result was allocated as doubles.
        /// </summary>
        private static void Monadic_RESIDUE_Int_Double(Apl apl, Object vRight, Object vRes) {
            var rA = _Int(vRight);
            var rR = _Double(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = RESIDUEid(rA[i]);
        }
        #endregion RESIDUE

        #region POWER
        /// <summary>
        /// Boolean POWER from two boolean operands into a boolean result. As in the monadic
        /// residue, only true outcomes are written with Set.
        /// </summary>
        private static void Dyadic_POWER_Bool_Bool_Bool(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            var rR = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lA = new BoolReader(vLeft);
                var rA = new BoolReader(vRight);
                // Both readers advance once per iteration, so bit i of each operand is paired with
                // bit i of the result.
                for (int i = 0; i < rR.Length; ++i) if (POWERbbb(lA.GetNextBool(), rA.GetNextBool())) rR.Set(i);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lA = new BoolReader(vLeft);
                var rv = _Bool(vRight)[0];
                // The loop bound comes from the left reader's Length, which must match the result
                // when the right is a single bit.
                for (int i = 0; i < lA.Length; ++i) if (POWERbbb(lA.GetNextBool(), rv)) rR.Set(i);
            } else {
                var lA = _Bool(vLeft)[0];
                var rA = new BoolReader(vRight);
                // The left is a single bit from _Bool(vLeft)[0], and the right reader's Length
                // bounds the loop.
                for (int i = 0; i < rA.Length; ++i) if (POWERbbb(lA, rA.GetNextBool())) rR.Set(i);
            }
        }
        /// <summary>
        /// Int result from a boolean left and an int right, using POWERbii. A left bit 1 against a
        /// right scalar 5 in the SameLeft case calls POWERbii(true, 5) for every left bit.
        /// </summary>
        private static void Dyadic_POWER_Bool_Int_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            int[] rA = _Int(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lA = new BoolReader(vLeft);
                var rA2 = _Int(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERbii(lA.GetNextBool(), rA2[i]);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lA = new BoolReader(vLeft);
                var rv = _Int(vRight)[0];
                // The loop here runs to the result length, not the left length, while the left
                // reader is still advanced once per iteration.
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERbii(lA.GetNextBool(), rv);
            } else {
                var lA = _Bool(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; ++i) rA[i] = POWERbii(lA, rI[i]);
            }
        }

        /// <summary>
        /// Double result from a boolean left and a double right through POWERbdd, which takes no
        /// apl.
        /// </summary>
        private static void Dyadic_POWER_Bool_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lD = new BoolReader(vLeft);
                var rA2 = _Double(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERbdd(lD.GetNextBool(), rA2[i]);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lD = new BoolReader(vLeft);
                var rv = _Double(vRight)[0];
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERbdd(lD.GetNextBool(), rv);
            } else {
                var lD = _Bool(vLeft)[0];
                var rD2 = _Double(vRight);
                for (int i = 0; i < rD2.Length; ++i) rD[i] = POWERbdd(lD, rD2[i]);
            }
        }
        /// <summary>
        /// Aval result from a boolean left and an Aval right; each pair goes to POWERbaaA with apl.
        /// </summary>
        private static void Dyadic_POWER_Bool_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lA = new BoolReader(vLeft);
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERbaaA(lA.GetNextBool(), rA2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lA = new BoolReader(vLeft);
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERbaaA(lA.GetNextBool(), rv, apl);
            } else {
                var lA = _Bool(vLeft)[0];
                AvalArray av2 = _Aval(vRight);
                for (int i = 0; i < av2.Length; ++i) rA[i] = POWERbaaA(lA, av2[i], apl);
            }
        }

        /// <summary>
        /// Int result from an int left and a boolean right through POWERibi. The left-scalar case
        /// reuses one int against successive right bits.
        /// </summary>
        private static void Dyadic_POWER_Int_Bool_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            int[] rA = _Int(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] lA = _Int(vLeft);
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERibi(lA[i], rB.GetNextBool());
            } else if ((conf & Conf.SameLeft) != 0) {
                int[] lA = _Int(vLeft);
                var rv = _Bool(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rA[i] = POWERibi(lA[i], rv);
            } else {
                int lA = _Int(vLeft)[0];
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERibi(lA, rB.GetNextBool());
            }
        }

        /// <summary>
        /// Int result from two int operands, with apl passed to POWERiiiA on each element.
        /// </summary>
        private static void Dyadic_POWER_Int_Int_Int(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            int[] rA = _Int(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] lA = _Int(vLeft);
                int[] rA2 = _Int(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERiiiA(lA[i], rA2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                int[] lA = _Int(vLeft);
                int rv = _Int(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rA[i] = POWERiiiA(lA[i], rv, apl);
            } else {
                int lA = _Int(vLeft)[0];
                int[] rA2 = _Int(vRight);
                for (int i = 0; i < rA2.Length; ++i) rA[i] = POWERiiiA(lA, rA2[i], apl);
            }
        }

        /// <summary>
        /// Double result from an int left and a double right, through POWERidd.
        /// </summary>
        private static void Dyadic_POWER_Int_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] lA = _Int(vLeft);
                double[] rD2 = _Double(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERidd(lA[i], rD2[i]);
            } else if ((conf & Conf.SameLeft) != 0) {
                int[] lA = _Int(vLeft);
                var rv = _Double(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rD[i] = POWERidd(lA[i], rv);
            } else {
                int lA = _Int(vLeft)[0];
                double[] rD2 = _Double(vRight);
                for (int i = 0; i < rD2.Length; ++i) rD[i] = POWERidd(lA, rD2[i]);
            }
        }

        /// <summary>
        /// Aval result from an int left and an Aval right, with apl passed to POWERiaaA.
        /// </summary>
        private static void Dyadic_POWER_Int_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lI = _Int(vLeft);
                AvalArray av2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERiaaA(lI[i], av2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lI = _Int(vLeft);
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < lI.Length; ++i) rA[i] = POWERiaaA(lI[i], rv, apl);
            } else {
                int lV = _Int(vLeft)[0];
                AvalArray av2 = _Aval(vRight);
                for (int i = 0; i < av2.Length; ++i) rA[i] = POWERiaaA(lV, av2[i], apl);
            }
        }

        /// <summary>
        /// Two int operands producing a double result, through POWERiid rather than the int-result
        /// POWERiiiA; which of the two is used depends on how the result buffer was typed.
        /// </summary>
        private static void Dyadic_POWER_Int_Int_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] lA = _Int(vLeft);
                var rI = _Int(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERiid(lA[i], rI[i]);
            } else if ((conf & Conf.SameLeft) != 0) {
                int[] lA = _Int(vLeft);
                var rv = _Int(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rD[i] = POWERiid(lA[i], rv);
            } else {
                int lA = _Int(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; ++i) rD[i] = POWERiid(lA, rI[i]);
            }
        }
        /// <summary>
        /// Double result from a double left and a boolean right through POWERdbd. The right bits
        /// are read sequentially except in the SameLeft case, where one bit is reused.
        /// </summary>
        private static void Dyadic_POWER_Double_Bool_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lD = _Double(vLeft);
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERdbd(lD[i], rB.GetNextBool());
            } else if ((conf & Conf.SameLeft) != 0) {
                var lD = _Double(vLeft);
                var rv = _Bool(vRight)[0];
                for (int i = 0; i < lD.Length; ++i) rD[i] = POWERdbd(lD[i], rv);
            } else {
                // The single left double is held in a scalar local, so each call pairs that same
                // value with the next right bit.
                double lD = _Double(vLeft)[0];
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERdbd(lD, rB.GetNextBool());
            }
        }

        /// <summary>
        /// Double result from a double left and an int right through POWERdidA, which also receives
        /// apl.
        /// </summary>
        private static void Dyadic_POWER_Double_Int_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lD = _Double(vLeft);
                var rA2 = _Int(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERdidA(lD[i], rA2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                var lD = _Double(vLeft);
                var rv = _Int(vRight)[0];
                for (int i = 0; i < lD.Length; ++i) rD[i] = POWERdidA(lD[i], rv, apl);
            } else {
                var lD = _Double(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; ++i) rD[i] = POWERdidA(lD, rI[i], apl);
            }
        }

        /// <summary>
        /// Double-by-double POWER. Unlike the residue counterpart, its helper POWERdddA is given
        /// apl rather than a tolerance value.
        /// </summary>
        private static void Dyadic_POWER_Double_Double_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] lD = _Double(vLeft);
                double[] rD2 = _Double(vRight);
                for (int i = 0; i < rD.Length; ++i) rD[i] = POWERdddA(lD[i], rD2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                double[] lD = _Double(vLeft);
                double rv = _Double(vRight)[0];
                for (int i = 0; i < lD.Length; ++i) rD[i] = POWERdddA(lD[i], rv, apl);
            } else {
                double lD = _Double(vLeft)[0];
                double[] rD2 = _Double(vRight);
                for (int i = 0; i < rD2.Length; ++i) rD[i] = POWERdddA(lD, rD2[i], apl);
            }
        }

        /// <summary>
        /// Aval result from a double left and an Aval right, via POWERdaaA.
        /// </summary>
        private static void Dyadic_POWER_Double_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] lD = _Double(vLeft);
                AvalArray av2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERdaaA(lD[i], av2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                double[] lD = _Double(vLeft);
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < lD.Length; ++i) rA[i] = POWERdaaA(lD[i], rv, apl);
            } else {
                double lV = _Double(vLeft)[0];
                AvalArray av2 = _Aval(vRight);
                for (int i = 0; i < av2.Length; ++i) rA[i] = POWERdaaA(lV, av2[i], apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and a boolean right through POWERabaA. The full case uses
        /// a single right reader advanced in step with i.
        /// </summary>
        private static void Dyadic_POWER_Aval_Bool_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray av1 = _Aval(vLeft);
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERabaA(av1[i], rB.GetNextBool(), apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                AvalArray lA = _Aval(vLeft);
                var rv = _Bool(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rA[i] = POWERabaA(lA[i], rv, apl);
            } else {
                var lV = _Aval(vLeft)[0];
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERabaA(lV, rB.GetNextBool(), apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and an int right via POWERaiaA. The SameLeft case bounds
        /// its loop by the left Aval array length.
        /// </summary>
        private static void Dyadic_POWER_Aval_Int_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray av1 = _Aval(vLeft);
                var rI = _Int(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERaiaA(av1[i], rI[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                AvalArray av1 = _Aval(vLeft);
                var rv = _Int(vRight)[0];
                for (int i = 0; i < av1.Length; ++i) rA[i] = POWERaiaA(av1[i], rv, apl);
            } else {
                var lV = _Aval(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; ++i) rA[i] = POWERaiaA(lV, rI[i], apl);
            }
        }

        /// <summary>
        /// Aval result from an Aval left and a double right via POWERadaA, following the same three
        /// conf cases as the other dyadic methods.
        /// </summary>
        private static void Dyadic_POWER_Aval_Double_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray av1 = _Aval(vLeft);
                var rD = _Double(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERadaA(av1[i], rD[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                AvalArray lA = _Aval(vLeft);
                var rv = _Double(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rA[i] = POWERadaA(lA[i], rv, apl);
            } else {
                var lV = _Aval(vLeft)[0];
                var rD = _Double(vRight);
                for (int i = 0; i < rD.Length; ++i) rA[i] = POWERadaA(lV, rD[i], apl);
            }
        }

        /// <summary>
        /// All-Aval POWER, pairing elements through POWERaaaA. For example, a left scalar with a
        /// right of length 3 makes three calls that all share the same left value.
        /// </summary>
        private static void Dyadic_POWER_Aval_Aval_Aval(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            AvalArray rA = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray lA = _Aval(vLeft);
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA.Length; ++i) rA[i] = POWERaaaA(lA[i], rA2[i], apl);
            } else if ((conf & Conf.SameLeft) != 0) {
                AvalArray lA = _Aval(vLeft);
                Aval rv = _Aval(vRight)[0];
                for (int i = 0; i < lA.Length; ++i) rA[i] = POWERaaaA(lA[i], rv, apl);
            } else {
                var lv = _Aval(vLeft)[0];
                AvalArray rA2 = _Aval(vRight);
                for (int i = 0; i < rA2.Length; ++i) rA[i] = POWERaaaA(lv, rA2[i], apl);
            }
        }

        /// <summary>
        /// Monadic POWER on a boolean argument producing doubles, with POWERbd applied to each bit
        /// read in order.
        /// </summary>
        private static void Monadic_POWER_Bool_Double(Apl apl, Object vRight, Object vRes)
        {
            var rA = new BoolReader(vRight);
            var rR = _Double(vRes);
            for (int i = 0; i < rR.Length; ++i)
                rR[i] = POWERbd(rA.GetNextBool());
        }

        /// <summary>
        /// Monadic POWER widening int input to a double result via POWERid.
        /// </summary>
        private static void Monadic_POWER_Int_Double(Apl apl, Object vRight, Object vRes) {
            var rA = _Int(vRight);
            var rR = _Double(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = POWERid(rA[i]);
        }

        /// <summary>
        /// Monadic POWER from double to double via POWERdd, one result element per input element.
        /// </summary>
        private static void Monadic_POWER_Double_Double(Apl apl, Object vRight, Object vRes) {
            var rA = _Double(vRight);
            var rR = _Double(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = POWERdd(rA[i]);
        }

        /// <summary>
        /// Monadic POWER on Aval elements; POWERaaA is given apl for every element.
        /// </summary>
        private static void Monadic_POWER_Aval_Aval(Apl apl, Object vRight, Object vRes) {
            var rA = _Aval(vRight);
            var rR = _Aval(vRes);
            for (int i = 0; i < rR.Length; ++i) rR[i] = POWERaaA(rA[i], apl);
        }
        #endregion POWER

        #region CIRCLE
        /// <summary>
        /// CIRCLE with two boolean operands producing doubles. Each bit pair goes to CIRCLEbbdA
        /// with apl, and the result length bounds all three loops.
        /// </summary>
        private static void Dyadic_CIRCLE_Bool_Bool_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lA = new BoolReader(vLeft);
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rD.Length; ++i) {
                    rD[i] = CIRCLEbbdA(lA.GetNextBool(), rB.GetNextBool(), apl);
                }
            } else if ((conf & Conf.SameLeft) != 0) {
                var lA = new BoolReader(vLeft);
                var rv = _Bool(vRight)[0];
                for (int i = 0; i < rD.Length; ++i) {
                    // The right bit is fixed from element [0] while the left reader supplies one
                    // new bit per result position.
                    rD[i] = CIRCLEbbdA(lA.GetNextBool(), rv, apl);
                }
            } else {
                var lA = _Bool(vLeft)[0];
                var rB = new BoolReader(vRight);
                for (int i = 0; i < rD.Length; ++i) {
                    rD[i] = CIRCLEbbdA(lA, rB.GetNextBool(), apl);
                }
            }
        }

        /// <summary>
        /// CIRCLE with a boolean left and an int right producing doubles via CIRCLEbidA. In the
        /// left-scalar case the loop is bounded by the right int array length, so the result must
        /// be that long.
        /// </summary>
        private static void Dyadic_CIRCLE_Bool_Int_Double(Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl) {
            double[] rD = _Double(vRes);
            if ((conf & Conf.Extend) == 0) {
                var lA = new BoolReader(vLeft);
                var rI = _Int(vRight);
                for (int i = 0; i < rD.Length; ++i) {
                    rD[i] = CIRCLEbidA(lA.GetNextBool(), rI[i], apl);
                }
            } else if ((conf & Conf.SameLeft) != 0) {
                var lA = new BoolReader(vLeft);
                var rv = _Int(vRight)[0];
                for (int i = 0; i < rD.Length; ++i) {
                    rD[i] = CIRCLEbidA(lA.GetNextBool(), rv, apl);
                }
            } else {
                // A single left bit, such as 1, is paired with each right int in turn, for example
                // CIRCLEbidA(true, rI[0], apl), then CIRCLEbidA(true, rI[1], apl).
                var lA = _Bool(vLeft)[0];
                var rI = _Int(vRight);
                for (int i = 0; i < rI.Length; ++i) {
                    rD[i] = CIRCLEbidA(lA, rI[i], apl);
                }
            }
        }

        #endregion CIRCLE
    }
}
