/*
 * Folds a strided run of elements from the buffer under state.lfcs into one value and appends it
 * to the buffer under state.zfcs. There is one method for each combination of operation and
 * element type: bool, int or double. Each method copies the read index px of lfcs and the write
 * index of zfcs into locals, steps the read index by lfcs.inc1 + 1, and stores both indices back
 * at the end, so a later call picks up where this one stopped. Most methods come in pairs: one
 * reads exactly two elements, and the other reads the first element and then state.pcount0 more.
 * At every step the newly read element is the first operand and the running result is the second.
 */
using System;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex
{
	public partial class ScexFns
	{
		/// <summary>
		/// Subtraction fold over doubles. It reads a seed and then pcount0 more elements, reaching
		/// state.d on both cursors, and writes one double result.
		/// </summary>
		internal static void ScexFn2194(ScexState state) // "FT-LSLSSI-LSLSB | - | F"
		{
			// The indices are worked on as locals and written back only at the very end. If an
			// index throws partway through, the cursors are left untouched.
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			// The stride is inc1 + 1. With inc1 = 0 the elements are adjacent, and with inc1 = 2
			// every third element is read.
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			// The first element only seeds the running value. The first result needs a second
			// element.
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			// qn is decremented after each step and tested after it, so the body always runs at
			// least once. With pcount0 = 3 it reads 3 more elements, 4 in all. With pcount0 of 0
			// or below it still reads one more, 2 in all.
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				// The new element is the minuend. For reads 2, 5, 9: 5 - 2 = 3, then 9 - 3 = 6, so
				// the result is 6.
				cr0 = Num.Check(cA0 - rf0);
				// The test sits before the reassignment so that cr0 still holds the final value
				// when the loop ends.
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			// Exactly one value is written per call, and the write index moves by one whatever the
			// number of elements read.
			qa[qx0] = cr0; qx0++;
			// Storing px back lets the next call start at the element after the last one read,
			// spaced by the same stride.
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2194
		/// <summary>
		/// Two-element AND. It reads exactly two bools and ignores pcount0, so the read index
		/// always advances by 2 * (inc1 + 1).
		/// </summary>
		internal static void ScexFn2195(ScexState state)
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0 = ba[px0]; px0 += inc0;
			bool rd0 = cA0;
			cA0 = ba[px0]; px0 += inc0;
			// For reads true, false the result is false & true = false.
			bool cr0 = cA0 & rd0;
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2195
		/// <summary>
		/// Looping AND over pcount0 + 1 bools. The result is true only if every element read is
		/// true. The loop never stops early on a false value, so px always passes over the full
		/// run.
		/// </summary>
		internal static void ScexFn2196(ScexState state)
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0, rd0, cr0;
			cA0 = ba[px0]; px0 += inc0;
			rd0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ba[px0]; px0 += inc0;
				cr0 = cA0 & rd0;
				if (--qn <= 0) break;
				rd0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2196
		/// <summary>
		/// Integer product of two elements, written to the int buffer of zfcs.
		/// </summary>
		internal static void ScexFn2197(ScexState state) // "FT-LILII | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0 = ia[px0]; px0 += inc0;
			int cA0 = rf0;
			rf0 = ia[px0]; px0 += inc0;
			// checked makes an int overflow throw OverflowException instead of wrapping. For
			// example, 65536 * 65536 throws rather than giving 0.
			int cr0 = checked(rf0 * cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2197
		internal static void ScexFn2198(ScexState state) // "FT-LILIF | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cA0 = rf0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cr0 = Num.Check(rf0 * cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2198
		/// <summary>
		/// Looping checked int product.
		/// </summary>
		internal static void ScexFn2199(ScexState state) // "FT-LILII | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0, cA0, cr0;
			rf0 = ia[px0]; px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ia[px0]; px0 += inc0;
				// For reads 2, 3, 4: 3 * 2 = 6, then 4 * 6 = 24. An overflow at any step throws,
				// and the cursors keep their old indices.
				cr0 = checked(rf0 * cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2199
		/// <summary>
		/// Looping product over ints that are converted to double before each multiply. The running
		/// value stays a double throughout.
		/// </summary>
		internal static void ScexFn2200(ScexState state) // "FT-LILIF | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0, cA0, cr0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ToDouble(ia[px0]); px0 += inc0;
				cr0 = Num.Check(rf0 * cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2200
		/// <summary>
		/// Two-element product over doubles, checked through Num.Check.
		/// </summary>
		internal static void ScexFn2201(ScexState state) // "FT-LLLLF | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0 = da[px0]; px0 += inc0;
			double rf0 = cA0;
			cA0 = da[px0]; px0 += inc0;
			double cr0 = Num.Check(cA0 * rf0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2201
		/// <summary>
		/// Looping double product. For reads 1.5, 2, 4: 2 * 1.5 = 3, then 4 * 3 = 12.
		/// </summary>
		internal static void ScexFn2202(ScexState state) // "FT-LLLLF | x | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				cr0 = Num.Check(cA0 * rf0);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2202
		/// <summary>
		/// Bools are converted to double, then passed to DIVIDEddd. The result is stored as a
		/// double.
		/// </summary>
		internal static void ScexFn2203(ScexState state) // "FT-LBLBF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0 = ToDouble(ba[px0]); px0 += inc0;
			double rf0 = cA0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			// The argument order is DIVIDEddd(second element, first element), so the later read is
			// the first operand.
			double cr0 = DIVIDEddd(cA0, rf0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2203
		/// <summary>
		/// Looping form over bools. Each new element is DIVIDEddd's first argument and the running
		/// double is its second.
		/// </summary>
		internal static void ScexFn2204(ScexState state) // "FT-LBLBF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ToDouble(ba[px0]); px0 += inc0;
				cr0 = DIVIDEddd(cA0, rf0);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2204
		internal static void ScexFn2205(ScexState state) // "FT-LILIF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cA0 = rf0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			// rf0 holds the later read and cA0 the earlier one. For reads 2 then 6 the call is
			// DIVIDEddd(6, 2).
			double cr0 = DIVIDEddd(rf0, cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2205
		/// <summary>
		/// Looping DIVIDEddd over ints. cA0 carries the running result, and each newly read element
		/// is passed first.
		/// </summary>
		internal static void ScexFn2206(ScexState state) // "FT-LILIF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0, cA0, cr0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ToDouble(ia[px0]); px0 += inc0;
				cr0 = DIVIDEddd(rf0, cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2206
		/// <summary>
		/// Two-element DIVIDEddd over doubles, with the later element first.
		/// </summary>
		internal static void ScexFn2207(ScexState state) // "FT-LLLLF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0 = da[px0]; px0 += inc0;
			double rf0 = cA0;
			cA0 = da[px0]; px0 += inc0;
			double cr0 = DIVIDEddd(cA0, rf0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2207
		/// <summary>
		/// Looping DIVIDEddd over doubles. For reads a, b, c the calls are DIVIDEddd(b, a), then
		/// DIVIDEddd(c, that result).
		/// </summary>
		internal static void ScexFn2208(ScexState state) // "FT-LLLLF | % | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				cr0 = DIVIDEddd(cA0, rf0);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2208
		/// <summary>
		/// Bool fold computing new | !previous.
		/// </summary>
		internal static void ScexFn2209(ScexState state) // "BT-LBLBB | ~ | B"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0 = ba[px0]; px0 += inc0;
			bool rg0 = cA0;
			cA0 = ba[px0]; px0 += inc0;
			// For reads true, false: false | !true = false. For true, true the result is true.
			bool cr0 = cA0 | !rg0;
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2209
		/// <summary>
		/// Looping form of new | !running.
		/// </summary>
		internal static void ScexFn2210(ScexState state) // "T-LBLBBI | ~ | B"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0, rg0, cr0;
			cA0 = ba[px0]; px0 += inc0;
			rg0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ba[px0]; px0 += inc0;
				// For reads true, false, true: false | !true = false, then true | !false = true.
				cr0 = cA0 | !rg0;
				if (--qn <= 0) break;
				rg0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2210
		/// <summary>
		/// Integer IntPow with the later element as first argument. The result stays int.
		/// </summary>
		internal static void ScexFn2211(ScexState state) // "FT-LILII | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0 = ia[px0]; px0 += inc0;
			int cA0 = rf0;
			rf0 = ia[px0]; px0 += inc0;
			// For reads 3 then 2 the call is IntPow(2, 3).
			int cr0 = IntPow(rf0, cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2211
		/// <summary>
		/// Same two elements as ints converted to double and passed to Math.Pow(later, earlier),
		/// then through Num.Check.
		/// </summary>
		internal static void ScexFn2212(ScexState state) // "FT-LILIF | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cA0 = rf0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cr0 = Num.Check(Math.Pow(rf0, cA0));
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2212
		/// <summary>
		/// Looping IntPow. The running int result is the second argument at each step.
		/// </summary>
		internal static void ScexFn2213(ScexState state) // "FT-LILII | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0, cA0, cr0;
			rf0 = ia[px0]; px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ia[px0]; px0 += inc0;
				cr0 = IntPow(rf0, cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2213
		/// <summary>
		/// Looping Math.Pow over ints converted to double. The running value is the exponent for
		/// each new element.
		/// </summary>
		internal static void ScexFn2214(ScexState state) // "FT-LILIF | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0, cA0, cr0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ToDouble(ia[px0]); px0 += inc0;
				cr0 = Num.Check(Math.Pow(rf0, cA0));
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2214
		/// <summary>
		/// Math.Pow over two doubles. For reads 2, 3: Math.Pow(3, 2) = 9.
		/// </summary>
		internal static void ScexFn2215(ScexState state) // "FT-LLLLF | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0 = da[px0]; px0 += inc0;
			double rf0 = cA0;
			cA0 = da[px0]; px0 += inc0;
			double cr0 = Num.Check(Math.Pow(cA0, rf0));
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2215
		/// <summary>
		/// Looping Math.Pow over doubles. For reads 2, 3, 2: Math.Pow(3, 2) = 9, then Math.Pow(2,
		/// 9) = 512.
		/// </summary>
		internal static void ScexFn2216(ScexState state) // "FT-LLLLF | _ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				cr0 = Num.Check(Math.Pow(cA0, rf0));
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2216
		/// <summary>
		/// The Apl instance is fetched once and passed to CIRCLEiddA. The two bools are converted
		/// to double before use.
		/// </summary>
		internal static void ScexFn2217(ScexState state) // "FT-FBLBD | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0 = ToDouble(ba[px0]); px0 += inc0;
			double rf0 = cA0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			// Only the new element passes through Num.CheckInt before becoming CIRCLEiddA's first
			// argument. The running double is passed unchanged as the second.
			double cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2217
		/// <summary>
		/// Looping CIRCLEiddA over bools. Each new element goes through Num.CheckInt and the
		/// running result is the second argument.
		/// </summary>
		internal static void ScexFn2218(ScexState state) // "FT-FBLBD | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ToDouble(ba[px0]); px0 += inc0;
				cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2218
		/// <summary>
		/// Two-element CIRCLEiddA over ints converted to double and then back through Num.CheckInt.
		/// </summary>
		internal static void ScexFn2219(ScexState state) // "FT-FILID | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double cA0 = ToDouble(ia[px0]); px0 += inc0;
			double rf0 = cA0;
			cA0 = ToDouble(ia[px0]); px0 += inc0;
			double cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2219
		/// <summary>
		/// Looping CIRCLEiddA over ints. The running result stays a double even though each new
		/// element is checked as an int.
		/// </summary>
		internal static void ScexFn2220(ScexState state) // "FT-FILID | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = ToDouble(ia[px0]); px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ToDouble(ia[px0]); px0 += inc0;
				cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2220
		/// <summary>
		/// Two-element CIRCLEiddA over doubles. The later element must pass Num.CheckInt.
		/// </summary>
		internal static void ScexFn2221(ScexState state) // "FT-FLLLD | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0 = da[px0]; px0 += inc0;
			double rf0 = cA0;
			cA0 = da[px0]; px0 += inc0;
			double cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2221
		/// <summary>
		/// Looping CIRCLEiddA over doubles. Num.CheckInt is applied to every newly read element,
		/// never to the running value.
		/// </summary>
		internal static void ScexFn2222(ScexState state) // "FT-FLLLD | O | D"
		{
			Apl apl = state.Apl;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				cr0 = CIRCLEiddA(Num.CheckInt(cA0), rf0, apl);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2222
		/// <summary>
		/// Bools are converted to double and passed to LOGddd as (later element, earlier element).
		/// </summary>
		internal static void ScexFn2223(ScexState state) // "FT-LBLBF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0 = ToDouble(ba[px0]); px0 += inc0;
			double rf0 = cA0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			double cr0 = LOGddd(cA0, rf0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2223
		/// <summary>
		/// Looping LOGddd over bools, with the running result as the second argument.
		/// </summary>
		internal static void ScexFn2224(ScexState state) // "FT-LBLBF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = ToDouble(ba[px0]); px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ToDouble(ba[px0]); px0 += inc0;
				cr0 = LOGddd(cA0, rf0);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2224
		/// <summary>
		/// Ints are converted to double before LOGddd. For reads 2 then 8 the call is LOGddd(8, 2).
		/// </summary>
		internal static void ScexFn2225(ScexState state) // "FT-LILIF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cA0 = rf0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			double cr0 = LOGddd(rf0, cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2225
		/// <summary>
		/// Looping LOGddd over ints. cA0 carries the running double between steps.
		/// </summary>
		internal static void ScexFn2226(ScexState state) // "FT-LILIF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			double[] qa = zfcs.d;
			double rf0, cA0, cr0;
			rf0 = ToDouble(ia[px0]); px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ToDouble(ia[px0]); px0 += inc0;
				cr0 = LOGddd(rf0, cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2226
		/// <summary>
		/// Two-element LOGddd over doubles.
		/// </summary>
		internal static void ScexFn2227(ScexState state) // "FT-LLLLF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0 = da[px0]; px0 += inc0;
			double rf0 = cA0;
			cA0 = da[px0]; px0 += inc0;
			double cr0 = LOGddd(cA0, rf0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2227
		/// <summary>
		/// Looping LOGddd over doubles. For reads a, b, c the calls are LOGddd(b, a), then
		/// LOGddd(c, that result).
		/// </summary>
		internal static void ScexFn2228(ScexState state) // "FT-LLLLF | @ | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double cA0, rf0, cr0;
			cA0 = da[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = da[px0]; px0 += inc0;
				cr0 = LOGddd(cA0, rf0);
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2228
		/// <summary>
		/// Bool fold computing !new &amp; previous.
		/// </summary>
		internal static void ScexFn2229(ScexState state) // "BT-LBLBB | ^ | B"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0 = ba[px0]; px0 += inc0;
			bool rE0 = cA0;
			cA0 = ba[px0]; px0 += inc0;
			// For reads true, false: !false & true = true. For reads true, true the result is
			// false.
			bool cr0 = !cA0 & rE0;
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2229
		/// <summary>
		/// Looping form of !new &amp; running. Once the running value is false it stays false.
		/// </summary>
		internal static void ScexFn2230(ScexState state) // "T-LBLBBI | ^ | B"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0, rE0, cr0;
			cA0 = ba[px0]; px0 += inc0;
			rE0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ba[px0]; px0 += inc0;
				// For reads true, false, true: !false & true = true, then !true & true = false.
				cr0 = !cA0 & rE0;
				if (--qn <= 0) break;
				rE0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2230
		/// <summary>
		/// Integer RESIDUEiii with the later element first. The result stays in the int buffer.
		/// </summary>
		internal static void ScexFn2231(ScexState state) // "FT-LILII | | | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0 = ia[px0]; px0 += inc0;
			int cA0 = rf0;
			rf0 = ia[px0]; px0 += inc0;
			int cr0 = RESIDUEiii(rf0, cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2231
		/// <summary>
		/// Looping RESIDUEiii. Each step passes (new element, running result).
		/// </summary>
		internal static void ScexFn2232(ScexState state) // "FT-LILII | | | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0, cA0, cr0;
			rf0 = ia[px0]; px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ia[px0]; px0 += inc0;
				cr0 = RESIDUEiii(rf0, cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2232
		/// <summary>
		/// Double RESIDUEdddT, which takes QuadCT from the Apl instance as an extra third argument.
		/// </summary>
		internal static void ScexFn2233(ScexState state) // "FT-DFDDF | | | F"
		{
			Apl apl = state.Apl;
			// QuadCT is read once per call, before any element, so every step of the fold uses the
			// same value.
			double bj = apl.QuadCT;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double qQ0 = da[px0]; px0 += inc0;
			double rh0 = qQ0;
			qQ0 = da[px0]; px0 += inc0;
			double cr0 = RESIDUEdddT(qQ0, rh0, bj);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2233
		/// <summary>
		/// Looping RESIDUEdddT over doubles. bj is fixed for the whole run.
		/// </summary>
		internal static void ScexFn2234(ScexState state) // "FT-DFDDF | | | F"
		{
			Apl apl = state.Apl;
			double bj = apl.QuadCT;
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			double[] da = lfcs.d;
			double[] qa = zfcs.d;
			double qQ0, rh0, cr0;
			qQ0 = da[px0]; px0 += inc0;
			rh0 = qQ0;
			for (int qn = state.pcount0; ; ) {
				qQ0 = da[px0]; px0 += inc0;
				cr0 = RESIDUEdddT(qQ0, rh0, bj);
				if (--qn <= 0) break;
				rh0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2234
		/// <summary>
		/// AND of two bools, written to zfcs.b, the bool buffer of the result cursor.
		/// </summary>
		internal static void ScexFn2235(ScexState state) // "FT-LBLBF | & | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0 = ba[px0]; px0 += inc0;
			bool rf0 = cA0;
			cA0 = ba[px0]; px0 += inc0;
			bool cr0 = cA0 & rf0;
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2235
		/// <summary>
		/// Looping AND over bools. It has the same shape as ScexFn2196 and yields true only if
		/// every element read is true.
		/// </summary>
		internal static void ScexFn2236(ScexState state) // "FT-LBLBF | & | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			BoolArray ba = lfcs.b;
			BoolArray qa = zfcs.b;
			bool cA0, rf0, cr0;
			cA0 = ba[px0]; px0 += inc0;
			rf0 = cA0;
			for (int qn = state.pcount0; ; ) {
				cA0 = ba[px0]; px0 += inc0;
				cr0 = cA0 & rf0;
				if (--qn <= 0) break;
				rf0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2236
		/// <summary>
		/// Integer minimum of two elements. Math.Min gives the same result in either argument
		/// order.
		/// </summary>
		internal static void ScexFn2237(ScexState state) // "FT-LILII | < | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0 = ia[px0]; px0 += inc0;
			int cA0 = rf0;
			rf0 = ia[px0]; px0 += inc0;
			int cr0 = Math.Min(rf0, cA0);
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2237
		/// <summary>
		/// Looping integer minimum.
		/// </summary>
		internal static void ScexFn2238(ScexState state) // "FT-LILII | < | F"
		{
			ScexFcs lfcs = state.lfcs; int px0 = lfcs.px;
			ScexFcs zfcs = state.zfcs; int qx0 = zfcs.px;
			int inc0 = lfcs.inc1 + 1;
			int[] ia = lfcs.i;
			int[] qa = zfcs.i;
			int rf0, cA0, cr0;
			rf0 = ia[px0]; px0 += inc0;
			cA0 = rf0;
			for (int qn = state.pcount0; ; ) {
				rf0 = ia[px0]; px0 += inc0;
				// For reads 4, 7, 1: Math.Min(7, 4) = 4, then Math.Min(1, 4) = 1.
				cr0 = Math.Min(rf0, cA0);
				if (--qn <= 0) break;
				cA0 = cr0;
			}
			qa[qx0] = cr0; qx0++;
			lfcs.px = px0;
			zfcs.px = qx0;
		} // ScexFn2238
	}
}
