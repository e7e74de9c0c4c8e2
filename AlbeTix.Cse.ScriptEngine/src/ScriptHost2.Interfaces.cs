using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Runtime.Loader;
using System.Threading.Tasks;

using System;
using System.Linq;
using System.Collections.Generic;

// C# Scripting NuGet references
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;


namespace AlbeTix.Cse.ScriptEngine
{
    /// <summary>
    /// This should only be used for event-handling.  That is
    /// when we recieve messages from WPF elements that we 
    /// want to convert into messages to the interpreter
    /// script, these should call MessageSink.
    /// 2026-03-31
    /// </summary>
    public delegate void CustomEventCallbackHandler(string objectName, string sourceEvent, params object[] eventData);
    /// <summary>
    /// The routed form passes event details as a two-dimensional object array, while the custom
    /// form takes a flat params list.
    /// </summary>
    public delegate void RoutedEventCallbackHandler(string objectName, string sourceEvent, string eventObjectName, object[,] eventData);
    
    
    /// <summary>
    /// This is the  interface that will be exposed to clients using this library.
    /// It ensures that only public methods actually use are exposed.  Allows us
    /// to add other functionality internally without worrying about backward
    /// compatibility.
    /// 2025-07-30
    /// </summary>
    public interface IScriptHost2
    {
        /// <summary>
        /// This executes a piece of codein C#.
        /// </summary>
        Task<IScriptHostResponse3> Execute(string script, bool isExecStmt = false);
        
        /// <summary>
        /// This executes a piece of code in C# and also makes
        /// replacements to it based on the rules employed by
        /// APL_EXEC 
        /// it is a bit flawed in that it doesn't correctly handle
        /// the cases where the replacement values are string constants
        /// inside of quoted strings, or if there are other replacement
        /// strings elsewhere.
        /// </summary>
        Task<IScriptHostResponse3> Execute(string script, bool isExecStmt = false, params object[] replacementValues);
        
        /// <summary>
        /// This allows C# script to be read from a file
        /// and executed.
        /// </summary>
        Task<IScriptHostResponse3> ExecuteFile(string path);
        
        /// <summary>
        /// Like every member here, this returns a response object rather than throwing, so callers
        /// test responseCode before reading responseData.
        /// </summary>
        IScriptHostResponse3 LoadAssembly(string assemblyName);

        
        /// <summary>
        /// This exposes the list of namespaces that are
        /// currently "using"-ed in the scripting environment.  
        /// </summary>
        IScriptHostResponse3 GetImportedNamespaces();


        /// <summary>
        /// This exposes the list of currently loaded assemblies
        /// and components, namespaces, etc. from C#.
        /// </summary>

        IScriptHostResponse3 GetReferences();


        /// <summary>
        /// This method is used to initialize the script engine
        /// and establish all the assemblies and namespaces
        /// that will be required for the typical desktop 5.0
        /// scripting session.  These include, importantly our
        /// assembly, System.Collections.*, System.Data.DataTable,
        /// System.Diagnostics.Debug, System.Linq, and some 
        /// hardcoded directories or standard GAC assemblies.
        /// This method should be extended in the future to
        /// include the ability to pass in other locations 
        /// and/or assembly names.
        /// </summary>
        Task<IScriptHostResponse3> InitializeScriptEngine(string[] references);

        
        /// <summary>
        /// This method is used to retrieve the value of 
        /// a variable or expression and return the string
        /// representation.  It can be used where just the name
        /// of a variable is passed, or an expression with
        /// "replacement strings" such as  {0}
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        Task<IScriptHostResponse3> GetValue(string varname);
        /// <summary>
        /// The replacement values fill placeholders such as {0} in varname before it is evaluated,
        /// as described for the overload above.
        /// </summary>
        Task<IScriptHostResponse3> GetValue(string varname,params object[] replacementValues);


        /// <summary>
        /// This method is used to set the value of a variable
        /// in the C# scripting environment.
        /// </summary>

        Task<IScriptHostResponse3> SetValue(string varname, object value);


        /// <summary>
        /// This returns the object type of the object.  This is
        /// useful for determining it's type for use in setting
        /// the value, etc.
        /// </summary>
        Task<IScriptHostResponse3> GetObjectType(string varname);


        /// <summary>
        /// This method returns a list of methods available
        /// for a certain variable/object.  It can be limited
        /// to just the static methods or instance methods
        /// based on flags.
        /// </summary>
        Task<IScriptHostResponse3> GetMethods(string varname, bool isStatic=false, bool isPrivate=false);

        /// <summary>
        /// This method returns a list of the available properties
        /// for a certain variable/object.  The flags limit the
        /// list to static or instance properties and also add
        /// the option to show private properties.
        /// </summary>
        Task<IScriptHostResponse3> GetProperties(string varname, bool isStatic=false, bool isPrivate=false);
        
        /// <summary>
        /// This exposes the list of events supported for 
        /// a certain object.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns>list of supported events on the object</returns>
        Task<IScriptHostResponse3> GetEvents(string varname);


        /// <summary>
        /// This Method Returns the List of properties as strings
        /// for a certain class name.
        /// This call allows a variable to be passed in, it will be evaluated to obtain the class name then 
        /// list the variables for that class.  Additional flags limit the
        /// list to static or instance properties and also add
        /// the option to show private properties.
        /// </summary>
        /// <param name="className"></param>
        /// <param name="isStatic"></param>
        /// <param name="isPrivate"></param>
        /// <returns></returns>
        Task<IScriptHostResponse3> GetVariables(string className, bool isStatic=false, bool isPrivate=false);

        /// <summary>
        /// This retrieves a list of dynamic variables and
        /// types from the current script session.
        /// </summary>
        Task<IScriptHostResponse3> GetSessionTypes();

        /// <summary>
        /// This will create a "router" such that any
        /// C# event which are built-in to a WPF or Windows Form element
        /// will send a message to the interpreter.  The interpreter will
        /// then send a "MessageEntry" to the .NET API interface.  
        /// Currently, you cannot add custom events using this, we will 
        /// need a separate design/logic for that.
        /// The other major limitation currently is that it does not  understand
        /// types or inheritance between the base event types and hence it
        /// needs an exact match between the event sent to C# and the type or
        /// parent event specified.  This is somewhat easy to work around,
        /// but must be done with more awareness.
        /// </summary>
        Task<IScriptHostResponse3> SetRoutedEvent(string varname, string eventname);
        /// <summary>
        /// This Removes a routed event connection between the C# event and
        /// the APL code.  See comments on SetRoutedEvent for more information.
        /// </summary>
        Task<IScriptHostResponse3> RemoveRoutedEvent(string varname, string eventname);
        /// <summary>
        /// This gets a list of all routed events registered on a particular objectt.
        /// </summary>
        Task<IScriptHostResponse3> GetRoutedEvents(string varname);

        /// <summary>
        /// Takes a name to resolve rather than a file path, unlike LoadAssembly.
        /// </summary>
        IScriptHostResponse3 LoadAssemblyByName(string assemblyName);

        /// <summary>
        /// version is optional and defaults to null, so callers may name a package without a
        /// version.
        /// </summary>
        IScriptHostResponse3 LoadNugetPackage(string packageName, string version=null);

        /// <summary>
        /// Returns the stored error as a response object instead of raising it.
        /// </summary>
        IScriptHostResponse3 GetLastError();

        /// <summary>
        /// Custom events travel through CustomEventCallback with their data as a flat params array,
        /// not the two-dimensional form used for routed events.
        /// </summary>
        Task<IScriptHostResponse3> SetCustomEvent(string varname, string eventname);

        Task<IScriptHostResponse3> RemoveCustomEvent(string varname, string eventname);


        /// <summary>
        /// This exposes a way to pass in the current version
        /// number of this Script Host library.
        /// </summary>
        /// <returns></returns>
        string Version
        {
            // Implementations can share this version string with the one on IScriptHostResponse3.
            get;
        }

        string GetVersionNumber();
        
        /// <summary>
        /// This sets a flag determining whether or not to track
        /// events generated by the WPF/GUI and fire events
        /// to the interpreter.  Note, the Interpreter will ignore
        /// these if it doesn't have a routed event registered.
        /// </summary>
        bool TrackEvents { get; set; }
        /// <summary>
        /// A method form of the TrackEvents setter for callers that invoke methods but cannot set
        /// properties; it returns a bool.
        /// </summary>
        bool _SetTrackEvents(bool flag);
        
        /// <summary>
        /// Replacement strings are kept as a two-dimensional string table.
        /// </summary>
        string[,] GetReplacementStrings();
        
        void SetReplacementStrings(string[,] values);
        
        /// <summary>
        /// This flag decides whether the table from SetReplacementStrings is applied at all.
        /// </summary>
        void SetUseReplacementStrings(bool flag);
        
        bool GetUseReplacementStrings();

        /// <summary>
        /// Ends the host session; the other members are not meant to be called after this.
        /// </summary>
        void Close();
    }
    
    
    public interface IScriptHostEvents2
    {
        /// <summary>
        /// An implementation receives each routed event together with its two-dimensional event
        /// data and passes it on to the interpreter.
        /// </summary>
        void RoutedEventCallback(string objectName, string sourceEvent, string eventObjectName, object[,] eventData);
        /// <summary>
        /// The same object, event and data arguments as CustomEventCallbackHandler, so a matching
        /// method can be handed over as that delegate.
        /// </summary>
        void CustomEventCallback(string objectName, string sourceEvent, params object[] eventData);
    }
    

    /// <summary>
    /// This is the response object returned from any call to our 
    /// Script Host library.  It mostly is self-explanatory.
    /// </summary>
    public interface IScriptHostResponse3
    {
        /// <summary>
        /// A special response code indicating whether an error, etc was found. 
        /// </summary>
        int responseCode { get; }

        /// <summary>
        /// This gets the data being submitted to the method.  
        /// </summary>
        object responseData { get; }

        /// <summary>
        /// This has the error message if an error occurs within this library.
        /// </summary>
        object errorData { get; }
        
        /// <summary>
        /// Callers check this before reading one of the array properties below.
        /// </summary>
        bool IsArray { get; }
        
        /// <summary>
        /// Declared as object although the implementation returns an object[], so callers cast the
        /// result themselves.
        /// </summary>
        object responseDataObjectArray { get; }
        
        int[] responseDataIntArray { get; }

        string[] responseDataStringArray { get; }

        string Version
        {
            get;
        }
        
        string GetVersionNumber();
    }
}
