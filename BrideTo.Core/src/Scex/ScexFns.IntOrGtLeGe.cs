/*
 * Element-wise comparison kernels that read an int left operand and a double, bool or int right
 * operand through cursor structs taken from ScexState. Each stores one bool per result into the z
 * cursor's b array. Each method copies the px positions of lfcs, rfcs and zfcs into locals, walks
 * them in two counted loops sized by pcount2 and pcount1 using the inc step fields, and writes the
 * final positions back to px. The even-numbered methods from 638 to 654 instead OR a run of
 * comparisons into each stored bool, with the run length set by pcount0. All of them set
 * state.ipfnR around comparisons and poll apl.DATTN after each store.
 */
using static BrideTo.Core.Prim;
using BrideTo.Data;
using System.Security.Cryptography.X509Certificates;
using System.IO.Ports;
using BrideTo;
using BrideTo.Files;

namespace BrideTo.Scex {
  public partial class ScexFns {
    /// <summary>
    /// Compares int left elements, converted to double, with double right elements and stores true
    /// where Data.Num.qctcomp returns a positive value. The left cursor steps back by one per
    /// element, while the right and result cursors step forward by inc1+1.
    /// </summary>
    internal static void ScexFn637 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      // The tolerance is read once per call, so a change to QuadCT while the loops run is not seen
      // until the next call.
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      // These are local copies of the cursor positions; the structs are only updated by the
      // write-back at the end.
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      // This is the forward step after each right read: an inc1 of 0 gives 1, so adjacent elements
      // are read, and an inc1 of 2 gives 3. zpnc follows the same rule for the result.
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      // inc2 is added after every element, on top of the per-element step, while the inc3 values
      // below are added once per outer pass.
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      // li is an int array indexed directly; across these methods only the right operand's element
      // type changes.
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      double vl;
      double vr;
      bool val;
      int j;
      int rcIdx;
      // ipfnR is aliased by ref, so each assignment inside the loops updates the state field
      // itself rather than a local copy.
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      // The outer pass runs pcount2 times and each inner run pcount1 times. If pcount2 is zero or
      // negative, nothing runs and the cursors are written back as they were read. If only pcount1
      // is, the per-pass adjustments are still applied.
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          // The left value is fetched before lp moves, so the first comparison uses the element at
          // l.px as it was on entry.
          vl=ToDouble(li[lp]);
          lp-=1;
          vr=rd[rp];
          rp+=rpnc;
          ipfnR=true;
          // Only the sign of qctcomp matters here: a positive result stores true, and a zero or
          // negative result stores false.
          val=Data.Num.qctcomp(vl,vr,qct)>0;
          zb[zp]=val;
          zp+=zpnc;
          // DATTN is polled after the store, so the current result is already written. An early
          // return skips the write-back at the end, leaving every px field at its entry value.
          if (apl.DATTN()) return;
          // This step comes after the attention check, so per element the right cursor moves
          // rpnc+rpnr in total; for example, rpnc 1 and rpnr 2 advance it by 3.
          rp+=rpnr;
        }
        // Once per pass, left and right get their inc3 adjustments, while the result gets its
        // inc2, the same field the right cursor uses per element.
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      // Writing the advanced positions back lets a later call on the same cursor structs continue
      // from where this one ended.
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Uses the same operands and test as ScexFn637, but each stored bool is the OR of a run of
    /// comparisons of one left value against successive right elements. lp is not moved inside the
    /// inner loops, so the same left element serves every comparison until the pass adds spar.
    /// </summary>
    internal static void ScexFn638 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      bool vlt;
      double vl;
      bool vrt;
      double vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=ToDouble(li[lp]);
          vr=rd[rp];
          rp+=rpnc;
          ipfnR=true;
          // This first comparison of the run seeds the OR below.
          val=Data.Num.qctcomp(vl,vr,qct)>0;
          // The body runs before i is tested, so it executes at least once. A pcount0 of 3 gives
          // 1+3 = 4 comparisons per stored bool, and a pcount0 of 0 or 1 gives 2.
          for (i=state.pcount0;;) {
            vrl=val;
            vl=ToDouble(li[lp]);
            vr=rd[rp];
            rp+=rpnc;
            ipfnR=true;
            val=Data.Num.qctcomp(vl,vr,qct)>0;
            vlt=val;
            vrt=vrl;
            // vrl holds the OR of the earlier comparisons, so val ends true if any comparison in
            // the run was true. Every comparison is still made; the run does not stop early on
            // true.
            val=vlt|vrt;
            // ipfnR is cleared after each combine, so it is false once a run ends, whereas the
            // single-comparison methods leave it true.
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          // One bool is stored per run, so the result cursor advances once per run while the right
          // cursor has advanced by rpnc for every comparison in it.
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Tests int left &lt;= right, where the right elements come from the bool array rf.b and are
    /// converted with ToInt. All three cursors step back by one per element, so inc1 plays no part,
    /// though inc2 and inc3 still supply the per-element and per-pass adjustments.
    /// </summary>
    internal static void ScexFn639 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          // Each bool is converted with ToInt before the int comparison; no tolerance is involved
          // in this test.
          vr=ToInt(rib[rp]);
          rp-=1;
          ipfnR=true;
          val=vl<=vr;
          zb[zp]=val;
          // The result moves backward like the operands, so with pcount1 of 4 a pass writes four
          // consecutive slots, starting at the current zp and ending three below it.
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn639: each stored bool is true when any of the 1+max(pcount0,1)
    /// comparisons of the fixed left element with successive right bools, read backward, satisfies
    /// &lt;=.
    /// </summary>
    internal static void ScexFn640 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ToInt(rib[rp]);
          rp-=1;
          ipfnR=true;
          val=vl<=vr;
          // As in ScexFn638, the body runs at least once, so there is an extra comparison even
          // when pcount0 is zero or negative.
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ToInt(rib[rp]);
            rp-=1;
            ipfnR=true;
            val=vl<=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Works like ScexFn639, but the right and result cursors step forward by inc1+1 per element
    /// while the left cursor still steps back by one.
    /// </summary>
    internal static void ScexFn641 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ToInt(rib[rp]);
          rp+=rpnc;
          ipfnR=true;
          // This is a plain int comparison, so equal values store true.
          val=vl<=vr;
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn641: it reads right bools forward by inc1+1 per comparison against one
    /// left value.
    /// </summary>
    internal static void ScexFn642 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ToInt(rib[rp]);
          rp+=rpnc;
          ipfnR=true;
          val=vl<=vr;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ToInt(rib[rp]);
            rp+=rpnc;
            ipfnR=true;
            val=vl<=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Int-to-int &lt;= test in which all three cursors step back by one per element.
    /// </summary>
    internal static void ScexFn643 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var ri=rf.i;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ri[rp];
          rp-=1;
          ipfnR=true;
          val=vl<=vr;
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn643. The right cursor moves back one per comparison, and the left
    /// cursor does not move at all within a pass.
    /// </summary>
    internal static void ScexFn644 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var ri=rf.i;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ri[rp];
          rp-=1;
          ipfnR=true;
          val=vl<=vr;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ri[rp];
            rp-=1;
            ipfnR=true;
            val=vl<=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Int-to-int &lt;= test in which right and result advance by inc1+1 per element and left steps
    /// back by one.
    /// </summary>
    internal static void ScexFn645 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var ri=rf.i;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ri[rp];
          rp+=rpnc;
          ipfnR=true;
          val=vl<=vr;
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn645. Per stored bool, the right cursor moves (1+max(pcount0,1))*rpnc
    /// and then rpnr; for example, pcount0 2, rpnc 1 and rpnr 0 give a move of 3.
    /// </summary>
    internal static void ScexFn646 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var ri=rf.i;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ri[rp];
          rp+=rpnc;
          ipfnR=true;
          val=vl<=vr;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ri[rp];
            rp+=rpnc;
            ipfnR=true;
            val=vl<=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Tests int left, converted to double, against double right and stores true where qctcomp's
    /// result is zero or negative, the complement of the test in ScexFn637. All cursors step back
    /// by one.
    /// </summary>
    internal static void ScexFn647 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      double vl;
      double vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=ToDouble(li[lp]);
          lp-=1;
          vr=rd[rp];
          rp-=1;
          ipfnR=true;
          // A zero result from qctcomp stores true here, where ScexFn637 stores false for it.
          val=Data.Num.qctcomp(vl,vr,qct)<=0;
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn647, with the right cursor moving back one per comparison against a
    /// fixed left value.
    /// </summary>
    internal static void ScexFn648 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      bool vlt;
      double vl;
      bool vrt;
      double vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=ToDouble(li[lp]);
          vr=rd[rp];
          rp-=1;
          ipfnR=true;
          val=Data.Num.qctcomp(vl,vr,qct)<=0;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=ToDouble(li[lp]);
            vr=rd[rp];
            rp-=1;
            ipfnR=true;
            val=Data.Num.qctcomp(vl,vr,qct)<=0;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Works like ScexFn647, but the right and result cursors move forward by inc1+1 per element
    /// while the left cursor moves back by one.
    /// </summary>
    internal static void ScexFn649 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      double vl;
      double vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=ToDouble(li[lp]);
          lp-=1;
          vr=rd[rp];
          rp+=rpnc;
          ipfnR=true;
          val=Data.Num.qctcomp(vl,vr,qct)<=0;
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn649, stepping the right cursor forward by inc1+1 for every comparison
    /// in the run.
    /// </summary>
    internal static void ScexFn650 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      double qct=apl.QuadCT;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rd=rf.d;
      var zb=z.b;
      bool vlt;
      double vl;
      bool vrt;
      double vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=ToDouble(li[lp]);
          vr=rd[rp];
          rp+=rpnc;
          ipfnR=true;
          val=Data.Num.qctcomp(vl,vr,qct)<=0;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=ToDouble(li[lp]);
            vr=rd[rp];
            rp+=rpnc;
            ipfnR=true;
            val=Data.Num.qctcomp(vl,vr,qct)<=0;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Compares int left against ToInt of right bools and stores left &gt;= right; all cursors step
    /// back by one per element.
    /// </summary>
    internal static void ScexFn651 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ToInt(rib[rp]);
          rp-=1;
          ipfnR=true;
          val=vl>=vr;
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn651: each stored bool is true if any comparison in its run has left
    /// &gt;= right.
    /// </summary>
    internal static void ScexFn652 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ToInt(rib[rp]);
          rp-=1;
          ipfnR=true;
          val=vl>=vr;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ToInt(rib[rp]);
            rp-=1;
            ipfnR=true;
            val=vl>=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp-=1;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Works like ScexFn651, but right and result step forward by inc1+1 while left steps back by
    /// one.
    /// </summary>
    internal static void ScexFn653 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ToInt(rib[rp]);
          rp+=rpnc;
          ipfnR=true;
          val=vl>=vr;
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// OR-run form of ScexFn653, reading right bools forward by inc1+1 per comparison.
    /// </summary>
    internal static void ScexFn654 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnc=rf.inc1+1;
      int zpnc=z.inc1+1;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var rib=rf.b;
      var zb=z.b;
      bool vlt;
      int vl;
      bool vrt;
      int vr;
      bool val,vrl;
      int i,j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          vr=ToInt(rib[rp]);
          rp+=rpnc;
          ipfnR=true;
          val=vl>=vr;
          for (i=state.pcount0;;) {
            vrl=val;
            vl=li[lp];
            vr=ToInt(rib[rp]);
            rp+=rpnc;
            ipfnR=true;
            val=vl>=vr;
            vlt=val;
            vrt=vrl;
            val=vlt|vrt;
            ipfnR=false;
            i-=1;
            if (i<=0) break;
          }
          zb[zp]=val;
          zp+=zpnc;
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }

    /// <summary>
    /// Int-to-int &gt;= test in which every cursor steps back by one per element.
    /// </summary>
    internal static void ScexFn655 (Core.Scex.ScexState state) {
      var apl=state.Apl;
      Core.ScexFcs l=state.lfcs;
      Core.ScexFcs rf=state.rfcs;
      Core.ScexFcs z=state.zfcs;
      int lp=l.px;
      int rp=rf.px;
      int zp=z.px;
      int rpnr=rf.inc2;
      int zpnr=z.inc2;
      int spar=l.inc3;
      int srar=rf.inc3;
      var li=l.i;
      var ri=rf.i;
      var zb=z.b;
      int vl,vr;
      bool val;
      int j;
      int rcIdx;
      ref var ipfnR=ref state.ipfnR;
      rcIdx=state.pcount2;
      for (;rcIdx>0;rcIdx--) {
        j=state.pcount1;
        for (;j>0;j--) {
          vl=li[lp];
          lp-=1;
          vr=ri[rp];
          rp-=1;
          ipfnR=true;
          val=vl>=vr;
          zb[zp]=val;
          zp-=1;
          // As in the other methods, returning here skips the px write-back below.
          if (apl.DATTN()) return;
          rp+=rpnr;
        }
        lp+=spar;
        rp+=srar;
        zp+=zpnr;
      }
      // Positions are saved only when both loops finish without an attention return.
      l.px=lp;
      rf.px=rp;
      z.px=zp;
    }
  }
}
