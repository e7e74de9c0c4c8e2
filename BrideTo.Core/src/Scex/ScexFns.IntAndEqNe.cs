using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    // 523: Equal IntArray x IntArray
    internal static void ScexFn523(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=ra[rpx--];
          ipfnR=true;
          rv=Ria==Rhsa;
          za[zpx--]=rv;
          if(apl.DATTN())return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 524: Equal repeat IntArray x IntArray
    internal static void ScexFn524(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=ra[rpx--];ipfnR=true;rv=Ria==Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=ra[rpx--];ipfnR=true;rv=Ria==Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 525: Equal strided IntArray x IntArray
    internal static void ScexFn525(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=ra[rpx];rpx+=rinc1;
          ipfnR=true;
          rv=Ria==Rhsa;
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 526: Equal repeat strided IntArray x IntArray
    internal static void ScexFn526(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Ria==Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Ria==Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 527: Equal IntArray x DblArray
    internal static void ScexFn527(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        double rLfta,rRhta;bool rv;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble( la[lpx--] );
          rRhta=ra[rpx--];
          ipfnR=true;
          rv=Num.qctcomp(rLfta,rRhta,ct)==0;
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 528: Equal repeat IntArray x DblArray
    internal static void ScexFn528(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        bool rv,BRv;double rLfta,rRhta;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx--];ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)==0;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx--];ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)==0;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 529: Equal strided IntArray x DblArray
    internal static void ScexFn529(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        double rLfta,rRhta;bool rv;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble(la[lpx--]);
          rRhta=ra[rpx];rpx+=rinc1;
          ipfnR=true;
          rv=Num.qctcomp(rLfta,rRhta,ct)==0;
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 530: Equal repeat strided IntArray x DblArray
    internal static void ScexFn530(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        bool rv,BRv;double rLfta,rRhta;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)==0;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)==0;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 531: NotEqual IntArray x BoolArray
    internal static void ScexFn531(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.b;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=Prim.ToInt(ra[rpx--]);
          ipfnR=true;
          rv=Ria!=Rhsa;
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 532: NotEqual repeat IntArray x BoolArray
    internal static void ScexFn532(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.b;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=Prim.ToInt(ra[rpx--]);ipfnR=true;rv=Ria!=Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=Prim.ToInt(ra[rpx--]);ipfnR=true;rv=Ria!=Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 533: NotEqual strided IntArray x BoolArray
    internal static void ScexFn533(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.b;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=Prim.ToInt(ra[rpx]);rpx+=rinc1;
          ipfnR=true;
          rv=Ria!=Rhsa;
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 534: NotEqual repeat strided IntArray x BoolArray
    internal static void ScexFn534(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.b;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=Prim.ToInt(ra[rpx]);rpx+=rinc1;ipfnR=true;rv=Ria!=Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=Prim.ToInt(ra[rpx]);rpx+=rinc1;ipfnR=true;rv=Ria!=Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 535: NotEqual IntArray x IntArray
    internal static void ScexFn535(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=ra[rpx--];
          ipfnR=true;
          rv=Ria!=Rhsa;
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 536: NotEqual repeat IntArray x IntArray
    internal static void ScexFn536(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=ra[rpx--];ipfnR=true;rv=Ria!=Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=ra[rpx--];ipfnR=true;rv=Ria!=Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 537: NotEqual strided IntArray x IntArray
    internal static void ScexFn537(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv;int Ria,Rhsa;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx--];
          Rhsa=ra[rpx];rpx+=rinc1;
          ipfnR=true;
          rv=Ria!=Rhsa;
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 538: NotEqual repeat strided IntArray x IntArray
    internal static void ScexFn538(ScexState state)
    {
        var apl=state.Apl;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.i;var za=zfcs.b;
        bool rv,BRv;int Ria,Rhsa;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          Ria=la[lpx];Rhsa=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Ria!=Rhsa;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           Ria=la[lpx];Rhsa=ra[rpx];rpx+=rinc1;ipfnR=true;rv=Ria!=Rhsa;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 539: NotEqual IntArray x DblArray
    internal static void ScexFn539(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        double rLfta,rRhta;bool rv;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble( la[lpx--] );
          rRhta=ra[rpx--];
          ipfnR=true;
          rv=Num.qctcomp(rLfta,rRhta,ct)!=0;
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 540: NotEqual repeat IntArray x DblArray
    internal static void ScexFn540(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        bool rv,BRv;double rLfta,rRhta;
        int pcount1,pcount2;int pcount0;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx--];ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)!=0;
          pcount0=state.pcount0;
          do {
           BRv=rv;
           rLfta=Prim.ToDouble(la[lpx]);rRhta=ra[rpx--];ipfnR=true;rv=Num.qctcomp(rLfta,rRhta,ct)!=0;
           rv&=BRv;ipfnR=false;
          } while (--pcount0>0);
          za[zpx--]=rv;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }

    // 541: NotEqual strided IntArray x DblArray
    internal static void ScexFn541(ScexState state)
    {
        var apl=state.Apl;var ct=apl.QuadCT;
        var lfcs=state.lfcs; var rfcs=state.rfcs; var zfcs=state.zfcs;
        int lpx=lfcs.px,rpx=rfcs.px,zpx=zfcs.px;
        var rinc2=rfcs.inc2;var zinc2=zfcs.inc2;var linc3=lfcs.inc3;var rinc3=rfcs.inc3;
        var rinc1=(int)(rfcs.inc1+1);var zinc1=(int)(zfcs.inc1+1);
        var la=lfcs.i;var ra=rfcs.d;var za=zfcs.b;
        double rLfta,rRhta;bool rv;
        int pcount1,pcount2;
        ref bool ipfnR=ref state.ipfnR;
        pcount2=state.pcount2;
        if(pcount2<=0){} else do {
         pcount1=state.pcount1;
         if(pcount1<=0){} else do {
          rLfta=Prim.ToDouble(la[lpx--]);
          rRhta=ra[rpx];rpx+=rinc1;
          ipfnR=true;
          rv=Num.qctcomp(rLfta,rRhta,ct)!=0;
          za[zpx]=rv;zpx+=zinc1;
          if(apl.DATTN()) return;rpx+=rinc2;
         } while(--pcount1>0);
         lpx+=linc3;rpx+=rinc3;zpx+=zinc2;
        } while(--pcount2>0);
        lfcs.px=lpx;rfcs.px=rpx;zfcs.px=zpx;
    }
}
