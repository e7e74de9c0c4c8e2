using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BrideTo.Data {
    /// <summary>
    /// The handler receives the payload by reference, so it may replace it, and must assign the
    /// result before returning, since the parameter is out.
    /// </summary>
    public delegate void AplWsEngineOnApl64EventHandler(int actionWho, ref object payload, out object result);

    /// <summary>Exposes a programmatic interface to the Dyalog APL WsEngine.</summary>
    public interface IAplWsEngine {
        /// <summary>Execute a command using the Expression Editor (even when visible==0).</summary>
        /// <param name="command">A command.</param>
        /// <returns>The result of executing the command.</returns>
        object Command(object command);

        /// <summary>Execute a Dyalog APL expression.</summary>
        /// <param name="expression">A string of APL code.</param>
        /// <returns>The result of executing the expression.</returns>
        object Exec(string expression);

        /// <summary>Call a User Defined Function like a zero-argument, one-argument, or two-argument niladic, monadic, or dyadic UDF.</summary>
        /// <param name="functionName">The name of the function.</param>
        /// <param name="argument">Optional right argument.</param>
        /// <param name="leftArgument">Optional left argument.</param>
        object Call(string functionName, object argument = null, object leftArgument = null);

        /// <summary>Call any system function or system command like Load, Save, Copy, Pick.</summary>
        /// <param name="functionName">The name of the system function.</param>
        /// <param name="argument">Optional right argument.</param>
        /// <param name="leftArgument">Optional left argument.</param>
        object SysCall(string functionName, object argument = null, object leftArgument = null);

        /// <summary>Get Value Of Variable Naming.</summary>
        /// <param name="variableName">The variable name.</param>
        /// <returns>The result of evaluating the variable</returns>
        object get_Variable(string variableName);

        /// <summary>Assignment To Variable Name.</summary>
        /// <param name="variableName">The variable name.</param>
        void set_Variable(string variableName, object value);


        /// <summary>Get Value Of System Variable Naming.</summary>
        /// <param name="variableName">The variable name.</param>
        /// <returns>The result of evaluating the variable</returns>
        object get_SysVariable(string variableName);

        /// <summary>Assignment To System Variable Name.</summary>
        /// <param name="variableName">The variable name.</param>
        void set_SysVariable(string variableName, object value);


        /// <summary>Execute a system command.</summary>
        /// <param name="command">A system command.</param>
        void SysCommand(string command);

        /// <summary>Ask whether APL can close.</summary>
        void CanClose();

        /// <summary>Gracefully close APL.</summary>
        void Close();

        /// <summary>Gets/sets the visibility of the Session window</summary>
        int Visible { get; set; }
        /// <summary>Sets whether APL releases its handle on dispose.</summary>
        bool ReleaseOnDispose { get; set; }
        /// <summary>Fires when APL calls out to C#.</summary>
        event AplWsEngineOnApl64EventHandler OnApl64;
    }
}
