using System.Diagnostics;

namespace BrideTo
{
    /// <summary>
    /// Debug checks and event messages of the interpreter.
    /// </summary>
    public static class Log
    {
        /// <summary>Reports a broken expectation in debug builds.</summary>
        public static void Assert(bool condition, string message) => Debug.Assert(condition, message);

        /// <summary>Writes an event message; kind is its class, e.g. 'E' for an error.</summary>
        public static void Event(string message, char kind) => Trace.WriteLine(message, kind.ToString());
    }
}
