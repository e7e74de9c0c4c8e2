/*
 * Holds one function line's statement flags plus a breakpoint condition and action, and keeps
 * those flags consistent. IsBreak, IsTrace and IsBreakEnabled all change state through the Flags
 * setter. That setter lets Stop win over NoStop and clears the break strings once neither is set.
 * The object is written through either ISerializable or the Ser format, and both store the two
 * strings only when Stop is set. Clone shares the Default instance for lines without flags.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
  [Ser(8)]
  [Serializable()]
  public class FnLineInfo : ISerializable
  {
    /// <summary>
    /// When useDefault is true, Clone returns this same instance for every flagless line, so all
    /// such lines share it.
    /// </summary>
    public static readonly FnLineInfo Default = new FnLineInfo();


    private FnStmtFlags _Flags = FnStmtFlags.None;


    // the ISerializable constructor is called from deserializing the inline info.
    protected FnLineInfo(SerializationInfo info, StreamingContext context)
    {
      // Reset the property value using the GetValue method.
      _Flags = (FnStmtFlags)info.GetValue("Flags", typeof(FnStmtFlags));

      // Condition and action are present in the stream only for Stop lines. In every other case
      // they stay null, including disabled (NoStop) breakpoints.
      if (_Flags.HasFlag(FnStmtFlags.Stop))
      {
        // Reset the property value using the GetValue method.
        this.BreakCondition = info.GetString("BreakCondition");
        this.BreakAction = info.GetString("BreakAction");
      }
    }


    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("Flags", _Flags);

      if (_Flags.HasFlag(FnStmtFlags.Stop))
      {
        // Use the AddValue method to specify serialized values.
        info.AddValue("BreakCondition", this.BreakCondition);
        info.AddValue("BreakAction", this.BreakAction);
      }
    }


    internal FnLineInfo(Ser ser)
    {
      // Flags travel as a single byte in the Ser format, so only the low eight bits of the flag
      // value are kept.
      _Flags = (FnStmtFlags)(byte)ser.GetInt32("Flags");

      if (_Flags.HasFlag(FnStmtFlags.Stop))
      {
        this.BreakCondition = ser.GetString("BreakCondition");
        this.BreakAction = ser.GetString("BreakAction");
      }
    }

    internal void GetObjectData(Ser ser)
    {
      ser.AddInt32("Flags", (int)(byte)_Flags);

      if (_Flags.HasFlag(FnStmtFlags.Stop))
      {
        ser.AddValue("BreakCondition", this.BreakCondition);
        ser.AddValue("BreakAction", this.BreakAction);
      }
    }


    internal FnLineInfo()
    {
    }

    public FnLineInfo Clone(bool useDefault = true)
    {
      // Passing useDefault false forces a fresh instance even when no flags are set.
      if ((this.Flags == FnStmtFlags.None) && useDefault)
      {
        return Default;
      }

      var result = new FnLineInfo()
      {
        Flags = this.Flags
      };

      // Break strings are copied for enabled and disabled breakpoints alike, after the initializer
      // has run the Flags setter on the copy.
      if ((this.Flags & (FnStmtFlags.Stop | FnStmtFlags.NoStop)) != 0)
      {
        result.BreakCondition = BreakCondition;
        result.BreakAction = BreakAction;
      }

      return result;
    }

    public string BreakCondition { get; set; } = null;
    public string BreakAction    { get; set; } = null;

    public bool IsBreak
    {
      get => _Flags.HasFlag(FnStmtFlags.Stop);
      set
      {
        if (value)
        {
          // Setting a breakpoint keeps Trace, RegClosed and the Debug bits, adds Stop and drops
          // NoStop. For example, NoStop|Trace becomes Stop|Trace.
          this.Flags = FnStmtFlags.Stop | (_Flags & (FnStmtFlags.Stop | FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit));
        }
        else
        {
          // Clearing removes both Stop and NoStop, so the Flags setter has already reset the break
          // strings before the next lines.
          this.Flags = _Flags & (FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit);
          this.IsBreakEnabled = true;
          this.BreakCondition = null;
          this.BreakAction = null;
        }
      }
    }

    public bool IsTrace
    {
      get => _Flags.HasFlag(FnStmtFlags.Trace);
      set
      {
        var flags = _Flags;

        if (value)
        {
          flags |= FnStmtFlags.Trace;
        }
        else
        {
          // Clearing Trace keeps only the listed bits, so any flag not named here is dropped as
          // well.
          flags &= FnStmtFlags.Stop | FnStmtFlags.NoStop | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit;
        }

        // Skipping an unchanged value avoids rerunning the Flags setter and its clearing of break
        // data.
        if (flags != _Flags)
        {
          this.Flags = flags;
        }
      }
    }

    public bool IsBreakEnabled
    {
      get
      {
        // Enabled simply means NoStop is absent, so a line with no breakpoint at all also reports
        // true.
        return !Flags.HasFlag(FnStmtFlags.NoStop);
      }
      set
      {
        if (value)
        {
          if (Flags.HasFlag(FnStmtFlags.NoStop))
          {
            // Enabling swaps NoStop for Stop; condition and action survive because Stop stays set
            // during the assignment.
            Flags = (Flags & (FnStmtFlags.Stop | FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit)) | FnStmtFlags.Stop;
          }
        }
        else
        {
          if (Flags.HasFlag(FnStmtFlags.Stop))
          {
            // Disabling swaps Stop for NoStop. The break strings are kept because the Flags setter
            // clears them only when neither bit is set.
            Flags = (Flags & (FnStmtFlags.NoStop | FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit)) | FnStmtFlags.NoStop;
          }
        }
      }
    }

    public FnStmtFlags Flags
    {
      get
      {
        return _Flags;
      }
      set
      {
        _Flags = value;

        if (Flags.HasFlag(FnStmtFlags.Stop))
        {
          // With Stop present, NoStop and every unlisted bit are removed, so Stop|NoStop collapses
          // to Stop.
          _Flags &= FnStmtFlags.Stop | FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit;
        }
        else if (!Flags.HasFlag(FnStmtFlags.NoStop))
        {
          // Neither Stop nor NoStop remains, so the breakpoint data is reset. NoStop is already
          // absent, so IsBreakEnabled makes no change here.
          IsBreakEnabled = true;
          BreakCondition = null;
          BreakAction = null;
        }
      }
    }

    public override string ToString()
    {
      if (IsBreak)
      {
        var sb = new StringBuilder();

        if (IsBreakEnabled)
        {
          // Each part ends with a two-character "\r\r" separator. The enabled/disabled line is
          // always written, so the trim below never goes negative.
          sb.Append("Breakpoint is enabled.\r\r");
        }
        else
        {
          sb.Append("Breakpoint is disabled.\r\r");
        }

        if (!string.IsNullOrEmpty(BreakCondition))
        {
          sb.Append($"Condition: {BreakCondition}\r\r");
        }

        if (!string.IsNullOrEmpty(BreakAction))
        {
          sb.Append($"Action: {BreakAction}\r\r");
        }

        sb.Length -= 2;

        return sb.ToString();
      }
      // IsBreak checks only Stop, so disabled breakpoints also produce an empty string.
      return string.Empty;
    }
  }
}
