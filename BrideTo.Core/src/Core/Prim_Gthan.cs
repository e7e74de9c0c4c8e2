/*
 * Fills an already allocated result vRes by pairing values from vLeft and vRight and passing each
 * pair to a GTHAN helper chosen by operand types: Bool, Int, Double or Aval on the left, and Bool,
 * Int, Double, Aval or String on the right. Every method picks one of three pairings from conf.
 * With Extend clear, element i meets element i. With Extend and SameLeft set, each left element
 * meets the right's first element. With Extend set and SameLeft clear, the left's first element
 * meets each right element. Bool results go through a BoolWriter; Aval results store each helper
 * return value, and apl reaches only the helpers whose names end in A.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Both operands are read through BoolReader in the paired and SameLeft branches, and the
        /// paired branch runs to bw.Length, the result's length, so each input must supply at least
        /// that many values.
        /// </summary>
        static void Dyadic_GTHAN_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // Set is called only where GTHANbbb returns true; positions where it returns false are
            // never written here, so they keep whatever the writer over vRes already holds.
            BoolWriter bw = new(vRes);
            // Extend clear is the only branch where both operands are consumed as full vectors,
            // matched position by position.
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                BoolReader r = new(vRight);
                // Each reader's GetNextBool is called exactly once per pass, which keeps both
                // readers aligned with i; an extra or skipped call on one side would shift every
                // later pair.
                for (int i = 0; i < bw.Length; i++)
                    if (GTHANbbb(l.GetNextBool(), r.GetNextBool()))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                // SameLeft branch: the left vector drives the loop and each value meets one fixed
                // right value; for example, left 1 0 1 with right 0 gives helper calls (1,0),
                // (0,0), (1,0) for positions 0, 1, 2.
                BoolReader l = new(vLeft);
                // Reading index 0 requires the right operand to hold at least one element.
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANbbb(l.GetNextBool(), val))
                        bw.Set(i);
            }
            else
            {
                // Remaining case, Extend set without SameLeft: the left's first element is fixed
                // and the right vector's length bounds the loop.
                bool val = _Bool(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANbbb(val, r.GetNextBool()))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Pairs a sequential BoolReader on the left with indexed int access on the right; in the
        /// paired branch the int array's length bounds the loop, so the left must supply at least
        /// that many bits.
        /// </summary>
        static void Dyadic_GTHAN_Bool_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANbib(l.GetNextBool(), r[i]))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANbib(l.GetNextBool(), val))
                        bw.Set(i);
            }
            else
            {
                // Here the left scalar comes from an indexed read of _Bool(vLeft), not from a
                // BoolReader, so no reader state is involved.
                bool val = _Bool(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANbib(val, r[i]))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Same three pairings as the Bool and Int case, but GTHANbdbA also receives apl, so its
        /// outcome may depend on that context as well as on the two values.
        /// </summary>
        static void Dyadic_GTHAN_Bool_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANbdbA(l.GetNextBool(), r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANbdbA(l.GetNextBool(), val, apl))
                        bw.Set(i);
            }
            else
            {
                bool val = _Bool(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANbdbA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// The result is an AvalArray, so every position is assigned the helper's return value
        /// rather than conditionally set; the first two branches run to resArray.Length, so vRes
        /// must already have the length of the pairing.
        /// </summary>
        static void Dyadic_GTHAN_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANbaaA(l.GetNextBool(), r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                // The right's first Aval is fetched once before the loop and the same value is
                // passed for every left element.
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANbaaA(l.GetNextBool(), val, apl);
            }
            else
            {
                bool val = _Bool(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANbaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// The int array bounds the loop in the paired and SameLeft branches; the extended-left
        /// branch runs to the BoolReader's Length instead.
        /// </summary>
        static void Dyadic_GTHAN_Int_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < l.Length; i++)
                    if (GTHANibb(l[i], r.GetNextBool()))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANibb(l[i], val))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANibb(val, r.GetNextBool()))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Both sides are indexed int arrays. With Extend clear the loop runs to the right's length
        /// while also reading l[i], so the left must be at least as long. Example with SameLeft:
        /// left 5 2 7 and right 4 give GTHANiib(5,4), (2,4), (7,4) for positions 0, 1, 2.
        /// </summary>
        static void Dyadic_GTHAN_Int_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANiib(l[i], r[i]))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANiib(l[i], val))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANiib(val, r[i]))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Int values on the left and doubles on the right go unchanged to GTHANidbA together with
        /// apl; the mixed-type handling lives entirely in that helper.
        /// </summary>
        static void Dyadic_GTHAN_Int_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANidbA(l[i], r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANidbA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANidbA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Every position of the Aval result receives GTHANiaaA's return value; with Extend clear
        /// the loop follows resArray.Length, so both l and r must be at least that long.
        /// </summary>
        static void Dyadic_GTHAN_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANiaaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANiaaA(l[i], val, apl);
            }
            else
            {
                int val = _Int(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANiaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Mirror of the Int and Bool case with a double left; GTHANdbbA gets apl, and the right's
        /// bits are consumed one per pass in step with i.
        /// </summary>
        static void Dyadic_GTHAN_Double_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < l.Length; i++)
                    if (GTHANdbbA(l[i], r.GetNextBool(), apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANdbbA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                double val = _Double(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANdbbA(val, r.GetNextBool(), apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Double left against int right; in the paired branch the right array's length bounds the
        /// loop and l[i] is read for each i, so the left must be at least as long.
        /// </summary>
        static void Dyadic_GTHAN_Double_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANdibA(l[i], r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANdibA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                double val = _Double(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANdibA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Both sides are double arrays compared through GTHANddbA with apl; in the extended-left
        /// branch only _Double(vLeft)[0] is read, so any further left elements are ignored.
        /// </summary>
        static void Dyadic_GTHAN_Double_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANddbA(l[i], r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (GTHANddbA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                double val = _Double(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (GTHANddbA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// The double and Aval pair yields an Aval per position; the extended branches fetch the
        /// scalar side once and reuse it across the loop.
        /// </summary>
        static void Dyadic_GTHAN_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANdaaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANdaaA(l[i], val, apl);
            }
            else
            {
                double val = _Double(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANdaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// The only case here with a string array on the right; each string, or the first one when
        /// SameLeft extends the right, is handed to GTHANasaA with the matching Aval.
        /// </summary>
        static void Dyadic_GTHAN_Aval_String_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray l = _Aval(vLeft);
                string[] r = _String(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANasaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray l = _Aval(vLeft);
                string val = _String(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANasaA(l[i], val, apl);
            }
            else
            {
                Aval val = _Aval(vLeft)[0];
                string[] r = _String(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANasaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// The paired and extended-left branches both run to resArray.Length, so the BoolReader on
        /// vRight advances once per result slot and must hold at least that many values.
        /// </summary>
        static void Dyadic_GTHAN_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray l = _Aval(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANabaA(l[i], r.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray l = _Aval(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANabaA(l[i], val, apl);
            }
            else
            {
                Aval val = _Aval(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANabaA(val, r.GetNextBool(), apl);
            }
        }

        /// <summary>
        /// Aval left with int right; SameLeft reads only the first int, the other extended branch
        /// only the first Aval.
        /// </summary>
        static void Dyadic_GTHAN_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray l = _Aval(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANaiaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray l = _Aval(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANaiaA(l[i], val, apl);
            }
            else
            {
                Aval val = _Aval(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANaiaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Same pattern as the Aval and Int case, with doubles on the right passed to GTHANadaA
        /// together with apl.
        /// </summary>
        static void Dyadic_GTHAN_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray l = _Aval(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANadaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray l = _Aval(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANadaA(l[i], val, apl);
            }
            else
            {
                Aval val = _Aval(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANadaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Both sides and the result are Aval arrays; the paired branch indexes l and r up to
        /// resArray.Length, so all three must be at least that long.
        /// </summary>
        static void Dyadic_GTHAN_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                AvalArray l = _Aval(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = GTHANaaaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                AvalArray l = _Aval(vLeft);
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = GTHANaaaA(l[i], val, apl);
            }
            else
            {
                Aval val = _Aval(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = GTHANaaaA(val, r[i], apl);
            }
        }
    }
}
