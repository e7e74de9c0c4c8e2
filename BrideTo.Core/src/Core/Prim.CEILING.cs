/*
 * Computes the CEILING primitive into a caller-sized result buffer, with one routine per pairing
 * of Bool, Int, Double and Aval storage; the last part of each name is the result kind. Each
 * dyadic routine takes one of three paths from conf: with Extend clear both operands are walked in
 * step, with Extend and SameLeft set the left is walked against the right's first item, and with
 * Extend set alone the left's first item is reused against every right item. The result's Length
 * alone sets how many kernel calls are made. Kernels with an Aval result also receive apl, and the
 * monadic double routines pass apl.QuadCT.
 */
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Both operands and the result are accessed through BoolReader and BoolWriter rather than
        /// by index; each GetNextBool call advances its reader, so exactly one call per operand per
        /// iteration keeps both inputs aligned with result position z.
        /// </summary>
        private static void Dyadic_CEILING_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = new BoolWriter(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                // Extend clear: both sides supply one item per result position, e.g. left 1 0 1
                // with right 0 0 1 makes the three calls CEILINGbbb(1,0), CEILINGbbb(0,0),
                // CEILINGbbb(1,1).
                var Al = new BoolReader(vLeft);
                var Ar = new BoolReader(vRight);
                // Set runs only when the kernel returns true; a position with a false result is
                // never written, so it keeps what the result storage already held.
                for (int z = 0; z < Ares.Length; z++) if (CEILINGbbb(Al.GetNextBool(), Ar.GetNextBool())) Ares.Set(z);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                // Extend with SameLeft: the right is a single item, fetched once as item 0 of
                // _Bool and paired with every left item, e.g. left 0 1 1 with right 1 gives
                // CEILINGbbb(0,1), (1,1), (1,1).
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) if (CEILINGbbb(Al.GetNextBool(), Ar)) Ares.Set(z);
            }
            else
            {
                // Extend without SameLeft: the roles swap, so the left's item 0 is fixed and only
                // the right needs a reader.
                var Al = _Bool(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) if (CEILINGbbb(Al, Ar.GetNextBool())) Ares.Set(z);
            }
        }
        /// <summary>
        /// Int result storage is indexed directly, so every position gets the kernel's return
        /// value, unlike the boolean writer above which skips false results.
        /// </summary>
        private static void Dyadic_CEILING_Bool_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                // The boolean left is consumed in order by its reader while the int right is
                // indexed by z; both move forward by one item each pass.
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbii(Al.GetNextBool(), Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                // A single right int is read once before the loop rather than on each pass.
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbii(Al.GetNextBool(), Ar);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbii(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Same three paths with a double right and double result; CEILINGbdd gets the boolean as
        /// read and the double item as stored.
        /// </summary>
        private static void Dyadic_CEILING_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbdd(Al.GetNextBool(), Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbdd(Al.GetNextBool(), Ar);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbdd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// An Aval right gives an Aval result, and CEILINGbaaA is the first kernel in this file to
        /// receive apl, once per item.
        /// </summary>
        private static void Dyadic_CEILING_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbaaA(Al.GetNextBool(), Ar[z],apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbaaA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGbaaA(Al, Ar[z], apl);
            }
        }

        /// <summary>
        /// Mirror of the Bool_Int routine with the sides swapped: the int left is indexed and the
        /// boolean right is read in order, while the SameLeft path takes the right's item 0 from
        /// _Bool instead of a reader.
        /// </summary>
        private static void Dyadic_CEILING_Int_Bool_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGibi(Al[z], Ar.GetNextBool());
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGibi(Al[z], Ar);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGibi(Al, Ar.GetNextBool());
            }
        }
        /// <summary>
        /// No reader is involved; with Extend clear both arrays are indexed 0 to Ares.Length - 1,
        /// so either one holding fewer items than the result raises IndexOutOfRangeException.
        /// </summary>
        private static void Dyadic_CEILING_Int_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiii(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiii(Al[z], Ar);
            }
            else
            {
                // E.g. left item 5 with right 1 2 3 yields CEILINGiii(5,1), CEILINGiii(5,2),
                // CEILINGiii(5,3) in result positions 0, 1 and 2.
                var Al = _Int(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiii(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Mixed int and double operands fill a double result; the int is passed to CEILINGidd as
        /// is, with no conversion in this routine.
        /// </summary>
        private static void Dyadic_CEILING_Int_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGidd(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGidd(Al[z], Ar);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGidd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// An Aval right forces an Aval result even with an int left; apl goes to CEILINGiaaA on
        /// every call.
        /// </summary>
        private static void Dyadic_CEILING_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiaaA(Al[z], Ar[z],apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGiaaA(Al, Ar[z], apl);
            }
        }

        /// <summary>
        /// Double left with boolean right: the right is the only side read through BoolReader, and
        /// its one-item form in the SameLeft path comes from _Bool item 0.
        /// </summary>
        private static void Dyadic_CEILING_Double_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdbd(Al[z], Ar.GetNextBool());
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdbd(Al[z], Ar);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdbd(Al, Ar.GetNextBool());
            }
        }
        /// <summary>
        /// Double and int operands give a double result through CEILINGdid; the three paths differ
        /// only in which side is indexed by z.
        /// </summary>
        private static void Dyadic_CEILING_Double_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdid(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdid(Al[z], Ar);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdid(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Both sides and the result are double arrays, so each path is a plain indexed loop over
        /// Ares.Length items.
        /// </summary>
        private static void Dyadic_CEILING_Double_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGddd(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGddd(Al[z], Ar);
            }
            else
            {
                // A one-item left, e.g. 2.5 with right 1.0 3.0, gives CEILINGddd(2.5,1.0) then
                // CEILINGddd(2.5,3.0).
                var Al = _Double(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGddd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Double left with Aval right writes the Aval items returned by CEILINGdaaA, which also
        /// takes apl.
        /// </summary>
        private static void Dyadic_CEILING_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdaaA(Al, Ar[z], apl);
            }
        }

        /// <summary>
        /// An Aval left with a boolean right: the Aval side is indexed, the boolean side is read
        /// item by item, and apl is passed with each pair.
        /// </summary>
        private static void Dyadic_CEILING_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGabaA(Al[z], Ar.GetNextBool(),apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGabaA(Al[z], Ar,apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGabaA(Al, Ar.GetNextBool(),apl);
            }
        }
        /// <summary>
        /// Aval left, int right: each result item is whatever CEILINGaiaA returns for the pair,
        /// stored in the Aval result.
        /// </summary>
        private static void Dyadic_CEILING_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaiaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaiaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaiaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Aval left, double right; the single-item right in the SameLeft path is read once from
        /// _Double item 0.
        /// </summary>
        private static void Dyadic_CEILING_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGadaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGadaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGadaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// When both operands are Aval, all three paths index Aval arrays and every call goes
        /// through CEILINGaaaA with apl.
        /// </summary>
        private static void Dyadic_CEILING_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaaaA(Al[z], Ar[z],apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaaaA(Al[z], Ar, apl);
            }
            else
            {
                // E.g. a one-item left p with right items q, r gives CEILINGaaaA(p,q,apl) then
                // CEILINGaaaA(p,r,apl).
                var Al = _Aval(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Monadic routines take apl first and no conf, so there is no extension path: result
        /// position z is always built from right item z.
        /// </summary>
        private static void Monadic_CEILING_Bool_Bool(Apl apl, object vRight, object vRes)
        {
            var Ar = new BoolReader(vRight);
            var Ares = new BoolWriter(vRes);
            // As in the dyadic boolean routine, only true results from CEILINGbb are written.
            for (int z = 0; z < Ares.Length; z++) if (CEILINGbb(Ar.GetNextBool())) Ares.Set(z);
        }
        /// <summary>
        /// Int to int needs neither tolerance nor context; each result item is CEILINGii of the
        /// matching right item.
        /// </summary>
        private static void Monadic_CEILING_Int_Int(Apl apl, object vRight, object vRes)
        {
            int[] Ar = _Int(vRight);
            int[] Ares = _Int(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGii(Ar[z]);
        }
        /// <summary>
        /// Double input with int result: apl.QuadCT is read once before the loop and the same
        /// tolerance goes to CEILINGdiT for every item, which returns the int stored.
        /// </summary>
        private static void Monadic_CEILING_Double_Int(Apl apl, object vRight, object vRes)
        {
            var ct = apl.QuadCT;
            double[] Ar = _Double(vRight);
            int[] Ares = _Int(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGdiT(Ar[z], ct);
        }
        /// <summary>
        /// Same tolerance handling as the routine above, but the result array holds doubles from
        /// CEILINGddT.
        /// </summary>
        private static void Monadic_CEILING_Double_Double(Apl apl, object vRight, object vRes)
        {
            var ct = apl.QuadCT;
            double[] Ar = _Double(vRight);
            double[] Ares = _Double(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGddT(Ar[z],ct);
        }
        /// <summary>
        /// Aval items go one by one to CEILINGaaA together with apl.
        /// </summary>
        private static void Monadic_CEILING_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            var Ar = _Aval(vRight);
            var Ares = _Aval(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = CEILINGaaA(Ar[z],apl);
        }
    }
}
