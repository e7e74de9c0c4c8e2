//
//     A P L * P L U S | | |   S U B S Y S T E M
//
//       ScexFns.IntMaxTimesRuns.DoubleMaxTimes.cs
//

using System;
using BrideTo.Core.Scex;
using BrideTo.Core;
using BrideTo.Data;

namespace BrideTo.Scex
	{
	public partial class ScexFns
		{
		// select-then-max reduce over the last axis - right item held for each reduce
		// body: rgt ? lft : 0 ; max-reduce across it.
		// int lft, bool rgt, int result

		internal static void ScexFn234(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			// The walk is three counters deep: pcount2 outer blocks, pcount1 results per block,
			// and pcount0 elements folded into each result. Positions are local copies and are
			// written back only at the end.
			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			BoolArray px1Array = rfcs.b;
			int[] pzArray = rzfcs.i;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var ravel = px0Array[px0];
							  // The left position steps down by one for every element read, so the
							  // left operand is read backwards along the reduced axis.
							  px0--;
							// The right position is not moved inside the reduce, so one right item
							// is paired with every left item of this reduce. It moves only by
							// rfInc once the result is written.
							var vara  = px1Array[px1];

							// ipfnR is true while the paired-element step runs and false during
							// the max step. Keep that order when editing any body in this file.
							state.ipfnR = true;
							// With a false right item the pair gives 0, so a reduce over all-false
							// items yields 0 even when every left item is negative.
							int res   = vara ? ravel : 0;

							// The first pair is read before LOOP1 and each pass reads one more.
							// With pcount0 = 3 that is 1 + 2 passes, so 3 elements. A pcount0 of 1
							// or less still makes one pass, so two elements are read.
							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							lastResult  = res;

							ravel = px0Array[px0];
							  px0--;
							vara  = px1Array[px1];

							state.ipfnR = true;
							res   = vara ? ravel : 0;

							// body
							state.ipfnR = false;
							// Strict greater-than keeps the earlier value on a tie.
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							// Results are written backwards by one. This matches the left operand,
							// which is also read from its end.
							pzArray[pz] = res;
							pz--;

							// check for break
							if (APLObj.DATTN())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// select-then-max reduce over the last axis - both sides stepped
		// body: rgt ? lft : 0 ; max-reduce across it.
		// int lft, bool rgt, int result

		internal static void ScexFn235(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			BoolArray px1Array = rfcs.b;
			int[] pzArray = rzfcs.i;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var ravel = px0Array[px0];
							  px0--;
							var vara  = px1Array[px1];
							  // Both operands step down by one per element here, unlike ScexFn234,
							  // so left and right pairs move together along the reduced axis.
							  px1--;

							state.ipfnR = true;
							int res = vara ? ravel : 0;

							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							lastResult  = res;

							ravel = px0Array[px0];
							  px0--;
							vara  = px1Array[px1];
							  px1--;

							state.ipfnR = true;
							res = vara ? ravel : 0;

							// body
							state.ipfnR = false;
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res;
							pz--;

							// check for break
							if (APLObj.DATTN())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// select-then-max reduce over the last axis - middle layout
		// body: rgt ? lft : 0 ; max-reduce across it.
		// int lft, bool rgt, int result

		internal static void ScexFn236(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			BoolArray px1Array = rfcs.b;
			int[] pzArray = rzfcs.i;

			// In the middle layout the right operand steps by inc1 + 1 per element rather than by
			// one. For example, inc1 = 4 gives a step of 5 from one element of the reduce to the
			// next.
			rfInc   = rfcs.inc1 + 1;
			// The result also steps by inc1 + 1 after each write, while inc2 is used only once a
			// block is done.
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var ravel = px0Array[px0];
							  px0--;
							var vara  = px1Array[px1];
							// The right position moves forward by rfInc for every element read,
							// while the left still moves back by one.
							px1 += rfInc;

							state.ipfnR = true;
							int res   = vara ? ravel : 0;

							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							lastResult  = res;

							ravel = px0Array[px0];
							  px0--;
							vara  = px1Array[px1];
							px1 += rfInc;

							state.ipfnR = true;
							res   = vara ? ravel : 0;

							// body
							state.ipfnR = false;
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res;
							// Results move by rzInc rather than by one, to follow the
							// middle-layout stride.
							pz = pz + rzInc;

							// check for break
							if (APLObj.DATTN())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - right item held for each reduce
		// body: checked lft * rgt ; max-reduce across it.
		// int lft, int rgt, int result

		internal static void ScexFn237(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int launder;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			int[] pzArray = rzfcs.i;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var ravel = px0Array[px0];
							  px0--;
							var vara  = px1Array[px1];
							state.ipfnR = true;
							// The product is formed in int under checked, so an int overflow
							// throws OverflowException before the value is widened to long.
							long res  = checked (ravel * vara);


							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							// res holds either an int product or an int max, so this cast never
							// loses bits.
							lastResult  = (int)res;

							ravel = px0Array[px0];
							  px0--;
							vara  = px1Array[px1];

							state.ipfnR = true;
							res  = checked (ravel * vara);

							launder   = (int)res;
							int item1 = lastResult;

							// body
							state.ipfnR = false;
							int item2 = launder;
							// The max of two ints is stored in the long res. The cast on the final
							// write is exact for the same reason.
							res       = item2 > item1 ? item2 : item1;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = (int)res;
							pz--;

							// check for break
							if (APLObj.DATTN())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - right item held for each reduce
		// body: Num.Check lft * rgt as floats ; max-reduce across it.
		// int lft, int rgt, float result

		internal static void ScexFn238(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							var  ravel1   = Prim.ToDouble(px1Array[px1]);

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = Prim.ToDouble(px1Array[px1]);

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);

							// body
							state.ipfnR = false; // RdMAX
							// For doubles, a NaN in res fails the greater-than test, so the
							// earlier value is kept.
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - both sides stepped
		// body: checked lft * rgt ; max-reduce across it.
		// int lft, int rgt, int result

		internal static void ScexFn239(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int launder;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			int[] pzArray = rzfcs.i;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = px0Array[px0];
							  px0--;
							var  ravel1   = px1Array[px1];
							  // Both sides step down by one per element, as in ScexFn235, but with
							  // an int product checked for overflow.
							  px1--;

							state.ipfnR = true;
							long res      = checked (ravel0 * ravel1);

							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							lastResult  = (int)res;

							ravel0  = px0Array[px0];
							  px0--;
							ravel1  = px1Array[px1];
							  px1--;

							state.ipfnR = true;
							res      = checked (ravel0 * ravel1);

							launder   = (int)res;
							int item1 = lastResult;

							// body
							state.ipfnR = false; // RdMAX
							int item2 = launder;
							res       = item2 > item1 ? item2 : item1;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = (int)res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - both sides stepped
		// body: Num.Check lft * rgt as floats ; max-reduce across it.
		// int lft, int rgt, float result

		internal static void ScexFn240(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							double  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							double  ravel1   = Prim.ToDouble(px1Array[px1]);
							  px1--;

							state.ipfnR = true;
							double res      = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = Prim.ToDouble(px1Array[px1]);
							  px1--;

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - middle layout
		// body: checked lft * rgt ; max-reduce across it.
		// int lft, int rgt, int result

		internal static void ScexFn241(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int launder;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			int[] pzArray = rzfcs.i;

			rfInc   = rfcs.inc1 + 1;
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = px0Array[px0];
							  px0--;
							var  ravel1   = px1Array[px1];
							// The right position moves by rfInc before the multiply on the first
							// read and after it inside LOOP1. Either way, each element read
							// advances it exactly once.
							px1+= rfInc ;

							state.ipfnR = true;
							long res      = checked (ravel0 * ravel1);

							int ctr = state.pcount0;
							int lastResult;

						LOOP1:;
							lastResult  = (int)res;

							ravel0  = px0Array[px0];
							  px0--;
							ravel1  = px1Array[px1];

							state.ipfnR = true;
							res      = checked (ravel0 * ravel1);
							// An overflow throws here before this step, so on that path px1 is not
							// advanced for the failing pair.
							px1+= rfInc ;

							launder   = (int)res;
							int item1 = lastResult;

							// body
							state.ipfnR = false; // RdMAX
							int item2 = launder;
							res       = item2 > item1 ? item2 : item1;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = (int)res ;
							pz += rzInc;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - middle layout
		// body: Num.Check lft * rgt as floats ; max-reduce across it.
		// int lft, int rgt, float result

		internal static void ScexFn242(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			int[] px1Array = rfcs.i;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc1 + 1;
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							var  ravel1   = Prim.ToDouble(px1Array[px1]);
							px1+= rfInc ;

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = Prim.ToDouble(px1Array[px1]);

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);
							px1+= rfInc ;

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz += rzInc;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - right item held for each reduce
		// body: Num.Check lft * rgt ; max-reduce across it.
		// int lft, float rgt, float result

		internal static void ScexFn243(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			Double[] px1Array = rfcs.d;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							// The right operand is already double, so only the left one needs
							// conversion.
							var  ravel1   = px1Array[px1];

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = px1Array[px1];

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - both sides stepped
		// body: Num.Check lft * rgt ; max-reduce across it.
		// int lft, float rgt, float result

		internal static void ScexFn244(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			Double[] px1Array = rfcs.d;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							var  ravel1   = px1Array[px1];
							  // Both sides step down by one, each pair being one int and one
							  // double.
							  px1--;

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = px1Array[px1];
							  px1--;

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - middle layout
		// body: Num.Check lft * rgt ; max-reduce across it.
		// int lft, float rgt, float result

		internal static void ScexFn245(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			int[] px0Array = lfcs.i;
			double[] px1Array = rfcs.d;
			double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc1 + 1;
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = Prim.ToDouble(px0Array[px0]);
							  px0--;
							var  ravel1   = px1Array[px1];
							// In the middle layout the right step is inc1 + 1 per element and the
							// result step is inc1 + 1 per write.
							px1+= rfInc ;

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = Prim.ToDouble(px0Array[px0]);
							  px0--;
							ravel1  = px1Array[px1];

							state.ipfnR = true;
							res      = Num.Check(ravel0 * ravel1);
							px1+= rfInc ;

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz += rzInc;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// element-wise select, no reduce
		// body: rgt ? lft : 0.0 - float lft, bool rgt, float result

		internal static void ScexFn246(ScexState state)
			{
			// There is no reduce in this routine, so pcount0 is never read. Each pair yields one
			// result element.
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			BoolArray px1Array = rfcs.b;
			double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							var vala = px0Array[px0];
							  px0--;
							var vara = px1Array[px1];
							  // Both operands step down by one per element. The extra rfInc step
							  // below is added on top of that.
							  px1--;

							state.ipfnR = true;
							// A false right item gives 0.0 in place of the left value.
							var vart = vara ? vala : 0.0;

							// Each result is written right away, so an interrupt leaves every
							// result written so far in place.
							pzArray[pz] = vart;
							pz--;

							// check for break
							if (APLObj.DATTN())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// select-then-max reduce over the last axis - left item held for each reduce
		// body: rgt ? lft : 0.0 ; max-reduce across it.
		// float lft, bool rgt, float result

		internal static void ScexFn247(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			BoolArray px1Array = rfcs.b;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = px0Array[px0];
							var  ravel1   = px1Array[px1];
							  px1--;


							state.ipfnR = true;
							// The initial value and the LOOP1 value both give zero for a false
							// right item. In LOOP1 the literal 0 is an int converted to double.
							var res       = ravel1 ? ravel0 : 0.0;

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = px0Array[px0];
							ravel1  = px1Array[px1];
							  px1--;

							state.ipfnR = true;
							// The literal 0 here is an int converted to double, the same zero as
							// the 0.0 used above.
							res      = (ravel1) ? ravel0 : 0;

							// body
							state.ipfnR = false; // RdMAX
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// element-wise select, no reduce - middle layout
		// body: rgt ? lft : 0.0 - float lft, bool rgt, float result

		internal static void ScexFn248(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			BoolArray px1Array = rfcs.b;
			Double[] pzArray = rzfcs.d;

			// In the middle layout the right operand steps by inc1 + 1 and the result by inc1 + 1
			// per element. The inc2 steps are added after each element as well.
			rfInc   = rfcs.inc1 + 1;
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							var vala = px0Array[px0];
							  px0--;
							var vara = px1Array[px1];
							// The right position takes its middle-layout step right after the
							// read, before the select.
							px1 += rfInc;

							state.ipfnR = true;
							var vart = vara ? vala : 0.0;

							pzArray[pz] = vart;
							// The result position takes the same kind of stride as the right
							// operand, not a step of one.
							pz += rzInc;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// select-then-max reduce over the last axis - middle layout, left item held
		// body: rgt ? lft : 0.0 ; max-reduce across it.
		// float lft, bool rgt, float result

		internal static void ScexFn249(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			BoolArray px1Array = rfcs.b;
			double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc1 + 1;
			rzInc   = rzfcs.inc1 + 1;
			//nest rf
			int rf2Inc = rfcs.inc2;
			//nest rz
			int rz2Inc = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = px0Array[px0];
							var  ravel1   = px1Array[px1];
							px1 += rfInc;

							state.ipfnR = true;
							var res       = ravel1 ? ravel0 : 0.0;


							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = px0Array[px0];
							ravel1  = px1Array[px1];
							px1 += rfInc;

							state.ipfnR = true;
							res      = ravel1 ? ravel0 : 0.0;

							// body
							state.ipfnR = false;
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							pzArray[pz] = res ;
							pz += rzInc;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rf2Inc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rz2Inc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// element-wise times, no reduce
		// body: Num.Check lft * rgt - float lft, int rgt, float result

		internal static void ScexFn250(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			int[] px1Array = rfcs.i;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							var vala = px0Array[px0];
							  px0--;
							// The int right item is converted to double, so the product is formed
							// in floating point and no integer overflow occurs.
							var vara = Prim.ToDouble(px1Array[px1]);
							  px1--;

							state.ipfnR = true;
							// Num.Check is applied to each product before it is stored.
							var vart = Num.Check(vala * vara);

							pzArray[pz] = vart;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}

		// times-then-max reduce over the last axis - left item held for each reduce
		// body: Num.Check lft * rgt ; max-reduce across it.
		// float lft, int rgt, float result

		internal static void ScexFn251(ScexState state)
			{
			Apl APLObj         = state.Apl;
			ScexFcs lfcs       = state.lfcs;
			ScexFcs rfcs       = state.rfcs;
			ScexFcs rzfcs      = state.zfcs;
			int lfInc;
			int rfInc;
			int rzInc;

			int px0        = lfcs.px;
			int px1        = rfcs.px;
			int pz         = rzfcs.px;

			double[] px0Array = lfcs.d;
			int[] px1Array = rfcs.i;
			Double[] pzArray = rzfcs.d;

			rfInc   = rfcs.inc2;
			rzInc   = rzfcs.inc2;
			lfInc   = lfcs.inc3;
			int rfInc3 = rfcs.inc3;

			int pcount2 = state.pcount2;

			if (pcount2 > 0)
				do
					{
					int pcount1 = state.pcount1;

					if (pcount1 > 0)
						do
							{
							// start of reduce
							var  ravel0   = px0Array[px0];
							var  ravel1   = Prim.ToDouble(px1Array[px1]);
							  px1--;

							state.ipfnR = true;
							var res       = Num.Check(ravel0 * ravel1);

							int ctr = state.pcount0;
							double lastResult;

						LOOP1:;
							lastResult  = res;

							ravel0  = px0Array[px0];
							ravel1  = Prim.ToDouble(px1Array[px1]);
							  px1--;

							state.ipfnR = true;
							// The double left item is multiplied by the converted right item.
							// Num.Check is applied to each product before the max.
							res      = Num.Check(ravel0	* ravel1);

							// body
							state.ipfnR = false;
							res       = res > lastResult ? res : lastResult;

							if (--ctr > 0)
								goto LOOP1;

							// The max of the checked products for this reduce is written, and the
							// result position then steps down by one.
							pzArray[pz] = res ;
							pz--;

							// check for break
							if (APLObj.DATTN ())
								return;

							// advance just the second pixel
							px1 += rfInc;
							} while (--pcount1 > 0);

					// NEST points back down a dimension
					px0 += lfInc;
					px1  += rfInc3;
					pz   += rzInc;
					}
				while (--pcount2 > 0);

			// store the pointers back
			lfcs.px = px0;
			rfcs.px = px1;
			rzfcs.px = pz;
			}
		}
	}
