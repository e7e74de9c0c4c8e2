using AlbeTix.Common.Session;
using BrideTo.Data;
using Microsoft.Extensions.Logging;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// The APL-engine surface the ⎕CSE handlers call back into. An implementation
    /// is handed to ICseTools.Attach.
    /// </summary>
    public interface ICseAplHost
    {
        // The engine's session logger.
        ILogger Logger { get; }

        // The engine's system state.
        IAplSysState SysState { get; }

        // Normalizes the newlines in 'input' to 'newLine'.
        string NormalizeNewLine(string input, string newLine);

        // Evaluate 'expression' and wait; 'reason' describes the call on failure.
        Aval ExecuteAndWait(string expression, Func<string> reason, bool wantResult);

        // Call 'functionName' with a right argument only; 'reason' describes the
        // call on failure.
        void CallFunction(string functionName, Aval right, Func<string> reason);

        // Run 'work' so that APL callbacks are allowed while it runs.
        void RunAllowingCallbacks(Func<string> reason, Action work);

        // Split the rows of a character matrix 'charMatrix'.
        Aval SplitCharMatrix(Aval charMatrix);

        // Validates an APL name.
        string ValidateAplName(string name);
    }
}
