/*
 * Computes FLOOR into a caller-sized result buffer: one dyadic routine for Aval operands and
 * result, plus monadic routines for Bool, Int, Double and Aval input. The two monadic double
 * routines read apl.QuadCT once and pass it to every kernel call, one storing ints and the other
 * doubles.
 */
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Extend clear pairs items by index; with SameLeft the right's item 0 is reused for every
        /// left item, otherwise the left's item 0 is reused for every right item.
        /// </summary>
        private static void Dyadic_FLOOR_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Ares = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORaaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORaaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORaaaA(Al, Ar[z], apl);
            }
        }
        private static void Monadic_FLOOR_Bool_Bool(Apl apl, object vRight, object vRes)
        {
            var Ar = new BoolReader(vRight);
            var Ares = new BoolWriter(vRes);
            // Only true FLOORbb results are set; false positions are not written.
            for (int z = 0; z < Ares.Length; z++) if (FLOORbb(Ar.GetNextBool())) Ares.Set(z);
        }
        private static void Monadic_FLOOR_Int_Int(Apl apl, object vRight, object vRes)
        {
            int[] Ar = _Int(vRight);
            int[] Ares = _Int(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORii(Ar[z]);
        }
        private static void Monadic_FLOOR_Double_Int(Apl apl, object vRight, object vRes)
        {
            var ct = apl.QuadCT;
            double[] Ar = _Double(vRight);
            int[] Ares = _Int(vRes);
            // E.g. a right of 3 doubles makes three FLOORdiT calls, all with the same ct.
            for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORdiT(Ar[z], ct);
        }
        private static void Monadic_FLOOR_Double_Double(Apl apl, object vRight, object vRes)
        {
            var ct = apl.QuadCT;
            double[] Ar = _Double(vRight);
            double[] Ares = _Double(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORddT(Ar[z],ct);
        }
        private static void Monadic_FLOOR_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            var Ar = _Aval(vRight);
            var Ares = _Aval(vRes);
            for (int z = 0; z < Ares.Length; z++) Ares[z] = FLOORaaA(Ar[z],apl);
        }
    }
}
