/*
 * Comparison kernels for an int left stream, using tolerant inequality against a double right
 * stream and exact less-than against a boolean right stream. Each stores one boolean per result
 * into a BoolArray. As in the rest of the family, the pointer and increment fields of the ScexFcs
 * in ScexState are copied into locals, and pcount2 rows of pcount1 results are produced. px is
 * written back only after both loops end. Kernels marked ∊ keep one left element per row and OR
 * pcount0 + 1 comparisons per result, while kernels marked ↓ move the right and result pointers by
 * inc1 + 1; a set Apl.DATTN() ends any kernel after the current result.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
	{
	#region " Rationals [611..617] (primFn function family 1 shape 0) "
	// Shape 0 = R←L Fn R   x   R←L Fn LR   x   R←L Fn RR

	#region " [611] R←L≠R "
	internal static void ScexFn611( ScexState state )
		{ // R←L≠R lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 611;
		Apl       Apl   = state.Apl;
		// The tolerance is copied once, so every comparison in this call uses the same value.
		double    QuadCT = Apl.QuadCT;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y;
		double x;
		bool   z;
		int    i1, i2;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// The left value is widened to double so that both sides reach qctcomp with the
				// same type.
				y        =  Prim.ToDouble( Y[ lpx ] );  --lpx;
				x        =  X[ rpx ];                   --rpx;
				ipfnR    =  true;
				// True whenever qctcomp does not report 0, which is the negation of the test in
				// ScexFn599.
				z        =  Num.qctcomp( y, x, QuadCT ) != 0;
				Z[ zpx ] =  z;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// rinc2 = 1 pins the right pointer to one element for the row, while rinc2 = 0
				// lets it advance by one per result.
				rpx += rinc2;  // reset for next lfc use
				}
			// Left and right advance by inc3 per row; the result pointer uses zinc2.
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [611] R←L≠R

	#region " [612] R←L≠∊R "
	internal static void ScexFn612( ScexState state )
		{ // R←L≠∊R lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 612;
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
				// lpx is held for the row, so each result compares this one left value with a run
				// of right values.
				y        =  Prim.ToDouble( Y[ lpx ] );
				x        =  X[ rpx ];                   --rpx;
				ipfnR    =  true;
				b1       =  Num.qctcomp( y, x, QuadCT ) != 0;
				// There are pcount0 + 1 comparisons per result, and never fewer than 2, because
				// the do-while always runs once.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Prim.ToDouble( Y[ lpx ] );
					x        =  X[ rpx ];                   --rpx;
					ipfnR    =  true;
					b1       =  Num.qctcomp( y, x, QuadCT ) != 0;
					ipfnR    =  false;
					// The result is true if qctcomp reports non-zero for any pair in the run.
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// With pcount0 = 3, rpx has moved down 4 by this point, so rinc2 = 4 rescans the
				// same run for the next result.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [612] R←L≠∊R

	#region " [613] R←L≠R↓ [L+1] "
	internal static void ScexFn613( ScexState state )
		{ // R←L≠R↓ [L+1] lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 613;
		Apl       Apl   = state.Apl;
		double    QuadCT = Apl.QuadCT;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   double[]  X   = rfcs.d;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		double  y, x;
		bool   z;
		int    i1, i2;
		              // Only the local strides change; rfcs.inc1 = -3 gives a right step of -2.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Prim.ToDouble( Y[ lpx ] );  --lpx;
				// The right pointer moves by the adjusted rinc1, while the left pointer still
				// steps down by one.
				x        =  X[ rpx ];                   rpx += rinc1;
				ipfnR    =  true;
				z        =  Num.qctcomp( y, x, QuadCT ) != 0;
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
	#endregion  // [613] R←L≠R↓ [L+1]

	#region " [614] R←L≠∊R↓ [L+1] "
	internal static void ScexFn614( ScexState state )
		{ // R←L≠∊R↓ [L+1] lfcs:I4s rfcs:I8r zfcs:Bool ztype:bool
		const int @case = 614;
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
				// The left value stays fixed for the row, and the right elements of the run are
				// rinc1 apart after the adjustment.
				y        =  Prim.ToDouble( Y[ lpx ] );
				x        =  X[ rpx ];                   rpx += rinc1;
				ipfnR    =  true;
				b1       =  Num.qctcomp( y, x, QuadCT ) != 0;
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Prim.ToDouble( Y[ lpx ] );
					// With an adjusted rinc1 of 3 and pcount0 = 1, one result reads two right
					// elements 3 apart and moves rpx by 6.
					x        =  X[ rpx ];                   rpx += rinc1;
					ipfnR    =  true;
					b1       =  Num.qctcomp( y, x, QuadCT ) != 0;
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				// One boolean is stored per result, after the fold, when ipfnR is already false.
				Z[ zpx ] =  b1;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [614] R←L≠∊R↓ [L+1]

	#region " [615] R←L<B "
	internal static void ScexFn615( ScexState state )
		{ // R←L<B lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 615;
		Apl       Apl   = state.Apl;
		// No tolerance is used here: the right booleans are converted and compared as ints.
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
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
				x        =  Prim.ToInt( X[ rpx ] );  --rpx;
				ipfnR    =  true;
				// This is a strict int comparison after Prim.ToInt; for example, y = 0 with x = 1
				// gives true, and y = 1 with x = 1 gives false.
				z        =  y < x;
				Z[ zpx ] =  z;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// As in the other single-compare kernels, net right movement per result is rinc2 -
				// 1.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [615] R←L<B

	#region " [616] R←L<∊B "
	internal static void ScexFn616( ScexState state )
		{ // R←L<∊B lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 616;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y, x;
		bool   z, b1;
		int    i1, i2, i3;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				// The left int stays fixed across the row while the right booleans are consumed
				// downward.
				y        =  Y[ lpx ];
				x        =  Prim.ToInt( X[ rpx ] );  --rpx;
				ipfnR    =  true;
				b1       =  y < x;
				// Each result ORs pcount0 + 1 less-than tests, so it is true if the left int is
				// below any converted element of the run.
				i3       =  state.pcount0;
				do {
					z = b1;
					y        =  Y[ lpx ];
					x        =  Prim.ToInt( X[ rpx ] );  --rpx;
					ipfnR    =  true;
					b1       =  y < x;
					ipfnR    =  false;
					b1       =  z || b1;
					} while ( --i3 > 0 );
				Z[ zpx ] =  b1;  --zpx;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				// rpx has moved down pcount0 + 1 places before this adjustment.
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [616] R←L<∊B

	#region " [617] R←L<B↓ [L+1] "
	internal static void ScexFn617( ScexState state )
		{ // R←L<B↓ [L+1] lfcs:I4s rfcs:Bool zfcs:Bool ztype:bool
		const int @case = 617;
		Apl       Apl   = state.Apl;
		ScexFcs   lfcs  = state.lfcs;  int    lpx   = lfcs.px,   linc1   = lfcs.inc1,   linc2   = lfcs.inc2,   linc3    = lfcs.inc3;   int[]     Y   = lfcs.i;
		ScexFcs   rfcs  = state.rfcs;  int    rpx   = rfcs.px,   rinc1   = rfcs.inc1,   rinc2   = rfcs.inc2,   rinc3    = rfcs.inc3;   BoolArray X   = rfcs.b;
		ScexFcs   zfcs  = state.zfcs;  int    zpx   = zfcs.px,   zinc1   = zfcs.inc1,   zinc2   = zfcs.inc2,   zinc3    = zfcs.inc3;   BoolArray Z   = zfcs.b;
		int     y;
		int     x;
		bool   z;
		int    i1, i2;
		              // Right and result strides become inc1 + 1 in the local copies; the ScexFcs
		              // keep their stored values.
		              linc1++;  rinc1++;  zinc1++;
		ref bool ipfnR = ref state.ipfnR; // independent prim fn result reversal

		for ( i1 = state.pcount2; i1 > 0; --i1 ) {
			for ( i2 = state.pcount1; i2 > 0; --i2 ) {
				y        =  Y[ lpx ];  --lpx;
				// The value is converted, then rpx moves by the adjusted rinc1.
				x        =  Prim.ToInt( X[ rpx ] );  rpx += rinc1;
				ipfnR    =  true;
				z        =  y < x;
				// The result is placed with the adjusted zinc1 stride rather than -1.
				Z[ zpx ] =  z;  zpx += zinc1;
				if ( Apl.DATTN() ) return;  // handle terminal attention
				rpx += rinc2;  // reset for next lfc use
				}
			lpx += linc3;  rpx += rinc3;  zpx += zinc2;
			}
		// The pointers are written back only on a normal exit; an attention return leaves all
		// three px fields at their entry values.
		lfcs.px = lpx;  rfcs.px = rpx;  zfcs.px = zpx;
		return;
		}
	#endregion  // [617] R←L<B↓ [L+1]

	#endregion  " Rationals [611..617] "
	}
