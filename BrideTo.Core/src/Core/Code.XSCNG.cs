/*
 * Provides the codes of a generalized scan loop. Three initialize codes cover the last, a given or
 * the first axis; a loop step and an end code both use the loop's XLeader. The work itself is done
 * by the interpreter methods XSCNGI, XSCNGIA and XSCNGL. ScanState holds integer extents, indices
 * and offsets, and serializes them through both SerializationInfo and Ser under the same keys.
 */
using BrideTo.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using BrideTo.Data.Extensions;

namespace BrideTo.Core;

internal partial class Code
{
  /// <summary>
  /// All nine fields are integers written under their nameof keys, so renaming a field changes its
  /// saved key.
  /// </summary>
  [Serializable]
  [Ser]
  internal class ScanState : ISerializable
  {
    internal int n0;
    internal int n1;
    internal int n2;
    internal int i;
    internal int j;
    internal int k;
    internal int jj;
    internal int xs;
    internal int zs;
    internal ScanState() { }
    /// <summary>
    /// Restores the nine counters for the standard serialization path.
    /// </summary>
    protected ScanState(SerializationInfo info, StreamingContext context)
    {
      n0 = info.GetInt32(nameof(n0));
      n1 = info.GetInt32(nameof(n1));
      n2 = info.GetInt32(nameof(n2));
      i = info.GetInt32(nameof(i));
      j = info.GetInt32(nameof(j));
      k = info.GetInt32(nameof(k));
      jj = info.GetInt32(nameof(jj));
      xs = info.GetInt32(nameof(xs));
      zs = info.GetInt32(nameof(zs));
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue(nameof(n0), n0);
      info.AddValue(nameof(n1), n1);
      info.AddValue(nameof(n2), n2);
      info.AddValue(nameof(i), i);
      info.AddValue(nameof(j), j);
      info.AddValue(nameof(k), k);
      info.AddValue(nameof(jj), jj);
      info.AddValue(nameof(xs), xs);
      info.AddValue(nameof(zs), zs);
    }
		/// <summary>
		/// Reads the same nine keys that GetObjectData(Ser) writes, in the same order.
		/// </summary>
		internal ScanState(Ser ser){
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
			jj =
                ser.GetInt32(nameof(jj));
			xs =
                ser.GetInt32(nameof(xs));
			zs =
                ser.GetInt32(nameof(zs));
		}
		internal void GetObjectData(Ser ser){
			ser.AddValue(nameof(n0), n0);
			ser.AddValue(nameof(n1), n1);
			ser.AddValue(nameof(n2), n2);
			ser.AddValue(nameof(i), i);
			ser.AddValue(nameof(j), j);
			ser.AddValue(nameof(k), k);
			ser.AddValue(nameof(jj), jj);
			ser.AddValue(nameof(xs), xs);
			ser.AddValue(nameof(zs), zs);
		}
  }
}

internal partial class Code
{
  [DevStatus(X.XSCNGL, "CodeBy: Morgan", "Done")]
  internal class XSCNGL : JumpBase
  {
    internal XSCNGL(){}
    internal override void Exec(Apl apl)
    {
      // The loop step is handed to apl.XSCNGL, together with the XLeader this code targets.
      Debug.Assert(JumpTarget is XLeader, "XSCNGL has null JumpTarget");
      apl.XSCNGL(JumpTarget);
    }

    public override string ToString()
    {
      return "XSCNGL(" + JumpOffset + ") : Generalized Scan Loop";
    }

    internal override X X => X.XSCNGL;
  }
}

internal partial class Code
{
  [DevStatus(X.XSCNGE, "CodeBy: Morgan", "Done")]
  internal class XSCNGE : JumpBase
  {
    internal XSCNGE(){}
    internal override void Exec(Apl apl)
    {
      // This jump is unconditional: every pass returns to the XLeader at the loop head.
      Debug.Assert(JumpTarget is XLeader, "XSCNGE expected JumpTarget to be an XLeader");
      apl.CurrCode = JumpTarget;
    }

    public override string ToString()
    {
      return "XSCNGE(" + JumpOffset + ") : Generalized Scan End";
    }

    internal override X X => X.XSCNGE;
  }
}


internal partial class Code
{
  [DevStatus(X.XSCNGIL, "CodeBy: Morgan", "Done")]
  internal class XSCNGIL : Code
  {
    internal XSCNGIL() { }
    internal override void Exec(Apl apl)
    {
      var right = apl.Peek(); 
      // Rank minus one is the last axis; a scalar would give -1, so the axis is clamped to 0.
      var axis = right!.Rank-1;
      if (axis < 0)
        axis = 0;
      apl.XSCNGI(axis);
    }

    public override string ToString()
    {
      return "XSCNGIL : Generalized Scan Initialize for last axis";
    }

    internal override X X => X.XSCNGIL;
  }
}

internal partial class Code
{
  [DevStatus(X.XSCNGIA, "CodeBy: Morgan", "Done")]
  internal class XSCNGIA : Code
  {
    internal XSCNGIA()
    {
    }
    
    internal override void Exec(Apl apl)
    {
      // Unlike XREDGIA, no axis value is popped or converted here; everything is left to
      // apl.XSCNGIA.
      apl.XSCNGIA();
    }

    public override string ToString()
    {
      return "XSCNGIA : Generalized Scan Initialize for specified axis";
    }

    internal override X X => X.XSCNGIA;
  }
}

internal partial class Code
{
  [DevStatus(X.XSCNGIF, "CodeBy: Morgan", "Done")]
  internal class XSCNGIF : Code
  {
    internal XSCNGIF() { }
    internal override void Exec(Apl apl)
    {
      // The first axis is always 0 here, whatever the rank.
      apl.XSCNGI(0);
    }

    public override string ToString()
    {
      return "XSCNGIF : Generalized Scan Initialize for first axis";
    }

    internal override X X => X.XSCNGIF;
  }
}
