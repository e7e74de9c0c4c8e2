/*
 * Comparison kernels that read int elements from lfcs.i and elements of rfcs, and write bool
 * results into zfcs.b. The right side is read from rfcs.b through Prim.ToInt, straight from
 * rfcs.i, or from rfcs.d as doubles. ScexFn580 to ScexFn590 test >= and ScexFn591 to ScexFn598
 * test ==. Each method starts at the three px positions, moves them by the inc fields inside loops
 * counted by pcount2 and pcount1, and writes the new positions back to px at the end. The
 * even-numbered forms compare one fixed left element with a run of right elements and fold the
 * comparisons into one result: with AND for >= and with OR for ==. After each result, apl.DATTN()
 * is polled, and a true answer ends the method at once.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
  /// <summary>
  /// Reducing &gt;= of one lfcs.i element against a descending run of rfcs.b elements, folded with
  /// AND into one zfcs.b value per inner pass. vr and vz move down one per read and per result, and
  /// vr also moves by rfcs.inc2 after each result. After each outer pass, vl, vr and vz move by
  /// lfcs.inc3, rfcs.inc3 and zfcs.inc2.
  /// </summary>
  internal static void ScexFn580(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var y1 = default(bool);
    var yl = default(int);
    var i1 = default(bool);
    var l1 = default(bool);
    // pcount2 counts outer passes and pcount1 counts results per pass. A value of zero or less
    // skips that loop. When only pcount1 is empty, each outer pass still applies its three
    // increments.
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        // vl never moves inside this loop, so the same left value meets every right element of the
        // run.
        rl = Li[vl];
        yl = Prim.ToInt(Rb[vr]);
        vr--;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          y1 = (rl >= yl);
          // The do-while runs at least once, so it reads max(pcount0, 1) more right elements after
          // the first. With pcount0 = 2 it reads vr, vr-1 and vr-2, and stores c2 && (c1 && c0).
          do
          {
            i1 = y1;
            rl = Li[vl];
            yl = Prim.ToInt(Rb[vr]);
            vr--;
            state.ipfnR = true;
            y1 = (rl >= yl);
            l1 = y1;
            r1 = i1;
            // ipfnR is raised before each comparison and lowered before each fold, so it is false
            // when the stored value is written.
            state.ipfnR = false;
            y1 = l1 && r1;
          } while (--o3 > 0);
          Zb[vz] = y1;
        }
        vz--;
        // A true DATTN returns before the px write-back. lfcs.px, rfcs.px and zfcs.px then keep
        // their entry values, while Zb already holds the results written so far.
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    // The advanced positions are written back only on a normal finish. The state then records the
    // elements this call consumed.
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise &gt;= with no reduction: each result compares one lfcs.i element with one rfcs.b
  /// element. vl moves down one per result, while vr and vz step by their cursor's inc1 + 1.
  /// </summary>
  internal static void ScexFn581(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    // inc1 + 1 is the per-element step. An inc1 of 0 steps forward one, an inc1 of -2 steps back
    // one, and an inc1 of -1 reads the same position again.
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var rl = default(int);
    var yl = default(int);
    var y1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        yl = Prim.ToInt(Rb[vr]);
        // vr moves twice per result: by ir here and by ir2 after the attention check. The net step
        // is rfcs.inc1 + 1 + rfcs.inc2 unless the method returns between the two moves.
        vr += ir;
        {
          state.ipfnR = true;
          y1 = (rl >= yl);
          Zb[vz] = y1;
        }
        // zfcs gets only inc1 + 1 per result; zfcs.inc2 is added once per outer pass.
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing &gt;= in the manner of ScexFn580, except that vr steps by rfcs.inc1 + 1 per right
  /// element and vz steps by zfcs.inc1 + 1 per result.
  /// </summary>
  internal static void ScexFn582(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var yl = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        yl = Prim.ToInt(Rb[vr]);
        // The first right element is consumed before the fold, so one result uses max(pcount0, 1)
        // + 1 right elements. With pcount0 = 3 and rfcs.inc1 = 0, vr advances 4 before ir2 is
        // added.
        vr += ir;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = (rl >= yl);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            yl = Prim.ToInt(Rb[vr]);
            vr += ir;
            state.ipfnR = true;
            yl1 = (rl >= yl);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            // Any false pair in the run makes the stored value false, and the value stays false
            // for the rest of the fold.
            yl1 = y1 && r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }

  /// <summary>
  /// Element-wise &gt;= of lfcs.i against rfcs.i, both read as int, with vl, vr and vz each walking
  /// down one per result.
  /// </summary>
  internal static void ScexFn583(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var rl = default(int);
    var rr = default(int);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Ri[vr];
        vr--;
        {
          state.ipfnR = true;
          // Plain int comparison with no tolerance, so equal values give true.
          r1 = rl >= rr;
          Zb[vz] = r1;
        }
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing &gt;= of a fixed lfcs.i element against a descending run of rfcs.i elements, folded
  /// with AND. Its cursor moves match ScexFn580.
  /// </summary>
  internal static void ScexFn584(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;

      while (ol1-- > 0)
      {
        rl = Li[vl];
        rr = Ri[vr];
        vr--;
#pragma warning disable IDE0059
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          y1 = rl >= rr;
          do
          {
            yl1 = y1;
            rl = Li[vl];
            rr = Ri[vr];
            vr--;
            state.ipfnR = true;
            y1 = rl >= rr;
            r1 = y1;
            // y1 is set back to the running result from yl1, so the following AND joins the new
            // comparison r1 with everything folded before it.
            y1 = yl1;
            state.ipfnR = false;
            y1 = r1 && y1;
          } while (--o3 > 0);
          Zb[vz] = y1;
        }
#pragma warning restore IDE0059
        // vz moves down one per result and is adjusted by zfcs.inc2 only after the inner pass.
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }

      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise int &gt;= using the stride scheme of ScexFn581. Per result, vl moves down one, vr
  /// moves by rfcs.inc1 + 1 and then rfcs.inc2, and vz moves by zfcs.inc1 + 1.
  /// </summary>
  internal static void ScexFn585(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var rl = default(int);
    var rr = default(int);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Ri[vr];
        vr += ir;
        {
          state.ipfnR = true;
          r1 = rl >= rr;
          Zb[vz] = r1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing int &gt;= with strided right and result cursors, like ScexFn582 but reading rfcs.i
  /// directly without conversion.
  /// </summary>
  internal static void ScexFn586(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        // vl is not moved inside the middle loop; it advances only by lfcs.inc3 once per outer
        // pass.
        rl = Li[vl];
        rr = Ri[vr];
        vr += ir;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = (rl >= rr);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            rr = Ri[vr];
            vr += ir;
            state.ipfnR = true;
            yl1 = (rl >= rr);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            yl1 = y1 && r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;

        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }

  internal static void ScexFn587(ScexState state)
  {
    var apl = state.Apl;
    // apl.QuadCT is read once at entry, so every comparison in this call uses that same value.
    var cct = apl.QuadCT;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rd = rfcs.d;
    var Zb = zfcs.b;
    var rl = default(double);
    var rr = default(double);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Prim.ToDouble(Li[vl]);
        vl--;
        rr = Rd[vr];
        vr--;
        {
          state.ipfnR = true;
          // The result is true when Num.qctcomp, given rl, rr and cct, returns zero or more.
          r1 = Num.qctcomp(rl, rr, cct) >= 0;
          Zb[vz] = r1;
        }
        vz--;
        if (apl.DATTN())
          return;

        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing form of ScexFn587: a fixed left element is compared through Num.qctcomp with a
  /// descending run of rfcs.d elements, and the comparisons are ANDed into one zfcs.b value.
  /// </summary>
  internal static void ScexFn588(ScexState state)
  {
    var apl = state.Apl;
    var cct = apl.QuadCT;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rd = rfcs.d;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(double);
    var rr = default(double);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Prim.ToDouble(Li[vl]);
        rr = Rd[vr];
        vr--;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = Num.qctcomp(rl, rr, cct) >= 0;
          do
          {
            o1 = yl1;
            rl = Prim.ToDouble(Li[vl]);
            rr = Rd[vr];
            vr--;
            state.ipfnR = true;
            yl1 = Num.qctcomp(rl, rr, cct) >= 0;
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            yl1 = y1 && r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz--;
        if (apl.DATTN())
          return;

        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise tolerant &gt;= of widened lfcs.i against rfcs.d, with vr and vz stepping by their
  /// inc1 + 1 as in ScexFn581.
  /// </summary>
  internal static void ScexFn589(ScexState state)
  {
    var apl = state.Apl;
    var cct = apl.QuadCT;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rd = rfcs.d;
    var Zb = zfcs.b;
    var rl = default(double);
    var rr = default(double);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Prim.ToDouble(Li[vl]);
        vl--;
        rr = Rd[vr];
        vr = vr + ir;
        {
          state.ipfnR = true;
          // As in ScexFn587, zero or more from Num.qctcomp counts as true.
          r1 = Num.qctcomp(rl, rr, cct) >= 0;
          Zb[vz] = r1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing tolerant &gt;= with strided right and result cursors. It folds max(pcount0, 1) + 1
  /// comparisons per result with AND.
  /// </summary>
  internal static void ScexFn590(ScexState state)
  {
    var apl = state.Apl;
    var cct = apl.QuadCT;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rd = rfcs.d;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(double);
    var rr = default(double);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Prim.ToDouble(Li[vl]);
        rr = Rd[vr];
        vr = vr + ir;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = Num.qctcomp(rl, rr, cct) >= 0;
          do
          {
            o1 = yl1;
            rl = Prim.ToDouble(Li[vl]);
            rr = Rd[vr];
            vr = vr + ir;
            state.ipfnR = true;
            yl1 = Num.qctcomp(rl, rr, cct) >= 0;
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            // With pcount0 = 1, two right elements are read, at vr and vr + rfcs.inc1 + 1, and the
            // stored value is c1 && c0.
            yl1 = y1 && r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;

        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }

  /// <summary>
  /// Element-wise == of lfcs.i against rfcs.b, using the same descending walk as ScexFn580's
  /// element-wise counterparts.
  /// </summary>
  internal static void ScexFn591(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var rl = default(int);
    var rr = default(int);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Prim.ToInt(Rb[vr]);
        vr--;
        {
          state.ipfnR = true;
          // Exact integer equality, applied after Prim.ToInt converts the rfcs.b element.
          r1 = rl == rr;
          Zb[vz] = r1;
        }
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing == of one fixed lfcs.i element against a descending run of rfcs.b elements. The
  /// comparisons are folded with OR, not AND.
  /// </summary>
  internal static void ScexFn592(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        rr = Prim.ToInt(Rb[vr]);
        vr--;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = (rl == rr);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            rr = Prim.ToInt(Rb[vr]);
            vr--;
            state.ipfnR = true;
            yl1 = (rl == rr);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            // Non-short-circuit OR makes the stored value true when any pair in the run is equal,
            // and false only when none is. With pcount0 = 1 it is c1 | c0.
            yl1 = y1 | r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise == of lfcs.i against converted rfcs.b, with vl moving down one and vr and vz
  /// stepping by their inc1 + 1.
  /// </summary>
  internal static void ScexFn593(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var rl = default(int);
    var rr = default(int);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Prim.ToInt(Rb[vr]);
        vr = vr + ir;
        {
          state.ipfnR = true;
          r1 = rl == rr;
          Zb[vz] = r1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing == with strided right and result cursors, folding with OR. max(pcount0, 1) + 1 right
  /// elements are used per result.
  /// </summary>
  internal static void ScexFn594(ScexState state)
  {
    var apl = state.Apl;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Rb = rfcs.b;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        rr = Prim.ToInt(Rb[vr]);
        vr = vr + ir;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = (rl == rr);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            rr = Prim.ToInt(Rb[vr]);
            vr = vr + ir;
            state.ipfnR = true;
            yl1 = (rl == rr);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            yl1 = y1 | r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        // The result cursor moves by zfcs.inc1 + 1 before the attention check, so an early return
        // has already stepped past the last value written.
        vz = vz + iz;

        if (apl.DATTN())
          return;

        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise == of lfcs.i against rfcs.i, with all three cursors walking down one per result.
  /// </summary>
  internal static void ScexFn595(ScexState state)
  {
    var apl = state.Apl;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var rl = default(int);
    var rr = default(int);
    var r1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Ri[vr];
        vr--;
        {
          state.ipfnR = true;
          // Both sides are already int, so no conversion happens before the test.
          r1 = rl == rr;
          Zb[vz] = r1;
        }
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing int == against a descending run of rfcs.i elements. The result is true if the fixed
  /// left value equals any element of the run.
  /// </summary>
  internal static void ScexFn596(ScexState state)
  {
    var apl = state.Apl;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc2;
    var iz = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        rr = Ri[vr];
        vr--;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          // The first comparison seeds the OR fold, so a match on the very first pair already
          // fixes the result as true.
          yl1 = (rl == rr);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            rr = Ri[vr];
            vr--;
            state.ipfnR = true;
            yl1 = (rl == rr);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            yl1 = y1 | r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz--;
        if (apl.DATTN())
          return;
        vr += ir;
      }
      vl += il;
      vr += i2;
      vz += iz;
    }

    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Element-wise int == with the stride scheme of ScexFn581: vl moves down one, vr moves by
  /// rfcs.inc1 + 1 and then rfcs.inc2, and vz moves by zfcs.inc1 + 1.
  /// </summary>
  internal static void ScexFn597(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        vl--;
        rr = Ri[vr];
        vr = vr + ir;
        {
          state.ipfnR = true;
          r1 = rl == rr;
          Zb[vz] = r1;
        }
        vz = vz + iz;
        if (apl.DATTN())
          return;
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }


  /// <summary>
  /// Reducing int == with strided right and result cursors, like ScexFn594 but reading rfcs.i
  /// directly.
  /// </summary>
  internal static void ScexFn598(ScexState state)
  {
    var apl = state.Apl;

    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var vl = lfcs.px;
    var vr = rfcs.px;
    var vz = zfcs.px;
    var ir = rfcs.inc1 + 1;
    var iz = zfcs.inc1 + 1;
    var ir2 = rfcs.inc2;
    var iz2 = zfcs.inc2;
    var il = lfcs.inc3;
    var i2 = rfcs.inc3;
    var Li = lfcs.i;
    var Ri = rfcs.i;
    var Zb = zfcs.b;
    var r1 = default(bool);
    var rl = default(int);
    var rr = default(int);
    var y1 = default(bool);
    var yl1 = default(bool);
    var o1 = default(bool);
    var il1 = state.pcount2;

    while (il1-- > 0)
    {
      var ol1 = state.pcount1;
      while (ol1-- > 0)
      {
        rl = Li[vl];
        rr = Ri[vr];
        vr = vr + ir;
        {
          var o3 = state.pcount0;
          state.ipfnR = true;
          yl1 = (rl == rr);
          do
          {
            o1 = yl1;
            rl = Li[vl];
            rr = Ri[vr];
            vr = vr + ir;
            state.ipfnR = true;
            yl1 = (rl == rr);
            y1 = yl1;
            r1 = o1;
            state.ipfnR = false;
            // OR fold: the running result stays true once any pair compares equal.
            yl1 = y1 | r1;
          } while (--o3 > 0);
          Zb[vz] = yl1;
        }
        vz = vz + iz;

        if (apl.DATTN())
          return;

        // ir2 is added only when DATTN is false, so the rfcs.inc2 move between results depends on
        // the check passing.
        vr += ir2;
      }
      vl += il;
      vr += i2;
      vz += iz2;
    }
    lfcs.px = vl;
    rfcs.px = vr;
    zfcs.px = vz;
  }
}
