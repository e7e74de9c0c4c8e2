/*
 * Kernels that each read positions from the left, right and result descriptors in ScexState (lfcs,
 * rfcs, zfcs), process a run of elements, and write the moved positions back. The first group
 * builds outer tables: each left element is paired with pcount1 right elements, one Boolean is
 * stored per pair, attention is polled between rows, and the right index is shifted by rfcs.inc2
 * before the next row. The rest are right-to-left reductions. They start at lfcs.px, take that
 * element as the running value, and walk the left index downward, folding each earlier element in
 * as element op running value and storing one result. Single-step variants combine exactly two
 * elements, looping ones combine pcount0+1, and double variants pass results through Num.Check.
 */
using BrideTo.Data;
using BrideTo.Core;
using BrideTo.Core.Scex;

namespace BrideTo.Scex
{

	public partial class ScexFns
	{
		/// <summary>
		/// Outer NOR table: each double from lfcs.d is turned into a bit with Prim.ToBool and
		/// paired with pcount1 doubles from rfcs.d, storing !(L|R), which is true only when both
		/// sides convert to false.
		/// </summary>
		internal static void ScexFn1948(ScexState state)
		{
			int pcount1, pcount2;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs rfcs = state.rfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Rpx = rfcs.px;
			int Zpx = zfcs.px;
			int inc2 = rfcs.inc2;
			// rSrce holds lfcs.d and is read with Lpx, so it supplies the outer-loop value; lSrce
			// holds rfcs.d and supplies the inner one.
			double[] rSrce = lfcs.d;
			double[] lSrce = rfcs.d;
			BoolArray Z = zfcs.b;
			bool L;
			bool R;
			bool t;
			// Both loops are do-while, so a count of zero still runs one pass; --0 gives -1 and
			// the loop exits, making zero act like one.
			pcount1 = state.pcount0;
			do
			{
				L = Prim.ToBool(rSrce[Lpx++]);
				pcount2 = state.pcount1;
				do
				{
					R = Prim.ToBool(lSrce[Rpx++]);
					t = !(L|R);
					Z[Zpx++] = t;
				}
				while(--pcount2 > 0);
				// Attention is checked once per completed row; returning here skips the write-back
				// below, so lfcs.px, rfcs.px and zfcs.px keep their entry values.
				if(Apl.DATTN()) return;
				// The inner loop has already moved Rpx by pcount1, and adding inc2 sets where the
				// next row starts; e.g. with pcount1 3 and inc2 -3, every row rereads the same
				// three right elements.
				Rpx += inc2;
			}
			while(--pcount1 > 0);
			// Positions are stored only after all rows finish: the left index has moved by pcount0
			// and the result index by pcount0 times pcount1.
			lfcs.px = Lpx;
			rfcs.px = Rpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Outer equality table over two byte arrays: each left byte is widened with Prim.Z2I and
		/// compared with pcount1 right bytes, storing one Boolean per pair, row after row.
		/// </summary>
		internal static void ScexFn1949(ScexState state)
		{
			int pcount1, pcount2;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs rfcs = state.rfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Rpx = rfcs.px;
			int Zpx = zfcs.px;
			int inc2 = rfcs.inc2;
			byte[] lSrce = lfcs.z;
			byte[] rSrce = rfcs.z;
			BoolArray Z = zfcs.b;
			int L;
			int R;
			bool t;
			pcount1 = state.pcount0;
			do
			{
				L = Prim.Z2I(lSrce[Lpx++]);
				pcount2 = state.pcount1;
				do
				{
					R = Prim.Z2I(rSrce[Rpx++]);
					// The comparison is made on the ints returned by Z2I, the same form C2I
					// returns in the mixed byte/char kernels below, so every variant compares in
					// one domain.
					t = L == R;
					Z[Zpx++] = t;
				}
				while(--pcount2 > 0);
				if(Apl.DATTN()) return;
				Rpx += inc2;
			}
			while(--pcount1 > 0);
			lfcs.px = Lpx;
			rfcs.px = Rpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Byte-left, char-right equality table: a byte and a char compare equal exactly when Z2I
		/// and C2I give the same number.
		/// </summary>
		internal static void ScexFn1950(ScexState state)
		{
			int pcount1, pcount2;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs rfcs = state.rfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Rpx = rfcs.px;
			int Zpx = zfcs.px;
			int inc2 = rfcs.inc2;
			byte[] lSrce = lfcs.z;
			char[] rSrce = rfcs.c;
			BoolArray Z = zfcs.b;
			int L;
			int R;
			bool t;
			pcount1 = state.pcount0;
			do
			{
				L = Prim.Z2I(lSrce[Lpx++]);
				pcount2 = state.pcount1;
				do
				{
					R = Prim.C2I(rSrce[Rpx++]);
					t = L == R;
					Z[Zpx++] = t;
				}
				while(--pcount2 > 0);
				// As in the other tables, attention is polled per row rather than per element, so
				// a long row always finishes before the check.
				if(Apl.DATTN()) return;
				Rpx += inc2;
			}
			while(--pcount1 > 0);
			lfcs.px = Lpx;
			rfcs.px = Rpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Char-left, byte-right mirror of the previous kernel; the row and index handling is
		/// identical, and only the conversions swap sides.
		/// </summary>
		internal static void ScexFn1951(ScexState state)
		{
			int pcount1, pcount2;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs rfcs = state.rfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Rpx = rfcs.px;
			int Zpx = zfcs.px;
			int inc2 = rfcs.inc2;
			char[] lSrce = lfcs.c;
			byte[] rSrce = rfcs.z;
			BoolArray Z = zfcs.b;
			int L;
			int R;
			bool t;
			pcount1 = state.pcount0;
			do
			{
				L = Prim.C2I(lSrce[Lpx++]);
				pcount2 = state.pcount1;
				do
				{
					R = Prim.Z2I(rSrce[Rpx++]);
					t = L == R;
					Z[Zpx++] = t;
				}
				while(--pcount2 > 0);
				if(Apl.DATTN()) return;
				Rpx += inc2;
			}
			while(--pcount1 > 0);
			lfcs.px = Lpx;
			rfcs.px = Rpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Char-to-char equality table; both sides go through C2I, and each row ends with the same
		/// attention check and inc2 shift.
		/// </summary>
		internal static void ScexFn1952(ScexState state)
		{
			int pcount1, pcount2;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs rfcs = state.rfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Rpx = rfcs.px;
			int Zpx = zfcs.px;
			int inc2 = rfcs.inc2;
			char[] lSrce = lfcs.c;
			char[] rSrce = rfcs.c;
			BoolArray Z = zfcs.b;
			int L;
			int R;
			bool t;
			pcount1 = state.pcount0;
			do
			{
				L = Prim.C2I(lSrce[Lpx++]);
				pcount2 = state.pcount1;
				do
				{
					R = Prim.C2I(rSrce[Rpx++]);
					t = L == R;
					Z[Zpx++] = t;
				}
				while(--pcount2 > 0);
				if(Apl.DATTN()) return;
				// Rpx is a local, so this shift reaches rfcs.px only through the write-back at the
				// end.
				Rpx += inc2;
			}
			while(--pcount1 > 0);
			lfcs.px = Lpx;
			rfcs.px = Rpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Adds the two ints at lfcs.px and lfcs.px-1 as earlier + later; e.g. elements 5, 7 with
		/// Lpx on 7 give 12, and lfcs.px ends two lower.
		/// </summary>
		internal static void ScexFn1953(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			// The element at the current index is the later one of the pair, so reading starts at
			// the top and moves downward.
			int k = lSrce[Lpx];
			Lpx--;
			int l = k;
			k = lSrce[Lpx];
			Lpx--;
			// checked makes an int overflow throw OverflowException instead of wrapping, e.g.
			// 2147483647 + 1 fails rather than giving a negative sum.
			checked{
			int t = k + l;
			Z[Zpx]=t;
			Zpx++;
			}
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Same two-element sum, but each int is converted to double first, so the result goes to
		/// zfcs.d through Num.Check instead of checked arithmetic.
		/// </summary>
		internal static void ScexFn1954(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Num.Check(k + l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Right-to-left sum of pcount0+1 ints: the top element seeds l, then each earlier one is
		/// added as k+l; e.g. 1, 2, 3 with Lpx on 3 and pcount0 2 give 5, then 6.
		/// </summary>
		internal static void ScexFn1955(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k;
			int l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				// Every partial sum is checked, so an intermediate overflow throws even if later
				// values would bring the total back into range.
				checked{
				t = k+l;
				}
				l = t;
			}
			while(--pcount1 > 0);
			// t is set in the loop body, which the do-while runs at least once, so here it holds
			// the final partial sum.
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Double running sum over int input; Num.Check is applied to each partial sum, not only to
		/// the last one.
		/// </summary>
		internal static void ScexFn1956(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Num.Check(k+l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Sum of two doubles from lfcs.d, written to zfcs.d after Num.Check.
		/// </summary>
		internal static void ScexFn1957(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k = lSrce[Lpx];
			Lpx--;
			double l = k;
			k = lSrce[Lpx];
			Lpx--;
			double t = Num.Check(k + l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running sum of pcount0+1 doubles, folded from the highest index downward; with pcount0 0
		/// the do-while still adds one pair.
		/// </summary>
		internal static void ScexFn1958(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Num.Check(k+l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Prim.ToInt converts each bit and the result is earlier minus later (k - l), so operand
		/// order matters here, unlike in the sums.
		/// </summary>
		internal static void ScexFn1959(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			int[] Z = zfcs.i;
			int k = Prim.ToInt(lSrce[Lpx]);
			Lpx--;
			int l = k;
			k = Prim.ToInt(lSrce[Lpx]);
			Lpx--;
			checked{
			int t = k - l;
			Z[Zpx]=t;
			Zpx++;
			}
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// The same bit difference, computed in double and stored in zfcs.d through Num.Check.
		/// </summary>
		internal static void ScexFn1960(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Num.Check(k - l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Minus-reduction over bits: each step computes k - l with l the result so far, so signs
		/// alternate, e.g. a, b, c give a-(b-c) = a-b+c.
		/// </summary>
		internal static void ScexFn1961(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			int[] Z = zfcs.i;
			int k;
			int l, t;
			pcount1 = state.pcount0;
			k = Prim.ToInt(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToInt(lSrce[Lpx]);
				Lpx--;
				checked{
				t = k-l;
				}
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Double version of the alternating bit difference; each step passes through Num.Check
		/// before it becomes the new l.
		/// </summary>
		internal static void ScexFn1962(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Num.Check(k-l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Difference of two ints, earlier minus later, under checked; e.g. 10 and 4 with Lpx on 4
		/// give 6.
		/// </summary>
		internal static void ScexFn1963(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k = lSrce[Lpx];
			Lpx--;
			int l = k;
			k = lSrce[Lpx];
			Lpx--;
			checked{
			int t = k - l;
			Z[Zpx]=t;
			Zpx++;
			}
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Int inputs are converted before subtracting, so this variant cannot raise an int
		/// overflow; the result is stored in zfcs.d.
		/// </summary>
		internal static void ScexFn1964(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Num.Check(k - l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running difference over ints: with 10, 4, 1 and pcount0 2, l starts at 1, then 4-1 = 3,
		/// then 10-3 = 7.
		/// </summary>
		internal static void ScexFn1965(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k;
			int l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				// Each step is overflow-checked; e.g. k = -2147483648 with l = 1 throws.
				checked{
				t = k-l;
				}
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running difference of ints done in double, with the same fold order as the int kernel
		/// and Num.Check at each step.
		/// </summary>
		internal static void ScexFn1966(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Num.Check(k-l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Difference of two doubles, earlier minus later, passed through Num.Check.
		/// </summary>
		internal static void ScexFn1967(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k = lSrce[Lpx];
			Lpx--;
			double l = k;
			k = lSrce[Lpx];
			Lpx--;
			double t = Num.Check(k - l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running difference over doubles; afterwards the index sits one below the last element
		/// read.
		/// </summary>
		internal static void ScexFn1968(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Num.Check(k-l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// AND of two bits; the order does not change the value, but both positions are consumed
		/// and lfcs.px drops by two.
		/// </summary>
		internal static void ScexFn1969(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			BoolArray Z = zfcs.b;
			bool k = lSrce[Lpx];
			Lpx--;
			bool l = k;
			k = lSrce[Lpx];
			Lpx--;
			bool t = k&l;
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// AND-reduction of pcount0+1 bits; the loop has no early exit, so it reads every element
		/// even after the result becomes false.
		/// </summary>
		internal static void ScexFn1970(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			BoolArray Z = zfcs.b;
			bool k;
			bool l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = k&l;
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Product of two ints under checked, e.g. 65536*65536 throws rather than wrapping to 0.
		/// </summary>
		internal static void ScexFn1971(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k = lSrce[Lpx];
			Lpx--;
			int l = k;
			k = lSrce[Lpx];
			Lpx--;
			checked{
			int t = k * l;
			Z[Zpx]=t;
			Zpx++;
			}
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Product of two ints computed in double and stored through Num.Check.
		/// </summary>
		internal static void ScexFn1972(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Num.Check(k * l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running product over ints from the top down, e.g. 2, 3, 4 give 12, then 24; every
		/// partial product is overflow-checked.
		/// </summary>
		internal static void ScexFn1973(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k;
			int l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				checked{
				t = k*l;
				}
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Double running product over int input, with Num.Check at each step.
		/// </summary>
		internal static void ScexFn1974(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Num.Check(k*l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Product of two doubles, passed through Num.Check.
		/// </summary>
		internal static void ScexFn1975(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k = lSrce[Lpx];
			Lpx--;
			double l = k;
			k = lSrce[Lpx];
			Lpx--;
			double t = Num.Check(k * l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running product over doubles, folded right to left, with one result stored.
		/// </summary>
		internal static void ScexFn1976(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Num.Check(k*l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Bits are converted to double and passed to Prim.DIVIDEddd with the earlier element
		/// first; zero-divisor handling is left to that call.
		/// </summary>
		internal static void ScexFn1977(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Prim.DIVIDEddd(k, l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Division reduction over bits: each step is k over the running value, so a, b, c give
		/// a/(b/c).
		/// </summary>
		internal static void ScexFn1978(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Prim.DIVIDEddd(k,l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Division of two ints, done in double; e.g. 7 over 2 passes (7.0, 2.0) to DIVIDEddd.
		/// </summary>
		internal static void ScexFn1979(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Prim.DIVIDEddd(k, l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running division over ints; with 8, 4, 2 the calls are DIVIDEddd(4,2), then DIVIDEddd(8,
		/// that result).
		/// </summary>
		internal static void ScexFn1980(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Prim.DIVIDEddd(k,l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Division of two doubles from lfcs.d through DIVIDEddd.
		/// </summary>
		internal static void ScexFn1981(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k = lSrce[Lpx];
			Lpx--;
			double l = k;
			k = lSrce[Lpx];
			Lpx--;
			double t = Prim.DIVIDEddd(k, l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Running division over doubles; the output is double and exactly one value is written.
		/// </summary>
		internal static void ScexFn1982(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Prim.DIVIDEddd(k,l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// k|!l on two bits, with k the earlier element: it is false only when k is false and l
		/// true, which matches k &gt;= l on 0/1 values.
		/// </summary>
		internal static void ScexFn1983(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			BoolArray Z = zfcs.b;
			bool k = lSrce[Lpx];
			Lpx--;
			bool l = k;
			k = lSrce[Lpx];
			Lpx--;
			bool t = k|!l;
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Right-to-left fold of k|!l; e.g. bits 0, 1, 1 give 1|!1 = true, then 0|!true = false.
		/// </summary>
		internal static void ScexFn1984(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			BoolArray Z = zfcs.b;
			bool k;
			bool l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = k|!l;
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Prim.IntPow(k, l) takes the earlier element as base and the later as exponent; there is
		/// no checked block, so overflow is left to IntPow.
		/// </summary>
		internal static void ScexFn1985(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k = lSrce[Lpx];
			Lpx--;
			int l = k;
			k = lSrce[Lpx];
			Lpx--;
			int t = Prim.IntPow(k,l);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// The same power in double, using System.Math.Pow and Num.Check; e.g. 2 and 10 give 1024.
		/// </summary>
		internal static void ScexFn1986(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double l = k;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Num.Check(System.Math.Pow(k,l));
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Power reduction over ints nests from the right, e.g. 2, 3, 2 give IntPow(3,2), then
		/// IntPow(2, that result).
		/// </summary>
		internal static void ScexFn1987(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			int[] Z = zfcs.i;
			int k;
			int l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Prim.IntPow(k,l);
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Double power tower over int input: with 2, 3, 2, Math.Pow gives 9, then 512, each passed
		/// through Num.Check.
		/// </summary>
		internal static void ScexFn1988(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			l = k;
			do
			{
				k = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Num.Check(System.Math.Pow(k,l));
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Math.Pow of two doubles, with the earlier element as base and the later as exponent,
		/// checked by Num.Check.
		/// </summary>
		internal static void ScexFn1989(ScexState state)
		{
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k = lSrce[Lpx];
			Lpx--;
			double l = k;
			k = lSrce[Lpx];
			Lpx--;
			double t = Num.Check(System.Math.Pow(k, l));
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// Power reduction over doubles, nested from the right like the int versions.
		/// </summary>
		internal static void ScexFn1990(ScexState state)
		{
			int pcount1;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			double[] lSrce = lfcs.d;
			double[] Z = zfcs.d;
			double k;
			double l, t;
			pcount1 = state.pcount0;
			k = lSrce[Lpx];
			Lpx--;
			l = k;
			do
			{
				k = lSrce[Lpx];
				Lpx--;
				t = Num.Check(System.Math.Pow(k,l));
				l = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
		}

		/// <summary>
		/// The later bit becomes the right operand w; the earlier one, converted to double and then
		/// through Num.CheckInt, is the integer left argument to Prim.CIRCLEiddA, which also
		/// receives Apl.
		/// </summary>
		internal static void ScexFn1991(ScexState state)
		{
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double l = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double w = l;
			l = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			// Num.CheckInt applies only to the left operand; w is passed as a plain double.
			double t = Prim.CIRCLEiddA(Num.CheckInt(l), w, Apl);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
			return;
		}

		/// <summary>
		/// Reduction over bits: w starts as the top element and each earlier element is the integer
		/// left argument, so a, b, c give CIRCLEiddA(a, CIRCLEiddA(b, c)).
		/// </summary>
		internal static void ScexFn1992(ScexState state)
		{
			int pcount1;
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			BoolArray lSrce = lfcs.b;
			double[] Z = zfcs.d;
			double l;
			double w;
			double t;
			pcount1 = state.pcount0;
			l = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			w = l;
			do
			{
				l = Prim.ToDouble(lSrce[Lpx]);
				Lpx--;
				t = Prim.CIRCLEiddA(Num.CheckInt(l), w, Apl);
				// Each result becomes the next right operand, so every step's output is the
				// argument of the step below it.
				w = t;
			}
			while(--pcount1 > 0);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
			return;
		}

		internal static void ScexFn1993(ScexState state)
		{
			Apl Apl = state.Apl;
			ScexFcs lfcs = state.lfcs;
			ScexFcs zfcs = state.zfcs;
			int Lpx = lfcs.px;
			int Zpx = zfcs.px;
			int[] lSrce = lfcs.i;
			double[] Z = zfcs.d;
			double l = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double w = l;
			l = Prim.ToDouble(lSrce[Lpx]);
			Lpx--;
			double t = Prim.CIRCLEiddA(Num.CheckInt(l), w, Apl);
			Z[Zpx]=t;
			Zpx++;
			lfcs.px = Lpx;
			zfcs.px = Zpx;
			return;
		}
	}
}
