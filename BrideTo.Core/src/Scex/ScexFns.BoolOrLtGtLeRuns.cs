/*
 * Fills a boolean result array by or-reducing runs of element-wise comparisons between a boolean
 * left operand and a right operand that is boolean, int or double. Each ScexFn reads its arrays,
 * current positions (px) and step sizes (inc1, inc2, inc3) from the three ScexFcs in the
 * ScexState, walks the nested counts pcount2, pcount1 and pcount0, and writes one result bit per
 * middle-loop pass. Doubles are compared with qctcomp under Apl.QuadCT, ints are compared exactly,
 * and bits use l & !r for greater-than and !l | r for less-or-equal. The right position is held
 * for a run, walked backwards with the left, or strided forward. Final positions are stored back
 * into the ScexFcs unless Apl.DATTN stops the work first.
 */
namespace BrideTo.Scex
{
	using BrideTo.Core;
	using BrideTo.Data;
	using BrideTo.Core.Scex;
	using static BrideTo.Core.Prim;
	using static BrideTo.Data.Num;
	public partial class ScexFns
	{
		/// <summary>
		/// Less-than against a double right operand, with the right element held for a whole run:
		/// every left bit in the run is compared against the same ra[rpx], which only moves after
		/// the run's result is written.
		/// </summary>
		internal static void ScexFn489(ScexState state)
		{
			Apl Apl= state.Apl;
			double qct= Apl.QuadCT;
			ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
			// The right position gets ir added after each result, while il2, ir2 and iz are added
			// once per outer pass, after pcount1 results; the result position itself steps down by
			// one per result.
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, 
			ir= rfcs.inc2, iz= zfcs.inc2, 
			il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b, lt= zfcs.b;
			// Only rfcs.d is read, so the right operand must have its double storage filled for
			// this method.
			double[] ra= rfcs.d;
			bool lv, ls; double rv, rs; bool vv,vs,vt;
			int outerLoopCt,midLoopCt,innerLoopCt;
			// ipfnR is a ref into state, so each assignment below changes state.ipfnR itself
			// rather than a local copy.
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					// The first pair seeds the run. Only the sign of qctcomp is used, and a
					// negative value is taken as less-than under the tolerance qct.
					lv= qctcomp(ToDouble(la[lpx--]), rv, qct) < 0;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					// A do-while body always runs at least once. With pcount0 = 3 a run compares 4
					// pairs, the seed plus 3 loop passes, and with pcount0 of 0 or less it still
					// compares 2.
					do{
						vt= lv;
						rv= ra[rpx];
						ipfnR= true;
						lv= qctcomp(ToDouble(la[lpx--]), rv, qct) < 0;
						vs= lv;
						ipfnR= false;
						// The or has no early exit on true, so lpx always moves down by the same
						// count per run and the later step additions stay aligned.
						lv= vs | vt;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					// Attention is polled after each stored bit. Returning here skips the
					// write-back at the end, so lfcs.px, rfcs.px and zfcs.px keep the values they
					// had on entry.
					if(Apl.DATTN())return;
					// rpx was not moved inside the run, so this addition alone carries the right
					// operand on to its next element.
					rpx+=ir;
				}
				lpx+=il2;rpx+=ir2;zpx+= iz;
			}
			// The ScexFcs objects carry the reached positions out of this method.
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Same less-than run as ScexFn489, except that the right element moves down together with
		/// the left, so la and ra are paired position by position going backwards.
		/// </summary>
		internal static void ScexFn490(ScexState state)
		{
			Apl Apl= state.Apl;
			double qct= Apl.QuadCT;
			ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, 
			ir= rfcs.inc2, iz= zfcs.inc2, 
			il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b, lt= zfcs.b;
			double[] ra= rfcs.d;
			bool lv, ls; double rv, rs; bool vv,vs,vt;
			int outerLoopCt,midLoopCt,innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					// Because rpx is post-decremented on every read, a run of n pairs leaves it n
					// below its start before ir is added.
					rv= ra[rpx--];
					lv= qctcomp(ToDouble(la[lpx--]), rv, qct) < 0;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx--];
						ipfnR= true;
						lv= qctcomp(ToDouble(la[lpx--]), rv, qct) < 0;
						vs= lv;
						ipfnR= false;
						lv= vs | vt;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+=ir;
				}
				lpx+=il2;rpx+=ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}

		/// <summary>
		/// Less-than variant where the right operand is read forward with a stride of rfcs.inc1+1
		/// and results are written forward with a stride of zfcs.inc1+1, while the left still walks
		/// down by one.
		/// </summary>
		internal static void ScexFn491(ScexState state)
		{
			Apl Apl= state.Apl;
			double qct= Apl.QuadCT;
			ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, 
			ir= rfcs.inc1+1, iz= zfcs.inc1+1,  
			il2= rfcs.inc2, iz2= zfcs.inc2,
			il3= lfcs.inc3, ir3= rfcs.inc3;
			BoolArray la= lfcs.b, lt= zfcs.b;
			double[] ra= rfcs.d;
			double ld, rv; bool lv, vs, vt;
			int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					ld= ToDouble(la[lpx--]);
					rv= ra[rpx];rpx+=ir;
					ipfnR= true;
					lv= qctcomp(ld , rv,qct)<0;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						ld= ToDouble(la[lpx--]);
						rv= ra[rpx];rpx+=ir;
						ipfnR= true;
						lv= qctcomp(ld , rv,qct)<0;
						vs= lv;
						ipfnR= false;
						lv= vs | vt;
					}while(--innerLoopCt > 0);
					// The result position moves forward by iz after each bit instead of stepping
					// down by one as in the held and backward variants.
					lt[zpx]= lv;zpx+= iz;
					if(Apl.DATTN()) return;
					rpx+= il2;
				}
				lpx+= il3;rpx+= ir3;zpx+= iz2;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}


		/// <summary>
		/// Greater-than on two boolean operands with the right element held for the run; for bits,
		/// left greater than right is exactly left &amp; !right.
		/// </summary>
		internal static void ScexFn492(ScexState state)
		{
			Apl Apl= state.Apl;

			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
			bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					// Left true with right false gives true. Any pair with right true, or with
					// left false, gives false.
					lv= la[lpx--] & !rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						ipfnR= true;
						lv= la[lpx--] & !rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						// vv is the newest pair result and vs the running value, and their or
						// carries forward to the next pair.
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
			 lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}

		/// <summary>
		/// Boolean greater-than with the right element stepping down together with the left, one
		/// pair per position.
		/// </summary>
		internal static void ScexFn493(ScexState state)
		{
				Apl Apl= state.Apl;

			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
			bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx--];
					lv= la[lpx--] & !rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx--];
						ipfnR= true;
						lv= la[lpx--] & !rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					 lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}

		/// <summary>
		/// Boolean greater-than with the right strided forward by rfcs.inc1+1 per pair and the
		/// result strided forward by zfcs.inc1+1 per run.
		/// </summary>
		internal static void ScexFn494(ScexState state)
		{
			Apl Apl= state.Apl;

			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir1= rfcs.inc1+1,iz1= zfcs.inc1+1, ir2= rfcs.inc2, iz2= zfcs.inc2;
			int il3= lfcs.inc3, ir3= rfcs.inc3;
		   BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
		   bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					rpx+= ir1;
					lv= la[lpx--] & !rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						rpx+= ir1;
						ipfnR= true;
						lv= la[lpx--] & !rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					 lt[zpx]= lv;
					zpx+= iz1;
					if(Apl.DATTN()) return;
					// After a run, ir2 (rfcs.inc2) is added on top of the stride already applied
					// to rpx inside the run.
					rpx+= ir2;
				}
				lpx+= il3;rpx+= ir3;zpx+= iz2;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;

		}
		/// <summary>
		/// Greater-than between left bits converted with ToInt and an int right operand held for
		/// the run. The comparison is exact, with no tolerance.
		/// </summary>
		internal static void ScexFn495(ScexState state)
		{
			Apl Apl= state.Apl;
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
		   BoolArray la= lfcs.b,lt= zfcs.b;
		   int[] ra= rfcs.i; int lv,rv; bool lb,ls;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					lv= ToInt(la[lpx--]);
					rv= ra[rpx];
					ipfnR= true;
					// For instance, a left bit that ToInt maps to 1, set against a right value of
					// 0, gives true.
					lb= lv > rv;
					innerLoopCt= state.pcount0;
					do{
						ls= lb;
						lv= ToInt(la[lpx--]);
						rv= ra[rpx];
						ipfnR= true;
						lb= lv > rv;
						// Folding the earlier result in means lb ends the run true if any pair in
						// it was true.
						lb|= ls;
						ipfnR= false;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lb;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}

		/// <summary>
		/// Int greater-than with the right and the left both stepping down by one per pair.
		/// </summary>
		internal static void ScexFn496(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
		   BoolArray la= lfcs.b,lt= zfcs.b;
		   int[] ra= rfcs.i; int lv,rv; bool lb,ls;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					lv= ToInt(la[lpx--]);
					rv= ra[rpx--];
					ipfnR= true;
					lb= lv > rv;
					innerLoopCt= state.pcount0;
					do{
						ls= lb;
						lv= ToInt(la[lpx--]);
						rv= ra[rpx--];
						ipfnR= true;
						lb= lv > rv;
						lb|= ls;
						ipfnR= false;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lb;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Int greater-than with the right strided forward by rfcs.inc1+1 per pair and results
		/// strided forward by zfcs.inc1+1 per run.
		/// </summary>
		internal static void ScexFn497(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir1= rfcs.inc1+1,iz1= zfcs.inc1+1, ir2= rfcs.inc2, iz2= zfcs.inc2;
			int il3= lfcs.inc3, ir3= rfcs.inc3;
		   BoolArray la= lfcs.b,lt= zfcs.b;
		   int[] ra= rfcs.i; int lv,rv; bool lb,ls;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					lv= ToInt(la[lpx--]);
					rv= ra[rpx];
					rpx+= ir1;
					ipfnR= true;
					lb= lv > rv;
					innerLoopCt= state.pcount0;
					do{
						ls= lb;
						lv= ToInt(la[lpx--]);
						rv= ra[rpx];
						rpx+= ir1;
						ipfnR= true;
						lb= lv > rv;
						lb|= ls;
						ipfnR= false;
					}while(--innerLoopCt > 0);
					 lt[zpx]= lb;zpx+= iz1;
					if(Apl.DATTN()) return;
					rpx+= ir2;
				}
				lpx+= il3;rpx+= ir3;zpx+= iz2;
			}		 lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}

		/// <summary>
		/// Greater-than against a double right operand under tolerance qct, with the right element
		/// held for the run. A positive qctcomp value is taken as greater.
		/// </summary>
		internal static void ScexFn498(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b;
			double[] ra= rfcs.d;
			double ld, rv; bool lv, vs, vt;
			int outerLoopCt,midLoopCt,innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			double qct=Apl.QuadCT;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					ld= ToDouble(la[lpx--]);
					ipfnR=true;
					lv= qctcomp(ld,rv,qct)>0;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						ld= ToDouble(la[lpx--]);
						ipfnR=true;
						lv= qctcomp(ld,rv,qct)>0;
						vs= lv;
						// Here the or comes before ipfnR is cleared, but the flag still ends each
						// pass false.
						lv= vs | vt;
						ipfnR=false;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Double greater-than with the right stepping down alongside the left.
		/// </summary>
		internal static void ScexFn499(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b;
			double[] ra= rfcs.d;
			double ld, rv; bool lv, vs, vt;
			int outerLoopCt,midLoopCt,innerLoopCt;
		   		 double qct=Apl.QuadCT;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx--];
					ld= ToDouble(la[lpx--]);
					ipfnR= true;
					lv= qctcomp(ld,rv,qct)>0;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx--];
						ld= ToDouble(la[lpx--]);
						ipfnR= true;
						lv= qctcomp(ld,rv,qct)>0;
						vs= lv;
						ipfnR= false;
						lv= vs | vt;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Double greater-than with the right strided forward by rfcs.inc1+1 per pair and results
		/// strided forward by zfcs.inc1+1 per run.
		/// </summary>
		internal static void ScexFn500(ScexState state)
		{
			Apl Apl= state.Apl;
			double qct= Apl.QuadCT;
			ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, 
			ir1= rfcs.inc1+1, iz1= zfcs.inc1+1,  
			ir2= rfcs.inc2, iz2= zfcs.inc2,
			il3= lfcs.inc3, ir3= rfcs.inc3;
			BoolArray la= lfcs.b, lt= zfcs.b;
			double[] ra= rfcs.d;
			double ld, rv; bool lv, vs, vt;
			int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					ld= ToDouble(la[lpx--]);
					rv= ra[rpx];rpx+=ir1;
					ipfnR= true;
					lv= qctcomp(ld , rv,qct)>0;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						ld= ToDouble(la[lpx--]);
						rv= ra[rpx];rpx+=ir1;
						ipfnR= true;
						lv= qctcomp(ld , rv,qct)>0;
						vs= lv;
						ipfnR= false;
						lv= vs | vt;
					}while(--innerLoopCt > 0);
					lt[zpx]= lv;zpx+= iz1;
					if(Apl.DATTN()) return;
					rpx+= ir2;
				}
				lpx+= il3;rpx+= ir3;zpx+= iz2;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Less-or-equal on two boolean operands with the right held for the run; for bits, left
		/// &lt;= right is !left | right.
		/// </summary>
		internal static void ScexFn501(ScexState state)
		{
	Apl Apl= state.Apl;

			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
			bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
		   ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					// Left true with right false is the only pair that gives false; every other
					// combination gives true.
					lv= !la[lpx--] | rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						ipfnR= true;
						lv= !la[lpx--] | rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						 lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Boolean less-or-equal with the right stepping down together with the left.
		/// </summary>
		internal static void ScexFn502(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
			bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx--];
					lv= !la[lpx--] | rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx--];
						ipfnR= true;
						lv= !la[lpx--] | rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Boolean less-or-equal with the right strided forward by rfcs.inc1+1 per pair and results
		/// strided forward by zfcs.inc1+1 per run.
		/// </summary>
		internal static void ScexFn503(ScexState state)
		{
				Apl Apl= state.Apl;

			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir1= rfcs.inc1+1,iz1= zfcs.inc1+1, ir2= rfcs.inc2, iz2= zfcs.inc2;
			int il3= lfcs.inc3, ir3= rfcs.inc3;
		   BoolArray la= lfcs.b,lt= zfcs.b,ra= rfcs.b;
		   bool lv, ls, rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					rpx+= ir1;
					lv= !la[lpx--] | rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						rpx+= ir1;
						ipfnR= true;
						lv= !la[lpx--] | rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx]= lv;zpx+= iz1;
					if(Apl.DATTN()) return;
					rpx+= ir2;
				}
				lpx+= il3;rpx+= ir3;zpx+= iz2;
			}
			lfcs.px= lpx;rfcs.px= rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Less-or-equal between left bits converted with ToInt and an int right operand held for
		/// the run, compared exactly.
		/// </summary>
		internal static void ScexFn504(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b;
			int[] ra= rfcs.i;
			bool lv, ls; int rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx];
					// With pcount0 = 1, the pairs (la[lpx], rv) and (la[lpx-1], rv) are compared
					// and the stored bit is their or.
					lv= ToInt(la[lpx--]) <= rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx];
						ipfnR= true;
						lv= ToInt(la[lpx--]) <= rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px=rpx;zfcs.px= zpx;
		}
		/// <summary>
		/// Int less-or-equal with the right stepping down alongside the left, one pair per
		/// position.
		/// </summary>
		internal static void ScexFn505(ScexState state)
		{
			ScexFcs lfcs = state.lfcs,rfcs = state.rfcs,zfcs = state.zfcs;
			Apl Apl= state.Apl;

			int lpx= lfcs.px,rpx= rfcs.px,zpx= zfcs.px, ir= rfcs.inc2,iz= zfcs.inc2;
			int il2= lfcs.inc3, ir2= rfcs.inc3;
			BoolArray la= lfcs.b,lt= zfcs.b;
			int[] ra= rfcs.i;
			bool lv, ls; int rv;
		   bool vv,vs,vt;
		   int outerLoopCt, midLoopCt, innerLoopCt;
			ref bool ipfnR= ref state.ipfnR;
			for(outerLoopCt= state.pcount2;outerLoopCt > 0;outerLoopCt-- ){
				for(midLoopCt= state.pcount1;midLoopCt > 0;midLoopCt--){
					rv= ra[rpx--];
					lv= ToInt(la[lpx--]) <= rv;
					ipfnR= true;
					innerLoopCt= state.pcount0;
					do{
						vt= lv;
						rv= ra[rpx--];
						ipfnR= true;
						lv= ToInt(la[lpx--]) <= rv;
						vv= lv;
						vs= vt;
						ipfnR= false;
						lv= vv | vs;
					}while(--innerLoopCt > 0);
					lt[zpx--]= lv;
					if(Apl.DATTN()) return;
					rpx+= ir;
				}
				lpx+= il2;rpx+= ir2;zpx+= iz;
			}
			lfcs.px= lpx;rfcs.px=rpx;zfcs.px= zpx;
		}


	}
}
