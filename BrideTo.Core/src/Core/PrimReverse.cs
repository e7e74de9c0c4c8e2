/*
 * Reverses an array along one axis, keeping its shape. The entry method resolves the axis from the
 * axis argument, the first-axis flag and the index origin, then hands off to a worker that returns
 * the argument itself when it holds at most one element. Reversal along the last axis goes to
 * RevLast, which walks each row backwards with index loops per element type or reverses packed
 * bits. Any other axis copies whole cells in reverse order through copy cursors.
 */
using BrideTo.Data;
using System;
using System.Diagnostics;

namespace BrideTo.Core
{
  // The shape property is untouched.
  // The element contents of z is to laid out in the same order, but then reversed.
  public partial class Prim
  {
    [DevStatus(MAF.ReverseAxis, "CodeBy: Devon", "Done")]
    internal static Aval Reverse(
      Apl apl,
      Aval rarg,
      Aval karg,
      bool first)
    {
      int axis = FetchAxis(rarg, karg, first, apl.QuadIO);
      return Reverse(rarg, axis);
    }
    [DevStatus(MNF.Reverse, "CodeBy: Devon", "Done")]
    [DevStatus(MNF.ReverseFirst, "CodeBy: Devon", "Done")]
    private static Aval Reverse(Aval rarg, int axis)
    {
      Aval z;
      DT type = rarg.Type;
      int rRank = rarg.Rank;
      int rNelm = rarg.Nelm;

      if (rNelm <= 1) {
        // No need for extra memory and no need to change the shape
        return rarg;
      }

      z = rarg.MakeLike();

      // rRank is at least 1 here
      var rShape = rarg.Shape;
      // Since rNelm exceeds 1 here, no dimension is zero, so coordlen is at least 1.
      int coordlen = rShape[axis];

      // The last axis has its own fast path.
      if (axis == rRank - 1) {
        RevLast(rarg, z, coordlen);
        return z;
      } else {
        int i;
        int prod1, prod2;

        int k;
        // prod1 becomes the size of one cell along the axis, the product of the later dimensions.
        // With k left equal to axis, prod2 is the size of one block spanning the whole axis. For
        // shape 2 3 4 on axis 1, prod1 is 4 and prod2 is 12.
        for(prod1 = 1, k = rRank - 1; k > axis; k--) {
          prod1 *= rShape[k];
        }
        prod2 = prod1 * rShape[k];

        CopyCs rcs = new CopyCs(rarg);
        rcs.count = prod1;
        rcs.scalext = false;


        CopyCs zcs = new CopyCs(z);

        CopyFns.CopyFn copy = CopyFns.For(type, type);

        // Negating prod1 lets the same value move the source cursor back and shrink the remaining
        // count; i is twice that step.
        prod1 = -prod1;
        i = 2 * prod1;

        rcs.Inc(prod1);  // move backwards by number of elements in one coordinate

        // bof starts one cell before the origin, so adding prod2 lands on the last cell of the
        // first block. In the 2 3 4 example, bof goes -4, then 8 for the first plane's last row,
        // then 20 for the second plane's.
        int bof = rcs.x;
        while (0 < rNelm) {
          rcs.x = bof;
          rcs.Inc(prod2);  // move to first element of array after the last coordinate
          bof = rcs.x;
          int j = coordlen;
          // Each of the coordlen copies moves one cell into z in order, so z receives the block's
          // cells last to first. rNelm falls by one cell each time, and the outer loop ends once
          // every element is accounted for: after two passes of 12 in the example.
          while (0 < j--) {
            copy(rcs, zcs);
            rcs.Inc(i);  // step back to the start of the previous coordinate
            rNelm += prod1;
          }
        }
      }

      // Only the cursor path reaches here; RevLast calls IpDemote itself for nested arrays.
      if (z.Type == DT.Aval) {
        z.IpDemote();
      }

      return z;
    }

    // Reverse along the last axis, coordlen elements at a time.
    internal static void RevLast(Aval r, Aval z, int coordlen)
    {
      System.Diagnostics.Debug.Assert(z.Type == r.Type, "Prim.RevLast called with mismatching types");

      // k counts the elements still to write and drops by one row length per pass.
      int k = z.Nelm;

      int len2 = coordlen + 1;
      int x1 = 0;
      int x2 = 0;
      int j;

      switch (z.Type) {
        case DT.Zc: {
            byte[] rset, zset;
            rset = r.ZcValues;
            zset = z.ZcValues;
            // For each row, x1 is moved to the row's last index and read backwards while x2 writes
            // forward. Afterwards x1 sits one before the row start, and adding len2 puts it at the
            // next row's start. With coordlen 3, the rows read 2 1 0 and then 5 4 3. The other
            // typed cases repeat this walk.
            while (k > 0) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.Char:
          {
            char[] rset, zset;
            rset = r.CharValues;
            zset = z.CharValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.Ucs: {
            uint[] rset, zset;
            rset = r.UcsValues;
            zset = z.UcsValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.String: {
            string[] rset, zset;
            rset = r.StringValues;
            zset = z.StringValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.Bool:
            // Bits are reversed on the packed bytes, given the row length and the row count k /
            // coordlen; the guard avoids dividing by zero for a zero-length axis.
            ReverseBits(
                r.BoolValues.PackedBytes, 
                z.BoolValues.PackedBytes, 
                coordlen, 
                coordlen > 0 ? k / coordlen : 0);
            break;
        case DT.Int: {
            int[] rset, zset;
            rset = r.IntValues;
            zset = z.IntValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.Double: {
            double[] rset, zset;
            rset = r.DoubleValues;
            zset = z.DoubleValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
          }
          break;
        case DT.Aval: {
            AvalArray rset, zset;
            rset = r.AvalValues;
            zset = z.AvalValues;
            while (0 < k) {
              x1 += coordlen;
              x1--;
              for (j = coordlen; 0 <= --j;) {
                zset[x2++] = rset[x1--];
              }
              k -= coordlen;
              x1 += len2;
            }
            // Nested results get IpDemote after filling, as on the cursor path.
            z.IpDemote();
          }
          break;
        default:
            // Unlisted element types raise SystemError naming the type.
            throw new SystemError("Prim.RevLast called on array type DT." + z.Type);
      }
    }
  }
}
