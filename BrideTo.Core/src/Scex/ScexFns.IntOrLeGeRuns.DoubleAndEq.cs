/*
 * Fills a boolean result array by comparing a left operand's elements with a right operand's
 * elements, driven by the cursors, strides and three counts held in a ScexState. Each method
 * copies the left, right and result ScexFcs cursors (lfcs, rfcs, zfcs) into locals. It runs an
 * outer loop of pcount2 passes around an inner loop of pcount1 result cells, and writes the
 * advanced positions back only when both loops finish. ScexFn759 to ScexFn770 OR pcount0 + 1
 * comparisons into each cell (two when pcount0 is below 1), ScexFn772 and ScexFn774 AND them, and
 * ScexFn771, ScexFn773 and ScexFn775 store one comparison per cell. The variants differ in element
 * types, in the test (integer >= or qctcomp against zero), and in whether the right and result
 * cursors are held, stepped down or stepped by inc1 + 1; apl.DATTN() is polled after every cell.
 */
using System.Text.Json;
using BrideTo.Classes;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using BrideTo.Files;
using BrideTo.Printf;
using Console = System.Console;
#pragma warning disable CS0472, CS8073, CS8625

namespace BrideTo.Scex;

public partial class ScexFns
{
	/// <summary>
	/// Left int elements against a right double held at one position per cell: each cell ORs
	/// qctcomp(left, right, quadCt) &lt;= 0 over the left elements read downward from lfcs.px, so
	/// it is true when any of them passes. The right cursor moves only by inc after a cell and by
	/// inc4 after a pass.
	/// </summary>
	internal static void ScexFn759(ScexState state)
	{
	    Apl apl = state.Apl;
		// Read once before the loops, so every comparison in this call uses this value.
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		// The cursors are worked on as locals and are stored back into the three ScexFcs objects
		// only after both loops end.
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		// inc (rfcs.inc2) is added to the right cursor after each cell; inc3 (lfcs.inc3), inc4
		// (rfcs.inc3) and inc2 (zfcs.inc2) are added to the left, right and result cursors after
		// each pass of the middle loop.
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num;
		bool flag3;
		double num2;
		bool flag;
		bool flag4;
		int num3;
		// A ref local, so each assignment below writes straight into state.ipfnR.
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		// A pcount2 of zero or less skips all work, and the cursors are written back unchanged.
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				// When pcount1 is zero or less this pass produces no cells, but the end-of-pass
				// strides below are still applied.
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						// The first comparison seeds the fold; the left cursor moves down one
						// element per comparison.
						num = Prim.ToDouble(i[px]);
						px--;
						num2 = d[px2];
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) <= 0;
						// The while body runs pcount0 times when pcount0 >= 1, and once otherwise,
						// because the break test comes after the body. Example: pcount0 = 2 gives
						// three comparisons, reading left positions p, p-1 and p-2 and leaving px
						// at p-3.
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = Prim.ToDouble(i[px]);
							px--;
							num2 = d[px2];
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) <= 0;
							flag2 = flag;
							flag3 = flag4;
							// Cleared once the new comparison has been combined with the running
							// result; it is set again before the next comparison.
							ipfnR = false;
							// Both operands are already computed, so using | rather than ||
							// changes nothing about which comparisons run.
							flag = flag2 | flag3;
							// num5 also counts the outer loop; it is reassigned from num4 before
							// the outer test, so its use here does not disturb the pass count.
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						// One result bit per cell, written at px3, with the result cursor moving
						// down one per cell.
						b[px3] = flag;
						px3--;
						// Polled after each cell. Returning here skips the write-back at the end,
						// so the ScexFcs cursors keep their entry values while the cells already
						// written stay in b.
						if (apl.DATTN())
						{
							return;
						}
						// With inc = 0, every cell of a pass compares against the same right
						// element.
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				// End-of-pass strides are applied after the cell-level moves, so they add to
				// wherever the cursors stopped.
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		// Stores the advanced cursors back into the shared ScexFcs objects.
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Same as ScexFn759, but the right double cursor steps down with the left one, so each left
	/// int pairs with its own right element before the cell ORs the &lt;= 0 tests.
	/// </summary>
	internal static void ScexFn760(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num;
		bool flag3;
		double num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = Prim.ToDouble(i[px]);
						px--;
						num2 = d[px2];
						// Moving the right cursor per comparison is the only difference from
						// ScexFn759; a cell consumes pcount0 + 1 right elements plus inc
						// afterwards.
						px2--;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) <= 0;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = Prim.ToDouble(i[px]);
							px--;
							num2 = d[px2];
							px2--;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) <= 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Same &lt;= 0 OR fold of left ints against right doubles, but the right cursor steps by
	/// rfcs.inc1 + 1 per comparison and the result cursor by zfcs.inc1 + 1 per cell.
	/// </summary>
	internal static void ScexFn761(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		// Per-comparison step for the right cursor. Example: rfcs.inc1 = 3 gives num = 4, so from
		// px2 = 10 with pcount0 = 2 the reads are 10, 14 and 18, leaving px2 at 22 before inc is
		// added.
		int num = scexFcs2.inc1 + 1;
		// Per-cell step for the result cursor, used in place of the decrement the other variants
		// use.
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num3;
		bool flag3;
		double num4;
		bool flag;
		bool flag4;
		int num5;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num6 = pcount;
			int num7;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num8 = pcount2;
					int num9;
					do
					{
						num3 = Prim.ToDouble(i[px]);
						px--;
						num4 = d[px2];
						px2 += num;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) <= 0;
						num5 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num3 = Prim.ToDouble(i[px]);
							px--;
							num4 = d[px2];
							px2 += num;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) <= 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num7 = num5 - 1;
							num5 = num7;
							if (num7 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						// Result cells are spaced zfcs.inc1 + 1 apart; inc1 = -2 would give a step
						// of -1, the same as px3--.
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num9 = num8 - 1;
						num8 = num9;
					}
					while (num9 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num7 = num6 - 1;
				num6 = num7;
			}
			while (num7 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Left ints against a right BoolArray held at one position per cell. Each bit is converted
	/// with Prim.ToInt and compared with plain &gt;=, and the cell ORs the results.
	/// </summary>
	internal static void ScexFn762(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		bool flag2;
		int num;
		bool flag3;
		int num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = i[px];
						px--;
						num2 = Prim.ToInt(b[px2]);
						ipfnR = true;
						// Exact integer comparison; this method never reads QuadCT.
						flag = num >= num2;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = i[px];
							px--;
							num2 = Prim.ToInt(b[px2]);
							ipfnR = true;
							flag = num >= num2;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						// The result array here is b2, because b holds the right operand.
						b2[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Like ScexFn762, but the right bit cursor steps down with the left cursor, pairing each left
	/// int with its own bit.
	/// </summary>
	internal static void ScexFn763(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		bool flag2;
		int num;
		bool flag3;
		int num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = i[px];
						px--;
						num2 = Prim.ToInt(b[px2]);
						// Right cursor moves per comparison, so a cell consumes pcount0 + 1 bits.
						px2--;
						ipfnR = true;
						flag = num >= num2;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = i[px];
							px--;
							num2 = Prim.ToInt(b[px2]);
							px2--;
							ipfnR = true;
							flag = num >= num2;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b2[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Left ints against right bits with &gt;= and an OR fold. The right cursor steps by rfcs.inc1
	/// + 1 per comparison and the result cursor by zfcs.inc1 + 1 per cell.
	/// </summary>
	internal static void ScexFn764(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		// Right step per comparison; rfcs.inc1 = 0 gives 1, so the bits are read upward while the
		// left ints are read downward.
		int num = scexFcs2.inc1 + 1;
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		bool flag2;
		int num3;
		bool flag3;
		int num4;
		bool flag;
		bool flag4;
		int num5;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num6 = pcount;
			int num7;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num8 = pcount2;
					int num9;
					do
					{
						num3 = i[px];
						px--;
						num4 = Prim.ToInt(b[px2]);
						px2 += num;
						ipfnR = true;
						flag = num3 >= num4;
						num5 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num3 = i[px];
							px--;
							num4 = Prim.ToInt(b[px2]);
							px2 += num;
							ipfnR = true;
							flag = num3 >= num4;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num7 = num5 - 1;
							num5 = num7;
							if (num7 <= 0)
							{
								break;
							}
						}
						b2[px3] = flag;
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num9 = num8 - 1;
						num8 = num9;
					}
					while (num9 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num7 = num6 - 1;
				num6 = num7;
			}
			while (num7 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Left ints against a right int held at one position per cell, compared exactly with &gt;= and
	/// ORed. Example: pcount0 = 2, left reads 1, 3, 4 and right 5 gives false for all three, so the
	/// cell is false; a left value of 5 or more would make it true.
	/// </summary>
	internal static void ScexFn765(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		int[]? i2 = scexFcs2.i;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		int num;
		bool flag3;
		int num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = i[px];
						px--;
						num2 = i2[px2];
						ipfnR = true;
						// Integer >= with no tolerance; QuadCT is not read in this method.
						flag = num >= num2;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = i[px];
							px--;
							num2 = i2[px2];
							ipfnR = true;
							flag = num >= num2;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Like ScexFn765, but both int cursors step down together, so each cell is true when any left
	/// element is &gt;= its paired right element.
	/// </summary>
	internal static void ScexFn766(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		int[]? i2 = scexFcs2.i;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		int num;
		bool flag3;
		int num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = i[px];
						px--;
						num2 = i2[px2];
						// Right cursor steps down per comparison, as in ScexFn760 and ScexFn763.
						px2--;
						ipfnR = true;
						flag = num >= num2;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = i[px];
							px--;
							num2 = i2[px2];
							px2--;
							ipfnR = true;
							flag = num >= num2;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Int against int with &gt;= and an OR fold, with the right cursor stepping by rfcs.inc1 + 1
	/// per comparison and the result cursor by zfcs.inc1 + 1 per cell.
	/// </summary>
	internal static void ScexFn767(ScexState state)
	{
	    Apl apl = state.Apl;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		// Example: rfcs.inc1 = -1 gives 0, so the right cursor stays put within a cell and acts
		// like ScexFn765 there.
		int num = scexFcs2.inc1 + 1;
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		int[]? i2 = scexFcs2.i;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		int num3;
		bool flag3;
		int num4;
		bool flag;
		bool flag4;
		int num5;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num6 = pcount;
			int num7;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num8 = pcount2;
					int num9;
					do
					{
						num3 = i[px];
						px--;
						num4 = i2[px2];
						px2 += num;
						ipfnR = true;
						flag = num3 >= num4;
						num5 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num3 = i[px];
							px--;
							num4 = i2[px2];
							px2 += num;
							ipfnR = true;
							flag = num3 >= num4;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num7 = num5 - 1;
							num5 = num7;
							if (num7 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num9 = num8 - 1;
						num8 = num9;
					}
					while (num9 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num7 = num6 - 1;
				num6 = num7;
			}
			while (num7 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Left ints against a right double held per cell, ORing qctcomp(left, right, quadCt) &gt;= 0.
	/// It mirrors ScexFn759 with the sign test reversed.
	/// </summary>
	internal static void ScexFn768(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num;
		bool flag3;
		double num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = Prim.ToDouble(i[px]);
						px--;
						num2 = d[px2];
						ipfnR = true;
						// Only the sign test differs from ScexFn759: zero or positive counts as a
						// pass, so a zero result passes both variants.
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) >= 0;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = Prim.ToDouble(i[px]);
							px--;
							num2 = d[px2];
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) >= 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Like ScexFn768, but the right double cursor steps down with the left cursor, pairing
	/// elements one to one.
	/// </summary>
	internal static void ScexFn769(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num;
		bool flag3;
		double num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						num = Prim.ToDouble(i[px]);
						px--;
						num2 = d[px2];
						// Right cursor moves per comparison, so a cell consumes pcount0 + 1
						// doubles.
						px2--;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) >= 0;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = Prim.ToDouble(i[px]);
							px--;
							num2 = d[px2];
							px2--;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) >= 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// qctcomp &gt;= 0 OR fold of left ints against right doubles, with the right cursor stepping
	/// by rfcs.inc1 + 1 per comparison and the result cursor by zfcs.inc1 + 1 per cell.
	/// </summary>
	internal static void ScexFn770(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int num = scexFcs2.inc1 + 1;
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		int[] i = scexFcs.i;
		double[]? d = scexFcs2.d;
		BoolArray? b = scexFcs3.b;
		bool flag2;
		double num3;
		bool flag3;
		double num4;
		bool flag;
		bool flag4;
		int num5;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num6 = pcount;
			int num7;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num8 = pcount2;
					int num9;
					do
					{
						num3 = Prim.ToDouble(i[px]);
						px--;
						num4 = d[px2];
						// Per-comparison right step; the extra inc is added only after the cell is
						// written.
						px2 += num;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) >= 0;
						num5 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num3 = Prim.ToDouble(i[px]);
							px--;
							num4 = d[px2];
							px2 += num;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) >= 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							flag = flag2 | flag3;
							num7 = num5 - 1;
							num5 = num7;
							if (num7 <= 0)
							{
								break;
							}
						}
						b[px3] = flag;
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num9 = num8 - 1;
						num8 = num9;
					}
					while (num9 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num7 = num6 - 1;
				num6 = num7;
			}
			while (num7 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	internal static void ScexFn771(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		double[]? d = scexFcs.d;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		double num;
		double num2;
		bool flag;
		int pcount = state.pcount2;
		ref bool ipfnR = ref state.ipfnR;
		if (pcount > 0)
		{
			int num3 = pcount;
			int num4;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num5 = pcount2;
					int num6;
					do
					{
						num = d[px];
						px--;
						num2 = Prim.ToDouble(b[px2]);
						px2--;
						// Set before the comparison and not cleared afterwards in this method, so
						// it is left true after any cell is produced.
						ipfnR = true;
						// Only a zero result from qctcomp counts as a match.
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) == 0;
						b2[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num6 = num5 - 1;
						num5 = num6;
					}
					while (num6 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num4 = num3 - 1;
				num3 = num4;
			}
			while (num4 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// One left double is held for a whole cell and compared with pcount0 + 1 right bits read
	/// downward. The cell is the AND of qctcomp == 0 tests, so it is true only when every bit
	/// matches the double.
	/// </summary>
	internal static void ScexFn772(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		double[]? d = scexFcs.d;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		bool flag2;
		double num;
		bool flag3;
		double num2;
		bool flag;
		bool flag4;
		int num3;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num4 = pcount;
			int num5;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num6 = pcount2;
					int num7;
					do
					{
						// No px-- here; the left cursor changes only by inc3 at the end of a pass,
						// so with inc3 = 0 every cell uses the same double.
						num = d[px];
						num2 = Prim.ToDouble(b[px2]);
						px2--;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) == 0;
						num3 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num = d[px];
							num2 = Prim.ToDouble(b[px2]);
							px2--;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) == 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							// Both comparisons are already evaluated, so && has no short-circuit
							// effect here; one failed comparison makes the cell false from then
							// on.
							flag = flag2 && flag3;
							num5 = num3 - 1;
							num3 = num5;
							if (num5 <= 0)
							{
								break;
							}
						}
						// Result goes to b2, because b holds the right bits.
						b2[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num7 = num6 - 1;
						num6 = num7;
					}
					while (num7 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num5 = num4 - 1;
				num4 = num5;
			}
			while (num5 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// Single-comparison variant of ScexFn771: each cell stores qctcomp(double, bit) == 0. The
	/// right cursor steps by rfcs.inc1 + 1 and the result cursor by zfcs.inc1 + 1.
	/// </summary>
	internal static void ScexFn773(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int num = scexFcs2.inc1 + 1;
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		double[]? d = scexFcs.d;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		double num3;
		double num4;
		bool flag;
		int pcount = state.pcount2;
		ref bool ipfnR = ref state.ipfnR;
		if (pcount > 0)
		{
			int num5 = pcount;
			int num6;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num7 = pcount2;
					int num8;
					do
					{
						num3 = d[px];
						px--;
						num4 = Prim.ToDouble(b[px2]);
						// The strided step is applied per comparison; the extra inc is added after
						// the cell is written, so the total right move per cell is inc1 + 1 + inc.
						px2 += num;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) == 0;
						b2[px3] = flag;
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num8 = num7 - 1;
						num7 = num8;
					}
					while (num8 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num6 = num5 - 1;
				num5 = num6;
			}
			while (num6 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	/// <summary>
	/// AND fold like ScexFn772, with the left double held per cell, but the right bits are read at
	/// a stride of rfcs.inc1 + 1 and results are written at a stride of zfcs.inc1 + 1.
	/// </summary>
	internal static void ScexFn774(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int num = scexFcs2.inc1 + 1;
		int num2 = scexFcs3.inc1 + 1;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		double[]? d = scexFcs.d;
		BoolArray? b = scexFcs2.b;
		BoolArray? b2 = scexFcs3.b;
		bool flag2;
		double num3;
		bool flag3;
		double num4;
		bool flag;
		bool flag4;
		int num5;
		ref bool ipfnR = ref state.ipfnR;
		int pcount = state.pcount2;
		if (pcount > 0)
		{
			int num6 = pcount;
			int num7;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num8 = pcount2;
					int num9;
					do
					{
						// The left cursor is not moved within a cell, so all pcount0 + 1 bits are
						// compared with this one double.
						num3 = d[px];
						num4 = Prim.ToDouble(b[px2]);
						px2 += num;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) == 0;
						num5 = state.pcount0;
						while (true)
						{
							flag4 = flag;
							num3 = d[px];
							num4 = Prim.ToDouble(b[px2]);
							px2 += num;
							ipfnR = true;
							flag = BrideTo.Data.Num.qctcomp(num3, num4, quadCt) == 0;
							flag2 = flag;
							flag3 = flag4;
							ipfnR = false;
							// The cell stays true only while every qctcomp result is zero.
							flag = flag2 && flag3;
							num7 = num5 - 1;
							num5 = num7;
							if (num7 <= 0)
							{
								break;
							}
						}
						b2[px3] = flag;
						px3 += num2;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num9 = num8 - 1;
						num8 = num9;
					}
					while (num9 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num7 = num6 - 1;
				num6 = num7;
			}
			while (num7 > 0);
		}
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

	internal static void ScexFn775(ScexState state)
	{
	    Apl apl = state.Apl;
		double quadCt = apl.QuadCT;
		ScexFcs scexFcs = state.lfcs;
		ScexFcs scexFcs2 = state.rfcs;
		ScexFcs scexFcs3 = state.zfcs;
		int px = scexFcs.px;
		int px2 = scexFcs2.px;
		int px3 = scexFcs3.px;
		int inc = scexFcs2.inc2;
		int inc2 = scexFcs3.inc2;
		int inc3 = scexFcs.inc3;
		int inc4 = scexFcs2.inc3;
		double[]? d = scexFcs.d;
		int[]? i = scexFcs2.i;
		BoolArray? b = scexFcs3.b;
		double num;
		double num2;
		bool flag;
		int pcount = state.pcount2;
		ref bool ipfnR = ref state.ipfnR;
		if (pcount > 0)
		{
			int num3 = pcount;
			int num4;
			do
			{
				int pcount2 = state.pcount1;
				if (pcount2 > 0)
				{
					int num5 = pcount2;
					int num6;
					do
					{
						num = d[px];
						px--;
						// The int is widened to double so that both values go through the same
						// tolerant qctcomp call.
						num2 = Prim.ToDouble(i[px2]);
						px2--;
						ipfnR = true;
						flag = BrideTo.Data.Num.qctcomp(num, num2, quadCt) == 0;
						// Each cell holds a single comparison; there is no running result to
						// combine.
						b[px3] = flag;
						px3--;
						if (apl.DATTN())
						{
							return;
						}
						px2 += inc;
						num6 = num5 - 1;
						num5 = num6;
					}
					while (num6 > 0);
				}
				px += inc3;
				px2 += inc4;
				px3 += inc2;
				num4 = num3 - 1;
				num3 = num4;
			}
			while (num4 > 0);
		}
		// The write-back is reached only when DATTN never returned true during the loops.
		scexFcs.px = px;
		scexFcs2.px = px2;
		scexFcs3.px = px3;
	}

}
