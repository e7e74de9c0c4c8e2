/*
 * Computes LOG into a caller-sized result buffer, with one routine per combination of Bool, Int,
 * Double and Aval operands. Every combination without an Aval operand writes a double array, even
 * Bool with Bool, while any Aval operand gives an Aval result built by a kernel that also receives
 * apl. Dyadic routines choose a path from conf: Extend clear walks both sides in step, Extend with
 * SameLeft repeats the right's item 0, and Extend alone repeats the left's item 0. Boolean
 * operands are consumed in order through BoolReader; no routine here reads apl.QuadCT.
 */
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Two boolean operands still give a double result, so every position of Am is assigned
        /// directly and no BoolWriter is used.
        /// </summary>
        private static void Dyadic_LOG_Bool_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = new BoolReader(vRight);
                // Both readers advance once per pass; e.g. left 1 0 with right 0 1 makes
                // LOGbbd(1,0) then LOGbbd(0,1).
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbbd(Al.GetNextBool(), Ar.GetNextBool());
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                // The single right item is taken once from _Bool item 0 and used with every left
                // item.
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbbd(Al.GetNextBool(), Ar);
            }
            else
            {
                // The single left item is fixed and only the right keeps a reader.
                var Al = _Bool(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbbd(Al, Ar.GetNextBool());
            }
        }
        /// <summary>
        /// Boolean left with int right; only the left is read through a reader, the int side is
        /// indexed by z.
        /// </summary>
        private static void Dyadic_LOG_Bool_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbid(Al.GetNextBool(), Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbid(Al.GetNextBool(), Ar);
            }
            else
            {
                // Fixed left boolean from _Bool item 0 against each indexed int right item.
                var Al = _Bool(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbid(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Boolean left with double right; LOGbdd returns the double stored in each position.
        /// </summary>
        private static void Dyadic_LOG_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight);
                // E.g. left 1 0 with right 2.0 3.0 makes LOGbdd(1,2.0) then LOGbdd(0,3.0).
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbdd(Al.GetNextBool(), Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbdd(Al.GetNextBool(), Ar);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbdd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// An Aval right makes the result Aval and hands apl to LOGbaaA on every call.
        /// </summary>
        private static void Dyadic_LOG_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbaaA(Al.GetNextBool(), Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbaaA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGbaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Mirror of the Bool_Int routine: the int left is indexed and the boolean right is read in
        /// order, with the one-item right in the SameLeft path taken from _Bool item 0.
        /// </summary>
        private static void Dyadic_LOG_Int_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = new BoolReader(vRight);
                // The reader supplies the next right boolean on each pass, matched with int left
                // item z.
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGibd(Al[z], Ar.GetNextBool());
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGibd(Al[z], Ar);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGibd(Al, Ar.GetNextBool());
            }
        }
        /// <summary>
        /// Two int operands yield doubles; whatever LOGiid returns is stored as is, with no
        /// conversion back to int in this routine.
        /// </summary>
        private static void Dyadic_LOG_Int_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight);
                // With Extend clear both int arrays must hold at least Am.Length items, or
                // indexing raises IndexOutOfRangeException.
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiid(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiid(Al[z], Ar);
            }
            else
            {
                // E.g. left item 2 with right 4 8 makes LOGiid(2,4) then LOGiid(2,8), in result
                // positions 0 and 1.
                var Al = _Int(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiid(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Int left with double right; the int is passed to LOGidd as is.
        /// </summary>
        private static void Dyadic_LOG_Int_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGidd(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGidd(Al[z], Ar);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGidd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Int left with Aval right gives an Aval result through LOGiaaA, which also gets apl.
        /// </summary>
        private static void Dyadic_LOG_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGiaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Double left with boolean right: only the right side has a reader, and in the SameLeft
        /// path its single item comes from _Bool item 0 instead.
        /// </summary>
        private static void Dyadic_LOG_Double_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdbd(Al[z], Ar.GetNextBool());
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdbd(Al[z], Ar);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdbd(Al, Ar.GetNextBool());
            }
        }
        /// <summary>
        /// Double left with int right into doubles; the three paths differ only in which side is
        /// indexed by z.
        /// </summary>
        private static void Dyadic_LOG_Double_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight);
                // Extend clear: left double z meets right int z, e.g. 2.0 and 8 give
                // LOGdid(2.0,8).
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdid(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdid(Al[z], Ar);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdid(Al, Ar[z]);
            }
        }
        /// <summary>
        /// The remaining pairs: a double left with a double or nested right, and a nested left.
        /// </summary>
        private static void Dyadic_LOG_Double_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // Both operands and the result are double arrays, so each path is a plain indexed loop
            // bounded by Am.Length.
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGddd(Al[z], Ar[z]);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGddd(Al[z], Ar);
            }
            else
            {
                // A one-item left, e.g. 10.0 with right 100.0 1000.0, makes LOGddd(10.0,100.0)
                // then LOGddd(10.0,1000.0).
                var Al = _Double(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGddd(Al, Ar[z]);
            }
        }
        /// <summary>
        /// Double left with Aval right stores the Aval items LOGdaaA returns, passing apl each
        /// time.
        /// </summary>
        private static void Dyadic_LOG_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight)[0];
                // The single Aval right is fetched once and passed to every call.
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGdaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Aval left with boolean right: the Aval side is indexed, the boolean side is read in
        /// order, and apl goes with each call to LOGabaA.
        /// </summary>
        private static void Dyadic_LOG_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGabaA(Al[z], Ar.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGabaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGabaA(Al, Ar.GetNextBool(), apl);
            }
        }
        /// <summary>
        /// Aval left with int right; the single-item int in the SameLeft path is read once before
        /// its loop.
        /// </summary>
        private static void Dyadic_LOG_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaiaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaiaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaiaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Aval left with double right; each result item is whatever LOGadaA returns for its pair.
        /// </summary>
        private static void Dyadic_LOG_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGadaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGadaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGadaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// With both sides Aval every path indexes Aval arrays and calls LOGaaaA with apl.
        /// </summary>
        private static void Dyadic_LOG_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight)[0];
                // A single Aval right from item 0 is paired with each left item.
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaaaA(Al[z], Ar, apl);
            }
            else
            {
                // E.g. a one-item left p with right items q, r, s makes three calls,
                // LOGaaaA(p,q,apl) through LOGaaaA(p,s,apl).
                var Al = _Aval(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = LOGaaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Monadic ⍟, the natural log of each item.
        /// </summary>
        private static void Monadic_LOG_Bool_Double(Apl apl, object vRight, object vRes)
        {
            // Monadic routines take no conf, so result position z always comes from right item z;
            // a boolean right is still read through BoolReader while Am is indexed.
            var Am = _Double(vRes);
            var Ar = new BoolReader(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = LOGbd(Ar.GetNextBool());
        }
        /// <summary>
        /// Int input gives a double result from LOGid, with no tolerance or context passed.
        /// </summary>
        private static void Monadic_LOG_Int_Double(Apl apl, object vRight, object vRes)
        {
            var Am = _Double(vRes);
            var Ar = _Int(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = LOGid(Ar[z]);
        }
        /// <summary>
        /// Double to double, one LOGdd call per item.
        /// </summary>
        private static void Monadic_LOG_Double_Double(Apl apl, object vRight, object vRes)
        {
            var Am = _Double(vRes);
            var Ar = _Double(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = LOGdd(Ar[z]);
        }
        /// <summary>
        /// Aval items go one at a time to LOGaaA with apl, and the result is Aval.
        /// </summary>
        private static void Monadic_LOG_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            var Am = _Aval(vRes);
            var Ar = _Aval(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = LOGaaA(Ar[z], apl);
        }
    }
}
