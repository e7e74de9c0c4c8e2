/*
 * Adapts an Apl instance to IExtContext by passing through its QuadIO and QuadCT values, comparing
 * doubles with QuadCT as the tolerance, and running expressions or waits on the interpreter while
 * the calling thread blocks until they finish.
 */
using System;
using System.Linq;

using BrideTo.Data;

namespace BrideTo.Core
{
  internal class ExtContext : IExtContext
  {
    internal ExtContext(Apl apl)
    {
      this.Apl = apl;
    }

    private Apl Apl { get; }

    public int QuadIO => this.Apl.QuadIO;

    public double QuadCT => this.Apl.QuadCT;

    public int Compare(double x, double y)
    {
      return Num.qctcomp(x, y, this.Apl.QuadCT);
    }

    public Aval Exec(string expression, string siCallback, string siCallout = null)
    {
      // Off the run-task thread, or with no callout label, the expression is queued on the
      // executor and waited on. On the run-task thread with a label, the expression is run from
      // inside Apl.Wait under that label.
      if ((siCallout is null) || this.Apl.Executor.RunTask.Thread != System.Threading.Thread.CurrentThread)
      {
        this.Apl.Executor.ExecAsync(expression, Who.Apx, Guid.NewGuid(), ExStepFlags.None, si => siCallback, () => { }).Wait();
      }
      else
      {
        this.Apl.Wait(Who.Interp, Who.Any, si => siCallout, () =>
        {
          this.Apl.ExecAsync(expression, Who.Apx, Guid.NewGuid(), ExStepFlags.None, si => siCallback, null).Wait();
        }, () => { });
      }

      return null;
    }

    /// <summary>
    /// The actions are wrapped in lambdas, so the delegates that Apl.Wait receives call whatever
    /// waitAction and cancelAction were passed.
    /// </summary>
    public void Wait(Action waitAction, Action cancelAction, string siCallout)
    {
      this.Apl.Wait(Who.Interp, Who.Any, si => siCallout, () => waitAction(), () => cancelAction());
    }
  }
}
