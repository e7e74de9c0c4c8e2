/*
 * Kernels that compare a boolean left operand with a boolean, integer or double right operand,
 * using greater-or-equal or equality. Some produce one result per pair, and others fold a run of
 * right elements into one boolean. Each kernel copies the px cursors and strides of the three
 * ScexFcs operands out of ScexState. It then runs an outer loop of pcount2 passes around a middle
 * loop of pcount1 results, and writes the advanced cursors back so the next call on the same state
 * resumes where this one stopped. Reduction kernels add an inner do-while driven by pcount0;
 * greater-or-equal results fold with AND and equality results fold with OR. After every stored
 * result apl.DATTN() is polled, and a true answer ends the call at once.
 */
namespace BrideTo.Scex
{
	using BrideTo.Core;
	using BrideTo.Core.Scex;
	using BrideTo.Data;

	public partial class ScexFns  //**************************************************Scex
	{
		/// <summary>
		/// Reduction of boolean a &gt;= b over a run of right elements. a &gt;= b is computed as lb
		/// | !rb, which is false only when a is false and b is true. Successive results are folded
		/// with AND. The left cursor does not move inside the middle loop, so one left element
		/// meets every right element of the pass until laa_inc3 is added.
		/// </summary>
		internal static void ScexFn328(ScexState state)  //*** i <~ a ~ b   a,b are booleans
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb;
			var icnt0_5 = state.pcount0;
			// ipfnR is a ref into the shared state, so every assignment lands there at once: it is
			// set true before each comparison and false before each folding step.
			ref bool ipfnR = ref state.ipfnR;
			bool ipfnB, ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			// A pcount2 of zero or less jumps straight to the write-back, so every cursor keeps
			// the value it had on entry.
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			// With pcount1 of zero or less this pass stores nothing, but the per-pass strides
			// below are still added to the cursors.
			if (icnt1_6 <= 0) goto l7;
			l8:
			lb = lbab[laa_px];	//memory (not b3 register) fetch avoid pointer alias issues
			// The first comparison of a run seeds the fold before the inner loop starts.
			rb = rbab[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnB = lb | (!rb);
			icnt0_5 = state.pcount0;
			// The inner loop is a do-while: with pcount0 = 3 it runs three times and, with the
			// seed, reads four right elements. With pcount0 of 0 or 1 it still runs once, so each
			// result consumes at least two right elements.
			l21:
			ipfnA = ipfnB;
			lb = lbab[laa_px];	//memory (not b3 register) fetch avoid pointer alias issues
			rb = rbab[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnB = lb | (!rb);
			lb = ipfnB;
			rb = ipfnA;
			ipfnR = false;
			// Example: comparisons 1, 1, 0 fold to 0, because a single false makes the AND false.
			ipfnB = lb & rb;
			icnt0_5 -= 1;
			if (icnt0_5 > 0) goto l21;
			// The result cursor steps back one slot per result, in the same direction as the right
			// cursor's walk.
			zbab[zaa_px] = ipfnB; zaa_px -= 1;
			// On a true DATTN the method returns before the write-back, so laa.px, raa.px and
			// zaa.px keep their entry values even though results were already stored.
			if (apl.DATTN()) return;
			// raa_inc2 is added after each run of right elements, on top of the per-element steps.
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l8;
			l7:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn328

		/// <summary>
		/// Element-wise list form of boolean a &gt;= b, computed as lb | !rb with one result per
		/// pair. The left cursor steps back one slot per result, while the right and result cursors
		/// step forward.
		/// </summary>
		internal static void ScexFn329(ScexState state)  //*** c <~ a list  a,b are booleans
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			// The per-element stride is inc1 plus one: an inc1 of 0 moves one slot forward, and an
			// inc1 of 2 moves three.
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			lb = lbab[laa_px]; laa_px -= 1;
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			bb = lb | (!rb);
			zbab[zaa_px] = bb; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			// raa_inc2 is added after each result in addition to the per-element stride already
			// applied.
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn329

		/// <summary>
		/// List form of the ScexFn328 reduction. The right cursor advances by raa.inc1 + 1 per
		/// element and the result cursor by zaa.inc1 + 1 per result, while the left element stays
		/// fixed within a pass. Folding lb | !rb with AND gives true only when the left element is
		/// &gt;= every right element in the run.
		/// </summary>
		internal static void ScexFn330(ScexState state)  //*** c <~ a red ~ list  a,b are booleans
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_6 = state.pcount0;
			bool ipfnA;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			lb = lbab[laa_px];
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lb | !rb;
			icnt0_6 = state.pcount0;
			// Same do-while rule: pcount0 = 2 reads three right elements, moving raa_px by 3 ×
			// raa_inc1 before raa_inc2 is added.
			l20:
			bb = ipfnA;
			lb = lbab[laa_px];
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lb | !rb;
			lb = ipfnA;
			rb = bb;
			ipfnR = false;
			ipfnA = lb & rb;
			icnt0_6 -= 1;
			if (icnt0_6 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn330

		/// <summary>
		/// Element-wise a &gt;= i with a boolean left and an integer right operand. The left value
		/// is turned into an int by Prim.ToInt so it can be compared with the integer. All three
		/// cursors step back one slot per pair.
		/// </summary>
		internal static void ScexFn331(ScexState state)  //*** c <~ a >= i
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int lii;
			int rii;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			lii = Prim.ToInt(lbab[laa_px]); laa_px -= 1;
			rii = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			bb = lii >= rii;
			zbab[zaa_px] = bb; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn331

		/// <summary>
		/// Reduction of a &gt;= i over a run of integers, with the left element fixed for the pass.
		/// Each comparison and the fold so far are turned into ints, combined with bitwise AND, and
		/// tested for being positive.
		/// </summary>
		internal static void ScexFn332(ScexState state)  //*** c <~ a >= red ~ i
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int lii;
			bool bb;
			int rii;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			lii = Prim.ToInt(lbab[laa_px]);
			rii = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = lii >= rii;
			// pcount0 is reloaded for every result because the inner counter is used up by each
			// run.
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			lii = Prim.ToInt(lbab[laa_px]);
			rii = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = lii >= rii;
			lii = Prim.ToInt(ipfnA);
			rii = Prim.ToInt(bb);
			ipfnR = false;
			// The new fold is true only when the bitwise AND of the two int forms is greater than
			// zero.
			ipfnA = ((lii & rii) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn332

		/// <summary>
		/// Element-wise list form of a &gt;= i. The left cursor steps back by one, while the right
		/// and result cursors step forward by their inc1 plus one.
		/// </summary>
		internal static void ScexFn333(ScexState state)  //*** c <~ a >= i list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int lii; int rii; bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			lii = Prim.ToInt(lbab[laa_px]); laa_px -= 1;
			rii = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			bb = lii >= rii;
			zbab[zaa_px] = bb; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn333

		/// <summary>
		/// List reduction of a &gt;= i. The left element is fixed, and the right cursor steps
		/// forward by raa.inc1 + 1 per element. Results are folded with the same int AND test as
		/// ScexFn332 and stored one per run at a forward stride of zaa.inc1 + 1.
		/// </summary>
		internal static void ScexFn334(ScexState state)  //*** c <~ a >= i red ~ list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 + 1;
			int zaa_inc1 = zaa.inc1 + 1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int lii;
			int rii;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			lii = Prim.ToInt(lbab[laa_px]);
			rii = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lii >= rii;
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			lii = Prim.ToInt(lbab[laa_px]);
			rii = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lii >= rii;
			lii = Prim.ToInt(ipfnA);
			rii = Prim.ToInt(bb);
			ipfnR = false;
			ipfnA = ((lii & rii) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn334

		internal static void ScexFn335(ScexState state)  //*** c <~ a >= d
		{
			var apl = state.Apl;
			// QuadCT is read once into a local, so every comparison in this call uses the same
			// tolerance.
			double ctval = apl.QuadCT;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			double[] raad = raa.d;
			BoolArray zbab = zaa.b;
			double ld;
			double rd;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			ld = Prim.ToDouble(lbab[laa_px]); laa_px -= 1;
			rd = raad[raa_px]; raa_px -= 1;
			ipfnR = true;
			bb = Num.qctcomp(ld, rd, ctval) >= 0;
			zbab[zaa_px] = bb; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn335

		/// <summary>
		/// Reduction of a &gt;= d using the tolerant comparison, with the left element fixed for
		/// the pass and the right cursor walking backward. Results are folded by ANDing their int
		/// forms and testing for a positive value.
		/// </summary>
		internal static void ScexFn336(ScexState state)  //*** c <~ a >= red ~ d
		{
			var apl = state.Apl;
			double ctval = apl.QuadCT;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			double[] raad = raa.d;
			BoolArray zbab = zaa.b;
			double ld;
			bool bb;
			double rd;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			ld = Prim.ToDouble(lbab[laa_px]);
			rd = raad[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = Num.qctcomp(ld, rd, ctval) >= 0;
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			ld = Prim.ToDouble(lbab[laa_px]);
			rd = raad[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = Num.qctcomp(ld, rd, ctval) >= 0;
			// The two booleans are turned into ints so the fold can use a bitwise AND; a positive
			// result means both comparisons held.
			var l = Prim.ToInt(ipfnA);
			var r = Prim.ToInt(bb);
			ipfnR = false;
			ipfnA = ((l & r) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn336

		/// <summary>
		/// Element-wise list form of a &gt;= d. The left cursor steps back by one, while the right
		/// and result cursors step forward by their inc1 plus one, and each pair uses the tolerant
		/// Num.qctcomp test.
		/// </summary>
		internal static void ScexFn337(ScexState state)  //*** c <~ a >= d list
		{
			var apl = state.Apl;
			double ctval = apl.QuadCT;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			double[] raad = raa.d;
			BoolArray zbab = zaa.b;
			double ld; double rd; bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			ld = Prim.ToDouble(lbab[laa_px]); laa_px -= 1;
			rd = raad[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			bb = Num.qctcomp(ld, rd, ctval) >= 0;
			zbab[zaa_px] = bb; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn337

		/// <summary>
		/// List reduction of a &gt;= d. The fixed left element is compared with a run of doubles
		/// read forward at raa.inc1 + 1 per element, and the results are folded with the int AND
		/// test. One boolean is stored per run.
		/// </summary>
		internal static void ScexFn338(ScexState state)  //*** c <~ a >= d red ~ list
		{
			var apl = state.Apl;
			double ctval = apl.QuadCT;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 + 1;
			int zaa_inc1 = zaa.inc1 + 1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			double[] raad = raa.d;
			BoolArray zbab = zaa.b;
			double ld;
			bool bb;
			double rd;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			ld = Prim.ToDouble(lbab[laa_px]);
			rd = raad[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = Num.qctcomp(ld, rd, ctval) >= 0;
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			ld = Prim.ToDouble(lbab[laa_px]);
			rd = raad[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = Num.qctcomp(ld, rd, ctval) >= 0;
			var l = Prim.ToInt(ipfnA);
			var r = Prim.ToInt(bb);
			ipfnR = false;
			ipfnA = ((l & r) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn338

		/// <summary>
		/// Element-wise boolean equality lb == rb, with all three cursors stepping back one slot
		/// per pair. There is no inner loop, so pcount0 plays no part.
		/// </summary>
		internal static void ScexFn339(ScexState state)  //*** c <~ a = b   a,b are booleans
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;

			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l7;
			l8:
			lb = lbab[laa_px]; laa_px -= 1;	//memory (not b3 register) fetch avoid pointer alias issues
			rb = rbab[raa_px]; raa_px -= 1;
			ipfnR = true;
			bb = lb == rb;
			zbab[zaa_px] = bb; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l8;
			l7:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn339

		/// <summary>
		/// Reduction of boolean a = b. Successive equality results are folded with OR, so a run is
		/// true as soon as any right element equals the fixed left element; for example, equalities
		/// 0, 1, 0 give 1.
		/// </summary>
		internal static void ScexFn340(ScexState state)  //*** c <~ a = red ~ b   a,b are booleans
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;

			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb, ipfnA;
			var icnt0_7 = state.pcount0;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			lb = lbab[laa_px];	//memory (not b3 register) fetch avoid pointer alias issues
			rb = rbab[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = lb == rb;
			// As in the other reductions, the do-while below reads at least two right elements per
			// result, even when pcount0 is 0 or 1.
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			lb = lbab[laa_px];
			rb = rbab[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = lb == rb;
			lb = ipfnA;
			rb = bb;
			ipfnR = false;
			// OR replaces the AND used by the greater-or-equal reductions; only a run with no
			// match stores false.
			ipfnA = lb | rb;
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn340

		/// <summary>
		/// Element-wise list form of boolean equality. The left cursor steps back by one, while the
		/// right and result cursors step forward by their inc1 plus one.
		/// </summary>
		internal static void ScexFn341(ScexState state)  //*** c <~ a = list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			lb = lbab[laa_px]; laa_px -= 1;	//memory (not b3 register) fetch avoid pointer alias issues
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			bb = lb == rb;
			zbab[zaa_px] = bb; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn341

		/// <summary>
		/// List reduction of boolean equality. The fixed left element is compared with right
		/// elements read forward at raa.inc1 + 1, and the results are folded with OR. One result is
		/// stored per run at a stride of zaa.inc1 + 1.
		/// </summary>
		internal static void ScexFn342(ScexState state)  //*** c <~ a = red ~ list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 + 1;
			int zaa_inc1 = zaa.inc1 + 1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			BoolArray rbab = raa.b;
			BoolArray zbab = zaa.b;
			bool lb, rb, bb, ipfnA;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			lb = lbab[laa_px];
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lb == rb;
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			lb = lbab[laa_px];
			rb = rbab[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = lb == rb;
			lb = ipfnA;
			rb = bb;
			ipfnR = false;
			ipfnA = lb | rb;
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn342

		/// <summary>
		/// Element-wise a = i. The boolean left is turned into an int and tested for equality with
		/// the integer right element, and all cursors step back one slot per pair.
		/// </summary>
		internal static void ScexFn343(ScexState state)  //*** c <~ a = i
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int li, ri;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			li = Prim.ToInt(lbab[laa_px]); laa_px -= 1;
			ri = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			bb = li == ri;
			zbab[zaa_px] = bb; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn343

		/// <summary>
		/// Reduction of a = i over a run of integers, with the left element fixed for the pass and
		/// the right cursor walking backward. Equality results are folded by ORing their int forms.
		/// </summary>
		internal static void ScexFn344(ScexState state)  //*** c <~ a = red ~ i
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			bool bb;
			int ri, li;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			li = Prim.ToInt(lbab[laa_px]);
			ri = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = li == ri;
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			li = Prim.ToInt(lbab[laa_px]);
			ri = raai[raa_px]; raa_px -= 1;
			ipfnR = true;
			ipfnA = li == ri;
			li = Prim.ToInt(ipfnA);
			ri = Prim.ToInt(bb);
			ipfnR = false;
			// The fold is true when the bitwise OR of the new and earlier int forms is positive,
			// meaning at least one equality held so far.
			ipfnA = ((li | ri) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px -= 1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn344

		/// <summary>
		/// Element-wise list form of a = i. The left cursor steps back by one, while the right and
		/// result cursors step forward by their inc1 plus one.
		/// </summary>
		internal static void ScexFn345(ScexState state)  //*** c <~ a = i list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 +1;
			int zaa_inc1 = zaa.inc1 +1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int li, ri;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			int icnt1_5;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_5 = state.pcount1;
			if (icnt1_5 <= 0) goto l6;
			l7:
			li = Prim.ToInt(lbab[laa_px]); laa_px -= 1;
			ri = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			bb = li == ri;
			zbab[zaa_px] = bb; zaa_px += zaa_inc1;
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_5 -= 1;
			if (icnt1_5 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn345

		/// <summary>
		/// List reduction of a = i. The fixed left element is compared with integers read forward
		/// at raa.inc1 + 1, and the results are folded with the int OR test. Each run's result is
		/// stored at a stride of zaa.inc1 + 1.
		/// </summary>
		internal static void ScexFn346(ScexState state)  //*** c <~ a = red ~ i list
		{
			var apl = state.Apl;
			ScexFcs laa = state.lfcs;
			ScexFcs raa = state.rfcs;
			ScexFcs zaa = state.zfcs;
			int laa_px = laa.px;
			int raa_px = raa.px;
			int zaa_px = zaa.px;
			int raa_inc1 = raa.inc1 + 1;
			int zaa_inc1 = zaa.inc1 + 1;
			int raa_inc2 = raa.inc2;
			int zaa_inc2 = zaa.inc2;
			int laa_inc3 = laa.inc3;
			int raa_inc3 = raa.inc3;
			BoolArray lbab = laa.b;
			int[] raai = raa.i;
			BoolArray zbab = zaa.b;
			int li, ri;
			bool bb;
			ref bool ipfnR = ref state.ipfnR;
			var icnt0_7 = state.pcount0;
			bool ipfnA;
			int icnt1_6;
			var icnt2_3 = state.pcount2;
			if (icnt2_3 <= 0) goto l3;
			l4:
			icnt1_6 = state.pcount1;
			if (icnt1_6 <= 0) goto l6;
			l7:
			li = Prim.ToInt(lbab[laa_px]);
			ri = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = li == ri;
			// pcount0 is reloaded per result; pcount0 = 4 reads five right elements, moving raa_px
			// by 5 × raa_inc1 before raa_inc2.
			icnt0_7 = state.pcount0;
			l20:
			bb = ipfnA;
			li = Prim.ToInt(lbab[laa_px]);
			ri = raai[raa_px]; raa_px += raa_inc1;
			ipfnR = true;
			ipfnA = li == ri;
			li = Prim.ToInt(ipfnA);
			ri = Prim.ToInt(bb);
			ipfnR = false;
			ipfnA = ((li | ri) > 0);
			icnt0_7 -= 1;
			if (icnt0_7 > 0) goto l20;
			zbab[zaa_px] = ipfnA; zaa_px += zaa_inc1;
			// A true DATTN here also skips the write-back, leaving the state cursors at their
			// entry values.
			if (apl.DATTN()) return;
			raa_px += raa_inc2;
			icnt1_6 -= 1;
			if (icnt1_6 > 0) goto l7;
			l6:
			laa_px += laa_inc3;
			raa_px += raa_inc3;
			zaa_px += zaa_inc2;
			icnt2_3 -= 1;
			if (icnt2_3 > 0) goto l4;
			l3:
			laa.px = laa_px;
			raa.px = raa_px;
			zaa.px = zaa_px;
		}  //end of function ScexFn346
	}
}
