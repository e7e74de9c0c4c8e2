/*
 * Each method fills a result vector with one scalar operation applied to every pairing of an
 * integer left element with a run of right elements, in outer-product row order. The right
 * elements come from int, double or BoolArray storage. Every method copies the px positions and
 * arrays of the three ScexFcs cursors from the shared ScexState into locals. It then runs a
 * do-while over state.pcount0 left elements, with an inner do-while over state.pcount1 right
 * elements, writing one result per pair. After each row the right position moves by rfcs.inc2 and
 * apl.DATTN() is polled; the advanced positions are written back to the cursors only when every
 * row finishes.
 */
using System;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;
using System.Numerics;
namespace BrideTo.Scex;

public partial class ScexFns
{
	/// <summary>
	/// Integer difference, left minus right, for each pairing, into int storage.
	/// </summary>
	internal static void ScexFn1433(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		// Positions are copied to locals and stored back only at the end, so an early return
		// leaves lfcs, rfcs and zfcs at the px they had on entry.
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		// Both counts must be at least 1: a do-while runs its body before testing, so a count of 0
		// still does one pass (--0 gives -1 and the loop stops).
		var ir0 = state.pcount0;
		do
		{
			// Each left element is read once and reused for the whole inner run, so lpx advances
			// pcount0 times in total while rpx and zpx advance once per pair.
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				// checked makes an overflow, for example int.MinValue minus 1, throw
				// OverflowException partway through the result instead of wrapping.
				zdata = checked(ldata - rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			// Polled once per left element, not per pair; when it returns true the method exits
			// with the result only partly filled and the cursors not advanced.
			if (apl.DATTN()) return;
			// Applied after each inner run; for example with pcount1 3 and inc2 -3, rpx returns to
			// the same three right elements for every left element, while a positive inc2 would
			// skip ahead instead.
			rpx += rinc2;
		} while (--ir0 > 0);
		// Writing the advanced positions back lets whatever runs next on the same cursors carry on
		// from where this pass stopped.
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Same subtraction as ScexFn1433, but both ints are widened to double first, so int.MinValue
	/// minus 1 gives -2147483649 instead of throwing; the difference passes through Num.Check.
	/// </summary>
	internal static void ScexFn1434(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = Num.Check(ldata - rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double right elements: only the left int is widened before subtracting and passing the
	/// difference through Num.Check.
	/// </summary>
	internal static void ScexFn1435(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = Num.Check(ldata - rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Multiplies by a boolean right operand with a select instead of arithmetic: a set bit passes
	/// ldata through and a clear bit gives 0, so 7 with true is 7 and with false is 0, and no
	/// overflow can occur.
	/// </summary>
	internal static void ScexFn1436(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		int[] zp = zfcs.i;
		int ldata;
		bool rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = rdata ? ldata : 0;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int times int in a checked context; 65536 times 65536 exceeds int.MaxValue and throws
	/// OverflowException.
	/// </summary>
	internal static void ScexFn1437(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = checked(ldata * rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Both operands are widened to double, so the same 65536 times 65536 yields 4294967296 in
	/// double storage, after Num.Check.
	/// </summary>
	internal static void ScexFn1438(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = Num.Check(ldata * rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int left times double right, with the left widened and the product passed through Num.Check.
	/// </summary>
	internal static void ScexFn1439(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = Num.Check(ldata * rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	internal static void ScexFn1440(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = DIVIDEddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int by int division through DIVIDEddd; both sides are widened first, so the result goes to
	/// double storage even for exact quotients such as 6 by 3.
	/// </summary>
	internal static void ScexFn1441(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = DIVIDEddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int left divided by each double right through DIVIDEddd, left as the first argument.
	/// </summary>
	internal static void ScexFn1442(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = DIVIDEddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Raises the int left to each boolean right turned into an int by ToInt; both arguments are
	/// int, so the int-returning IntPow overload fills int storage.
	/// </summary>
	internal static void ScexFn1443(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToInt(rp[rpx++]);
				zdata = IntPow(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Same boolean exponents, but the left is widened to double, so the IntPow overload taking a
	/// double base is chosen and results go to double storage.
	/// </summary>
	internal static void ScexFn1444(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		double[] zp = zfcs.d;
		double ldata;
		int rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToInt(rp[rpx++]);
				zdata = IntPow(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int to an int power with IntPow into int storage; how large results are treated rests with
	/// IntPow.
	/// </summary>
	internal static void ScexFn1445(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = IntPow(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int exponents with a widened double base, selecting the double IntPow overload.
	/// </summary>
	internal static void ScexFn1446(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		double ldata;
		int rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = IntPow(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double exponents use Math.Pow on the widened left, then Num.Check; Math.Pow returns NaN for
	/// a negative base with a non-integral exponent, such as -8 to 0.5, before that check sees it.
	/// </summary>
	internal static void ScexFn1447(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = Num.Check(Math.Pow(ldata, rdata));
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	internal static void ScexFn1448(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		double[] zp = zfcs.d;
		int ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = CIRCLEiddA(ldata, rdata, apl);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int right elements are widened to double for CIRCLEiddA while the left stays int.
	/// </summary>
	internal static void ScexFn1449(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		int ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = CIRCLEiddA(ldata, rdata, apl);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double right elements go straight to CIRCLEiddA alongside the unwidened int left.
	/// </summary>
	internal static void ScexFn1450(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		int ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = CIRCLEiddA(ldata, rdata, apl);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Left and boolean right are both widened to double and combined by LOGddd, with the left as
	/// its first argument.
	/// </summary>
	internal static void ScexFn1451(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = LOGddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int pairs are widened to double for LOGddd, so results land in double storage.
	/// </summary>
	internal static void ScexFn1452(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = ToDouble(rp[rpx++]);
				zdata = LOGddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int left widened, double right passed unchanged to LOGddd.
	/// </summary>
	internal static void ScexFn1453(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = LOGddd(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Integer RESIDUEiii with boolean right values converted by ToInt; the left element is the
	/// first argument.
	/// </summary>
	internal static void ScexFn1454(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToInt(rp[rpx++]);
				zdata = RESIDUEiii(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Int pairs go to RESIDUEiii with int storage for the result.
	/// </summary>
	internal static void ScexFn1455(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = RESIDUEiii(ldata, rdata);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double right elements take RESIDUEdddT, which also receives ct, with the widened left as its
	/// first argument.
	/// </summary>
	internal static void ScexFn1456(ScexState state)
	{
		Apl apl = state.Apl;
		// apl.QuadCT is read once into a local before the loops, so every pair in this pass uses
		// that one value.
		double ct = apl.QuadCT;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = RESIDUEdddT(ldata, rdata, ct);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Smaller of the int left and each ToInt-converted boolean right, found by comparison.
	/// </summary>
	internal static void ScexFn1457(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToInt(rp[rpx++]);
				// On a tie the right value is returned, which equals the left, so the choice does
				// not change the result.
				zdata = ldata < rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Smaller of two ints, found by comparison rather than arithmetic, so no overflow can occur.
	/// </summary>
	internal static void ScexFn1458(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = ldata < rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double minimum of the widened int left and each double right.
	/// </summary>
	internal static void ScexFn1459(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				// When either value is NaN the < test is false and rdata is returned; -0.0 against
				// 0.0 also returns rdata since they compare equal.
				zdata = ldata < rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Larger of the int left and each ToInt-converted boolean right.
	/// </summary>
	internal static void ScexFn1460(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		BoolArray rp = rfcs.b;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = ToInt(rp[rpx++]);
				zdata = ldata > rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Larger of two ints by comparison; equal values return rdata.
	/// </summary>
	internal static void ScexFn1461(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		int[] rp = rfcs.i;
		int[] zp = zfcs.i;
		int ldata;
		int rdata;
		int zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = lp[lpx++];
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = ldata > rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Double maximum with the same comparison rule as ScexFn1459, so a NaN on either side yields
	/// the right value.
	/// </summary>
	internal static void ScexFn1462(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = ldata > rdata ? ldata : rdata;
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
	/// <summary>
	/// Combines the widened int left with each double right through SHRIEKdddA, left as the first
	/// argument and the Apl instance passed last.
	/// </summary>
	internal static void ScexFn1491(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs lfcs = state.lfcs;
		ScexFcs rfcs = state.rfcs;
		ScexFcs zfcs = state.zfcs;
		int lpx = lfcs.px;
		int rpx = rfcs.px;
		int zpx = zfcs.px;
		int rinc2 = rfcs.inc2;
		int[] lp = lfcs.i;
		double[] rp = rfcs.d;
		double[] zp = zfcs.d;
		double ldata;
		double rdata;
		double zdata;
		var ir0 = state.pcount0;
		do
		{
			ldata = ToDouble(lp[lpx++]);
			var ir1 = state.pcount1;
			do
			{
				rdata = rp[rpx++];
				zdata = SHRIEKdddA(ldata, rdata, apl);
				zp[zpx++] = zdata;
			} while (--ir1 > 0);
			if (apl.DATTN()) return;
			rpx += rinc2;
		} while (--ir0 > 0);
		lfcs.px = lpx;
		rfcs.px = rpx;
		zfcs.px = zpx;
	}
}
