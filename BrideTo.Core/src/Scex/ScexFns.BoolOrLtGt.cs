/*
 * Compares a boolean left argument with a boolean, integer or double right argument, element by
 * element, for less-than or greater-than, and writes boolean results. Each kernel takes its
 * arrays, positions and strides from the three cursors in ScexState (lfcs, rfcs, zfcs). It runs
 * nested counters pcount2 and pcount1, plus pcount0 in the reducing kernels, and stores the
 * advanced positions back into each cursor's px at the end. The reducing kernels OR 1 + pcount0
 * successive comparisons into one result element. apl.DATTN() is polled after every result
 * element, and a true answer ends the kernel at once.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

#pragma warning disable RS0016

namespace BrideTo.Scex;

public partial class ScexFns
{
	/// <summary>
	/// Reducing kernel on two boolean arrays. Each result is the OR of pcount0 + 1 tests !l &amp;
	/// r, which is true only when left is false and right is true. The right and result positions
	/// move by inc1 + 1 per element, so inc1 = 0 steps by one and inc1 = -1 holds still. The left
	/// position moves only when the outer loop adds la.
	/// </summary>
	internal static void ScexFn366(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		// The per-element step is inc1 + 1; for example, rfcs.inc1 = 3 makes the right position
		// jump by 4.
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		// inc2 is added after each result element; la, ra and zfcs.inc2 are added after each full
		// pass of the pcount1 loop.
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.b!;
		var zv = zfcs.b!;
	{
		bool lval, rval, temp, zval;
		int i1, i2, i3;

		// A ref alias, so every assignment below lands directly in state.ipfnR and stays visible
		// through state if the kernel returns early or throws.
		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				// This first comparison seeds the accumulator before the loop, so each result
				// consumes one more right element than pcount0.
				lval = lv[lpx];
				rval = rv[rpx];
				rpx += pi;
				ipfnR = true;

				temp = !lval & rval;

				i1 = state.pcount0;
				// A do-while runs at least once, so a pcount0 of 0 or below still folds in a
				// second comparison. Trace with pcount0 = 2 and tests c0, c1, c2: the loop gives
				// c1 | c0, then c2 | (c1 | c0).
				do
				{
					zval = temp;
					lval = lv[lpx];
					rval = rv[rpx];
					rpx += pi;
					ipfnR = true;

					temp = !lval & rval;
					// The newest test becomes the left OR operand and the running result the right
					// one.
					lval = temp; rval = zval;

					// ipfnR is true while a comparison is evaluated and false while the OR step is
					// evaluated.
					ipfnR = false;
					temp = (lval || rval);
                } while ((--i1) > 0);

				zv[zpx] = temp;
				zpx += pi1;
				// Polled once per result element, after the store. Returning here skips the
				// write-back below, so lfcs.px, rfcs.px and zfcs.px keep the values they had on
				// entry.
				if (apl.DATTN())
				{
					return;
				}
				// pi3 is added on top of the per-element steps already taken, not in place of
				// them.
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		// Reached only when every loop has finished; the cursors then carry the positions reached
		// after the last element.
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Non-reducing kernel: a boolean left operand converted with Prim.ToInt against the integer
	/// array rfcs.i, storing left &lt; right. All three positions step down by one per element, and
	/// inc1 is not read.
	/// </summary>
	internal static void ScexFn367(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				// Here the left position steps down together with the right one. In the reducing
				// kernels it stays fixed through the pcount1 loop.
				lval = Prim.ToInt(lv[lpx]);lpx--;
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp = lval < rval;

				zv[zpx] = temp;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing integer less-than. Each result ORs pcount0 + 1 tests of the left element at a fixed
	/// lpx against right elements walked downward, and the result position steps down by one.
	/// </summary>
	internal static void ScexFn368(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				// lpx is read but never moved inside the pcount1 loop. With pcount0 = 1 and the
				// right position at k, the result is (l < r[k-1]) | (l < r[k]).
				lval = Prim.ToInt(lv[lpx]);
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp1 = lval < rval;

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToInt(lv[lpx]);
					rval = rv[rpx];rpx--;
					ipfnR = true;

					temp1 = lval < rval;
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Integer less-than without reduction: right and result step by inc1 + 1, while the left still
	/// steps down by one.
	/// </summary>
	internal static void ScexFn369(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);lpx--;
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp = lval < rval;

				zv[zpx] = temp;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing integer less-than with right and result stepping by inc1 + 1. The left element
	/// stays at lpx until the outer loop adds la.
	/// </summary>
	internal static void ScexFn370(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp1 = lval < rval;

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToInt(lv[lpx]);
					rval = rv[rpx];rpx += pi;
					ipfnR = true;

					temp1 = lval < rval;
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	internal static void ScexFn371(ScexState state)
	{
		var apl = state.Apl;
		// apl.QuadCT is read once at entry, so every Num.qctcomp call in this invocation gets the
		// same value.
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToDouble(lv[lpx]);lpx--;
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp = (Num.qctcomp(lval, rval, QuadCTt) < 0);

				zv[zpx] = temp;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing double less-than. Each result ORs pcount0 + 1 qctcomp tests of the fixed left
	/// element against right elements walked downward.
	/// </summary>
	internal static void ScexFn372(ScexState state)
	{
		var apl = state.Apl;
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				// Unlike the non-reducing double kernel, lpx is not decremented here; the left
				// value is reconverted from the same element on each pass.
				lval = Prim.ToDouble(lv[lpx]);
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp1 = (Num.qctcomp(lval, rval, QuadCTt) < 0);

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToDouble(lv[lpx]);
					rval = rv[rpx];rpx--;
					ipfnR = true;

					temp1 = (Num.qctcomp(lval, rval, QuadCTt) < 0);
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Double less-than without reduction: right and result step by inc1 + 1, while the left steps
	/// down by one.
	/// </summary>
	internal static void ScexFn373(ScexState state)
	{
		var apl = state.Apl;
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToDouble(lv[lpx]);lpx--;
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp = (Num.qctcomp(lval, rval, QuadCTt) < 0);

				zv[zpx] = temp;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing double less-than with right and result stepping by inc1 + 1. The left stays at lpx
	/// through each pcount1 pass.
	/// </summary>
	internal static void ScexFn374(ScexState state)
	{
		var apl = state.Apl;
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToDouble(lv[lpx]);
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp1 = (Num.qctcomp(lval, rval, QuadCTt) < 0);

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToDouble(lv[lpx]);
					rval = rv[rpx];rpx += pi;
					ipfnR = true;

					temp1 = (Num.qctcomp(lval, rval, QuadCTt) < 0);
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Boolean greater-than: l &amp;&amp; !r is true only when left is true and right is false. All
	/// positions step down by one.
	/// </summary>
	internal static void ScexFn375(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.b!;
		var zv = zfcs.b!;
	{
		bool lval, rval, ctval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = lv[lpx];lpx--;
				rval = rv[rpx];rpx--;
				ipfnR = true;

				ctval = lval && !rval;

				zv[zpx] = ctval;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing boolean greater-than. Each result ORs pcount0 + 1 tests of the fixed left element
	/// against right elements walked downward.
	/// </summary>
	internal static void ScexFn376(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.b!;
		var zv = zfcs.b!;
	{
		bool lval, rval, ctval, temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = lv[lpx];
				rval = rv[rpx];rpx--;
				ipfnR = true;

				ctval = lval && !rval;

				i1 = state.pcount0;
				do
				{
					temp = ctval;
					lval = lv[lpx];
					rval = rv[rpx];rpx--;
					ipfnR = true;

					ctval = lval && !rval;
					// lval and rval are reused as the OR operands, so after this line they no
					// longer hold input values.
					lval = ctval; rval = temp;

					ipfnR = false;
					ctval = (lval || rval);
                } while ((--i1) > 0);

				zv[zpx] = ctval;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Boolean greater-than without reduction: right and result step by inc1 + 1, while the left
	/// steps down by one.
	/// </summary>
	internal static void ScexFn377(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.b!;
		var zv = zfcs.b!;
	{
		bool lval, rval, temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = lv[lpx];lpx--;
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp = lval && !rval;

				zv[zpx] = temp;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing boolean greater-than with right and result stepping by inc1 + 1.
	/// </summary>
	internal static void ScexFn378(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.b!;
		var zv = zfcs.b!;
	{
		bool lval, rval, temp, temp1;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = lv[lpx];
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp1 = lval && !rval;

				i1 = state.pcount0;
				do
				{
					temp = temp1;
					lval = lv[lpx];
					rval = rv[rpx];rpx += pi;
					ipfnR = true;

					temp1 = lval && !rval;
					// temp1 holds the newest test and temp holds the running OR, so the stored
					// result is true if any test in the group was true.
					lval = temp1; rval = temp;

					ipfnR = false;
					temp1 = (lval || rval);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Integer greater-than: a Prim.ToInt left value against rfcs.i, storing left &gt; right. All
	/// positions step down by one.
	/// </summary>
	internal static void ScexFn379(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);lpx--;
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp = lval > rval;

				zv[zpx] = temp;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing integer greater-than. Each result ORs pcount0 + 1 tests of the fixed left element
	/// against right elements walked downward.
	/// </summary>
	internal static void ScexFn380(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp1 = lval > rval;

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToInt(lv[lpx]);
					rval = rv[rpx];rpx--;
					ipfnR = true;

					temp1 = lval > rval;
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Integer greater-than without reduction: right and result step by inc1 + 1, while the left
	/// steps down by one.
	/// </summary>
	internal static void ScexFn381(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);lpx--;
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp = lval > rval;

				zv[zpx] = temp;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing integer greater-than with right and result stepping by inc1 + 1. The left is reread
	/// from the same lpx on each pass.
	/// </summary>
	internal static void ScexFn382(ScexState state)
	{
		var apl = state.Apl;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi = rfcs.inc1+1;
		var pi1 = zfcs.inc1+1;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.i!;
		var zv = zfcs.b!;
	{
		int lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToInt(lv[lpx]);
				rval = rv[rpx];rpx += pi;
				ipfnR = true;

				temp1 = lval > rval;

				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToInt(lv[lpx]);
					rval = rv[rpx];rpx += pi;
					ipfnR = true;

					temp1 = lval > rval;
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx += pi1;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Double greater-than: an element is true when Num.qctcomp on the converted left value and
	/// rfcs.d returns a positive value. All positions step down by one.
	/// </summary>
	internal static void ScexFn383(ScexState state)
	{
		var apl = state.Apl;
		// Captured once so the whole call compares with one value of apl.QuadCT.
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool temp;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToDouble(lv[lpx]);lpx--;
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp = (Num.qctcomp(lval, rval, QuadCTt) > 0);

				zv[zpx] = temp;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

	/// <summary>
	/// Reducing double greater-than. Each result ORs pcount0 + 1 qctcomp tests of the fixed left
	/// element against right elements walked downward.
	/// </summary>
	internal static void ScexFn384(ScexState state)
	{
		var apl = state.Apl;
		var QuadCTt = apl.QuadCT;
		var lfcs = state.lfcs;
		var rfcs = state.rfcs;
		var zfcs = state.zfcs;
		var lpx = lfcs.px;
		var rpx = rfcs.px;
		var zpx = zfcs.px;
		var pi3 = rfcs.inc2;
		var pi4 = zfcs.inc2;
		var la = lfcs.inc3;
		var ra = rfcs.inc3;
		var lv = lfcs.b!;
		var rv = rfcs.d!;
		var zv = zfcs.b!;
	{
		double lval, rval;
		bool lval1, rval1, temp1, zval;
		int i1, i2, i3;

		ref bool ipfnR = ref state.ipfnR;
		for (i3 = state.pcount2; i3 > 0; i3--)
		{
			for (i2 = state.pcount1; i2 > 0; i2--)
			{
				lval = Prim.ToDouble(lv[lpx]);
				rval = rv[rpx];rpx--;
				ipfnR = true;

				temp1 = (Num.qctcomp(lval, rval, QuadCTt) > 0);

				// For example, with pcount0 = 3 the result is the OR of four qctcomp tests that
				// read right positions k, k-1, k-2 and k-3.
				i1 = state.pcount0;
				do
				{
					zval = temp1;
					lval = Prim.ToDouble(lv[lpx]);
					rval = rv[rpx];rpx--;
					ipfnR = true;

					temp1 = (Num.qctcomp(lval, rval, QuadCTt) > 0);
					lval1 = temp1; rval1 = zval;

					ipfnR = false;
					temp1 = (lval1 || rval1);
                } while ((--i1) > 0);

				zv[zpx] = temp1;
				zpx--;
				if (apl.DATTN())
				{
					return;
				}
				rpx += pi3;
			}
			lpx += la;
			rpx += ra;
			zpx += pi4;
		}
	}
		// As in every kernel here, the write-back is skipped when apl.DATTN() ended the loops
		// early.
		lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
}
