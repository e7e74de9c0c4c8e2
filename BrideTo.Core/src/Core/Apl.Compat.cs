namespace BrideTo.Core
{
    /// <summary>
    /// Apl: the 32-bit helper (A32) that serves the ⎕-names of earlier versions. When the helper
    /// stops, the damage is pending until the executor inflicts it on the tasks waiting for the
    /// helper; )WRESET clears it.
    /// </summary>
    public partial class Apl
    {
        internal APL32 A32 { get; private set; }
        public string AplA32CmdLineArgs { get; set; }
        internal bool IsA32Running => A32 != null;

        /// <summary>The helper for a request to it (⎕NI, ⎕WI, ⎕WCALL, ⎕IT, a native ⎕NA): started at the first one.</summary>
        internal APL32 StartA32() => A32 ??= new APL32(this);
        internal bool IsA32Damaged { get; private set; }
        internal bool IsA32DamagePending { get; private set; }

        /// <summary>⎕TT32: the time spent in the helper.</summary>
        internal long BrideTo32Time { get; set; }

        internal void SetA32Damage() => IsA32DamagePending = true;

        /// <summary>Ends, with an error, the waits of the tasks that wait for the helper.</summary>
        internal void InflictA32DamageOnTasks()
        {
            IsA32DamagePending = false;
            IsA32Damaged = true;
            for (AplExecTask task = Executor.ActiveTask; task != null; task = task.Next)
                if (task.IsWaiting && task.WhoIsBeingWaitedOn == Who.Apx)
                    Executor.EndWait(task.Sequence, new Aval("The 32-bit helper has stopped"), true);
        }

        internal void ClearA32Damage() => IsA32Damaged = IsA32DamagePending = false;

        /// <summary>)WRESET: stops the helper.</summary>
        internal void ResetA32()
        {
            A32?.Hub.Stop();
            A32 = null;
        }
    }
}
