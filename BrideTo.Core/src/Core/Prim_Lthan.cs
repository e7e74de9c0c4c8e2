/*
 * Fills a preallocated vRes by pairing values from vLeft and vRight and passing each pair to an
 * LTHAN helper chosen by operand types: String, Bool, Int or Double on the left. The conf flags
 * choose between index-by-index pairing and reusing the first element of one side. Bool results
 * are written by setting bits only where the helper returns true, and Aval results take each
 * helper's return value. The apl context goes only to the helpers ending in A, which includes
 * every helper handling a double or an Aval.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// String arrays on both sides give a bit per position; in the paired branch the right
        /// array's length bounds the loop, so l must be at least as long.
        /// </summary>
        static void Dyadic_LTHAN_String_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // Only positions where LTHANssb returns true are set; false positions are never
            // written here.
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                string[] l = _String(vLeft);
                string[] r = _String(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANssb(l[i], r[i]))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                string[] l = _String(vLeft);
                // The right's first string is read once and reused for every left element, so the
                // right must hold at least one element.
                string val = _String(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANssb(l[i], val))
                        bw.Set(i);
            }
            else
            {
                string val = _String(vLeft)[0];
                string[] r = _String(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANssb(val, r[i]))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Each result position gets LTHANsaaA's returned Aval; the paired branch runs to
        /// resArray.Length and indexes both inputs by i.
        /// </summary>
        static void Dyadic_LTHAN_String_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                string[] l = _String(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = LTHANsaaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                string[] l = _String(vLeft);
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = LTHANsaaA(l[i], val, apl);
            }
            else
            {
                string val = _String(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = LTHANsaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Both inputs are consumed through BoolReaders in the paired branch, bounded by bw.Length;
        /// each reader is advanced once per pass so the pairs stay aligned.
        /// </summary>
        static void Dyadic_LTHAN_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < bw.Length; i++)
                    if (LTHANbbb(l.GetNextBool(), r.GetNextBool()))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANbbb(l.GetNextBool(), val))
                        bw.Set(i);
            }
            else
            {
                // Extended-left branch: the left's first bit is fixed and the right reader's
                // Length decides how many results are produced; for example, left 0 with right 1 0
                // gives calls (0,1), (0,0).
                bool val = _Bool(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANbbb(val, r.GetNextBool()))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Bool left read sequentially against an indexed int right; the int array's length bounds
        /// the paired and extended-left loops.
        /// </summary>
        static void Dyadic_LTHAN_Bool_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANbib(l.GetNextBool(), r[i]))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANbib(l.GetNextBool(), val))
                        bw.Set(i);
            }
            else
            {
                bool val = _Bool(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANbib(val, r[i]))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// As in the Bool and Int case, but LTHANbdbA also receives apl.
        /// </summary>
        static void Dyadic_LTHAN_Bool_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANbdbA(l.GetNextBool(), r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANbdbA(l.GetNextBool(), val, apl))
                        bw.Set(i);
            }
            else
            {
                bool val = _Bool(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANbdbA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// In the paired and SameLeft branches the loop follows resArray.Length and advances the
        /// left BoolReader once per slot, so the left must supply that many bits.
        /// </summary>
        static void Dyadic_LTHAN_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                BoolReader l = new(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = LTHANbaaA(l.GetNextBool(), r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                BoolReader l = new(vLeft);
                // The right's first Aval is fetched once and passed for every left bit.
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = LTHANbaaA(l.GetNextBool(), val, apl);
            }
            else
            {
                bool val = _Bool(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = LTHANbaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Int left and Bool right; the right BoolReader is advanced once per int element in the
        /// paired branch.
        /// </summary>
        static void Dyadic_LTHAN_Int_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < l.Length; i++)
                    if (LTHANibb(l[i], r.GetNextBool()))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANibb(l[i], val))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANibb(val, r.GetNextBool()))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Plain int arrays paired by index. Example with Extend clear: left 1 4 and right 3 3 give
        /// LTHANiib(1,3) and (4,3) for positions 0 and 1.
        /// </summary>
        static void Dyadic_LTHAN_Int_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANiib(l[i], r[i]))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANiib(l[i], val))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANiib(val, r[i]))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Int left against double right, with apl forwarded to LTHANidbA; only the extended
        /// branches read a single element from one side.
        /// </summary>
        static void Dyadic_LTHAN_Int_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANidbA(l[i], r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                double val = _Double(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANidbA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                int val = _Int(vLeft)[0];
                double[] r = _Double(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANidbA(val, r[i], apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// An Aval result per position; with SameLeft the right's first Aval is reused against each
        /// int on the left.
        /// </summary>
        static void Dyadic_LTHAN_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArray = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                int[] l = _Int(vLeft);
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < resArray.Length; i++)
                    resArray[i] = LTHANiaaA(l[i], r[i], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                int[] l = _Int(vLeft);
                Aval val = _Aval(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    resArray[i] = LTHANiaaA(l[i], val, apl);
            }
            else
            {
                int val = _Int(vLeft)[0];
                AvalArray r = _Aval(vRight);
                for (int i = 0; i < r.Length; i++)
                    resArray[i] = LTHANiaaA(val, r[i], apl);
            }
        }

        /// <summary>
        /// Double left and Bool right; the double array's length bounds the paired and SameLeft
        /// loops, and the BoolReader bounds the extended-left one.
        /// </summary>
        static void Dyadic_LTHAN_Double_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                BoolReader r = new(vRight);
                for (int i = 0; i < l.Length; i++)
                    if (LTHANdbbA(l[i], r.GetNextBool(), apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                bool val = _Bool(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANdbbA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                double val = _Double(vLeft)[0];
                BoolReader r = new(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANdbbA(val, r.GetNextBool(), apl))
                        bw.Set(i);
            }
        }

        /// <summary>
        /// Double left against int right; the paired loop follows r.Length and reads l[i] for each
        /// i, so the left must be at least that long.
        /// </summary>
        static void Dyadic_LTHAN_Double_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter bw = new(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                double[] l = _Double(vLeft);
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANdibA(l[i], r[i], apl))
                        bw.Set(i);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                double[] l = _Double(vLeft);
                int val = _Int(vRight)[0];
                for (int i = 0; i < l.Length; i++)
                    if (LTHANdibA(l[i], val, apl))
                        bw.Set(i);
            }
            else
            {
                double val = _Double(vLeft)[0];
                int[] r = _Int(vRight);
                for (int i = 0; i < r.Length; i++)
                    if (LTHANdibA(val, r[i], apl))
                        bw.Set(i);
            }
        }
    }
}
