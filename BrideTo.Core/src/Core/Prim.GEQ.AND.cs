/*
 * Holds the elementwise kernels for the dyadic GEQ and AND operations, one per pairing of left,
 * right and result storage kinds. Each kernel unwraps its operands through _Int, _Double, _Bool,
 * _String, _Aval or a BoolReader, picks one of three pairings from the conf flags, and calls a
 * per-pair scalar helper at each position. With Conf.Extend clear, both operands are walked in
 * step. With Extend and SameLeft set, every left element meets the right operand's first element.
 * With Extend alone, the left operand's first element meets every right element. Results go into
 * the caller-supplied vRes, which must already have room for them; nothing is returned.
 */
using System.Numerics;
using System.Collections.Concurrent;
using AlbeTix;
using BrideTo.Data;
using BrideTo.Files;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using BrideTo.Base;
using System.Net.NetworkInformation;
using System.Net.Mail;
using AlbeTix.CseOptions;

namespace BrideTo.Core {
    public partial class Prim {
        /// <summary>
        /// Reads the left operand as bits through a BoolReader, the right as int[], and writes bits
        /// through a BoolWriter over vRes. A bit is set only when GEQbib returns true and is never
        /// cleared, so false results rely on vRes arriving with those bits clear.
        /// </summary>
        private static void Dyadic_GEQ_Bool_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            // Extend clear means the operands are paired position by position. The loop is bounded
            // by m2.Length, and the reader is advanced exactly once per pass so that left bit i
            // meets m2[i]. The left operand must therefore supply at least m2.Length bits.
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQbib(er1.GetNextBool(), m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                // Indexing [0] on an empty array throws IndexOutOfRangeException, so the scalar
                // side needs at least one element here.
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < er1.Length; i++) {
                    if (GEQbib(er1.GetNextBool(), m2)) ew.Set(i);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQbib(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Has the same three-branch shape as the int variant, but the double right side goes
        /// through GEQbdbA, which also receives apl. Bits are still only ever set, never cleared.
        /// </summary>
        private static void Dyadic_GEQ_Bool_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQbdbA(er1.GetNextBool(), m2[i], apl)) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                // The single double is read once before the loop rather than on every pass.
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < er1.Length; i++) {
                    if (GEQbdbA(er1.GetNextBool(), m2, apl)) ew.Set(i);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQbdbA(r1, m2[i], apl)) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// The result is an AvalArray rather than bits, so each slot in range is overwritten with
        /// GEQbaaA's return value instead of being left as found. In the first two branches the
        /// loop runs to ew.Length, so the result's length, not the reader's, decides how many left
        /// bits and right items are consumed.
        /// </summary>
        private static void Dyadic_GEQ_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQbaaA(er1.GetNextBool(), m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQbaaA(er1.GetNextBool(), m2, apl);
                }
            }
            else {
                // Only the first left bit is used. The loop is bounded by m2.Length and indexes ew
                // by i, so ew must hold at least that many slots.
                bool r1 = _Bool(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQbaaA(r1, m2[i], apl);
                }
            }
        }
        /// <summary>
        /// Reverses the roles: the left side is an int[] and the right side is bits through a
        /// BoolReader. With Extend clear, the loop runs over m1.Length and takes one right bit per
        /// pass.
        /// </summary>
        private static void Dyadic_GEQ_Int_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQibb(m1[i], er2.GetNextBool())) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQibb(m1[i], r2)) ew.Set(i);
                }
            }
            else {
                int m1 = _Int(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < er2.Length; i++) {
                    if (GEQibb(m1, er2.GetNextBool())) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Both operands are int[], and GEQiib takes no apl. With Extend clear, m1 is indexed up to
        /// m2.Length, so a shorter left array throws IndexOutOfRangeException.
        /// </summary>
        private static void Dyadic_GEQ_Int_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQiib(m1[i], m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQiib(m1[i], m2)) ew.Set(i);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQiib(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Handles an int left against a double right. Each pair is handed to GEQidbA together with
        /// apl, and a bit is set only on true.
        /// </summary>
        private static void Dyadic_GEQ_Int_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQidbA(m1[i], m2[i], apl)) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                // The right double is fetched once and shared by every left element.
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQidbA(m1[i], m2, apl)) ew.Set(i);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQidbA(r1, m2[i], apl)) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Int left, Aval right, Aval result, with each slot assigned GEQiaaA's value. The bound
        /// changes by branch: ew.Length, then m1.Length, then m2.Length. Since ew is indexed by i
        /// in every branch, it must be at least as long as whichever bound applies.
        /// </summary>
        private static void Dyadic_GEQ_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQiaaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQiaaA(m1[i], m2, apl);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQiaaA(r1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Double left, bit right. GEQdbbA receives apl, and the reader is advanced once per left
        /// element so the positions stay aligned.
        /// </summary>
        private static void Dyadic_GEQ_Double_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQdbbA(m1[i], er2.GetNextBool(), apl)) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQdbbA(m1[i], r2, apl)) ew.Set(i);
                }
            }
            else {
                // A single left double is compared with each right bit, and the reader's Length
                // sets the count.
                double m1 = _Double(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < er2.Length; i++) {
                    if (GEQdbbA(m1, er2.GetNextBool(), apl)) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, int right. This is like the int–double kernel with the sides swapped;
        /// GEQdibA gets apl and the result is bits.
        /// </summary>
        private static void Dyadic_GEQ_Double_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQdibA(m1[i], m2[i], apl)) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                // Only the right operand's first int is used, and it is applied to every element
                // of m1.
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQdibA(m1[i], m2, apl)) ew.Set(i);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQdibA(r1, m2[i], apl)) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Both sides are double[] and every comparison goes through GEQddbA with apl. With Extend
        /// clear, the loop is bounded by m2.Length and m1 must be at least as long.
        /// </summary>
        private static void Dyadic_GEQ_Double_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQddbA(m1[i], m2[i], apl)) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                // Worked case: left {1.5,2.5} and right {2.0} give GEQddbA(1.5,2.0,apl) and
                // GEQddbA(2.5,2.0,apl).
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (GEQddbA(m1[i], m2, apl)) ew.Set(i);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (GEQddbA(r1, m2[i], apl)) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, Aval right, Aval result. Every slot in range receives GEQdaaA's return
        /// value, and the first branch is bounded by ew.Length.
        /// </summary>
        private static void Dyadic_GEQ_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQdaaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQdaaA(m1[i], m2, apl);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQdaaA(r1, m2[i], apl);
                }
            }
        }
        /// <summary>
        /// The only kernel in this set with a string operand, which is unwrapped by _String as
        /// string[]. Every result slot receives an Aval from GEQasaA, and with Extend clear the
        /// count is ew.Length.
        /// </summary>
        private static void Dyadic_GEQ_Aval_String_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                string[] m2 = _String(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQasaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                // One string taken from the right side is paired with each left Aval.
                string m2 = _String(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQasaA(m1[i], m2, apl);
                }
            }
            else {
                Aval m1 = _Aval(vLeft)[0];
                string[] m2 = _String(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQasaA(m1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Aval left, bits right. The first and third branches run to ew.Length and the middle one
        /// to m1.Length, and the reader advances once per pass.
        /// </summary>
        private static void Dyadic_GEQ_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQabaA(m1[i], er2.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQabaA(m1[i], r2, apl);
                }
            }
            else {
                // The first left Aval meets each right bit in order. The reader's Length is not
                // consulted, so ew.Length alone sets how many bits are read.
                Aval m1 = _Aval(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQabaA(m1, er2.GetNextBool(), apl);
                }
            }
        }

        /// <summary>
        /// Aval left, int right. Each slot is overwritten with GEQaiaA's result and apl is passed
        /// through.
        /// </summary>
        private static void Dyadic_GEQ_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQaiaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQaiaA(m1[i], m2, apl);
                }
            }
            else {
                // With Extend alone, for left {a} and right {1,2}, the calls are GEQaiaA(a,1,apl)
                // and GEQaiaA(a,2,apl), filling ew[0] and ew[1].
                Aval m1 = _Aval(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQaiaA(m1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Aval left, double right. The pattern matches the int variant, with GEQadaA doing each
        /// comparison.
        /// </summary>
        private static void Dyadic_GEQ_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQadaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQadaA(m1[i], m2, apl);
                }
            }
            else {
                Aval m1 = _Aval(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQadaA(m1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Both sides are AvalArray and every pair goes through GEQaaaA with apl. With Extend
        /// clear, ew.Length bounds the loop, so both inputs must be at least as long as the result.
        /// </summary>
        private static void Dyadic_GEQ_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = GEQaaaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                // Only the first right Aval is taken, and it is compared with each of the
                // m1.Length left items.
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = GEQaaaA(m1[i], m2, apl);
                }
            }
            else {
                Aval m1 = _Aval(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = GEQaaaA(m1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Both operands are bits read through two BoolReaders, which are advanced together once
        /// per pass so bit i meets bit i. ANDbbb takes no apl, and bits are only ever set.
        /// </summary>
        private static void Dyadic_AND_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    if (ANDbbb(er1.GetNextBool(), er2.GetNextBool())) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                bool r2 = _Bool(vRight)[0];
                // The left reader's Length sets the count, and r2 is fixed for every pass.
                for (int i = 0; i < er1.Length; i++) {
                    if (ANDbbb(er1.GetNextBool(), r2)) ew.Set(i);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                // The mirror case: the right reader's Length bounds the loop, and r1 is reused for
                // every pass.
                for (int i = 0; i < er2.Length; i++) {
                    if (ANDbbb(r1, er2.GetNextBool())) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Bit left, int right, through ANDbib. The structure matches the GEQ kernel of the same
        /// kinds, including the m2.Length bound with Extend clear.
        /// </summary>
        private static void Dyadic_AND_Bool_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDbib(er1.GetNextBool(), m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < er1.Length; i++) {
                    if (ANDbib(er1.GetNextBool(), m2)) ew.Set(i);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDbib(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Bit left, double right. Unlike GEQbdbA, the helper ANDbdb receives no apl.
        /// </summary>
        private static void Dyadic_AND_Bool_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDbdb(er1.GetNextBool(), m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < er1.Length; i++) {
                    if (ANDbdb(er1.GetNextBool(), m2)) ew.Set(i);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDbdb(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Bit left, Aval right, Aval result, with each slot overwritten from ANDbaaA plus apl. The
        /// first two branches bound by ew.Length, the last by m2.Length.
        /// </summary>
        private static void Dyadic_AND_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                BoolReader er1 = new BoolReader(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = ANDbaaA(er1.GetNextBool(), m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                BoolReader er1 = new BoolReader(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < ew.Length; i++) {
                    // The single right Aval is reused across all ew.Length positions while left
                    // bits are read in order.
                    ew[i] = ANDbaaA(er1.GetNextBool(), m2, apl);
                }
            }
            else {
                bool r1 = _Bool(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = ANDbaaA(r1, m2[i], apl);
                }
            }
        }
        /// <summary>
        /// Int left, bit right. Each int meets the next right bit through ANDibb, and the loop
        /// length is m1.Length in the first two branches.
        /// </summary>
        private static void Dyadic_AND_Int_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDibb(m1[i], er2.GetNextBool())) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDibb(m1[i], r2)) ew.Set(i);
                }
            }
            else {
                int m1 = _Int(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < er2.Length; i++) {
                    if (ANDibb(m1, er2.GetNextBool())) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Both operands are int[] and ANDiib decides each bit. With Extend clear, the right length
        /// bounds the loop, so m1 must be at least as long.
        /// </summary>
        private static void Dyadic_AND_Int_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDiib(m1[i], m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                // Worked case: left {0,3} and right {2} give ANDiib(0,2) and ANDiib(3,2) for bits
                // 0 and 1.
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDiib(m1[i], m2)) ew.Set(i);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDiib(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Int left, double right, through ANDidb, which takes no apl.
        /// </summary>
        private static void Dyadic_AND_Int_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDidb(m1[i], m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDidb(m1[i], m2)) ew.Set(i);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDidb(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Int left, Aval right, Aval result. Each slot takes ANDiaaA's return value, and the loop
        /// bounds are ew.Length, m1.Length or m2.Length depending on the branch.
        /// </summary>
        private static void Dyadic_AND_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                int[] m1 = _Int(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = ANDiaaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                int[] m1 = _Int(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = ANDiaaA(m1[i], m2, apl);
                }
            }
            else {
                int r1 = _Int(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = ANDiaaA(r1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Double left, bit right, through ANDdbb. The reader is advanced once per left element.
        /// </summary>
        private static void Dyadic_AND_Double_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDdbb(m1[i], er2.GetNextBool())) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDdbb(m1[i], r2)) ew.Set(i);
                }
            }
            else {
                // The first left double is paired with every right bit, and the reader's Length
                // gives the count.
                double m1 = _Double(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < er2.Length; i++) {
                    if (ANDdbb(m1, er2.GetNextBool())) ew.Set(i);
                }
            }
        }
        /// <summary>
        /// Double left, int right, through ANDdib. The three branches pair the operands the same
        /// way as in every kernel above.
        /// </summary>
        private static void Dyadic_AND_Double_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDdib(m1[i], m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                int m2 = _Int(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDdib(m1[i], m2)) ew.Set(i);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                int[] m2 = _Int(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDdib(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Both sides are double[]. With Extend clear, ANDddb is called m2.Length times, indexing
        /// m1 alongside.
        /// </summary>
        private static void Dyadic_AND_Double_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            BoolWriter ew = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDddb(m1[i], m2[i])) ew.Set(i);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                double m2 = _Double(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    if (ANDddb(m1[i], m2)) ew.Set(i);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                double[] m2 = _Double(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    if (ANDddb(r1, m2[i])) ew.Set(i);
                }
            }
        }

        /// <summary>
        /// Double left, Aval right, Aval result. Each slot is assigned ANDdaaA's value with apl.
        /// </summary>
        private static void Dyadic_AND_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                double[] m1 = _Double(vLeft);
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = ANDdaaA(m1[i], m2[i], apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                double[] m1 = _Double(vLeft);
                Aval m2 = _Aval(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = ANDdaaA(m1[i], m2, apl);
                }
            }
            else {
                double r1 = _Double(vLeft)[0];
                AvalArray m2 = _Aval(vRight);
                for (int i = 0; i < m2.Length; i++) {
                    ew[i] = ANDdaaA(r1, m2[i], apl);
                }
            }
        }

        /// <summary>
        /// Aval left, bit right, Aval result, with ANDabaA called with apl at each position. The
        /// first and last branches are bounded by ew.Length and the middle one by m1.Length.
        /// </summary>
        private static void Dyadic_AND_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl) {
            AvalArray ew = _Aval(vRes);
            if ((conf & Conf.Extend) == 0) {
                AvalArray m1 = _Aval(vLeft);
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = ANDabaA(m1[i], er2.GetNextBool(), apl);
                }
            }
            else if ((conf & Conf.SameLeft) != 0) {
                AvalArray m1 = _Aval(vLeft);
                bool r2 = _Bool(vRight)[0];
                for (int i = 0; i < m1.Length; i++) {
                    ew[i] = ANDabaA(m1[i], r2, apl);
                }
            }
            else {
                // The first left Aval is paired with successive right bits, and the result's
                // length sets how many bits are consumed.
                Aval m1 = _Aval(vLeft)[0];
                BoolReader er2 = new BoolReader(vRight);
                for (int i = 0; i < ew.Length; i++) {
                    ew[i] = ANDabaA(m1, er2.GetNextBool(), apl);
                }
            }
        }

    }
}
