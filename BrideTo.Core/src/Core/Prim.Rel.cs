/*
 * Computes element-wise NEQUAL results for pairs of arguments whose element storage differs by
 * method: byte, char, uint, string, bool, int, double and Aval arrays. Each method unpacks vLeft
 * and vRight with the matching accessor, calls one per-element test, and writes into vRes. Most
 * methods mark result bits through a BoolWriter, while the Aval variants assign an Aval at every
 * index. The conf flags pick one of three pairings. With Extend clear, elements pair position by
 * position; with Extend and SameLeft set, each left element meets the right's first element;
 * otherwise the left's first element meets each right element.
 */
using BrideTo.Data;


namespace BrideTo.Core;

public partial class Prim
{
		/// <summary>
		/// Compares a byte-array left with a double-array right into result bits. Example with
		/// Extend clear, left {1,2} and right {1.0,5.0}: NEQUALzdb runs on (1,1.0) and then on
		/// (2,5.0), and Set(i) fires for each i where it returns true.
		/// </summary>
		private static void Dyadic_NEQUAL_Zc_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            // The writer wraps vRes, and only Set is called on it, so positions whose test returns
            // false are never written by this method.
            BoolWriter resWriter = new BoolWriter( vRes );

            // With Extend clear, both sides are full arrays. The loop bound comes from right, so
            // left must hold at least right.Length elements or left[i] throws.
            if((conf & Conf.Extend) == 0) {
                byte[] left = _Zc(vLeft);
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALzdb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // When Extend and SameLeft are both set, left stays an array and the right's element 0
            // is reused for every position. The number of results therefore follows left.Length.
            if((conf & Conf.SameLeft) != 0) {
                byte[] left = _Zc(vLeft);
                double right = _Double(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALzdb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                byte left = _Zc(vLeft)[0];
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALzdb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Has the same three-way dispatch as the bit variants, but NEQUALzaaA returns an Aval that
		/// is stored at every visited index, with apl passed through unchanged on each call.
		/// </summary>
		private static void Dyadic_NEQUAL_Zc_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArr = _Aval( vRes );

            // In the pairwise branch the loop runs to resArr.Length rather than to an argument's
            // length, so both left and right must be at least as long as the result array.
            if((conf & Conf.Extend) == 0) {
                byte[] left = _Zc(vLeft);
                AvalArray right = _Aval(vRight);

                for(int ii = 0; ii < resArr.Length; ii++) {
                    resArr[ii] = NEQUALzaaA(left[ii],right[ii],apl);
                }

                return;
            }
            // In this branch the fill runs to left.Length, so resArr needs at least that many
            // slots. Example: left {7,8,9} and one right Aval give three calls, each with the same
            // right value.
            if((conf & Conf.SameLeft) != 0) {
                byte[] left = _Zc(vLeft);
                Aval right = _Aval(vRight)[0];

                for(int ii = 0; ii < left.Length; ii++) {
                    resArr[ii] = NEQUALzaaA(left[ii],right,apl);
                }

                return;
            }
            {
                byte left = _Zc(vLeft)[0];
                AvalArray right = _Aval(vRight);

                // In the scalar-left branch the count comes from right.Length, with the single
                // byte reused on every call.
                for(int ii = 0; ii < right.Length; ii++) {
                    resArr[ii] = NEQUALzaaA(left,right[ii],apl);
                }
            }
        }
		/// <summary>
		/// Compares char elements on the left with byte elements on the right, producing bits. An
		/// empty driving array makes the chosen loop run zero times and leaves vRes untouched.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                byte[] right = _Zc(vRight);

                // The pairwise length is taken from right, which holds the bytes, so the char
                // array must be at least as long.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALczb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                // Reading [0] requires the right argument to hold at least one byte even though
                // only that one element is used.
                byte right = _Zc(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALczb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The scalar char is extracted once before the loop, so the right bytes are the
                // only array walked.
                char left = _Char(vLeft)[0];
                byte[] right = _Zc(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALczb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests char against char into result bits. Example with Extend clear, left "ab" and right
		/// "ax": NEQUALccb runs on ('a','a') and ('b','x'), and Set is called only for the indexes
		/// where it returns true.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                char[] right = _Char(vRight);

                // The left is indexed by the right's positions, so a shorter left array throws
                // rather than truncating.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALccb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // This branch pairs every left char with the right's first char. Example: left "abc"
            // and right "b" produce three tests, each against 'b'.
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                char right = _Char(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALccb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                char left = _Char(vLeft)[0];
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALccb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares char elements with uint elements into bits, using the same conf-driven pairing
		/// as the other bit variants.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Ucs_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            // The right uint array sets the loop length in the pairwise case.
            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcub(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // The uint scalar is taken from index 0 and held fixed across the whole left walk.
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                uint right = _Ucs(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcub(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                char left = _Char(vLeft)[0];
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcub(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests each char against string elements and writes a bit wherever NEQUALcsb returns
		/// true.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcsb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // A single string from the right's first slot is compared against every left char
            // here, and the result length matches left.Length.
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                string right = _String(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcsb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The left char is fixed while the loop walks every string in the right array.
                char left = _Char(vLeft)[0];
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcsb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares chars with booleans. The right side is read through a BoolReader in the two
		/// array branches and through _Bool only when one right value is reused.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            // Because the right is consumed with GetNextBool, the pairwise loop is bounded by
            // left.Length. Each iteration draws exactly one bit in index order, so any extra or
            // skipped call would misalign every later pair.
            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                BoolReader right = new BoolReader(vRight);

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcbb(left[i],right.GetNextBool())) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                // The single bool comes from _Bool(vRight)[0] rather than a reader, since only the
                // first value is needed.
                bool right = _Bool(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcbb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                char left = _Char(vLeft)[0];
                // The reader's Length bounds this loop, and GetNextBool is called once per index
                // to step through the bits in order.
                BoolReader right = new BoolReader(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcbb(left,right.GetNextBool())) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests char against int elements, writing a bit for each true NEQUALcib result.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            // In the pairwise branch the int array drives the iteration count, and left must match
            // or exceed it.
            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcib(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                // The int scalar is read once from element 0 and reused for every left char.
                int right = _Int(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcib(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                char left = _Char(vLeft)[0];
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcib(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares chars with doubles into result bits. Each of the three branches returns or
		/// falls through to the end, so exactly one branch runs per call.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcdb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // A fixed double from the right's first element meets each left char in turn.
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                double right = _Double(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALcdb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The left char at index 0 is tested against each double.
                char left = _Char(vLeft)[0];
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALcdb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Pairs chars with Aval elements and stores each Aval returned by NEQUALcaaA, handing apl
		/// to every call.
		/// </summary>
		private static void Dyadic_NEQUAL_Char_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArr = _Aval( vRes );

            if((conf & Conf.Extend) == 0) {
                char[] left = _Char(vLeft);
                AvalArray right = _Aval(vRight);

                // The bound is resArr.Length, so the result array's size, and not either
                // argument's, decides how many pairs are visited.
                for(int ii = 0; ii < resArr.Length; ii++) {
                    resArr[ii] = NEQUALcaaA(left[ii],right[ii],apl);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                char[] left = _Char(vLeft);
                Aval right = _Aval(vRight)[0];

                // Each left char is combined with the same right Aval. Example: left "xy" gives
                // resArr[0] and resArr[1], both built against right[0].
                for(int ii = 0; ii < left.Length; ii++) {
                    resArr[ii] = NEQUALcaaA(left[ii],right,apl);
                }

                return;
            }
            {
                char left = _Char(vLeft)[0];
                AvalArray right = _Aval(vRight);

                // The single left char is combined with each right Aval, filling resArr up to
                // right.Length.
                for(int ii = 0; ii < right.Length; ii++) {
                    resArr[ii] = NEQUALcaaA(left,right[ii],apl);
                }
            }
        }
		/// <summary>
		/// Compares uint elements with byte elements into bits, with the left read through _Ucs and
		/// the right through _Zc.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                byte[] right = _Zc(vRight);

                // The right byte array sets the length, and left[i] must exist for each of its
                // indexes.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuzb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                byte right = _Zc(vRight)[0];

                // Each left uint is tested against the first byte on the right.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALuzb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                byte[] right = _Zc(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuzb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests uint against char into bits, following the same three-way pairing chosen from
		/// conf.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALucb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                char right = _Char(vRight)[0];

                // The loop runs over the uint array, so the number of results equals left.Length
                // in this case.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALucb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALucb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares uint with uint into result bits. Example with Extend clear, left {65,66} and
		/// right {65,67}: NEQUALuub runs twice, and the bits set are those where it returns true.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Ucs_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuub(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // Extend with SameLeft set reuses the right's first uint against every left uint.
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                uint right = _Ucs(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALuub(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // With the left reduced to its first uint, the right array alone determines how
                // many bits are considered.
                uint left = _Ucs(vLeft)[0];
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuub(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests uint elements against string elements, writing a bit wherever NEQUALusb returns
		/// true.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALusb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // One string from the right's first slot is compared with every left uint.
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                string right = _String(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALusb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALusb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares uint with bool, reading the right bits sequentially through a BoolReader in the
		/// pairwise and scalar-left branches.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                BoolReader right = new BoolReader(vRight);

                // The left.Length bound pairs each uint with the next bit. The right must supply
                // at least that many bits, because GetNextBool is called once per iteration.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALubb(left[i],right.GetNextBool())) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                // The single bool is taken directly from the right's first element instead of
                // through a reader.
                bool right = _Bool(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALubb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                BoolReader right = new BoolReader(vRight);

                // The loop count comes from the reader's Length, and each pass consumes one bit
                // against the fixed left uint.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALubb(left,right.GetNextBool())) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests uint against int into result bits, with the loop length taken from whichever side
		/// is an array in the chosen branch.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuib(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                // The int scalar is fixed while the left uints are walked.
                int right = _Int(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALuib(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALuib(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares uint with double into bits, following the same branch selection and the same
		/// [0] preconditions as the other bit variants.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALudb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                double right = _Double(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALudb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The left's first uint is compared against each double on the right.
                uint left = _Ucs(vLeft)[0];
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALudb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Pairs uint elements with Aval elements and assigns every returned Aval, passing apl
		/// through on each call.
		/// </summary>
		private static void Dyadic_NEQUAL_Ucs_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArr = _Aval( vRes );

            if((conf & Conf.Extend) == 0) {
                uint[] left = _Ucs(vLeft);
                AvalArray right = _Aval(vRight);

                // The pairwise walk is bounded by resArr.Length, so left and right must both reach
                // that length.
                for(int ii = 0; ii < resArr.Length; ii++) {
                    resArr[ii] = NEQUALuaaA(left[ii],right[ii],apl);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                uint[] left = _Ucs(vLeft);
                Aval right = _Aval(vRight)[0];

                for(int ii = 0; ii < left.Length; ii++) {
                    resArr[ii] = NEQUALuaaA(left[ii],right,apl);
                }

                return;
            }
            {
                uint left = _Ucs(vLeft)[0];
                AvalArray right = _Aval(vRight);

                // This branch fills resArr up to right.Length, so the result array must have at
                // least that many slots.
                for(int ii = 0; ii < right.Length; ii++) {
                    resArr[ii] = NEQUALuaaA(left,right[ii],apl);
                }
            }
        }
		/// <summary>
		/// Tests string elements against byte elements, setting a bit wherever NEQUALszb returns
		/// true.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                byte[] right = _Zc(vRight);

                // The byte array's length drives the pairwise walk, and the string array must be
                // at least as long.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALszb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                byte right = _Zc(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALszb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The first left string is reused against every right byte.
                string left = _String(vLeft)[0];
                byte[] right = _Zc(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALszb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares strings with chars into bits, using the same three conf-selected pairings.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALscb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                char right = _Char(vRight)[0];

                // The loop runs over left strings, each tested against the one char from the
                // right's first slot.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALscb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                string left = _String(vLeft)[0];
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALscb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests string against uint into result bits.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Ucs_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsub(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                uint right = _Ucs(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    // Every left string is compared with the same uint. Example: left {"a","b"}
                    // and right {97} give two calls, both with 97.
                    if(NEQUALsub(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                string left = _String(vLeft)[0];
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsub(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares string with string into bits. Example with Extend clear, left {"ab","c"} and
		/// right {"ab","d"}: NEQUALssb sees ("ab","ab") and then ("c","d"), and Set fires only
		/// where it returns true.
		/// </summary>
		private static void Dyadic_NEQUAL_String_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALssb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            // The right's first string is reused for every left string, so the result length is
            // left.Length.
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                string right = _String(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALssb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // A single left string is tested against each right string in order.
                string left = _String(vLeft)[0];
                string[] right = _String(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALssb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares string with bool, reading right bits through a BoolReader except when a single
		/// right bool is reused.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                BoolReader right = new BoolReader(vRight);

                // The bound is left.Length, and one bit is pulled per string. Reordering or
                // skipping the GetNextBool call would pair strings with the wrong bits.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALsbb(left[i],right.GetNextBool())) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                // Only the first bool is needed here, so it is fetched with _Bool instead of a
                // reader.
                bool right = _Bool(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALsbb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                string left = _String(vLeft)[0];
                BoolReader right = new BoolReader(vRight);

                // The reader's Length limits this loop, with one bit consumed per index against
                // the fixed left string.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsbb(left,right.GetNextBool())) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests string against int into result bits, with the same [0] requirement on whichever
		/// side is used as a scalar.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Int_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsib(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                int right = _Int(vRight)[0];

                // Each left string meets the single int taken from the right's element 0.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALsib(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                string left = _String(vLeft)[0];
                int[] right = _Int(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsib(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares string with double into bits, choosing among the three pairings by Extend and
		/// SameLeft.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Double_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsdb(left[i],right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                double right = _Double(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALsdb(left[i],right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The first left string is fixed, and each double on the right is tested against
                // it.
                string left = _String(vLeft)[0];
                double[] right = _Double(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALsdb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Pairs strings with Aval elements and stores each Aval that NEQUALsaaA returns, using apl
		/// on every call.
		/// </summary>
		private static void Dyadic_NEQUAL_String_Aval_Aval(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            AvalArray resArr = _Aval( vRes );

            if((conf & Conf.Extend) == 0) {
                string[] left = _String(vLeft);
                AvalArray right = _Aval(vRight);

                // The result array's length drives this branch, so both arguments must be at least
                // that long.
                for(int ii = 0; ii < resArr.Length; ii++) {
                    resArr[ii] = NEQUALsaaA(left[ii],right[ii],apl);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                string[] left = _String(vLeft);
                Aval right = _Aval(vRight)[0];

                // Each left string is combined with the same right Aval, filling resArr up to
                // left.Length.
                for(int ii = 0; ii < left.Length; ii++) {
                    resArr[ii] = NEQUALsaaA(left[ii],right,apl);
                }

                return;
            }
            {
                string left = _String(vLeft)[0];
                AvalArray right = _Aval(vRight);

                for(int ii = 0; ii < right.Length; ii++) {
                    resArr[ii] = NEQUALsaaA(left,right[ii],apl);
                }
            }
        }
		/// <summary>
		/// Compares booleans with bytes into bits. The left is read through a BoolReader in the two
		/// array branches and through _Bool only for the scalar-left case.
		/// </summary>
		private static void Dyadic_NEQUAL_Bool_Zc_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                BoolReader left = new BoolReader(vLeft);
                byte[] right = _Zc(vRight);

                // The right array sets the bound, and the left bits are consumed one per
                // iteration. The left must therefore supply at least right.Length bits.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbzb(left.GetNextBool(),right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                BoolReader left = new BoolReader(vLeft);
                byte right = _Zc(vRight)[0];

                // The reader's own Length bounds the loop, and each bit is tested against the
                // first right byte.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALbzb(left.GetNextBool(),right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The scalar left bool is taken from the bool array's first element.
                bool left = _Bool(vLeft)[0];
                byte[] right = _Zc(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbzb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests bool against char into result bits, with left bits drawn sequentially wherever the
		/// left is treated as an array.
		/// </summary>
		private static void Dyadic_NEQUAL_Bool_Char_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                BoolReader left = new BoolReader(vLeft);
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    // GetNextBool advances with each pass, so left bits and right chars stay
                    // aligned only because both step once per index.
                    if(NEQUALbcb(left.GetNextBool(),right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                BoolReader left = new BoolReader(vLeft);
                char right = _Char(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALbcb(left.GetNextBool(),right)) resWriter.Set(i);
                }

                return;
            }
            {
                // The first left bool is compared with every char on the right.
                bool left = _Bool(vLeft)[0];
                char[] right = _Char(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbcb(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Compares bool with uint into bits, using the same reader-driven pattern on the left
		/// side.
		/// </summary>
		private static void Dyadic_NEQUAL_Bool_Ucs_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                BoolReader left = new BoolReader(vLeft);
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbub(left.GetNextBool(),right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                BoolReader left = new BoolReader(vLeft);
                uint right = _Ucs(vRight)[0];

                // Each left bit is tested against the single uint from the right's first slot.
                for(int i = 0; i < left.Length; i++) {
                    if(NEQUALbub(left.GetNextBool(),right)) resWriter.Set(i);
                }

                return;
            }
            {
                bool left = _Bool(vLeft)[0];
                uint[] right = _Ucs(vRight);

                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbub(left,right[i])) resWriter.Set(i);
                }
            }
        }
		/// <summary>
		/// Tests bool against string into result bits. As in the other bit variants, only positions
		/// with a true test are written.
		/// </summary>
		private static void Dyadic_NEQUAL_Bool_String_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            BoolWriter resWriter = new BoolWriter( vRes );

            if((conf & Conf.Extend) == 0) {
                BoolReader left = new BoolReader(vLeft);
                string[] right = _String(vRight);

                // The string array fixes the count, and one left bit is drawn for each string.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbsb(left.GetNextBool(),right[i])) resWriter.Set(i);
                }

                return;
            }
            if((conf & Conf.SameLeft) != 0) {
                BoolReader left = new BoolReader(vLeft);
                string right = _String(vRight)[0];

                for(int i = 0; i < left.Length; i++) {
                    // The left reader is walked to its end, with each bit compared against the
                    // same right string.
                    if(NEQUALbsb(left.GetNextBool(),right)) resWriter.Set(i);
                }

                return;
            }
            {
                bool left = _Bool(vLeft)[0];
                string[] right = _String(vRight);

                // The single left bool is reused for each right string.
                for(int i = 0; i < right.Length; i++) {
                    if(NEQUALbsb(left,right[i])) resWriter.Set(i);
                }
            }
        }
    }
