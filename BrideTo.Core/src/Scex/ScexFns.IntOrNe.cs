/*
 * Inequality kernels that compare an int left stream against a boolean right stream (ScexFn606) or
 * an int right stream, each storing one boolean per result into a BoolArray. They share one
 * layout: ScexFcs pointers and increments are copied into locals, and pcount2 rows of pcount1
 * results are produced. px is written back only when both loops finish, so an early return on
 * Apl.DATTN() leaves px as it was on entry. Kernels marked ∊ fix one left element per row and OR
 * pcount0 + 1 tests per result, and kernels marked ↓ move the right and result pointers by inc1 +
 * 1. No tolerance is involved; every test is an exact int inequality.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
	{
	#region " Rationals [606..610] (primFn function family 1 shape 0) "
	// Shape 0 = R←L Fn R   x   R←L Fn LR   x   R←L Fn RR

	#region " [606] R←L≠∊B↓ [L+1] "
	internal static void ScexFn606( ScexState state )
		{ // R←L≠∊B↓ [L+1] lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 606;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]       Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y, x;
		bool   z, b1;
		int    i1, i2, i3;
		              // Only the local strides change; zfcs.inc1 = 2 places result slots 3 apart.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// The value is read without moving lpx, so the left element stays fixed until
				// linc3 is added after the row.
				y        =  Y[ lpx ];
				x        =  Prim.ToInt( X[ rpx ] );  rpx += rinc1;
				ipfnR    =  true;
				b1       =  y != x;
				// The do-while runs at least once, so pcount0 = 0 still yields two tests per
				// result.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Y[ lpx ];
					x        =  Prim.ToInt( X[ rpx ] );  rpx += rinc1;
					ipfnR    =  true;
					b1       =  y != x;
					ipfnR    =  false;
					// This is OR accumulation: a single differing pair makes the result true.
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// Net right movement per result is (pcount0 + 1) × adjusted rinc1 + rinc2; with
				// rinc1 = 1, pcount0 = 2 and rinc2 = -3, the next result rescans the same run.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [606] R←L≠∊B↓ [L+1]

	#region " [607] R←L≠I "
	internal static void ScexFn607( ScexState state )
		{ // R←L≠I lfcs:I4s rfcs:I4s zfcs:Bool ztype:bool
		const int @case = 607;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		// Both operands are plain int arrays, so no conversion is made before comparing.
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   int[]     X   = rfcs.i;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y;
		int     x;
		bool   z;
		int    i1, i2;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];  --lpx;
				x        =  X[ rpx ];  --rpx;
				ipfnR    =  true;
				// For example, y = 5 and x = 5 store false, while y = 5 and x = -5 store true.
				z        =  y != x;
				Z[ zpx ] =  z;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// With rinc2 = 1, the right pointer returns to the same element for every left
				// element of the row.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [607] R←L≠I

	#region " [608] R←L≠∊I "
	internal static void ScexFn608( ScexState state )
		{ // R←L≠∊I lfcs:I4s rfcs:I4s zfcs:Bool ztype:bool
		const int @case = 608;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   int[]     X   = rfcs.i;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y, x;
		bool   z, b1;
		int    i1, i2, i3;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// The left value stays fixed for the whole row, and pcount0 + 1 right elements are
				// tested against it per result.
				y        =  Y[ lpx ];
				x        =  X[ rpx ];  --rpx;
				ipfnR    =  true;
				b1       =  y != x;
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Y[ lpx ];
					x        =  X[ rpx ];  --rpx;
					ipfnR    =  true;
					b1       =  y != x;
					ipfnR    =  false;
					// The result is true when any right int in the run differs from the left one,
					// and false only if all pcount0 + 1 equal it.
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// rpx has dropped by pcount0 + 1 by this point.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [608] R←L≠∊I

	#region " [609] R←L≠I↓ [L+1] "
	internal static void ScexFn609( ScexState state )
		{ // R←L≠I↓ [L+1] lfcs:I4s rfcs:I4s zfcs:Bool ztype:bool
		const int @case = 609;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   int[]     X   = rfcs.i;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y;
		int     x;
		bool   z;
		int    i1, i2;
		              // The left pointer still steps down by one; the right and result steps
		              // become inc1 + 1.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];  --lpx;
				x        =  X[ rpx ];  rpx += rinc1;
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
	#endregion  // [609] R←L≠I↓ [L+1]

	#region " [610] R←L≠∊I↓ [L+1] "
	internal static void ScexFn610( ScexState state )
		{ // R←L≠∊I↓ [L+1] lfcs:I4s rfcs:I4s zfcs:Bool ztype:bool
		const int @case = 610;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   int[]     X   = rfcs.i;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y, x;
		bool   z, b1;
		int    i1, i2, i3;
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];
				x        =  X[ rpx ];  rpx += rinc1;
				ipfnR    =  true;
				b1       =  y != x;
				// Each result reads pcount0 + 1 right ints at the adjusted rinc1 stride while lpx
				// stays put.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Y[ lpx ];
					x        =  X[ rpx ];  rpx += rinc1;
					ipfnR    =  true;
					b1       =  y != x;
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				// The result is written after the fold, and zpx then moves by the adjusted zinc1.
				Z[ zpx ] =  b1;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		// This is reached only when no attention request ended the loops.
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [610] R←L≠∊I↓ [L+1]

	#endregion  " Rationals [606..610] "
	}
