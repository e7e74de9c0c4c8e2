using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// A debug watchpoint: when the variable is assigned and the expression is true, execution
    /// stops. Set by ⎕WATCHPOINTS and by the session's watchpoint dialog, which keeps them as XML.
    /// </summary>
    public class Watchpoint
    {
        public string VariableName { get; set; }
        public string ExecutableExpression { get; set; }
        public bool ActivateWatchpoint { get; set; }

        public Watchpoint()
        {
        }

        /// <summary>A row of ⎕WATCHPOINTS: the variable's name and the expression that tests it.</summary>
        internal Watchpoint(Apl apl, Aval name, Aval test)
        {
            VariableName = name.GetString().Trim();
            if (!apl.IsValidWatchName(VariableName))
                throw new DomainError($"Invalid watchpoint variable name '{VariableName}'");
            ExecutableExpression = test.GetString();
            ActivateWatchpoint = true;
        }

        internal Aval NameAval => Aval.MakeChars(VariableName);
        internal Aval TestAval => Aval.MakeChars(ExecutableExpression);

        /// <summary>
        /// Runs the test of watchpoints[index] after an assignment and takes its value: 1 stops
        /// execution after the assignment, as ⎕STOP stops a line (STOP_SI, the interpreter halts);
        /// otherwise the next test runs, and after the last execution goes on after the assignment.
        /// </summary>
        internal sealed class Check(List<Watchpoint> watchpoints, int index, Code assignment) : Code
        {
            /// <summary>Runs the test in a ⍎ frame that returns to this code.</summary>
            internal void Start(Apl apl)
            {
                apl.CurrCode = new XHALT { NextCode = this };
                apl.PushSi(SiType.FNEX, apl.ExecuteCache.GetCachedExecuteBlock(watchpoints[index].ExecutableExpression), SiFlags.SFNORM);
            }

            internal override void Exec(Apl apl)
            {
                // The value is not released: a test's scalar result may be one of the shared constants.
                Aval value = apl.PopKeep();
                bool stop = value?.Nelm == 1 && value.IsNum() && value.GetDouble() == 1;
                apl.CurrCode = assignment;
                if (stop)
                {
                    apl.Abend = E.STOP_SI;
                    apl.ExRunning = false;
                }
                else if (index + 1 < watchpoints.Count)
                    new Check(watchpoints, index + 1, assignment).Start(apl);
            }

            public override string ToString() => $"Watchpoint.Check({watchpoints[index].VariableName})";

            internal override X X => X.XHALT;
        }
    }
}
