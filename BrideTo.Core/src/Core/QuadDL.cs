/*
 * Blocks for the requested number of seconds, measured in Stopwatch ticks, and returns the seconds
 * actually elapsed.
 */
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Threading;
using BrideTo.Data;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// Delay - forced wait until...
    /// ⎕DL
    /// </summary>
    [DevStatus(Q.DL, "CodeBy: Max", "Done", "TestBy: Kim")]
    internal static Aval DL(Apl apl, Aval avLeft, Aval avRight)
    {
      Debug.Assert(avLeft == null, "Quad.DL expected avLeft == null");
      long b = Stopwatch.GetTimestamp();      // baseline stopwatch count
      double dUserRequestedTimeInSeconds = avRight.GetDouble();
      long freq = Stopwatch.Frequency;      // stopwatch ticks per sec...
      // Capping the request at long.MaxValue/freq seconds keeps freq×seconds in long range. A zero
      // or negative request puts end at or before b, so the wait loop exits at once.
      double dLimitableSeconds = Convert.ToDouble(long.MaxValue / freq);
      long end = Math.Min(long.MaxValue, (long)(b + ((freq) * Math.Min(dUserRequestedTimeInSeconds, dLimitableSeconds))));
      bool cancel = false;

      // Polls once per millisecond. While A32 is running it also calls DoGiveDL on each pass. It
      // stops early once the cancel callback sets cancel or apl.callAsyncCancelled is set.
      apl.Wait(Who.Interp, Who.Any,
        _si => "<[\u2395DL]",
        () =>
        {
          while (Stopwatch.GetTimestamp() < end)
          {
            if (apl.IsA32Running)
            {
              if (cancel || apl.callAsyncCancelled) return;
              apl.Executor.DoGiveDL();
            }
            if (cancel || apl.callAsyncCancelled) return;
            Thread.Sleep(1);
          }
        }, () => { cancel = true; });

      // The result is the real elapsed time, so a cancelled delay returns less than was requested.
      double dResult = (Stopwatch.GetTimestamp() - b) / (double)freq;
      return new Aval(dResult);
    }
  }
}
