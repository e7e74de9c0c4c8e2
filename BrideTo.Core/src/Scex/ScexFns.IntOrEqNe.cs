/*
 * Comparison kernels that pair an int left stream with a double or boolean right stream and store
 * one boolean per result into a BoolArray. Each kernel copies the pointer and increment fields of
 * the three ScexFcs held in ScexState into locals. It then produces pcount2 rows of pcount1
 * results and writes the advanced pointers back to px only after both loops end. Kernels marked ∊
 * hold one left element and OR several comparisons into each result, while kernels marked ↓ step
 * the right and result pointers by inc1 plus one rather than by minus one. Double pairs are
 * compared through Num.qctcomp under Apl.QuadCT and int-and-boolean pairs exactly, with an
 * Apl.DATTN() check after every stored result.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
	{
	#region " Rationals [599..605] (primFn function family 1 shape 0) "
	// Shape 0 = R←L Fn R   x   R←L Fn LR   x   R←L Fn RR

	#region " [599] R←L=R "
	internal static void ScexFn599( ScexState state )
		{ // R←L=R lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 599;
		Apl       Apl   = state.Apl;
		double    QuadCT = Apl.QuadCT;
		// Only px is written back at the end; the inc fields are read into locals, and the ScexFcs
		// objects keep them as they were.
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y;
		double x;
		bool   z;
		int    i1, i2;
		// Because this is a ref, each assignment below reaches state.ipfnR at once, including on
		// an early return.
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		// With pcount2 ≤ 0 nothing runs and the pointers are written back unchanged; with pcount1
		// ≤ 0 only the per-row adjustments after the inner loop are applied.
		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// Left and right pointers each step down by one per result, so both streams are
				// read from higher index to lower.
				y        =  Prim.ToDouble( Y[ lpx ] );  --lpx;
				x        =  X[ rpx ];                   --rpx;
				ipfnR    =  true;
				// True exactly when qctcomp reports 0 for the pair, so equality is judged with the
				// tolerance rather than bit for bit.
				z        =  Num.qctcomp( y, x, QuadCT ) == 0;
				Z[ zpx ] =  z;  --zpx;
				// Returning here skips the write-back at the end: the px fields keep their entry
				// values while Z already holds the results stored so far.
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// Net right movement per result is rinc2 - 1: rinc2 = 1 makes one right element
				// meet every left element of the row, and rinc2 = 0 advances the right stream with
				// the left.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [599] R←L=R

	#region " [600] R←L=∊R "
	internal static void ScexFn600( ScexState state )
		{ // R←L=∊R lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 600;
		Apl       Apl   = state.Apl;
		double    QuadCT = Apl.QuadCT;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y, x;
		bool   z, b1;
		int    i1, i2, i3;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// lpx is not moved inside the row, so the same left element is compared with every
				// right element of every result in it.
				y        =  Prim.ToDouble( Y[ lpx ] );
				x        =  X[ rpx ];                   --rpx;
				ipfnR    =  true;
				b1       =  Num.qctcomp( y, x, QuadCT ) == 0;
				// One comparison happens before the do-while, and the loop always runs at least
				// once. Each result therefore ORs pcount0 + 1 comparisons, or 2 when pcount0 ≤ 0;
				// for example, pcount0 = 2 reads three right elements.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Prim.ToDouble( Y[ lpx ] );
					x        =  X[ rpx ];                   --rpx;
					ipfnR    =  true;
					b1       =  Num.qctcomp( y, x, QuadCT ) == 0;
					// After the fold, the value left in state.ipfnR is false, unlike the
					// single-compare kernels where it ends true.
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// rpx has moved down by pcount0 + 1 here, so rinc2 = pcount0 + 1 makes every left
				// element scan the same run of right elements.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [600] R←L=∊R

	#region " [601] R←L=R↓ [L+1] "
	internal static void ScexFn601( ScexState state )
		{ // R←L=R↓ [L+1] lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 601;
		Apl       Apl   = state.Apl;
		double    QuadCT = Apl.QuadCT;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y, x;
		bool   z;
		int    i1, i2;
		              // Only the local copies change. With rfcs.inc1 = -4 the right pointer moves
		              // by -3 per result; with -1 it stays put.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Prim.ToDouble( Y[ lpx ] );  --lpx;
				// The right pointer uses the adjusted rinc1 instead of -1, while the left pointer
				// still steps down by one.
				x        =  X[ rpx ];                   rpx += rinc1;
				ipfnR    =  true;
				z        =  Num.qctcomp( y, x, QuadCT ) == 0;
				Z[ zpx ] =  z;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [601] R←L=R↓ [L+1]

	#region " [602] R←L=∊R↓ [L+1] "
	internal static void ScexFn602( ScexState state )
		{ // R←L=∊R↓ [L+1] lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 602;
		Apl       Apl   = state.Apl;
		double    QuadCT = Apl.QuadCT;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y, x;
		bool   z, b1;
		int    i1, i2, i3;
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// The left element stays fixed for the row, as in ScexFn600, while each right
				// element of the fold is reached by the adjusted stride.
				y        =  Prim.ToDouble( Y[ lpx ] );
				x        =  X[ rpx ];                   rpx += rinc1;
				ipfnR    =  true;
				b1       =  Num.qctcomp( y, x, QuadCT ) == 0;
				// pcount0 + 1 right elements are read per result; with an adjusted rinc1 of 2 and
				// pcount0 = 2, rpx advances by 6 before rinc2 is added.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Prim.ToDouble( Y[ lpx ] );
					x        =  X[ rpx ];                   rpx += rinc1;
					ipfnR    =  true;
					b1       =  Num.qctcomp( y, x, QuadCT ) == 0;
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [602] R←L=∊R↓ [L+1]

	#region " [603] R←L≠B "
	internal static void ScexFn603( ScexState state )
		{ // R←L≠B lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 603;
		Apl       Apl   = state.Apl;
		// The right operand is a BoolArray, and no tolerance is read because both sides are
		// compared as ints.
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]       Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y;
		int     x;
		bool   z;
		int    i1, i2;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];  --lpx;
				// The boolean element goes through Prim.ToInt so that the comparison is int
				// against int.
				x        =  Prim.ToInt( X[ rpx ] );  --rpx;
				ipfnR    =  true;
				// This is an exact test: it is true whenever the left int differs from the
				// converted right value, for example 2 against any converted value other than 2.
				z        =  y != x;
				Z[ zpx ] =  z;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [603] R←L≠B

	#region " [604] R←L≠∊B "
	internal static void ScexFn604( ScexState state )
		{ // R←L≠∊B lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 604;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]       Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y, x;
		bool   z, b1;
		int    i1, i2, i3;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];
				x        =  Prim.ToInt( X[ rpx ] );  --rpx;
				ipfnR    =  true;
				b1       =  y != x;
				// Each result folds pcount0 + 1 inequality tests with OR, so it is true when any
				// converted right element in the run differs from the left int.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Y[ lpx ];
					x        =  Prim.ToInt( X[ rpx ] );  --rpx;
					ipfnR    =  true;
					b1       =  y != x;
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [604] R←L≠∊B

	#region " [605] R←L≠B↓ [L+1] "
	internal static void ScexFn605( ScexState state )
		{ // R←L≠B↓ [L+1] lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 605;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]       Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y;
		int     x;
		bool   z;
		int    i1, i2;
		              // Right and result strides become inc1 + 1, while the left pointer keeps
		              // stepping down by one.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];  --lpx;
				// The value is converted, then the right pointer moves by the adjusted rinc1, for
				// example 2 when rfcs.inc1 is 1.
				x        =  Prim.ToInt( X[ rpx ] );  rpx += rinc1;
				ipfnR    =  true;
				z        =  y != x;
				Z[ zpx ] =  z;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// Net right movement per result is the adjusted rinc1 plus rinc2.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [605] R←L≠B↓ [L+1]

	#endregion  " Rationals [599..605] "
	}
