/*
 * Kernels that multiply or select elements from a left and a right operand buffer into a result
 * buffer, all three reached through the ScexFcs objects held by ScexState. Each kernel copies the
 * positions and strides into locals and runs a two-level loop: state.pcount2 blocks, each of
 * state.pcount1 stored results. Kernels that also read state.pcount0 add pcount0+1 products into
 * each stored result; the others store one product per result. A product with a boolean operand is
 * a select: the value when the bit is set, else zero. apl.DATTN() is polled after every store, and
 * positions are written back to the ScexFcs only when the loops finish.
 */
namespace BrideTo.Scex
{
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;

public partial class ScexFns {
	/// <summary>
	/// Left bits select right doubles, and each stored result is the sum of pcount0+1 such terms.
	/// Left and right both step down by one per term, and the result steps down by one per stored
	/// sum.
	/// </summary>
	internal static void ScexFn20(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		BoolArray vL=(BoolArray)lfcs.b;
		double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		//Db scalars
		bool bitL;double numI1,numI2,numRes;
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		// Both counts are tested before their do-while loops, so a zero or negative block or row
		// count does no work and leaves every position unchanged.
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		// The first term seeds the accumulator before the inner loop, so a row always takes at
		// least one more term after it.
		bitL=vL[pxL--];numI2=vR[pxR--];
		ipfnR=true;numRes=bitL?numI2:0.0;
		// This is a do-while, so a pcount0 of zero or below still adds one term, giving two terms
		// rather than one.
		pcount0=state.pcount0;do{
		numI1=numRes;
		bitL=vL[pxL--];numI2=vR[pxR--];
		ipfnR=true;numRes=bitL?numI2:0.0;
		numI2=numRes;
		// Example with pcount0=2, bits 1,0,1 and right values 5,7,2 read downward: the seed is 5,
		// then 0+5=5, then 2+5=7, and 7 is stored.
		ipfnR=false;numRes=Num.Check(numI2+numI1);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		// On this early return, the three px fields keep the values they had on entry, not the
		// positions reached so far.
		if(apl.DATTN())return;
		// After each row only the right position gets the inc2 correction; the left position is
		// adjusted only once per block, by inc3L.
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		// The next call on the same ScexFcs objects resumes from these positions.
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Same sum of selected terms as ScexFn20, but the right and result positions move forward by a
	/// stride instead of down by one. The left position still steps down by one per term.
	/// </summary>
	internal static void ScexFn21(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		// The stride is inc1 plus one, so an inc1 of 3 gives reads at pxR, pxR+4, pxR+8.
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		BoolArray vL=(BoolArray)lfcs.b;
		double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		//Db scalars
		bool bitL;double numI1,numI2,numRes;
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		bitL=vL[pxL--];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=bitL?numI2:0.0;
		pcount0=state.pcount0;do{
		numI1=numRes;
		bitL=vL[pxL--];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=bitL?numI2:0.0;
		numI2=numRes;
		ipfnR=false;numRes=Num.Check(numI2+numI1);}while((pcount0=pcount0-1)>0);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Element by element: each right bit selects the matching left int or zero, with no reduction.
	/// All three positions step down by one per result.
	/// </summary>
	internal static void ScexFn22(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vZ=zfcs.i;BoolArray vR=(BoolArray)rfcs.b;
		//Db values
		//Da scalars
		int numI1,numRes;
		//Db scalars
		bool bitR;
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];bitR=vR[pxR--];
		ipfnR=true;numRes=bitR?numI1:0;
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// The left position is never moved inside a row or between rows, so one left int meets a whole
	/// run of right bits. Only inc3L moves it, once per block.
	/// </summary>
	internal static void ScexFn23(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vZ=zfcs.i;BoolArray vR=(BoolArray)rfcs.b;
		//Db values
		//Da scalars
		int numI1,numRes;
		//Db scalars
		bool bitR;
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL];bitR=vR[pxR--];
		ipfnR=true;numRes=bitR?numI1:0;
		// Example with left 5, pcount0=2 and bits 1,1,0: the seed is 5, then 5+5=10, then 10+0=10.
		pcount0=state.pcount0;do{
		numI1=numRes;
		numRes=vL[pxL];bitR=vR[pxR--];
		ipfnR=true;numRes=bitR?numRes:0;
		ipfnR=false;
		// checked makes an int overflow in the running sum throw OverflowException instead of
		// wrapping, and it leaves ipfnR false.
		numRes=checked(numI1+numRes);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Element-by-element select like ScexFn22, but the right and result positions advance by their
	/// inc1+1 strides while the left position steps down by one.
	/// </summary>
	internal static void ScexFn24(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vZ=zfcs.i;BoolArray vR=(BoolArray)rfcs.b;
		//Db values
		//Da scalars
		int numI1,numRes;
		//Db scalars
		bool bitR;
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];bitR=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=bitR?numI1:0;
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Combines ScexFn23's fixed left int and checked sum with ScexFn24's strided right and result
	/// positions.
	/// </summary>
	internal static void ScexFn25(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vZ=zfcs.i;BoolArray vR=(BoolArray)rfcs.b;
		//Db values
		//Da scalars
		int numI1,numRes;
		//Db scalars
		bool bitR;
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL];bitR=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=bitR?numI1:0;
		pcount0=state.pcount0;do{
		numI1=numRes;
		numRes=vL[pxL];bitR=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=bitR?numRes:0;
		ipfnR=false;
		numRes=checked(numI1+numRes);}while((pcount0=pcount0-1)>0);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Element-by-element int product, with every position stepping down by one. The multiplication
	/// is checked, so for example 65536*65536 throws OverflowException rather than storing a
	/// wrapped value.
	/// </summary>
	internal static void ScexFn26(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i,vZ=zfcs.i;
		//Db values
		//Da scalars
		int numI1,numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];numI2=vR[pxR--];
		ipfnR=true;numRes=checked(numI1*numI2);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	internal static void ScexFn27(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i;double[] vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=ToDouble(vL[pxL--]);numI2=ToDouble(vR[pxR--]);
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// One left int, fixed for the whole block, is multiplied by a downward run of right ints, and
	/// the pcount0+1 products are summed. Both the product and the sum are checked.
	/// </summary>
	internal static void ScexFn28(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i,vZ=zfcs.i;
		//Db values
		//Da scalars
		int numI1,numI2,numI3,numRes;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL];numI2=vR[pxR--];
		ipfnR=true;numRes=checked(numI1*numI2);
		pcount0=state.pcount0;do{
		// numI3 holds the running total while numI1 and numI2 are reused for the next product.
		numI3=numRes;
		numI1=vL[pxL];numI2=vR[pxR--];
		ipfnR=true;numRes=checked(numI1*numI2);
		// The new product goes into numI1 and the old total into numI2, so the addition is
		// newProduct+total.
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=checked(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	internal static void ScexFn29(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i;double[] vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes,numI3;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		// Example with left 3, pcount0=1 and right values 2 and 4 read downward: the products are
		// 6 and 12, and 12+6=18 is stored.
		numI1=ToDouble(vL[pxL]);numI2=ToDouble(vR[pxR--]);
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		pcount0=state.pcount0;do{
		numI3=numRes;
		numI1=ToDouble(vL[pxL]);numI2=ToDouble(vR[pxR--]);
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=Num.Check(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Element-by-element checked int product. The left position steps down by one while the right
	/// and result positions advance by their inc1+1 strides.
	/// </summary>
	internal static void ScexFn30(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i,vZ=zfcs.i;
		//Db values
		//Da scalars
		int numI1,numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=checked(numI1*numI2);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	internal static void ScexFn31(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i;double[] vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=ToDouble(vL[pxL--]);numI2=ToDouble(vR[pxR]);pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// ScexFn28's fixed-left checked sum of products, with the right position advancing by inc1R
	/// per term. The result advances by inc1Z per stored sum.
	/// </summary>
	internal static void ScexFn32(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i,vZ=zfcs.i;
		//Db values
		//Da scalars
		int numI1,numI2,numI3,numRes;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=checked(numI1*numI2);
		pcount0=state.pcount0;do{
		numI3=numRes;
		numI1=vL[pxL];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=checked(numI1*numI2);
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=checked(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	internal static void ScexFn33(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vR=rfcs.i;double[] vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes,numI3;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=ToDouble(vL[pxL]);numI2=ToDouble(vR[pxR]);pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		pcount0=state.pcount0;do{
		numI3=numRes;
		numI1=ToDouble(vL[pxL]);numI2=ToDouble(vR[pxR]);pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=Num.Check(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Left ints times right doubles, element by element, with every position stepping down by one.
	/// C# converts the int to double before multiplying, and Num.Check receives the double product.
	/// </summary>
	internal static void ScexFn34(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i;double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		int numI1;double numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];numI2=vR[pxR--];
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	internal static void ScexFn35(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i;double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes,numI3;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=ToDouble(vL[pxL]);numI2=vR[pxR--];
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		pcount0=state.pcount0;do{
		numI3=numRes;
		numI1=ToDouble(vL[pxL]);numI2=vR[pxR--];
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=Num.Check(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Element-by-element int times double. The left position steps down by one while the right and
	/// result positions advance by their inc1+1 strides.
	/// </summary>
	internal static void ScexFn36(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i;double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		int numI1;double numI2,numRes;
		//Db scalars
		int pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// ScexFn35's fixed-left sum of int-times-double products, with the right and result positions
	/// advancing by their inc1+1 strides.
	/// </summary>
	internal static void ScexFn37(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc1R=rfcs.inc1+1,inc1Z=zfcs.inc1+1;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i;double[] vR=rfcs.d,vZ=zfcs.d;
		//Db values
		//Da scalars
		double numI1,numI2,numRes,numI3;
		//Db scalars
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=ToDouble(vL[pxL]);numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		pcount0=state.pcount0;do{
		numI3=numRes;
		numI1=ToDouble(vL[pxL]);numI2=vR[pxR];pxR+=inc1R;
		ipfnR=true;numRes=Num.Check(numI1*numI2);
		numI1=numRes;numI2=numI3;
		ipfnR=false;numRes=Num.Check(numI1+numI2);}while((pcount0=pcount0-1)>0);
		vZ[pxZ]=numRes;pxZ+=inc1Z;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
	/// <summary>
	/// Mirror of ScexFn23: here the right bit stays fixed across a row while the left ints step
	/// down one per term. The kept ints are added with checked arithmetic, and the right position
	/// moves by inc2R after each stored result.
	/// </summary>
	internal static void ScexFn38(ScexState state) {
		var apl=state.Apl;
		ScexFcs lfcs=state.lfcs,rfcs=state.rfcs,zfcs=state.zfcs;
		int pxL=lfcs.px,pxR=rfcs.px,pxZ=zfcs.px;
		int inc2R=rfcs.inc2,inc2Z=zfcs.inc2;
		int inc3L=lfcs.inc3,inc3R=rfcs.inc3;
		//Da values
		int[] vL=lfcs.i,vZ=zfcs.i;BoolArray vR=(BoolArray)rfcs.b;
		//Db values
		//Da scalars
		int numI1,numRes;
		//Db scalars
		bool bitR;
		int pcount0,pcount1,pcount2;
		{ref  bool ipfnR=ref state.ipfnR;
		pcount2=state.pcount2;
		if (pcount2>0) do {
		pcount1=state.pcount1;
		if (pcount1>0) do {
		numI1=vL[pxL--];bitR=vR[pxR];
		// Example with bit 1, pcount0=1 and left values 4 then 9: the seed is 4 and the stored sum
		// is 4+9=13. With bit 0 every term is 0 and 0 is stored.
		ipfnR=true;numRes=bitR?numI1:0;
		pcount0=state.pcount0;do{
		numI1=numRes;
		numRes=vL[pxL--];bitR=vR[pxR];
		ipfnR=true;numRes=bitR?numRes:0;
		ipfnR=false;
		numRes=checked(numI1+numRes);}while((pcount0=pcount0-1)>0);
		vZ[pxZ--]=numRes;
		if(apl.DATTN())return;
		pxR+=inc2R;
		} while (((pcount1=pcount1-1)>0)
		);
		pxL+=inc3L;pxR+=inc3R;pxZ+=inc2Z;
		} while (((pcount2=pcount2-1)>0)
		);
		}
		lfcs.px=pxL;rfcs.px=pxR;zfcs.px=pxZ;
	}
}
}
