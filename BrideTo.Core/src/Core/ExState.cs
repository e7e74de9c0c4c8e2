/*
 * Holds execution-control state: flag sets for checking, stepping and stopping, a run flag, and
 * two position records (where a step started and which line range a run stops at).
 */
namespace BrideTo.Core
{
    internal class ExState
    {
        internal ExCheckFlags check;
        internal ExStepFlags step;
        internal bool IsRun;
        internal StepFrom stepfrom;
        internal RunTo runto;
        internal ExStopFlags stop;

        /// <summary>
        /// Each On/Off helper sets or clears only the given bits and leaves the other flags
        /// unchanged.
        /// </summary>
        internal void CheckOff(ExCheckFlags off) { check &= ~off; }
        internal void CheckOn(ExCheckFlags on) { check |= on; }
        internal void StepOff(ExStepFlags off) { step &= ~off; }
        internal void StepOn(ExStepFlags on) { step |= on; }
        internal void StopOff(ExStopFlags off) { stop &= ~off; }
        internal void StopOn(ExStopFlags on) { stop |= on; }

        internal struct RunTo
        {
            internal int siDepth;
            internal int line0;
            internal int line1;
        }
        internal struct StepFrom
        {
            internal int siDepth;
            internal int stmt;
            internal int line;
        }
    }
}
