/*
 * Implements generalized reduction as a loop of codes. An initialize code picks the last, a given
 * or the first axis and calls xredgic; XREDGL then steps through the argument, and XREDGE jumps
 * back to the loop's XLeader. The loop state is a RedgCon, carried as the Values of the stack item
 * just below the running value. The argument is viewed as n0 × n1 × n2 with the reduced axis in
 * the middle. Each cell is walked from its last element towards its first, and each finished cell
 * is stored into z.
 */
using BrideTo.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using BrideTo.Data.Extensions;

namespace BrideTo.Core;

internal partial class Code
{
  /// <summary>
  /// n0, n1 and n2 are the extents before, along and after the axis; i and k pick the cell, j
  /// counts down along the axis, and xs and zs are flat offsets into x and z.
  /// </summary>
  [Serializable]
  [Ser]
  internal class RedgCon : ISerializable
  {
    internal int n0;
    internal int n1;
    internal int n2;
    internal int i;
    internal int j;
    internal int k;
    internal int xs;
    internal int zs;
    internal Aval? x; // argument on right
    internal Aval? z; // generating result

    /// <summary>
    /// This path and the Ser path below use the same nameof key for every field.
    /// </summary>
    protected RedgCon(SerializationInfo info, StreamingContext context)
    {
      n0 = info.GetInt32(nameof(n0));
      n1 = info.GetInt32(nameof(n1));
      n2 = info.GetInt32(nameof(n2));
      i = info.GetInt32(nameof(i));
      j = info.GetInt32(nameof(j));
      k = info.GetInt32(nameof(k));
      xs = info.GetInt32(nameof(xs));
      zs = info.GetInt32(nameof(zs));
      x = info.GetAval(nameof(x));
      z = info.GetAval(nameof(z));
    }

    public void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      info.AddValue(nameof(n0), n0);
      info.AddValue(nameof(n1), n1);
      info.AddValue(nameof(n2), n2);
      info.AddValue(nameof(i), i);
      info.AddValue(nameof(j), j);
      info.AddValue(nameof(k), k);
      info.AddValue(nameof(xs), xs);
      info.AddValue(nameof(zs), zs);
      info.AddValue(nameof(x), x);
      info.AddValue(nameof(z), z);
    }

		internal RedgCon(Ser ser){
			n0 =
                ser.GetInt32(nameof(n0));
			n1 =
                ser.GetInt32(nameof(n1));
			n2 =
                ser.GetInt32(nameof(n2));
			i =
                ser.GetInt32(nameof(i));
			j =
                ser.GetInt32(nameof(j));
			k =
                ser.GetInt32(nameof(k));
			xs =
                ser.GetInt32(nameof(xs));
			zs =
                ser.GetInt32(nameof(zs));
			x =
                ser.GetAval(nameof(x));
			z =
                ser.GetAval(nameof(z));
		}
		internal void GetObjectData(Ser ser){
			ser.AddValue(nameof(n0), n0);
			ser.AddValue(nameof(n1), n1);
			ser.AddValue(nameof(n2), n2);
			ser.AddValue(nameof(i), i);
			ser.AddValue(nameof(j), j);
			ser.AddValue(nameof(k), k);
			ser.AddValue(nameof(xs), xs);
			ser.AddValue(nameof(zs), zs);
			ser.AddValue(nameof(x), x);
			ser.AddValue(nameof(z), z);
		}

    internal RedgCon(Aval x) => this.x = x;
  }
}

internal partial class Code
{
  [DevStatus(X.XREDGIL, "CodeBy: Morgan", "Done")]
  internal class XREDGIL : Code
  {
    internal XREDGIL(){}
    
    internal override void Exec(Apl apl)
    {
      // A scalar has rank 0, so the last axis is clamped to 0 rather than left at -1.
      var axis = apl.Peek()!.Rank - 1;
      if (axis < 0)
        axis = 0;
      xredgic(apl, axis);
    }

    public override string ToString()
    {
      return "XREDGIL : Generalized Reduction Initialize for last axis";
    }

    internal override X X => X.XREDGIL;
  }
}

internal partial class Code
{
  [DevStatus(X.XREDGIA, "CodeBy: Morgan", "Done")]
  internal class XREDGIA : Code
  {
    internal XREDGIA(){}
    
    internal override void Exec(Apl apl)
    {
      var axis = apl.PopKeep();
      try
      {
        var right = apl.Peek();
        // FetchAxis turns the popped axis value, read with ⎕IO, into an axis of the right
        // argument; the axis is released in finally even if this throws.
        var axisValue = Prim.FetchAxis(right, axis, null, apl.QuadIO);
        xredgic(apl, axisValue);
      }
      finally
      {
        axis?.ReleaseRef();
      }
    }

    public override string ToString()
    {
      return "XREDGIA : Generalized Reduction Initialize for specified axis";
    }

    internal override X X => X.XREDGIA;
  }
}

internal partial class Code
{
  [DevStatus(X.XREDGIF, "CodeBy: Morgan", "Done")]
  internal class XREDGIF : Code
  {
    internal XREDGIF(){}
    
    internal override void Exec(Apl apl)
    {
      xredgic(apl, 0);
    }

    public override string ToString()
    {
      return "XREDGIF : Generalized Reduction Initialize for first axis";
    }

    internal override X X => X.XREDGIF;
  }
}

internal partial class Code
{
  [DevStatus(X.XREDGL, "CodeBy: Morgan", "Done")]
  internal class XREDGL : JumpBase
  {
    internal XREDGL(){}
    
    internal override void Exec(Apl apl)
    {
      Debug.Assert(JumpTarget != null, "XREDGL has null JumpTarget");
      // The top slot holds the running value of the current cell, and the slot below it holds the
      // RedgCon.
      var zIx = apl.StackIndex;
      var cp = apl.Peek(zIx-1)?.Values as RedgCon;
      Debug.Assert(cp != null, "XREDGL expected: cp != null");
      var x = cp!.x;

      // j == -1 marks a finished cell: its value goes into z, its slot is emptied, and the
      // counters move to the next cell. After the last cell, both slots are popped, the demoted z
      // replaces the next item, and control jumps to the leader.
      if (cp!.j == -1)
      {
        cp.z!.UnPick(cp.zs, apl.Peek(zIx));
        apl.Replace(zIx, null);
        cp.k++;
        cp.xs++;
        cp.zs++;
        if (cp.k == cp.n2)
        {
          cp.k = 0;
          cp.i++;
          cp.xs += cp.n2 * (cp.n1 - 1);
          if (cp.i == cp.n0)
          {
            // All done
            apl.PopFree();
            apl.PopFree();
            apl.Replace(Aval.Demote(cp.z));
            Debug.Assert(JumpTarget is XLeader);
            apl.CurrCode = JumpTarget;
            return;
          }
        }

        // Example with n0=1, n1=3, n2=2: cell k=0 starts at xs=4 and takes x[4], x[2], then x[0],
        // leaving xs=-2. The step above makes it -1, and adding n1×n2 gives 5, the last element of
        // cell k=1.
        cp.j = cp.n1 - 1;
        cp.xs += cp.n1 * cp.n2;
      }

      // At the start of a cell, the last element along the axis becomes the running value, and the
      // element before it is pushed on top.
      if (cp.j == cp.n1 - 1)
      {
        apl.Replace(zIx, cp.x!.Pick(cp.xs));
        cp.j--;
        cp.xs -= cp.n2;
      }

      apl.Push(cp.x!.Pick(cp.xs));
      cp.j--;
      cp.xs -= cp.n2;
    }

    public override string ToString()
    {
      return "XREDGL(" + JumpOffset + ") : Generalized Reduction Loop";
    }

    internal override X X => X.XREDGL;
  }
}

internal partial class Code
{
  [DevStatus(X.XREDGE, "CodeBy: Morgan", "Done")]
  internal class XREDGE : JumpBase
  {
    internal XREDGE(){}
    
    internal override void Exec(Apl apl)
    {
      // This jump is unconditional: every pass returns to the XLeader at the loop head.
      Debug.Assert(JumpTarget is XLeader, "XREDGE JumpTarget isn't an XLeader");
      apl.CurrCode = JumpTarget;
    }

    public override string ToString()
    {
      return "XREDGE(" + JumpOffset + ") : Generalized Reduction End";
    }

    internal override X X => X.XREDGE;
  }
}
