using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

#pragma warning disable 1591  // ignore missing XML comments - IE, /// <summary>
#pragma warning disable 0649  // ignore field never assigned to 
#pragma warning disable 0169  // ignore field never used
#pragma warning disable 0162  // ignore unreached code 

namespace BrideTo.Data {
    /// <summary>Different kinds of session edits</summary>
    public enum SessionEditTypes {
        /// <summary>An edit happened in an unknown part of the session.</summary>
        Unknown = 0,
        /// <summary>A variable was edited.</summary>
        Variable,
        /// <summary>A function was edited.</summary>
        Function,
        /// <summary>A new function or variable is to be written; the function lines of an existing function are to be shown.</summary>
        NewFunction,
        NewVariable,
        FunctionLines,
        /// <summary>Other names for the two kinds, as the session options offer them.</summary>
        EditableVariable = Variable,
        EditableFunction = Function
    }
}
