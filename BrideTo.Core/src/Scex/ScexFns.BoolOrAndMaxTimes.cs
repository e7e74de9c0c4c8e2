/*
 * Pair-and-fold kernels over three strided array descriptors held in a ScexState: left (lfcs),
 * right (rfcs) and result (zfcs). Each method pairs left and right elements, applies a primitive
 * to each pair and, in the folding variants, folds a run of pairwise results into one value before
 * storing it in the result. Control runs through nested counted loops: pcount2 outer passes,
 * pcount1 results per pass and, when folding, a seed pair followed by at least one more pair
 * driven by pcount0. Each method fixes how the pointers move on every read, and inc2 and inc3 add
 * jumps between results and between passes. Apl.DATTN() is polled after every stored result; only
 * a normal finish writes the advanced px values back into the descriptors.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {

        //----------  MIS

        internal static void ScexFn196(ScexState state)
        {
            // Compares left and right doubles with Num.qctcomp, using Apl.QuadCT as the tolerance,
            // and counts a positive return as true. It then folds each run of comparisons into one
            // boolean result. The left pointer steps back by one on every read, while the right
            // and result pointers step by inc1+1.
            Apl Apl=state.Apl;
            double qct = Apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            // Stride of inc1+1: with inc1 = 2, successive right reads hit rpx, rpx+3 and rpx+6.
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ld = lfcs.d;
            var rd = rfcs.d;
            var zdb = zfcs.b;
            double lv;
            bool b;
            double rv;
            bool a;
            bool resv=false, x;
            int lc1, lc2;	//c1, c2
            // This aliases state.ipfnR by ref, so every assignment below lands in the shared state
            // at once. The flag is true around each pairwise comparison and false around each fold
            // step.
            ref bool ipfnR=ref state.ipfnR;


            // A pcount2 of zero or less skips all work and only writes back the unchanged
            // pointers.
            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

// Each outer pass stores pcount1 results. If pcount1 is zero or less, the pass only applies the
// jumps at L28.
C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The seed comparison of a run becomes the first accumulated value. lpx is never restored between
// results, so each run continues from where the previous one stopped.
C7:
            lv = ld[lpx--];
            rv = rd[rpx] ; rpx+=r_inc1p1;
            ipfnR = true;
            resv = (Num.qctcomp(lv, rv ,qct) > 0);
            // The fold is a do-while. It runs pcount0 times when pcount0 is positive and once
            // otherwise, so a result consumes pcount0+1 pairs, or 2 pairs when pcount0 <= 0.
            var lc3 = state.pcount0;
L11:
            x = resv;
            lv = ld[lpx--];
            rv = rd[rpx] ; rpx+=r_inc1p1;
            ipfnR = true;
            resv = (Num.qctcomp(lv, rv ,qct) > 0);
            b = resv;
            a = x;
            ipfnR = false;
            // A new comparison survives only if the accumulated value is false. With comparisons
            // true, true, true the seed is true, then true & !true = false, then true & !false =
            // true.
            resv = b & (!a);
            if(--lc3 > 0) goto L11;
;
            // The result pointer advances by inc1+1 per stored value, the same form of stride the
            // right operand uses per read.
            zdb[zpx] = resv;
            zpx += z_inc1p1;
            // Returning here skips the write-back at L16, so lfcs.px, rfcs.px and zfcs.px keep
            // their values from before the call. Booleans already stored in zdb stay written.
            if (Apl.DATTN()) return;
            // An extra right-pointer jump between results, added on top of the per-read strides.
            rpx += rinc2;
            if (--lc2 > 0) goto C7;
;
// Between outer passes the operands move by their inc3, but the result moves by its inc2.
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += zinc2;
            if (--lc1 > 0) goto C30;
;
// Storing the local pointers back lets a following call carry on from these positions.
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Element-wise AND of two boolean operands into a boolean result, one value per middle
        /// iteration with no fold. All three pointers step back by one per element, and the right
        /// pointer also adds its inc2 after each element.
        /// </summary>
        internal static void ScexFn197(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool lv;
            bool rv;
            bool resv;
            int lc1, lc2;	//c1, c2
            ref bool ipfnR=ref state.ipfnR;


            // A non-positive pcount2 leaves the descriptors untouched apart from rewriting the
            // same px values.
            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// This runs exactly pcount1 times per pass, because the count is checked before entry and
// decremented after each element.
C7:
            lv = ldb[lpx--];
            rv = rdb[rpx--];
            ipfnR = true;
            resv = (lv & rv);
            zdb[zpx--] = resv;
            // An early return keeps the stored booleans but drops the pointer advances made so
            // far.
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
// The result takes z_inc2 between passes while the operands take their inc3.
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// OR-of-ANDs fold over booleans in which lpx never moves inside a pass. One left value is
        /// ANDed with each of pcount0+1 right values read backwards, and the OR of those is stored.
        /// The result is therefore true only when the left value is true and at least one of those
        /// right values is true.
        /// </summary>
        internal static void ScexFn198(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool a;
            bool b;
            bool lastB;
            bool resv;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;

            // Zero or negative pcount2 means no results and unchanged pointers.
            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The left element is read without moving lpx, so every result in this pass reuses it until L28
// adds linc3.
C7:
            a = ldb[lpx];
            b = rdb[rpx--];
            ipfnR = true;
            lastB = (a & b);
            // lastB holds the running OR. It is reset by the seed for each result, so results
            // never leak into one another.
            lc3 = state.pcount0;
L11:
			a = ldb[lpx];
			b = rdb[rpx--];
		        ipfnR = true;
			resv=(a & b);;
			// With left true and right values false, true, false, the seed is false, then
			// false|true gives true, and true stays true.
			a=resv;b=lastB;;
		      ipfnR=false;
		      resv=(a | b);
		      lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // The result is stored backwards, one slot per fold.
            zdb[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
// These jumps are the only movement of lpx in this method.
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Element-wise AND without a fold. The left pointer steps back by one, while the right and
        /// result pointers step forward by inc1+1 per element.
        /// </summary>
        internal static void ScexFn199(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool lv;
            bool rv;
            bool resv;
            int lc1, lc2;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;

            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// Each middle iteration reads exactly one pair and stores one boolean.
C7:
            lv = ldb[lpx--];
            rv = rdb[rpx] ; rpx+= r_inc1p1;
            ipfnR = true;
            resv = (lv & rv);
            // The result stride matches the right stride form, inc1+1. With inc1 = 0 both move by
            // one.
            zdb[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            // The right pointer receives inc2 after its inc1+1 step, so the two add up between
            // consecutive elements.
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// OR-of-ANDs fold over booleans. The left value stays fixed for the whole pass, while the
        /// right pointer and the result pointer step by inc1+1 per read and per result.
        /// </summary>
        internal static void ScexFn200(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc2 = zfcs.inc2;
            var r_inc2 = rfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool a;
            bool b, lastB;
            bool resv;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;

            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The left value does not move, so the pass compares one left boolean against successive strided
// right values.
C7:
            a = ldb[lpx];
            b = rdb[rpx] ; rpx += r_inc1p1;
            ipfnR = true;
            lastB = (a & b);
            // The run length follows the same do-while rule: pcount0+1 pairs when pcount0 >= 1,
            // otherwise 2.
            lc3 = state.pcount0;
L11:
			a = ldb[lpx];
			b = rdb[rpx] ; rpx += r_inc1p1;
		        ipfnR = true;
			resv=(a & b);;
			a=resv;b=lastB;;
		      ipfnR=false;
		      resv=(a | b);
		      lastB=resv;

            // lastB carries the running OR across iterations of L11 only.
            if (--lc3 > 0) goto L11;
;
            // One boolean per run is stored, then the result advances by inc1+1.
            zdb[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Bool-by-int selection: true passes the right integer through and false gives 0, the same
        /// as multiplying by 1 or 0. The operation is element-wise, with all three pointers
        /// stepping back by one.
        /// </summary>
        internal static void ScexFn201(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lc1, lc2;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

C7:
            lv = ldb[lpx--];
            rv = ri[rpx--];
            ipfnR = true;
            // For example, left true with right 7 gives 7, and left false with right 7 gives 0.
            resv = lv ? rv : 0;
            // The result is written into the int array zfcs.i.
            zi[zpx--] = resv;
            if (Apl.DATTN()) return;
            // inc2 is added to the right pointer after its per-element decrement.
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected integers with lpx fixed. Each run takes lv ? rv : 0 over
        /// pcount0+1 right values read backwards and keeps the largest.
        /// </summary>
        internal static void ScexFn202(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The seed product starts lastB instead of a minimum constant. So left true with right -3, -1
// gives -1, and left false gives 0.
C7:
            lv = ldb[lpx];
            rv = ri[rpx--];
            ipfnR = true;
            lastB = lv ? rv : 0;
            // The run length is pcount0+1 pairs, or 2 when pcount0 <= 0.
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx];
			rv=ri[rpx--];;
			ipfnR=true;
			resv=lv ? rv : 0;;
			ipfnR=false;
			// The comparison is strict, so the result only changes on a larger product.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // One maximum per run, stored backwards.
            zi[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Element-wise bool-by-int selection. The left pointer steps back by one, while the right
        /// and result pointers step by inc1+1.
        /// </summary>
        internal static void ScexFn203(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lc1, lc2;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

C7:
            lv = ldb[lpx--];
            rv = ri[rpx] ; rpx+= r_inc1p1;
            ipfnR = true;
            // A false left value yields 0 regardless of the right integer.
            resv = lv ? rv : 0;
            // The result advances by the stride inc1+1 taken from zfcs.
            zi[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected integers with the left value fixed for the pass. The right
        /// pointer steps by inc1+1 per read and the result pointer by inc1+1 per stored maximum.
        /// </summary>
        internal static void ScexFn204(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The same left boolean applies to the whole run, so a false left makes every product, and hence
// the maximum, 0.
C7:
            lv = ldb[lpx];
            rv = ri[rpx] ; rpx += r_inc1p1;
            ipfnR = true;
            lastB = lv ? rv : 0;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx];
			rv=ri[rpx] ; rpx += r_inc1p1;
			ipfnR=true;
			resv=lv ? rv : 0;;
			ipfnR=false;
			// The running maximum lives in lastB and is reseeded at C7 for every result.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // The maximum is stored and the result pointer advances by inc1+1.
            zi[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Bool-by-double selection, element-wise, with all three pointers stepping back by one. A
        /// false left gives 0d.
        /// </summary>
        internal static void ScexFn205(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rd = rfcs.d;
            var zd = zfcs.d;
            bool lv;
            double rv;
            double resv;
            int lc1, lc2;	//c1, c2
            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

C7:
            lv = ldb[lpx--];
            rv = rd[rpx--];
            ipfnR = true;
            // A true left copies the right double unchanged, including NaN or infinities.
            resv = lv ? rv : 0d;
            // The value is written into zfcs.d and the pointer moves back by one.
            zd[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected doubles with lpx fixed and the right pointer reading
        /// backwards. One maximum is stored per run.
        /// </summary>
        internal static void ScexFn206(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rd = rfcs.d;
            var zd = zfcs.d;
            bool lv;
            double rv;
            double resv;
            double lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// A false left value makes every product 0d, so that result is 0.
C7:
            lv = ldb[lpx];
            rv = rd[rpx--];
            ipfnR = true;
            lastB = lv ? rv : 0d;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx];
			rv=rd[rpx--];;
			ipfnR=true;
			resv=lv ? rv : 0d;;
			ipfnR=false;
			// A NaN produced in a later step is dropped because the comparison is false. A NaN
			// seed stays, since nothing compares greater than it.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // The result is stored backwards into zfcs.d.
            zd[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Element-wise bool-by-double selection. The left pointer steps back by one, while the
        /// right and result pointers step by inc1+1.
        /// </summary>
        internal static void ScexFn207(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rd = rfcs.d;
            var zd = zfcs.d;
            bool lv;
            double rv;
            double resv;
            int lc1, lc2;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

C7:
            lv = ldb[lpx--];
            rv = rd[rpx] ; rpx+= r_inc1p1;
            ipfnR = true;
            // For example, left true with right 2.5 gives 2.5, and left false gives 0d.
            resv = lv ? rv : 0d;
            // The result stride inc1+1 comes from zfcs, independent of the right stride.
            zd[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected doubles with the left value fixed. The right pointer steps by
        /// inc1+1 per read, and one maximum per run is stored with stride inc1+1.
        /// </summary>
        internal static void ScexFn208(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rd = rfcs.d;
            var zd = zfcs.d;
            bool lv;
            double rv;
            double resv;
            double lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The seed reads the first right value of the run and moves the right pointer on.
C7:
            lv = ldb[lpx];
            rv = rd[rpx] ; rpx += r_inc1p1;
            ipfnR = true;
            lastB = lv ? rv : 0d;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx];
			rv=rd[rpx] ; rpx += r_inc1p1;
			ipfnR=true;
			resv=lv ? rv : 0d;;
			ipfnR=false;
			// For example, left true with right values 1.5, 4.0 and 2.0 gives 4.0.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // An early return after this store leaves the descriptors' px unchanged.
            zd[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// OR-of-ANDs fold over booleans in which rpx stays put inside a run. One right value is
        /// ANDed with pcount0+1 left values read backwards, and the OR of those is stored.
        /// </summary>
        internal static void ScexFn209(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool lv;
            bool rv;
            bool resv;
            bool lastB;
            int lc1, lc2, lc3;	//c1, c2
            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The left pointer keeps walking back across results, while the right pointer moves only by inc2
// after each result and inc3 between passes.
C7:
            lv = ldb[lpx--];
            // The same right value is used for every pair in this run.
            rv = rdb[rpx];
            ipfnR = true;
            lastB = (lv & rv);
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv = rdb[rpx];
		        ipfnR = true;
			resv=(lv & rv);;
			// For example, with right true and left values false, false, true, the result becomes
			// true on the last pair.
			lv=resv;rv=lastB;;
		      ipfnR=false;
		      resv=(lv | rv);
		      lastB=resv;

            if (--lc3 > 0) goto L11;
;
            zdb[zpx--] = resv;
            if (Apl.DATTN()) return;
            // This moves the right pointer to the value used by the next run.
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// OR-of-ANDs fold over booleans where the left and right pointers both step back by one
        /// per pair. The result pointer steps back by one per stored OR.
        /// </summary>
        internal static void ScexFn210(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool lv;
            bool rv;
            bool resv;
            bool lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;

            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// Each result consumes pcount0+1 pairs from both operands, or 2 pairs when pcount0 <= 0.
C7:
            lv = ldb[lpx--];
            rv = rdb[rpx--];
            ipfnR = true;
            lastB = (lv & rv);
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv = rdb[rpx--];
		        ipfnR = true;
			resv=(lv & rv);;
			// The running OR is true once any pair has both elements true.
			lv=resv;rv=lastB;;
		      ipfnR=false;
		      resv=(lv | rv);
		      lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // After the store, DATTN may end the call with the pointers left unsaved.
            zdb[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// OR-of-ANDs fold over booleans. The left pointer steps back by one, while the right
        /// pointer steps by inc1+1 per read and the result pointer by inc1+1 per stored value.
        /// </summary>
        internal static void ScexFn211(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var rdb = rfcs.b;
            var zdb = zfcs.b;
            bool lv;
            bool rv;
            bool resv;
            bool lastB;
            int lc1, lc2, lc3;	//c1, c2
            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The seed pair sets lastB, so a run with only one pair would still read a second pair in L11.
C7:
            lv = ldb[lpx--];
            // The right stride inc1+1 applies on every read, both at the seed and inside the fold.
            rv = rdb[rpx] ; rpx+= r_inc1p1;
            ipfnR = true;
            lastB = (lv & rv);
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv = rdb[rpx] ; rpx+= r_inc1p1;
		        ipfnR = true;
			resv=(lv & rv);;
			lv=resv;rv=lastB;;
		      ipfnR=false;
		      resv=(lv | rv);
		      lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // The result advances by inc1+1 from zfcs.
            zdb[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected integers with the right value fixed inside a run and the left
        /// pointer stepping back by one. The largest of the lv ? rv : 0 products is stored.
        /// </summary>
        internal static void ScexFn212(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lastB;
            int lc1, lc2, lc3;	//c1, c2
            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// Each product is either the one right integer or 0. With a negative right value, any false left
// makes the maximum 0.
C7:
            lv = ldb[lpx--];
            // rpx is not advanced here, so the whole run reuses ri[rpx].
            rv = ri[rpx];
            ipfnR = true;
            lastB = lv ? rv : 0;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv=ri[rpx];;
			ipfnR=true;
			resv=lv ? rv : 0;;
			ipfnR=false;
			// The strict comparison keeps lastB on ties.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            zi[zpx--] = resv;
            if (Apl.DATTN()) return;
            // The right pointer only moves here and at L28.
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected integers where the left and right pointers both step back by
        /// one per pair. The result pointer steps back by one per stored maximum.
        /// </summary>
        internal static void ScexFn213(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;


            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// The seed product starts the running maximum for this result.
C7:
            lv = ldb[lpx--];
            rv = ri[rpx--];
            ipfnR = true;
            lastB = lv ? rv : 0;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv=ri[rpx--];;
			ipfnR=true;
			resv=lv ? rv : 0;;
			ipfnR=false;
			// For example, left true, true and false with right 3, 9 and 12 gives products 3, 9
			// and 0, so the result is 9.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // The result is stored backwards into zfcs.i.
            zi[zpx--] = resv;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}

        /// <summary>
        /// Max fold of bool-selected integers. The left pointer steps back by one, while the right
        /// pointer steps by inc1+1 per read and the result pointer by inc1+1 per stored maximum.
        /// </summary>
        internal static void ScexFn214(ScexState state)
        {
            Apl Apl=state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var r_inc1p1 = rfcs.inc1 + 1;
            var z_inc1p1 = zfcs.inc1 + 1;
            var r_inc2 = rfcs.inc2;
            var z_inc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var ldb = lfcs.b;
            var ri = rfcs.i;
            var zi = zfcs.i;
            bool lv;
            int rv;
            int resv;
            int lastB;
            int lc1, lc2, lc3;	//c1, c2

            ref bool ipfnR=ref state.ipfnR;

            lc1 = state.pcount2;
            if (lc1 <= 0) goto L16;

C30:
            lc2 = state.pcount1;
            if (lc2 <= 0) goto L28;

// Each run starts a fresh maximum from its own seed pair.
C7:
            lv = ldb[lpx--];
            // The right pointer strides inc1+1 from the first read of the run.
            rv = ri[rpx] ; rpx += r_inc1p1;
            ipfnR = true;
            lastB = lv ? rv : 0;
            lc3 = state.pcount0;
L11:
			lv = ldb[lpx--];
			rv=ri[rpx] ; rpx += r_inc1p1;
			ipfnR=true;
			resv=lv ? rv : 0;;
			ipfnR=false;
			// For example, left false, true with right 5, -2 gives products 0 and -2, so the
			// result is 0.
			resv=(resv > lastB ? resv : lastB);
			lastB=resv;

            if (--lc3 > 0) goto L11;
;
            // One maximum is stored per run, and the result moves by inc1+1.
            zi[zpx] = resv; zpx += z_inc1p1;
            if (Apl.DATTN()) return;
            rpx += r_inc2;
            if (--lc2 > 0) goto C7;
;
L28:
            lpx += linc3;
            rpx += rinc3;
            zpx += z_inc2;
            if (--lc1 > 0) goto C30;
;
// Normal completion saves all three pointers for whatever runs next on these descriptors.
L16:
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
	
		}
    }
}
