/*
 * Applies ! element by element across whole arrays: one dyadic routine for each pairing of Bool,
 * Int, Double and Aval left and right storage with a result type, and one monadic routine for each
 * argument and result type. Each routine views vRes as a typed writer or array and loops over its
 * length, so the result's length sets the element count. Dyadic routines choose one of three ways
 * of reading their arguments from the Conf flags: both sides elementwise, or one side reduced to
 * its first element and reused for each position. Each position goes to a per-element SHRIEK
 * routine whose letters follow the wrapper's left, right and result types, and every routine
 * except the all-Bool ones also gets apl.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Dyadic ! over whole arrays, by the element routines of Prim.SHRIEK.Scalar.cs. An integer result
        /// that leaves int range sets apl.blowup, and Dyadic redoes it in the next result type.
        /// </summary>
        private static void Dyadic_SHRIEK_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // BoolWriter only turns bits on, so a position where SHRIEKbbb gives false is not
            // written and keeps whatever vRes already held there.
            var Am = new BoolWriter(vRes);
            // With Extend clear, both arguments are read position by position, so each must hold
            // at least Am.Length elements in the same order as the result.
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = new BoolReader(vRight);
                // SHRIEKbbb gets no apl, so this routine has no way to flag a result that does not
                // fit; a Bool result is written as bits directly.
                for (int z = 0; z < Am.Length; z++) if (SHRIEKbbb(Al.GetNextBool(), Ar.GetNextBool())) Am.Set(z);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                // SameLeft with Extend means the left argument already has the result's length and
                // only the right one is extended.
                var Al = new BoolReader(vLeft);
                // The single right value is read once before the loop and reused for each z;
                // because [0] is read even when Am.Length is 0, the extended side must hold at
                // least one element.
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) if (SHRIEKbbb(Al.GetNextBool(), Ar)) Am.Set(z);
            }
            else
            {
                // The remaining Extend case is the mirror: the left argument is the single value
                // and the right one is read in full.
                var Al = _Bool(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) if (SHRIEKbbb(Al, Ar.GetNextBool())) Am.Set(z);
            }
        }
        /// <summary>
        /// The Bool left is read through BoolReader and the Int right is indexed directly; results
        /// are ints from SHRIEKbiiA, which also gets apl.
        /// </summary>
        private static void Dyadic_SHRIEK_Bool_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight);
                // GetNextBool moves on one element per call, so it is called exactly once per pass
                // to stay aligned with z; for z = 0, 1, 2 it yields the first, second and third
                // left bits, paired with Ar[0], Ar[1], Ar[2].
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbiiA(Al.GetNextBool(), Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbiiA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbiiA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Takes the same inputs as Dyadic_SHRIEK_Bool_Int_Int but writes doubles through
        /// SHRIEKbidA, so a result outside int range can be held.
        /// </summary>
        private static void Dyadic_SHRIEK_Bool_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbidA(Al.GetNextBool(), Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbidA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbidA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// A Double right argument gives a Double result; the Bool left is read in the same three
        /// ways as above.
        /// </summary>
        private static void Dyadic_SHRIEK_Bool_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbddA(Al.GetNextBool(), Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbddA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbddA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Aval right arguments give an Aval result; each element goes to SHRIEKbaaA with apl, and
        /// the single-value cases reuse one Aval for every position.
        /// </summary>
        private static void Dyadic_SHRIEK_Bool_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbaaA(Al.GetNextBool(), Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = new BoolReader(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbaaA(Al.GetNextBool(), Ar, apl);
            }
            else
            {
                var Al = _Bool(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKbaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Mirror of the Bool-left routines: the Bool side is now the right one, so with SameLeft
        /// it is the right bit that is taken once from _Bool(vRight)[0] instead of through a
        /// reader.
        /// </summary>
        private static void Dyadic_SHRIEK_Int_Bool_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = new BoolReader(vRight);
                // Al is indexed by z while Ar advances by one call per pass; both move in step
                // only because each iteration reads each of them once.
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKibiA(Al[z], Ar.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKibiA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKibiA(Al, Ar.GetNextBool(), apl);
            }
        }
        /// <summary>
        /// Both sides are int arrays indexed by z; for example, with SameLeft set, a left of three
        /// ints a, b, c and a single right value s give SHRIEKiiiA(a,s), SHRIEKiiiA(b,s),
        /// SHRIEKiiiA(c,s).
        /// </summary>
        private static void Dyadic_SHRIEK_Int_Int_Int(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Int(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiiiA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiiiA(Al[z], Ar, apl);
            }
            else
            {
                // With Extend set and SameLeft clear, the left int is read once and the right
                // array supplies each position.
                var Al = _Int(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiiiA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Reads the same int arguments as Dyadic_SHRIEK_Int_Int_Int but computes each element with
        /// SHRIEKiidA into a double result.
        /// </summary>
        private static void Dyadic_SHRIEK_Int_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiidA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiidA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiidA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Any Double argument makes the result Double; the int left is passed as it is to
        /// SHRIEKiddA with no conversion here.
        /// </summary>
        private static void Dyadic_SHRIEK_Int_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiddA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiddA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiddA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// An Aval right argument makes the result Aval; each left int is passed straight to
        /// SHRIEKiaaA.
        /// </summary>
        private static void Dyadic_SHRIEK_Int_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Int(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Int(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// A Double left with a Bool right keeps the result Double; the right bits come through
        /// BoolReader except when the right side is the single extended value.
        /// </summary>
        private static void Dyadic_SHRIEK_Double_Bool_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdbdA(Al[z], Ar.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdbdA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdbdA(Al, Ar.GetNextBool(), apl);
            }
        }
        /// <summary>
        /// Double left with an Int right gives a Double result through SHRIEKdidA, in the same
        /// three reading modes.
        /// </summary>
        private static void Dyadic_SHRIEK_Double_Int_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdidA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdidA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdidA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Both sides and the result are double arrays, so each of the three branches is plain
        /// indexing apart from the one side read at [0].
        /// </summary>
        private static void Dyadic_SHRIEK_Double_Double_Double(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Double(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdddA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdddA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdddA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Double left with an Aval right gives an Aval result through SHRIEKdaaA.
        /// </summary>
        private static void Dyadic_SHRIEK_Double_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Double(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Double(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKdaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// With an Aval left, the result is Aval whatever the right type; here the right side is
        /// Bool and is read bit by bit.
        /// </summary>
        private static void Dyadic_SHRIEK_Aval_Bool_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKabaA(Al[z], Ar.GetNextBool(), apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Bool(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKabaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = new BoolReader(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKabaA(Al, Ar.GetNextBool(), apl);
            }
        }
        /// <summary>
        /// Aval left with an Int right, through SHRIEKaiaA.
        /// </summary>
        private static void Dyadic_SHRIEK_Aval_Int_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaiaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Int(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaiaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Int(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaiaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Aval left with a Double right, through SHRIEKadaA.
        /// </summary>
        private static void Dyadic_SHRIEK_Aval_Double_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKadaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Double(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKadaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Double(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKadaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Both sides Aval; each pair of elements goes to SHRIEKaaaA with apl, and in the extended
        /// cases one Aval from [0] is reused for every position.
        /// </summary>
        private static void Dyadic_SHRIEK_Aval_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var Am = _Aval(vRes);
            if ((conf & Conf.Extend) == 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaaaA(Al[z], Ar[z], apl);
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var Al = _Aval(vLeft);
                var Ar = _Aval(vRight)[0];
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaaaA(Al[z], Ar, apl);
            }
            else
            {
                var Al = _Aval(vLeft)[0];
                var Ar = _Aval(vRight);
                for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaaaA(Al, Ar[z], apl);
            }
        }
        /// <summary>
        /// Monadic ! over whole arrays.
        /// </summary>
        private static void Monadic_SHRIEK_Bool_Bool(Apl apl, object vRight, object vRes)
        {
            // The monadic routines take apl first rather than last, unlike the dyadic ones; here
            // too BoolWriter only sets bits where SHRIEKbb gives true.
            var Am = new BoolWriter(vRes);
            var Ar = new BoolReader(vRight);
            for (int z = 0; z < Am.Length; z++) if (SHRIEKbb(Ar.GetNextBool())) Am.Set(z);
        }
        /// <summary>
        /// Each int of the right argument goes to SHRIEKiiA with apl and the int result lands at
        /// the same index, so vRight must hold at least Am.Length elements.
        /// </summary>
        private static void Monadic_SHRIEK_Int_Int(Apl apl, object vRight, object vRes)
        {
            var Am = _Int(vRes);
            var Ar = _Int(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKiiA(Ar[z], apl);
        }
        /// <summary>
        /// Same int input as Monadic_SHRIEK_Int_Int, but SHRIEKidA writes doubles, so the result
        /// can be stored when it does not fit in an int.
        /// </summary>
        private static void Monadic_SHRIEK_Int_Double(Apl apl, object vRight, object vRes)
        {
            var Am = _Double(vRes);
            var Ar = _Int(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKidA(Ar[z], apl);
        }
        /// <summary>
        /// Double argument and result; each element goes to SHRIEKddA with apl, position for
        /// position.
        /// </summary>
        private static void Monadic_SHRIEK_Double_Double(Apl apl, object vRight, object vRes)
        {
            var Am = _Double(vRes);
            var Ar = _Double(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKddA(Ar[z], apl);
        }
        /// <summary>
        /// Aval argument and result: each element goes to SHRIEKaaA with apl, and the returned Aval
        /// is stored at the same index.
        /// </summary>
        private static void Monadic_SHRIEK_Aval_Aval(Apl apl, object vRight, object vRes)
        {
            var Am = _Aval(vRes);
            var Ar = _Aval(vRight);
            for (int z = 0; z < Am.Length; z++) Am[z] = SHRIEKaaA(Ar[z], apl);
        }
    }
}
