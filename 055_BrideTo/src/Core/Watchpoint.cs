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
    }
}
