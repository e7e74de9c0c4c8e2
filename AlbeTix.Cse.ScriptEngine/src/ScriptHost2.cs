/*
 * Runs a persistent C# scripting session for an external caller and reports each result as a
 * ScriptHostResponse2 whose response code is 0 on success or -1 on failure; failures also keep a
 * copy for GetLastError. InitializeScriptEngine builds a private assembly load context, registers
 * references, and runs an empty script with a ScriptHostObj instance as its globals. Later calls
 * continue that session with generated source text, so each submission sees the variables and
 * methods declared by earlier ones. Reflection queries, value transfer and event wiring all work
 * by emitting calls to helper members of the globals object, such as _GetVariables, _dataProxy or
 * _APLTrackEvents. Close clears the variables, unloads the load context and forces collections
 * until it is gone.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Microsoft.CodeAnalysis.Scripting.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
namespace AlbeTix.Cse.ScriptEngine {
    /// <summary>
    /// One instance owns one session. The engine, options, loader, load context and globals object
    /// are created together by InitializeScriptEngine and released together by Close, so they must
    /// be replaced as a set.
    /// </summary>
    public class ScriptHost2 : IScriptHost2
    {
        /// <summary>
        /// Most public methods treat a null value here as "not initialized" and return an error
        /// response without touching the session. Only InitializeScriptEngine assigns it, and only
        /// Close clears it.
        /// </summary>
        Microsoft.CodeAnalysis.Scripting.Script CsEngine;
        // The session state is kept on the globals object, so its helpers always see the newest state.
        Microsoft.CodeAnalysis.Scripting.ScriptState Session { get => hostobject?.HostSession; set { if (hostobject != null) hostobject.HostSession = value; } }
        /// <summary>
        /// Passed to CSharpScript.Create. AddScriptReference registers each referenced assembly on
        /// it, so the compiled script binds to the same Assembly instances the host loaded instead
        /// of loading its own copies. Close disposes it.
        /// </summary>
        Microsoft.CodeAnalysis.Scripting.Hosting.InteractiveAssemblyLoader AssemblyLoader;

        /// <summary>
        /// Every assembly loaded by path or by name goes through this context, so Close can unload
        /// all of them at once.
        /// </summary>
        ScriptAssemblyLoadContext scriptAssemblyLoadContext;
        /// <summary>
        /// A new resolver is installed on each initialization after the previous one is disposed,
        /// so at most one stays active per instance.
        /// </summary>
        HostAssemblyResolver hostAssemblyResolver;
        /// <summary>
        /// This is only a weak reference, so Close can poll whether the unloaded context has been
        /// collected without keeping the context alive itself.
        /// </summary>
        WeakReference assemblyLoaderWeakRef;


        /// <summary>
        /// The logger-only constructor sets this to false and the pid constructor sets it to true.
        /// </summary>
        public bool OverrideVersionCheck { get; set; }

        public Microsoft.CodeAnalysis.Scripting.ScriptOptions ScriptOptions { get; private set; }

        public Microsoft.Extensions.Logging.ILogger Logger { get; }
        /// <summary>
        /// Records each assembly already added to ScriptOptions. AddScriptReference uses the result
        /// of Add to skip repeats, and DuplicatedScriptAssemblies reads the simple names from it.
        /// It is cleared on initialization and on Close.
        /// </summary>
        private readonly HashSet<Assembly> _scriptReferences = new HashSet<Assembly>();

        /// <summary>
        /// This is the globals instance of the session. Roslyn exposes the public members of the
        /// globals type as top-level names in script code, which is how the generated submissions
        /// reach _dataProxy and the _Get… helpers.
        /// </summary>
        ScriptHostObj hostobject;
        string _eventSource;
        string _eventLog;


        /// <summary>
        /// Holds only copies made by CopyLastError, so later edits to a response already returned
        /// do not change it. Successful calls never reset it.
        /// </summary>
        private ScriptHostResponse2 _lastError = null;
        /// <summary>
        /// Incremented before each handler is generated, which makes every generated method name
        /// unique within the session. Routed and custom handlers share this counter. For example, a
        /// third attachment declares either _APLEvent_3 or _APLCustomEvent_3, never both.
        /// </summary>
        int _cseGlobalEvtCnt;
        // The handler methods attached per "object.event", so that removal detaches them by name.
        Dictionary<string, List<string>> _attachedHandlers = new Dictionary<string, List<string>>();

        /// <summary>
        /// Package versions already loaded, keyed case-insensitively. This field, the two below and
        /// the in-progress set are passed together to the package loader on the globals object on
        /// every LoadNugetPackage call.
        /// </summary>
        Dictionary<string, NuGet.Versioning.NuGetVersion> _loadedPackages = new Dictionary<string, NuGet.Versioning.NuGetVersion>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Assemblies brought in by package loading, keyed case-insensitively.
        /// InitializeScriptEngine clears this together with the loaded-package map.
        /// </summary>
        Dictionary<string, Assembly> _loadedAssemblies = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Package names currently being loaded. This set is shared with the package loader along
        /// with the two maps above.
        /// </summary>
        HashSet<string> _packagesBeingLoaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A composite format string: {0} is the object name, {1} the event name and {2} the
        /// counter, and doubled braces become literal braces. The generated method stores the event
        /// argument in _cseEvt under a key such as "cseEvt_7" only while OnRoutedEventCallback
        /// runs, and the finally block removes it. The callback can therefore look the argument up
        /// by that name only during the call.
        /// </summary>
        const string _eventTemplateFunction = @"
        public void _APLEvent_{2}(object sender, object e)
        {{
            if (_myHost2.TrackEvents)
            {{
                _myHost2.LogInfo(string.Format(""Event Fired for object {{0}}. Event : {{1}}"", ""{0}"", ""{1}""));
            }}
            // Create the object event name and store for future use.
            // However, the object is cleanup after the event handler finishes
            string eventObjectName = string.Empty;
            _cseevtcnt++;
            eventObjectName = ""cseEvt_"" + _cseevtcnt.ToString(""0"");
            _cseEvt[eventObjectName] = e;
            object[,] eventDataValues = GetEventDataValues(e);
            try
            {{
               _myHost2.OnRoutedEventCallback(""{0}"", ""{1}"", eventObjectName, eventDataValues);
            }}
            finally
            {{
                _cseEvt.Remove(eventObjectName);
            }}
        }}
";
        /// <summary>
        /// Custom handlers take the event's own parameter list, inserted at {3}. They forward the
        /// parameter names, inserted at {4} each after a comma, to OnCustomEventCallback as its
        /// params array.
        /// </summary>
        const string _eventCustomTemplateFunction = @"
        public void _APLCustomEvent_{2}({3})
        {{
            if (_myHost2.TrackEvents)
            {{
                _myHost2.LogInfo( string.Format(""Custom Event Fired for object {{0}}. Event : {{1}}"", ""{0}"", ""{1}""));
            }}
            // Create the object event name and store for future use.
            // However, the object is cleanup after the event handler finishes
            
            try
            {{
               _myHost2.OnCustomEventCallback(""{0}"", ""{1}""{4});
            }}
            finally
            {{
               // _cseEvt.Remove(eventObjectName);
            }}
        }}
";
        /// <summary>
        /// Replacement strings are applied only when this flag is set and Execute is called with
        /// isExecStmt true.
        /// </summary>
        bool _useReplacementStrings;
        /// <summary>
        /// A two-column table: column 0 holds the search text and column 1 its replacement. Rows
        /// are applied in order, so a later row sees the output of earlier ones.
        /// </summary>
        string[,] _replacementStrings;

        /// <summary>
        /// Raised by OnRoutedEventCallback, which the generated handler methods call from inside
        /// the script session.
        /// </summary>
        public event RoutedEventCallbackHandler RoutedEventCallback;
        /// <summary>
        /// Raised by OnCustomEventCallback with the custom handler's own parameter values.
        /// </summary>
        public event CustomEventCallbackHandler CustomEventCallback;


        /// <summary>
        /// Only sets defaults. The instance cannot run scripts until InitializeScriptEngine
        /// succeeds, because CsEngine stays null until then.
        /// </summary>
        public ScriptHost2(Microsoft.Extensions.Logging.ILogger logger)
        {
            Logger = logger;
            TrackEvents = false;
            _eventLog = "Application";
            _eventSource = "AlbeTix.CSScriptEngine";
            _lastError = new ScriptHostResponse2();
            _cseGlobalEvtCnt = 0;
            _useReplacementStrings = false;
            // An empty 0×0 table makes the replacement loop in Execute run zero times, even if the
            // flag is later switched on without setting a table.
            _replacementStrings = new string[0, 0];
            OverrideVersionCheck = false;
        }
        public ScriptHost2(string pid, Microsoft.Extensions.Logging.ILogger logger)
        {
            // The constructor throws unless pid equals this constant exactly, using an ordinal,
            // case-sensitive comparison. The check happens before any field is set. On a match,
            // the constructor differs from the logger-only one only in setting
            // OverrideVersionCheck to true.
            if (!String.Equals(pid, "{DBEA9A93-40E6-47A6-AE86-70F908DFFB32}", StringComparison.Ordinal)) //pid don't match
                throw new Exception("The AlbeTix.CSScriptEngine requires APL+Win v14 or greater!");
            Logger = logger;
            TrackEvents = false;
            _eventLog = "Application";
            _eventSource = "AlbeTix.CSScriptEngine";
            _lastError = new ScriptHostResponse2();
            _cseGlobalEvtCnt = 0;
            _useReplacementStrings = false;
            _replacementStrings = new string[0, 0];
            OverrideVersionCheck = true;
        }

        /// <summary>
        /// This is the routed-event entry point used by the generated _APLEvent_ methods. It is
        /// virtual, so a subclass can intercept it. With no subscribers the null-conditional invoke
        /// does nothing.
        /// </summary>
        public virtual void OnRoutedEventCallback(string objectName, string sourceEvent, string eventObjectName, object[,] eventData)
        {
            if (TrackEvents)
                Logger.LogInformation("Event fired. Event name: " + sourceEvent + ", Object: " + objectName);

            RoutedEventCallback?.Invoke(objectName, sourceEvent, eventObjectName, eventData);
        }

        /// <summary>
        /// The args array holds the parameter values of the generated custom handler in declaration
        /// order. For a handler with no parameters it is empty.
        /// </summary>
        public virtual void OnCustomEventCallback(string objectName, string sourceEvent, params object[] args)
        {
            if (TrackEvents)
                Logger.LogInformation("Custom Event fired: " + sourceEvent);

            CustomEventCallback?.Invoke(objectName, sourceEvent, args);
        }
        //This business logic it's for load the CSScriptEngine (Roslyn Script Engine) for to use in APL
        public async Task<IScriptHostResponse3> InitializeScriptEngine(string[] references)
        {
            // The method can be called again on a live instance. It drops the previous references,
            // packages and resolver and builds a fresh load context and globals object, so
            // variables from the earlier session are no longer reachable.
            var shr = new ScriptHostResponse2();

            // The ⎕CSE component is being unloaded. Do not install the assembly
            // resolver or build a new load context: nothing would ever uninstall
            // the resolver.
            string unsupportedReason = HostAssemblyResolver.UnsupportedContextReason(HostAssemblyResolver.ComponentContext);
            if (unsupportedReason != null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = unsupportedReason;
                _lastError = CopyLastError(shr);
                return shr;
            }

            // Disposing before Install keeps only one resolver active when the engine is
            // re-initialized. On the first call the field is null and nothing happens.
            hostAssemblyResolver?.Dispose();
            // References collected for the previous load context are dropped. A new context is
            // built next, and the old assemblies must not be registered again or reported as
            // duplicates. The packages loaded before are forgotten too, so that loading one again
            // references it in the new session.
            _scriptReferences.Clear();
            _loadedPackages.Clear();
            _loadedAssemblies.Clear();
            // The new load context receives the resolver and the component path from
            // ComponentAssemblyPath. The weak reference below points at this context, which is the
            // one Close later waits to see collected.
            hostAssemblyResolver = HostAssemblyResolver.Install();
            scriptAssemblyLoadContext = new ScriptAssemblyLoadContext(hostAssemblyResolver, ComponentAssemblyPath());
            assemblyLoaderWeakRef = new WeakReference(scriptAssemblyLoadContext);

            try
            {
                // A fresh globals object means the new session starts with none of the previous
                // session's variables or helper state.
                hostobject = new ScriptHostObj();
                AssemblyLoader = new InteractiveAssemblyLoader(null);
                ScriptOptions = ScriptOptions.Default;
                // ScriptOptions is immutable. Each AddScriptReference call below replaces it with
                // a new instance, so this baseline must be set before any reference is added.
                ScriptOptions = ScriptOptions.WithWarningLevel(4).WithLanguageVersion(LanguageVersion.Preview);
                // References are loaded by assembly name through the load context. The method
                // returns at the first failing name before the script is created, and assemblies
                // loaded before that failure stay loaded. A null array throws inside the try block
                // and is reported with the INIT_14 prefix.
                foreach (String s in references)
                {
                    var resp = TryLoadAssembly(s, true);
                    if (resp.responseCode != 0)
                    {
                        shr = (ScriptHostResponse2)resp;
                        return shr;
                    }
                }
                // The interface assembly and this component's assembly are referenced so script
                // code can compile against the globals type and host types. Both must be added
                // before CSharpScript.Create, which captures the options passed to it.
                AddScriptReference(typeof(IScriptHost2).Assembly);
                AddScriptReference(GetType().Assembly);
                // An empty script with ScriptHostObj as its globals type forms the root of the
                // session. Every later ContinueWithAsync builds on the state this produces.
                hostobject.HostCsEngine = CsEngine = CSharpScript.Create(string.Empty, ScriptOptions, typeof(ScriptHostObj), AssemblyLoader);
                // Running with hostobject as the globals instance produces the root state. It is
                // stored on the globals object, which is also where the Session property reads and
                // writes.
                var state = hostobject.HostSession = Session = await hostobject.HostCsEngine.RunAsync(hostobject);
                hostobject.ScriptOptions = ScriptOptions;
                hostobject.AssemblyLoader = AssemblyLoader;
                // The globals object gets the options, the loader and a back-reference to this
                // host only after the root run, so helpers that use them are available to later
                // submissions.
                hostobject.MyHost2 = this;

                shr.ResponseCode = 0;
                // On success ResponseData is the number 1.
                shr.ResponseData = 1;
                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                // The message and stack trace are followed by the duplicate-assembly explanation
                // when the exception chain shows a type-identity failure.
                shr.ErrorData = "INIT_14: " + ex.Message + "-" + ex.StackTrace + DuplicateAssemblyDiagnosis(ex);
                _lastError = CopyLastError(shr);
                return shr;
            }
        }

        /// <summary>
        /// Assembly.Location is empty for an assembly that was not loaded from a file, so the
        /// current working directory is used instead.
        /// </summary>
        private static String ComponentAssemblyPath()
        {
            var location = typeof(ScriptHost2).Assembly.Location;
            return !String.IsNullOrEmpty(location) ? location : Environment.CurrentDirectory;
        }

        /// <summary>
        /// The method returns without changes for null or for an assembly already in
        /// _scriptReferences, so repeated calls are harmless. Assemblies loaded from bytes have no
        /// file to reference, so TryLoadAssembly passes metadata built from the same bytes.
        /// Otherwise the reference is created from the Assembly itself.
        /// </summary>
        private void AddScriptReference(Assembly assembly, MetadataReference metadata = null)
        {
            if (assembly is null || !_scriptReferences.Add(assembly))
                return;

            AssemblyLoader.RegisterDependency(assembly);
            ScriptOptions = metadata is null ? ScriptOptions.AddReferences(assembly) : ScriptOptions.AddReferences(metadata);
        }

        /// <summary>
        /// The copy always has code -1 and keeps only ErrorData, so the error's response data is
        /// not retained.
        /// </summary>
        private ScriptHostResponse2 CopyLastError(ScriptHostResponse2 shr)
        {
            return new ScriptHostResponse2() { ResponseCode = -1, ErrorData = shr.ErrorData };
        }

        /// <summary>
        /// The script is a composite format string, so literal braces must be doubled. For example,
        /// "var x = {0};" with 5 becomes "var x = 5;", while a script holding "{ }" with no
        /// doubling throws FormatException, which is returned as an error before anything runs.
        /// </summary>
        public async Task<IScriptHostResponse3> Execute(string script, bool isExecStmt = false, params object[] replacementValues)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();
            try
            {
                script = string.Format(script, replacementValues);
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = this.FullErrorMessage(ex);
                _lastError = CopyLastError(shr);

                return shr;
            }

            // The formatted text then goes through the normal path, including replacement strings
            // when isExecStmt is true.
            return await Execute(script, isExecStmt);
        }

        public async Task<IScriptHostResponse3> Execute(string script, bool isExecStmt = false)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);

                return shr;
            }

            // Each row is a plain String.Replace, which is ordinal and case-sensitive. For
            // example, the row ("PI", "3.14") turns "r = PI*2" into "r = 3.14*2". An empty search
            // text, a null table or a table with fewer than two columns throws and is reported as
            // "ERROR Replacing Strings".
            if ((isExecStmt == true) && (_useReplacementStrings == true))
            {
                try
                {
                    for (int i = 0; i < _replacementStrings.GetLength(0); i++)
                    {
                        script = script.Replace(_replacementStrings[i, 0], _replacementStrings[i, 1]);
                    }
                }
                catch (Exception ex)
                {
                    shr.ResponseCode = -1;
                    shr.ErrorData = "ERROR Replacing Strings: " + ex.Message;
                    _lastError = CopyLastError(shr);
                    return shr;
                }
            }


            try
            {
                // Session is reassigned only when the submission completes. A compile error or a
                // runtime exception leaves the previous state in place, so variables declared
                // earlier survive a failing statement.
                Session = await Session.ContinueWithAsync(script, ScriptOptions);
                // ReturnValue is the value of a final expression without a semicolon, for example
                // 3 for "1+2", and null for statements such as "var a = 1;".
                shr.ResponseData = Session.ReturnValue;

                shr.ResponseCode = 0;
                return shr;
            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException ex)
            {
                shr.ResponseCode = -1;
                // Each diagnostic goes on its own line in its ToString form, which includes the
                // location and the error id.
                shr.ErrorData = String.Join(Environment.NewLine, ex.Diagnostics);
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(shr);
                return shr;
            }
        }
        /// <summary>
        /// The whole file is compiled as a single submission, so its declarations become part of
        /// the session. ResponseData is an empty string whatever the script returns, and read
        /// errors such as a missing file reach the general catch.
        /// </summary>
        public async Task<IScriptHostResponse3> ExecuteFile(string path)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);

                return shr;
            }


            try
            {
                // File.ReadAllText detects a byte-order mark and otherwise reads the file as
                // UTF-8.
                var script = File.ReadAllText(path);


                Session = await Session.ContinueWithAsync(script, ScriptOptions);

                shr.ResponseCode = 0;
                shr.ResponseData = string.Empty;
                return shr;
            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = String.Join(Environment.NewLine, ex.Diagnostics);
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(shr);
                return shr;
            }

        }
        /// <summary>
        /// Takes a file path. The assembly is read as bytes into the script load context and
        /// described as "Name=…, Version=…, Culture=…, PublicKey token=…". A null or empty token
        /// yields an empty token field, and an eight-byte token yields eight hyphen-separated hex
        /// pairs.
        /// </summary>
        public IScriptHostResponse3 LoadAssembly(string assemblyPath)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();


            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);

                return shr;
            }

            // Without the partial-name flag, TryLoadAssembly treats the argument as a file path.
            var result = TryLoadAssembly(assemblyPath);

            // The failure response is returned as is. TryLoadAssembly has already stored it as the
            // last error.
            if (result.responseCode != 0)
            {
                return result;
            }

            // On success, TryLoadAssembly puts the loaded Assembly itself in the response data.
            Assembly assembly = (Assembly)result.responseData;

            AssemblyName assemblyName = assembly.GetName();

            shr.ResponseData = $"Name={assemblyName.Name}, Version={assemblyName.Version}, Culture={assemblyName.CultureInfo?.Name}, PublicKey token={BitConverter.ToString(assemblyName.GetPublicKeyToken() ?? Array.Empty<byte>())}";
            shr.ResponseCode = 0;
            return shr;
        }

        /// <summary>
        /// Takes an assembly display name such as a simple name or a full name with version. It is
        /// resolved through the script load context and subject to the System.Windows check in
        /// ThrowIfForbiddenAssembly.
        /// </summary>
        public IScriptHostResponse3 LoadAssemblyByName(string assemblyName)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);

                return shr;
            }

            var result = TryLoadAssembly(assemblyName, true);

            if (result.responseCode != 0)
            {
                return result;
            }

            Assembly assembly = (Assembly)result.responseData;

            AssemblyName assemblyNameInfo = assembly.GetName();

            shr.ResponseData = $"Name={assemblyNameInfo.Name}, Version={assemblyNameInfo.Version}, Culture={assemblyNameInfo.CultureInfo?.Name}, PublicKey token={BitConverter.ToString(assemblyNameInfo.GetPublicKeyToken() ?? Array.Empty<byte>())}";
            shr.ResponseCode = 0;
            return shr;
        }
        /// <summary>
        /// The globals object's loader resolves the package and its dependencies using the three
        /// shared collections. Every assembly it returns is added as a script reference, and only
        /// the first is described. An empty result still reports success without setting
        /// ResponseData.
        /// </summary>
        public IScriptHostResponse3 LoadNugetPackage(string packageName, string version = null)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);
                return shr;
            }

            try
            {
                var loaded = hostobject._LoadNugetPackageWithDependencies(packageName, version, _loadedPackages, _loadedAssemblies, _packagesBeingLoaded);
                foreach (var assembly in loaded)
                {
                    AddScriptReference(assembly);
                }

                Assembly firstAssembly = loaded.FirstOrDefault();
                if (firstAssembly != null)
                {
                    AssemblyName assemblyNameInfo = firstAssembly.GetName();
                    shr.ResponseData = $"Name={assemblyNameInfo.Name}, Version={assemblyNameInfo.Version}, Culture={assemblyNameInfo.CultureInfo?.Name}, PublicKey token={BitConverter.ToString(assemblyNameInfo.GetPublicKeyToken() ?? Array.Empty<byte>())}";
                }

                shr.ResponseCode = 0;
                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(shr);
                return shr;
            }
        }

        /// <summary>
        /// Two paths: with usePartialName the argument is an assembly name loaded through the load
        /// context, otherwise it is a file path read as bytes. Both add the result as a script
        /// reference and return the Assembly in ResponseData. Every handler below stores the error
        /// and appends the exception's full text.
        /// </summary>
        private IScriptHostResponse3 TryLoadAssembly(string assemblyName, bool usePartialName = false)
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            try
            {
                if (usePartialName)
                {
                    // Load assembly by name (NuGet or IL file scenario) while keeping isolation.
                    var assemblyNameObj = new AssemblyName(assemblyName);
                    ThrowIfForbiddenAssembly(assemblyNameObj);

                    // Loading via the script load context keeps the dependency resolvable later on.
                    var loaded = scriptAssemblyLoadContext.LoadFromAssemblyName(assemblyNameObj);
                    AddScriptReference(loaded);
                    shr.ResponseCode = 0;
                    shr.ResponseData = loaded;
                    return shr;
                }

                // Byte-array scenario keeps metadata references for Roslyn stability
                byte[] assemblyBytes = ReadAssemblyBytes(assemblyName);
                // Loading from bytes does not keep the file open, so the file can be replaced
                // after loading.
                Assembly assembly = scriptAssemblyLoadContext.LoadFromStream(new MemoryStream(assemblyBytes));
                // A second MemoryStream is created because the first one has been read to its end.
                // The new stream starts again at position 0.
                AddScriptReference(assembly, Microsoft.CodeAnalysis.MetadataReference.CreateFromStream(new MemoryStream(assemblyBytes)));

                shr.ResponseCode = 0;
                shr.ResponseData = assembly;
                return shr;

            }
            catch (ArgumentNullException ex)
            {
                // This handler must precede the ArgumentException handler because
                // ArgumentNullException derives from ArgumentException. The compiler rejects the
                // reverse order.
                shr.ResponseCode = -1;
                shr.ErrorData = "Argument assemblyName cannot be null." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (FileNotFoundException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "File not found." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (BadImageFormatException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Assembly must be a .NET 4.0 assembly." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (System.Security.SecurityException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "The process doesn't have permissions to load the assembly." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (ArgumentException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Argument assemblyName cannot be empty." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch (PathTooLongException ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "The assembly name is longer than MAX_PATH characters." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
            catch(Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Unexpected error." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
        }

        /// <summary>
        /// The check is a case-sensitive substring test on the full name, so "System.Windows.Forms,
        /// Version=…" is rejected, as is any name containing that text. The ApplicationException
        /// reaches TryLoadAssembly's general handler and is reported with the "Unexpected error."
        /// prefix.
        /// </summary>
        private void ThrowIfForbiddenAssembly(AssemblyName coreAssemblyName)
        {
            if (coreAssemblyName.FullName.Contains("System.Windows"))
            {
                throw new ApplicationException("NetCore Windows SDK is not supported");
            }
        }

        private byte[] ReadAssemblyBytes(string assemblyName)
        {
            // The whole file is read into memory, and the handle is closed before loading starts.
            return File.ReadAllBytes(assemblyName);
        }


        public string[,] GetReplacementStrings()
        {
            // Returns the stored array itself, not a copy, so changes the caller makes to it
            // affect later Execute calls.
            return _replacementStrings;
        }
        public void SetReplacementStrings(string[,] values)
        {
            // Stores the caller's array reference without validation. Problems such as null or a
            // single column surface only when Execute applies the table.
            _replacementStrings = values;
        }

        public void SetUseReplacementStrings(bool flag)
        {
            _useReplacementStrings = flag;
        }

        public bool GetUseReplacementStrings()
        {
            return _useReplacementStrings;
        }

        /// <summary>
        /// Up to three forms are tried, and only a compile error moves on to the next. The name is
        /// tried first as a type through typeof, then as an expression, then as a string literal. A
        /// runtime failure in any attempt is reported at once.
        /// </summary>
        public async Task<IScriptHostResponse3> GetVariables(string className, bool isStatic, bool isPrivate = false)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);
                return sr;
            }


            try
            {
                // bool.ToString gives "True" or "False", and ToLower turns these into C# literals.
                // For example, className "Foo" with isStatic true gives
                // "_GetVariables(typeof(Foo),true,false)".
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetVariables(typeof({className}),{isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                sr.ResponseData = state.ReturnValue;
                sr.ResponseCode = 0;

                return sr;
            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
            {
                try
                {
                    // The second form passes the name as an expression, such as a variable, and
                    // omits isPrivate.
                    ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetVariables({className},{isStatic.ToString().ToLower()})", ScriptOptions);
                    sr.ResponseData = state.ReturnValue;
                    sr.ResponseCode = 0;

                    return sr;
                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        // The last form passes the name as a quoted string. A name containing a
                        // double quote breaks this literal and fails to compile.
                        ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_GetVariables(\"" + className + "\"," + isStatic.ToString().ToLower() + ")", ScriptOptions);
                        sr.ResponseData = state.ReturnValue;
                        sr.ResponseCode = 0;

                        return sr;
                    }
                    catch (Exception ex)
                    {
                        sr.ErrorData = FullErrorMessage(ex);
                        sr.ResponseCode = -1;
                        _lastError = CopyLastError(sr);
                        return sr;
                    }
                }
                catch (Exception ex)
                {
                    sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);
                    return sr;
                }
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);
                return sr;
            }
        }
        public async Task<IScriptHostResponse3> GetSessionTypes()
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            try
            {
                // The call is evaluated without storing the resulting state, so the query itself
                // does not become part of the session.
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetSessionTypes()", ScriptOptions);
                sr.ResponseData = state.ReturnValue;
                sr.ResponseCode = 0;

                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);
                return sr;

            }
        }
        public IScriptHostResponse3 GetImportedNamespaces()
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();


            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);
                return shr;
            }

            try
            {

                // Returns the response from GetReferences unchanged, including its error code and
                // the last error it stored.
                var resp = GetReferences();

                shr = (ScriptHostResponse2)resp;

                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Unexpected error." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
        }
        public IScriptHostResponse3 GetReferences()
        {
            ScriptHostResponse2 shr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(shr);

                return shr;
            }

            try
            {
                // These are the options the most recent submission was compiled with, so
                // references added since the last submission are not listed yet.
                var references = Session.Script.Options.MetadataReferences;

                var outData = new List<string>();

                foreach (var reference in references)
                {
                    if (reference.Properties.Kind == MetadataImageKind.Assembly) //Only assemblies
                    {
                        var displayName = reference.Display;

                        if (!string.IsNullOrEmpty(displayName))
                        {
                            // The filter compares a lowercased copy of the display name, so it is
                            // case-insensitive. Names containing "roslyn", "albetix.", "mscorlib"
                            // or "unresolved" are dropped.
                            var displayNameLowerCase = displayName.ToLower();
                            if (!displayNameLowerCase.Contains("roslyn") && !displayNameLowerCase.Contains("albetix.")
                                && !displayNameLowerCase.Contains("mscorlib") && !displayNameLowerCase.Contains("unresolved"))
                            {
                                // Keeps the text after the last backslash. "C:\libs\Foo.dll"
                                // becomes "Foo.dll", and a name with no backslash is kept whole
                                // because LastIndexOf returns -1.
                                outData.Add(displayName.Substring(displayName.LastIndexOf('\\') + 1));
                            }
                        }
                    }
                }


                shr.ResponseData = outData.ToArray();
                shr.ResponseCode = 0;
                return shr;
            }
            catch (Exception ex)
            {
                shr.ResponseCode = -1;
                shr.ErrorData = "Unexpected error." + ex;
                _lastError = CopyLastError(shr);
                return shr;
            }
        }

        public async Task<IScriptHostResponse3> GetValue(string varname, params object[] replacementValues)
        {
            // The name is formatted before evaluation, so literal braces in it must be doubled.
            string updatedVarname = string.Format(varname, replacementValues);

            return await GetValue(updatedVarname);
        }
        public async Task<IScriptHostResponse3> GetValue(string varname)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);
                return sr;
            }


            try
            {
                // The returned state is not assigned to Session, so anything declared by the
                // evaluated text does not persist.
                var state = await Session.ContinueWithAsync(varname, ScriptOptions);
                var result = state.ReturnValue;

                Type retType = result.GetType();
                string fullName = retType.FullName;
                // Types declared in script code are nested in generated submission classes, so
                // their full names contain "Submission", as in "Submission#0+Color".
                if (fullName != null && fullName.Contains("Submission", StringComparison.CurrentCultureIgnoreCase))
                {
                    //is Enum?
                    if (retType.IsEnum)
                    {
                        //get underlying value
                        sr.ResponseCode = 0;
                        // An enum declared in the script is returned as its underlying number. For
                        // example, Green in "enum Color { Red, Green }" comes back as the Int32
                        // value 1.
                        Type enumType = retType.GetEnumUnderlyingType();
                        sr.ResponseData = Convert.ChangeType(result, enumType);
                    }
                    else
                    {
                        // A value of any other script-declared type is reported as not found, not
                        // returned.
                        sr.ResponseCode = -1;
                        sr.ErrorData = "'" + varname + " not found";
                        _lastError = CopyLastError(sr);
                    }
                }
                else
                {
                    sr.ResponseData = result;
                    sr.ResponseCode = 0;
                }
                return sr;
            }
            catch (Exception ex)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(sr);
                return sr;
            }
        }

        public async Task<IScriptHostResponse3> SetValue(string variableName, object value)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);
                return sr;
            }

            // Double quotes in the target are replaced by underscores to form the proxy key, since
            // the key is written inside a quoted literal. For example, "d[\"k\"]" uses the key
            // "d[_k_]".
            string variableNameNormalized = variableName;
            if (variableName.Contains('\"'))
            {
                variableNameNormalized = variableName.Replace("\"", "_");
            }
            // The value is staged in the globals object's _dataProxy, so generated code can read
            // it by key. The finally block removes it on every exit path.
            hostobject._dataProxy[variableNameNormalized] = value;

            string typeName;
            // The target's static type is looked up first from reflection over the session. When
            // that finds nothing, GetObjectType falls back to the variable's declared type or the
            // runtime type of the expression.
            typeName = TryGetType(variableName).Result;

            try
            {
                ScriptHostResponse2 srtemp;
                // GetObjectType runs only when TryGetType finds no type name.
                if (string.IsNullOrEmpty(typeName))
                {
                    srtemp = (ScriptHostResponse2)GetObjectType(variableName).Result;
                }
                else
                {
                    srtemp = new ScriptHostResponse2()
                    {
                        ResponseCode = 0,
                        ResponseData = typeName
                    };
                }

                if (srtemp.ResponseCode == 0)
                {
                    typeName = (string)srtemp.ResponseData;
                    // Only the part after the last '+' is used as the cast type, so
                    // "Submission#0+Point" becomes "Point" and "Outer+Inner" becomes "Inner".
                    if (typeName.Contains('+'))
                    {
                        srtemp.ResponseData = typeName.Substring(typeName.LastIndexOf('+') + 1);
                    }

                    try
                    {
                        // This is a direct cast from the proxy, for example "count =
                        // (System.Int32)_dataProxy[\"count\"];".
                        Session = await Session.ContinueWithAsync($"{variableName} = ({(string)srtemp.ResponseData})_dataProxy[\"{variableNameNormalized}\"];", ScriptOptions);
                    }
                    catch
                    {
                        try
                        {
                            // A boxed Double cannot be unboxed as Int32, so the direct cast throws
                            // at run time. This retry converts it first, turning 3.0 into 3.
                            Session = await Session.ContinueWithAsync($"{variableName} = ({(string)srtemp.ResponseData})System.Convert.ChangeType(_dataProxy[\"{variableNameNormalized}\"],typeof({(string)srtemp.ResponseData}));", ScriptOptions);
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    // With no type known, a new dynamic variable is declared from the proxy value.
                    try
                    {
                        Session = await Session.ContinueWithAsync($"dynamic {variableName} = _dataProxy[\"{variableNameNormalized}\"];", ScriptOptions);
                    }
                    catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                    {
                        if (srtemp.ResponseCode == 0)

                        {
                            Session = await Session.ContinueWithAsync($"dynamic {variableName} = ({(string)srtemp.ResponseData})_dataProxy[\"{variableNameNormalized}\"];", ScriptOptions);
                        }
                        else
                        {
                            throw;
                        }

                    }
                }
                sr.ResponseData = string.Empty;
                sr.ResponseCode = 0;
                return sr;
            }
            catch (Exception ex)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(sr);
                return sr;
            }
            finally
            {
                // Removing the key after each call leaves _dataProxy holding only the value
                // currently in transit.
                if (hostobject._dataProxy.ContainsKey(variableNameNormalized)) hostobject._dataProxy.Remove(variableNameNormalized);
            }

        }

        /// <summary>
        /// ShowForm calls Show on a session variable. The Show call is bound at run time through
        /// dynamic, so a value without a parameterless Show method throws a binder exception, which
        /// is reported as an error.
        /// </summary>
        public async Task<IScriptHostResponse3> ShowForm(string varname)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);
                return sr;
            }

            try
            {
                // GetVariable returns null when no top-level script variable has this name.
                // Expressions and members are not searched.
                dynamic result = Session.GetVariable(varname);
                if (result == null)
                {
                    sr.ResponseCode = -1;
                    sr.ErrorData = "'" + varname + " not found";
                    _lastError = CopyLastError(sr);
                    return sr;
                }
                result.Value.Show();

                sr.ResponseCode = 0;
                // On success ResponseData is 0.
                sr.ResponseData = 0;

            }
            catch (Exception ex)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = FullErrorMessage(ex);
                _lastError = CopyLastError(sr);
                return sr;
            }
            return sr;
        }

        /// <summary>
        /// Returns the first type name that _FindType matches, or an empty string. Every lookup
        /// failure is swallowed, so the search simply moves on to the next query.
        /// </summary>
        private async Task<string> TryGetType(string varName)
        {
            List<string> fieldNames = new List<string>();
            string typeName = string.Empty;

            // For a dotted name, the text before the last dot is the owner and the rest is the
            // member. "Config.Settings.Timeout" splits into "Config.Settings" and "Timeout".
            if (varName.Contains('.')) // its a namespace.variable
            {
                string className = varName.Substring(0, varName.LastIndexOf('.'));
                string variableName = varName.Substring(varName.LastIndexOf('.') + 1);
                // Each lookup first treats the owner as a type through typeof and retries it as an
                // expression only on a compile error. The order is fields, fields with a true
                // argument, methods, properties, then properties with a true argument.
                try
                {
                    fieldNames = new List<string>();
                    ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>("_GetTypeFields(typeof(" + className + "))", ScriptOptions);
                    fieldNames.AddRange(state.ReturnValue);

                    typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                    if (!string.IsNullOrEmpty(typeName)) return typeName;

                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        fieldNames = new List<string>();
                        ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>($"_GetTypeFields({className})", ScriptOptions);
                        fieldNames.AddRange(state.ReturnValue);

                        typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }


                try
                {
                    fieldNames = new List<string>();
                    ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>("_GetTypeFields(typeof(" + className + "),true)", ScriptOptions);
                    fieldNames.AddRange(state.ReturnValue);
                    typeName = hostobject._FindType(varName, fieldNames.ToArray());
                    if (!string.IsNullOrEmpty(typeName)) return typeName;

                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        fieldNames = new List<string>();
                        ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>($"_GetTypeFields({className},true)", ScriptOptions);
                        fieldNames.AddRange(state.ReturnValue);
                        typeName = hostobject._FindType(varName, fieldNames.ToArray());
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }





                try
                {
                    fieldNames = new List<string>();
                    ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>("_GetTypeMethods(typeof(" + className + "))", ScriptOptions);
                    fieldNames.AddRange(state.ReturnValue);

                    typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                    if (!string.IsNullOrEmpty(typeName)) return typeName;

                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        fieldNames = new List<string>();
                        ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>($"_GetTypeMethods({className})", ScriptOptions);
                        fieldNames.AddRange(state.ReturnValue);

                        typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }


                try
                {
                    fieldNames = new List<string>();
                    ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>("_GetTypeProperties(typeof(" + className + "))", ScriptOptions);
                    fieldNames.AddRange(state.ReturnValue);

                    typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                    if (!string.IsNullOrEmpty(typeName)) return typeName;

                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        fieldNames = new List<string>();
                        ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>($"_GetTypeProperties({className})", ScriptOptions);
                        fieldNames.AddRange(state.ReturnValue);

                        typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }

                try
                {
                    fieldNames = new List<string>();
                    ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>("_GetTypeProperties(typeof(" + className + "), true)", ScriptOptions);
                    fieldNames.AddRange(state.ReturnValue);
                    typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                    if (!string.IsNullOrEmpty(typeName)) return typeName;

                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        fieldNames = new List<string>();
                        ScriptState<IEnumerable<string>> state = await Session.ContinueWithAsync<IEnumerable<string>>($"_GetTypeProperties({className}, true)", ScriptOptions);
                        fieldNames.AddRange(state.ReturnValue);
                        typeName = hostobject._FindType(variableName, fieldNames.ToArray());
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }


            }
            else //just the value name
            {
                try
                {
                    // An undotted name is first asked of _GetVariableType, then again with a true
                    // second argument if the first answer is empty.
                    ScriptState<string> state = await Session.ContinueWithAsync<string>("_GetVariableType(\"" + varName + "\")", ScriptOptions);
                    typeName = state.ReturnValue;

                    if (string.IsNullOrEmpty(typeName))
                    {
                        state = await Session.ContinueWithAsync<string>("_GetVariableType(\"" + varName + "\",true)", ScriptOptions);
                        typeName = state.ReturnValue;
                    }
                }
                catch
                {
                }


                if (!string.IsNullOrEmpty(typeName)) return typeName;

                IScriptHostResponse3 resp;
                // As a last resort, the session-level method and property lists are searched for
                // the name.
                resp = GetMethods(string.Empty).Result;
                if (resp.responseCode == 0)
                {
                    try
                    {
                        typeName = hostobject._FindType(varName, (string[])resp.responseData);
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }

                resp = GetProperties(string.Empty).Result;
                if (resp.responseCode == 0)
                {
                    try
                    {
                        typeName = hostobject._FindType(varName, (string[])resp.responseData);
                        if (!string.IsNullOrEmpty(typeName)) return typeName;
                    }
                    catch
                    {
                    }
                }
            }



            // An empty result makes SetValue fall back to GetObjectType.
            return typeName;
        }

        public async Task<IScriptHostResponse3> GetObjectType(string varname)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }
            try
            {
                // A named top-level variable reports its declared type, not the runtime type of
                // its value. For example, "object o = 5;" gives "System.Object".
                var result = Session.GetVariable(varname);
                if (result != null)
                {
                    Type objectType = result.Type;
                    sr.ResponseData = objectType.ToString();
                    sr.ResponseCode = 0;
                    return sr;
                }
                else
                {
                    // Any other expression reports the runtime type of its value. The result is
                    // evaluated without being stored in the session.
                    var state = await Session.ContinueWithAsync<string>(varname + ".GetType().ToString()", ScriptOptions);
                    string typeName = state.ReturnValue;
                    // For script-declared types the text after the first '+' is kept, so
                    // "Submission#0+Point" becomes "Point".
                    if (typeName.StartsWith("Submission"))
                        typeName = typeName.Substring(typeName.IndexOf('+') + 1);
                    sr.ResponseData = typeName;
                    sr.ResponseCode = 0;
                }


                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);

                return sr;
            }
        }
        public async Task<IScriptHostResponse3> GetMethods(string varName, bool isStatic = false, bool isPrivate = false)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            // An empty name asks for the methods declared at session level, with no type or
            // expression argument.
            if (string.IsNullOrEmpty(varName))
            {
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeMethods({isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                sr.ResponseCode = 0;
                sr.ResponseData = state.ReturnValue;

            }
            else
            {
                try
                {
                    // Same two-step pattern as GetVariables: try the name as a type through
                    // typeof, and on a compile error retry it as an expression.
                    ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeMethods(typeof({varName}),{isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                    sr.ResponseData = state.ReturnValue;
                    sr.ResponseCode = 0;
                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeMethods({varName},{isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                        sr.ResponseData = state.ReturnValue;
                        sr.ResponseCode = 0;
                    }
                    catch (Exception ex)
                    {
                        sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);
                    }
                }
                catch (Exception ex)
                {
                    sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);

                }
            }
            return sr;
        }

        private string FullErrorMessage(Exception ex)
        {
            // Only the message is included, not the stack trace. The duplicate-assembly text is
            // appended only when it applies.
            return "Message: " + ex.Message + DuplicateAssemblyDiagnosis(ex);
        }

        /// <summary>
        /// Type-identity failures whose real cause is that two load contexts supplied
        /// copies of the same assembly. Surfacing this is cheap and never alters the
        /// message for failures that have a different cause.
        /// </summary>
        private static bool IsTypeIdentityFailure(Exception ex)
        {
            // The whole InnerException chain is checked, so an InvalidCastException wrapped in a
            // TargetInvocationException still counts. Additional inner exceptions of an
            // AggregateException beyond the first are not checked.
            for (Exception current = ex; current != null; current = current.InnerException)
            {
                if (current is InvalidCastException || current is TypeLoadException
                    || current is MissingMemberException || current is MemberAccessException
                    || current is FileLoadException)
                {
                    return true;
                }
            }
            return false;
        }

        private string DuplicateAssemblyDiagnosis(Exception ex)
        {
            // The diagnosis is empty unless the failure is of a type-identity kind and at least
            // one referenced name is loaded more than once. In every other case the caller's
            // message is unchanged.
            if (!IsTypeIdentityFailure(ex))
            {
                return string.Empty;
            }

            var duplicates = DuplicatedScriptAssemblies();
            if (duplicates.Count == 0)
            {
                return string.Empty;
            }

            var diagnosis = new StringBuilder();
            // The text starts with a line break so it can be appended directly to an existing
            // message. The verb follows the group count: one group reads "is loaded", two or more
            // read "are loaded".
            diagnosis.AppendLine()
                .Append("⎕CSE: ")
                .Append(string.Join(", ", duplicates.Select(group => group.Key)))
                .AppendLine(duplicates.Count == 1
                    ? " is loaded more than once in this process."
                    : " are loaded more than once in this process.")
                .AppendLine("A script is compiled against one copy and run against another, so its types never match the ones ⎕CSE passes it, which is what an error of this kind normally means.");

            foreach (var group in duplicates)
            {
                foreach (Assembly assembly in group)
                {
                    // Each copy is listed with its full name, its load context and, when known,
                    // its file location.
                    diagnosis.Append("  ")
                        .Append(assembly.GetName().FullName)
                        .Append(" in load context '").Append(LoadContextNameOf(assembly)).Append('\'');
                    string location = LocationOf(assembly);
                    diagnosis.AppendLine(!String.IsNullOrEmpty(location) ? " at " + location : String.Empty);
                }
            }

            diagnosis.Append("Make each of these available from one load context only: either ship it solely with the component loaded into the private context, or let the application's default load context be the only place it is found.");
            return diagnosis.ToString();
        }

        /// <summary>
        /// Simple names referenced by this component or by any script it has compiled,
        /// grouped by the assemblies in the process that carry the same name under
        /// different load contexts.
        /// </summary>
        private List<IGrouping<string, Assembly>> DuplicatedScriptAssemblies()
        {
            // The set holds the simple names of every script reference plus this component,
            // compared case-insensitively.
            var referenced = new HashSet<string>(
                _scriptReferences.Append(typeof(ScriptHost2).Assembly)
                    .Select(assembly => assembly.GetName().Name),
                StringComparer.OrdinalIgnoreCase);

            // All assemblies in the process are grouped by simple name, and groups of two or more
            // are kept. Two copies of "Foo", one in the default context and one in the script
            // context, form a single group. The grouping uses the name only, whatever the contexts
            // are.
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => referenced.Contains(assembly.GetName().Name))
                .GroupBy(assembly => assembly.GetName().Name, StringComparer.OrdinalIgnoreCase)
                .Where(group => group.Count() > 1)
                .ToList();
        }

        private static string LoadContextNameOf(Assembly assembly)
        {
            // GetLoadContext can return null, which is shown as "unknown". The default context is
            // shown as "Default", and any other unnamed context by its ToString.
            AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(assembly);
            if (context == null)
            {
                return "unknown";
            }
            if (context == AssemblyLoadContext.Default)
            {
                return "Default";
            }
            return !String.IsNullOrEmpty(context.Name) ? context.Name : context.ToString();
        }

        private static string LocationOf(Assembly assembly)
        {
            try
            {
                // Location throws NotSupportedException for some assemblies, so the diagnosis then
                // omits the " at …" part.
                return assembly.Location;
            }
            catch (NotSupportedException)
            {
                return String.Empty;
            }
        }

        public async Task<IScriptHostResponse3> GetProperties(string varName, bool isStatic = false, bool isPrivate = false)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            // As in GetMethods, an empty name queries session-level properties. A non-empty name
            // is tried as a type, then as an expression.
            if (string.IsNullOrEmpty(varName))
            {
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeProperties({isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                sr.ResponseCode = 0;
                sr.ResponseData = state.ReturnValue;
            }
            else
            {
                try
                {
                    ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeProperties(typeof({varName}),{isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                    sr.ResponseData = state.ReturnValue;
                    sr.ResponseCode = 0;
                }
                catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
                {
                    try
                    {
                        ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>($"_GetTypeProperties({varName},{isStatic.ToString().ToLower()},{isPrivate.ToString().ToLower()})", ScriptOptions);
                        sr.ResponseData = state.ReturnValue;
                        sr.ResponseCode = 0;
                    }
                    catch (Exception ex)
                    {
                        sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);
                    }
                }
                catch (Exception ex)
                {
                    sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);

                }
            }

            return sr;
        }

        public async Task<IScriptHostResponse3> GetEvents(string varName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }
            try
            {
                // SetCustomEvent reads these strings, picking one by its starting text and the
                // parameter list between its parentheses.
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_GetTypeEvents(typeof(" + varName + "))", ScriptOptions);
                sr.ResponseData = state.ReturnValue;
                sr.ResponseCode = 0;

            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
            {
                try
                {
                    ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_GetTypeEvents(" + varName + ")", ScriptOptions);
                    sr.ResponseData = state.ReturnValue;
                    sr.ResponseCode = 0;
                }
                catch (Exception ex)
                {
                    sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);
                }
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);
            }
            return sr;
        }

        async Task<IScriptHostResponse3> GetDelegateArguments(string varName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);
                return sr;
            }
            try
            {
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_GetDelegateArguments(typeof(" + varName + "))", ScriptOptions);
                sr.ResponseData = state.ReturnValue;
                sr.ResponseCode = 0;
            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException)
            {
                try
                {
                    ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_GetDelegateArguments(" + varName + ")", ScriptOptions);
                    sr.ResponseData = state.ReturnValue;
                    sr.ResponseCode = 0;
                }
                catch (Exception ex)
                {
                    sr.ErrorData = FullErrorMessage(ex);
                    sr.ResponseCode = -1;
                    _lastError = CopyLastError(sr);
                }
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);
            }

            return sr;
        }

        public IScriptHostResponse3 GetLastError()
        {
            // Returns the stored copy of the most recent failure. Before any failure this is the
            // empty response made by the constructor.
            return _lastError;
        }



        public void Close()
        {
            // Variables are nulled while the session still exists. This must run first, because
            // TryDeleteVariables returns immediately once ScriptOptions or Session is null.
            TryDeleteVariables().Wait();
            AssemblyLoader?.Dispose();
            // Unload only starts unloading. The context is collected once nothing references its
            // assemblies, which is why the references below are dropped before the collection
            // loop.
            scriptAssemblyLoadContext?.Unload();
            scriptAssemblyLoadContext = null;

            hostAssemblyResolver?.Dispose();
            hostAssemblyResolver = null;
            _scriptReferences.Clear();

            if (hostobject is not null)
            {
                // These references from the globals object would otherwise keep the host, the
                // script and their assemblies reachable.
                hostobject.ScriptOptions = null;
                hostobject.MyHost2 = null;
                hostobject.HostCsEngine = null;   // break host -> script -> host cycle
                hostobject.HostSession = null;
            }

            ScriptOptions = null;
            Session = null;
            CsEngine = null;
            hostobject = null;

            // Short-circuit as soon as the ALC has been collected.
            for (int i = 0; assemblyLoaderWeakRef is not null && assemblyLoaderWeakRef.IsAlive && i < 10; i++)
            {
                // WaitForPendingFinalizers lets finalizers release their references before the
                // next IsAlive check. After ten rounds the method returns even if the context is
                // still alive.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        async Task TryDeleteVariables()
        {
            /* This method try to cleanup all variables in the CSEngine session
             * In cases where a null reference exception is thrown, this means that probably there
             * are no more variables to remove
            */
            if (ScriptOptions == null) return;
            if (Session == null) return;

            try
            {
                List<string> varNames = new List<string>();
                //first, get all variable names
                ScriptState<string[]> state1 = await Session.ContinueWithAsync<string[]>("_GetVariables(false,false)", ScriptOptions);
                varNames.AddRange(state1.ReturnValue);

                foreach (string fullVarName in varNames)
                {
                    try
                    {
                        // The name is taken as the second space-separated word of each entry. For
                        // example, "System.Int32 count" gives "count", and an entry without a
                        // space throws and is skipped.
                        string varName = fullVarName.Split(' ')[1];
                        // Each variable is nulled in its own submission, so one failure does not
                        // stop the rest. A value-type variable cannot take null, and its compile
                        // error is ignored.
                        Session = await Session.ContinueWithAsync(varName + " = null;", ScriptOptions);
                    }
                    catch
                    {

                    }
                }
                return;
            }
            catch
            {

            }
        }

        public bool TrackEvents { get; set; }

        /// <summary>
        /// Public so script code can call it. The event templates do so through _myHost2.
        /// </summary>
        public void LogInfo(string message)
        {
            if (TrackEvents) Logger.LogInformation(message);
        }
        public bool _SetTrackEvents(bool flag)
        {
            TrackEvents = flag;
            // Returns the new value so the caller can confirm the switch.
            return TrackEvents;
        }

        public String Version
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                AssemblyName aName = assembly.GetName();
                Version ver = aName.Version;
                return ver.ToString();
            }
        }
        public string GetVersionNumber()
        {
            return Version;
        }

        public async Task<IScriptHostResponse3> SetRoutedEvent(string varName, string eventName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            try
            {
                _cseGlobalEvtCnt++;
                // With varName "btn", eventName "Click" and counter 5, the template declares a
                // method _APLEvent_5 in the session that calls back with "btn" and "Click".
                string script = string.Format(ScriptHost2._eventTemplateFunction, varName, eventName, _cseGlobalEvtCnt);
                Session = await Session.ContinueWithAsync(script, ScriptOptions);
                // The handler takes (object, object), so the += compiles only for events whose
                // delegate returns void and has two reference-type parameters. Any other event
                // fails here with a compile error.
                script = $"{varName}.{eventName} += _APLEvent_{_cseGlobalEvtCnt};";
                Session = await Session.ContinueWithAsync(script, ScriptOptions);
                // The name is recorded only after the += succeeds, so removal detaches just
                // handlers that were actually attached. Calling this twice for one event attaches
                // and records two handlers.
                AttachedHandlers(varName, eventName).Add($"_APLEvent_{_cseGlobalEvtCnt}");

                if (TrackEvents)
                {
                    Logger.LogInformation("Event set. Event: " + eventName + ", for Object: " + varName);
                }

                // The same three arguments are later passed to _APLRemoveEvents by the removal
                // methods.
                Session = await Session.ContinueWithAsync($"_APLTrackEvents({varName},\"{varName}\",\"{eventName}\");", ScriptOptions);

                sr.ResponseData = string.Empty;
                sr.ResponseCode = 0;
                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);

                if (TrackEvents)
                {
                    Logger.LogError(ex, $"Failed to set Event. Event: {eventName}, for Object: {varName}. Message: {ex.Message}");
                }

                return sr;

            }

        }

        public async Task<IScriptHostResponse3> SetCustomEvent(string varName, string eventName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            try
            {
                // The event signatures come from GetEvents. The first one starting with eventName
                // is used, so for events named Value and ValueChanged, the order GetEvents returns
                // decides which one "Value" matches.
                sr = (ScriptHostResponse2)GetEvents(varName).Result;
                List<string> eventSigList = new List<string>();
                eventSigList.AddRange((string[])sr.ResponseData);
                string eventSig = eventSigList.FirstOrDefault(x => x.StartsWith(eventName));
                if (string.IsNullOrEmpty(eventSig))
                {
                    throw new ApplicationException("Event: " + eventName + " not found");
                }
                // The regex captures everything between the first "(" and the next ")". For
                // example, "Changed(Object sender,Int32 value)" yields "Object sender,Int32
                // value".
                Match m = Regex.Match(eventSig, @"\(([^)]*)\)");
                // When the signature has no parentheses, the match fails and the group value is
                // empty, so the handler is generated with no parameters.
                string eventArguments = m.Groups[1].Value;
                _cseGlobalEvtCnt++;

                string varNames = this.ExtractVarNames(eventArguments);
                // The parameter list is inserted verbatim as the handler's parameters. The type
                // names in the signature text must therefore compile in the session.
                string script = string.Format(ScriptHost2._eventCustomTemplateFunction, varName, eventName, _cseGlobalEvtCnt, eventArguments, varNames);

                Session = await Session.ContinueWithAsync(script, ScriptOptions);
                script = $"{varName}.{eventName} += _APLCustomEvent_{_cseGlobalEvtCnt};";
                Session = await Session.ContinueWithAsync(script, ScriptOptions);
                // Custom handlers are recorded under the same "object.event" key as routed ones.
                // Either removal method detaches both kinds for that event.
                AttachedHandlers(varName, eventName).Add($"_APLCustomEvent_{_cseGlobalEvtCnt}");

                if (TrackEvents)
                {
                    Logger.LogInformation("Custom Event set. Event: " + eventName + ", for Object: " + varName);
                }

                Session = await Session.ContinueWithAsync($"_APLTrackEvents({varName},\"{varName}\",\"{eventName}\");", ScriptOptions);

                sr.ResponseData = string.Empty;
                sr.ResponseCode = 0;
                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);

                if (TrackEvents)
                {
                    Logger.LogError(ex, $"Failed to set Custom Event. Event: {eventName}, for Object: {varName}. Message: {ex.Message}");
                }

                return sr;

            }

        }

        private List<string> AttachedHandlers(string varName, string eventName)
        {
            string key = varName + "." + eventName;
            // The key is case-sensitive, so "btn.Click" and "Btn.Click" are kept apart. A missing
            // key gets a new empty list, so callers never receive null.
            if (!_attachedHandlers.TryGetValue(key, out var handlers))
                _attachedHandlers[key] = handlers = new List<string>();
            return handlers;
        }

        private string ExtractVarNames(string eventArguments)
        {
            StringBuilder outputVar = new StringBuilder();

            // The list is split on spaces, as type names hold none but may hold commas
            // ("Double[,]"). Each piece after the first starts with a parameter name, up to the
            // comma before the next parameter's type.
            var varNames = eventArguments.Split(' ');

            // For "Object sender,Int32 value", splitting on spaces gives "Object", "sender,Int32"
            // and "value". The loop appends ",sender" and then ",value", producing
            // ",sender,value".
            for (int i = 1; i < varNames.Length; i++)
            {
                outputVar.Append(",");
                outputVar.Append(varNames[i].Split(',')[0]);
            }
            // Each name follows its own comma, so with no parameters nothing is forwarded and the
            // callback gets an empty array.
            return outputVar.ToString();
        }


        public async Task<IScriptHostResponse3> RemoveRoutedEvent(string varName, string eventName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            try
            {
                // Detaching uses the handler names recorded when they were attached, and then the helper drops
                // the recorded subscription.
                Session = await Session.ContinueWithAsync(string.Concat(AttachedHandlers(varName, eventName).Select(h => $"{varName}.{eventName} -= {h};")), ScriptOptions);
                // The list is cleared only after detaching succeeds, so a failure keeps the names
                // for another attempt. The key itself stays in the dictionary.
                AttachedHandlers(varName, eventName).Clear();
                Session = await Session.ContinueWithAsync($"_APLRemoveEvents({varName},\"{varName}\",\"{eventName}\");", ScriptOptions);

                sr.ResponseData = string.Empty;
                sr.ResponseCode = 0;
                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);

                return sr;

            }
        }

        public async Task<IScriptHostResponse3> RemoveCustomEvent(string varName, string eventName)
        {
            ScriptHostResponse2 sr = new ScriptHostResponse2();

            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }

            try
            {
                // Same sequence as RemoveRoutedEvent, working on the same handler list.
                Session = await Session.ContinueWithAsync(string.Concat(AttachedHandlers(varName, eventName).Select(h => $"{varName}.{eventName} -= {h};")), ScriptOptions);
                AttachedHandlers(varName, eventName).Clear();
                Session = await Session.ContinueWithAsync($"_APLRemoveEvents({varName},\"{varName}\",\"{eventName}\");", ScriptOptions);

                sr.ResponseData = string.Empty;
                sr.ResponseCode = 0;
                return sr;
            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);

                return sr;

            }
        }


        public async Task<IScriptHostResponse3> GetRoutedEvents(string varName)
        {

            ScriptHostResponse2 sr = new ScriptHostResponse2();
            if (CsEngine == null)
            {
                sr.ResponseCode = -1;
                sr.ErrorData = "Script Engine has not been initialized.";
                _lastError = CopyLastError(sr);

                return sr;
            }
            try
            {
                // The name is passed as an expression, without a typeof attempt, so it must name a
                // value in the session.
                ScriptState<string[]> state = await Session.ContinueWithAsync<string[]>("_APLGetEvents(" + varName + ")", ScriptOptions);
                string[] results = state.ReturnValue;
                sr.ResponseData = results;
                sr.ResponseCode = 0;

            }
            catch (Exception ex)
            {
                sr.ErrorData = FullErrorMessage(ex);
                sr.ResponseCode = -1;
                _lastError = CopyLastError(sr);
            }
            return sr;
        }
    }
}
