using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
	internal static void ScexFn215(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		BoolArray z2 = z.b;
		double[] y2 = y.d;
		double[] x2 = x.d;
		bool z3;
		double y3, y4, x4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys];
				state.ipfnR = true;
				y4 = (z3 ? y3 :  0);
				y6 = state.pcount0;
				do {z5 = y4;
					z3 = z2[pzs]; pzs--;
					y3 = y2[pys];
					state.ipfnR = true;
					y4 = (z3 ? y3 :  0);
					x4 = y4;
					y3 = z5;
					state.ipfnR = false;
					y4 =
( x4 >  y3 ?  x4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=y4;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn216(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		BoolArray z2 = z.b;
		double[] y2 = y.d;
		double[] x2 = x.d;
		bool z3;
		double y3, y4, x4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				y4 = (z3 ? y3 :  0);
				y6 = state.pcount0;
				do {z5 = y4;
					z3 = z2[pzs]; pzs--;
					y3 = y2[pys]; pys--;
					state.ipfnR = true;
					y4 = (z3 ? y3 :  0);
					x4 = y4;
					y3 = z5;
					state.ipfnR = false;
					y4 =
( x4 >  y3 ?  x4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=y4;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn217(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		BoolArray z2 = z.b;
		double[] y2 = y.d;
		double[] x2 = x.d;
		bool z3;
		double y3, y4, x4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				y4 = (z3 ? y3 :  0);
				y6 = state.pcount0;
				do {z5 = y4;
					z3 = z2[pzs]; pzs--;
					y3 = y2[pys]; pys += yinc1p1;
					state.ipfnR = true;
					y4 = (z3 ? y3 :  0);
					x4 = y4;
					y3 = z5;
					state.ipfnR = false;
					y4 =
( x4 >  y3 ?  x4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=y4; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn218(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		BoolArray y2 = y.b;
		int[] x2 = x.i;
		int z3;
		bool y3;
		int x3, y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				x3 = (y3 ? z3 : 0);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn219(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		BoolArray y2 = y.b;
		int[] x2 = x.i;
		int z3;
		bool y3;
		int y4, x4, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs];
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				y4 = (y3 ? z3 :  0);
				y6 = state.pcount0;
				do {z5 = y4;
					z3 = z2[pzs];
					y3 = y2[pys]; pys--;
					state.ipfnR = true;
					y4 = (y3 ? z3 :  0);
					z4 = y4;
					x4 = z5;
					state.ipfnR = false;
					y4 =
(z4 > x4 ?  z4 :  x4);
				 } while (--y6 > 0);
				x2[pxs]=y4;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn220(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		BoolArray y2 = y.b;
		int[] x2 = x.i;
		int z3;
		bool y3;
		int x3, y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				x3 = (y3 ? z3 : 0);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn221(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		BoolArray y2 = y.b;
		int[] x2 = x.i;
		int z3;
		bool y3;
		int y4, x4, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs];
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				y4 = (y3 ? z3 :  0);
				y6 = state.pcount0;
				do {z5 = y4;
					z3 = z2[pzs];
					y3 = y2[pys]; pys += yinc1p1;
					state.ipfnR = true;
					y4 = (y3 ? z3 :  0);
					z4 = y4;
					x4 = z5;
					state.ipfnR = false;
					y4 =
(z4 > x4 ?  z4 :  x4);
				 } while (--y6 > 0);
				x2[pxs]=y4; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn222(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		int[] x2 = x.i;
		int z3, y3, x3, y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				x3 = (int)(checked(z3 * y3));
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn223(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		double[] x2 = x.d;
		double z3, y3, x3;
		int y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]); pzs--;
				y3 = Prim.ToDouble(y2[pys]); pys--;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn224(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		int[] x2 = x.i;
		int z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs];
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				x3 = (int)(checked(z3 * y3));
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = z2[pzs];
					y3 = y2[pys]; pys--;
					state.ipfnR = true;
					x3 = (int)(checked(z3 * y3));
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn225(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		double[] x2 = x.d;
		double z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]);
				y3 = Prim.ToDouble(y2[pys]); pys--;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = Prim.ToDouble(z2[pzs]);
					y3 = Prim.ToDouble(y2[pys]); pys--;
					state.ipfnR = true;
					x3 =
Num.Check(z3 * y3);
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn226(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		int[] x2 = x.i;
		int z3, y3, x3, y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = z2[pzs]; pzs--;
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				x3 = (int)(checked(z3 * y3));
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn227(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		double[] x2 = x.d;
		double z3, y3, x3;
		int y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]); pzs--;
				y3 = Prim.ToDouble(y2[pys]); pys += yinc1p1;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn228(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		int[] x2 = x.i;
		int z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = z2[pzs];
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				x3 = (int)(checked(z3 * y3));
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = z2[pzs];
					y3 = y2[pys]; pys += yinc1p1;
					state.ipfnR = true;
					x3 = (int)(checked(z3 * y3));
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn229(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		int[] y2 = y.i;
		double[] x2 = x.d;
		double z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]);
				y3 = Prim.ToDouble(y2[pys]); pys += yinc1p1;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = Prim.ToDouble(z2[pzs]);
					y3 = Prim.ToDouble(y2[pys]); pys += yinc1p1;
					state.ipfnR = true;
					x3 =
Num.Check(z3 * y3);
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn230(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		double[] y2 = y.d;
		double[] x2 = x.d;
		double z3, y3, x3;
		int y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]); pzs--;
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn231(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		double[] y2 = y.d;
		double[] x2 = x.d;
		double z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]);
				y3 = y2[pys]; pys--;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = Prim.ToDouble(z2[pzs]);
					y3 = y2[pys]; pys--;
					state.ipfnR = true;
					x3 =
Num.Check(z3 * y3);
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3;  pxs--;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn232(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		double[] y2 = y.d;
		double[] x2 = x.d;
		double z3, y3, x3;
		int y4, x4;

		x4 = state.pcount2;
		if (x4 > 0)
do
		{
		y4 = state.pcount1;
		if (y4 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]); pzs--;
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--y4 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x4 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

	internal static void ScexFn233(ScexState state)
	{
		Apl apl = state.Apl;
		ScexFcs z = state.lfcs;
		ScexFcs y = state.rfcs;
		ScexFcs x = state.zfcs;
		int pzs = z.px;
		int pys = y.px;
		int pxs = x.px;
		int yinc1p1 = y.inc1 + 1;
		int xinc1p1 = x.inc1 + 1;
		int yinc2 = y.inc2;
		int xinc2 = x.inc2;
		int zinc3 = z.inc3;
		int yinc3 = y.inc3;
		int[] z2 = z.i;
		double[] y2 = y.d;
		double[] x2 = x.d;
		double z3, y3, x3, z4, z5;
		int y6, x5, x6;

		x6 = state.pcount2;
		if (x6 > 0)
do
		{
		x5 = state.pcount1;
		if (x5 > 0)
do
			{
				z3 = Prim.ToDouble(z2[pzs]);
				y3 = y2[pys]; pys += yinc1p1;
				state.ipfnR = true;
				x3 =
Num.Check(z3 * y3);
				y6 = state.pcount0;
				do {z5 = x3;
					z3 = Prim.ToDouble(z2[pzs]);
					y3 = y2[pys]; pys += yinc1p1;
					state.ipfnR = true;
					x3 =
Num.Check(z3 * y3);
					z4 = x3;
					y3 = z5;
					state.ipfnR = false;
					x3 =
(z4 >  y3 ?  z4 :  y3);
				 } while (--y6 > 0);
				x2[pxs]=x3; pxs += xinc1p1;
				if (apl.DATTN()) return;
				pys += yinc2;
			} while (--x5 > 0);
			pzs += zinc3; pys += yinc3; pxs += xinc2;
		} while (--x6 > 0);

		z.px = pzs;
		y.px = pys;
		x.px = pxs;
	}

}
