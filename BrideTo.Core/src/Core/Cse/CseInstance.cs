/*
 * Wraps one C# script host session for APL. InitCseInstance creates or reuses the host and
 * initializes its engine. CseInstanceAction then routes each action text to a method that checks
 * the APL right argument, converts values between APL arrays and .NET objects, calls the host and
 * shapes the reply as an APL result. Failures go through CseInstanceError, which records the text
 * for GETLASTERROR and either returns the code or throws CseError, depending on ReturnOnError. A
 * nested table of subscriptions ties host event callbacks to APL handler functions. Every host
 * call overwrites the shared cseScriptHostResponse field, so each caller checks it right after its
 * own call.
 */
#define DEBUG

namespace BrideTo.Core.Cse
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds one named script host together with its options, its subscription table and the last
    /// error text. On close it is removed by name from CseObject's dictionary.
    /// </summary>
    internal class CseInstance
    {
        /// <summary>
        /// Only stores the interpreter. The host is created in InitCseInstance, which has to run
        /// before CseInstanceAction or CloseInstance, since both use cseScriptHost2.
        /// </summary>
        public CseInstance(Apl _apl)
        {
            this.apl = _apl;
        }

        /// <summary>
        /// Interpreter used to run APL code and to call handler functions from event callbacks. It
        /// is also the way to reach CseObject state such as CArg and the dispatcher.
        /// </summary>
        public Apl apl;

        /// <summary>
        /// Response of the most recent host call. Each action assigns it and checks it at once, so
        /// a later call, including one made from an event callback, replaces it.
        /// </summary>
        private AlbeTix.Cse.ScriptEngine.IScriptHostResponse3 cseScriptHostResponse;

        /// <summary>
        /// The host this instance drives. It is created in InitCseInstance unless an existing one
        /// is reused, and closed in CloseInstance.
        /// </summary>
        private AlbeTix.Cse.ScriptEngine.ScriptHost2 cseScriptHost2;

        /// <summary>
        /// Out targets shared by the NetToAval and AvalToNet conversions. They are read right after
        /// each conversion, so their values only mean something for the most recent one.
        /// </summary>
        private int errCode;

        private string errMsg;

        /// <summary>
        /// Extra arguments for EXECSTMT and GETVALUEEX. The list is rebuilt as a new list on each
        /// of those calls before it is copied into an array for the host.
        /// </summary>
        private List<object> sendArg;

        private Guid cseInstanceGuid = Guid.NewGuid();

        /// <summary>
        /// Text of the most recent error, either passed to CseInstanceError or stored directly by
        /// GETVALUEEX, and read by GETLASTERROR. It starts empty, so GETLASTERROR first returns an
        /// empty matrix.
        /// </summary>
        private string lastError = string.Empty;

        /// <summary>
        /// Depth of event callbacks in progress: each callback pushes on entry and pops in its
        /// finally block. CloseInstance replaces it with a new empty stack, which is why the pops
        /// check the count first.
        /// </summary>
        private Stack<int> IsEventCallback = new Stack<int>();

        /// <summary>
        /// Subscriptions, keyed by C# object name, then by event name, then holding the handlers
        /// for it in the order they were added. Routed and custom handlers share these lists and
        /// are told apart by IsCustomEvent.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<CseEvent>>> dictCseEvents = new Dictionary<string, Dictionary<string, List<CseEvent>>>();

        /// <summary>
        /// Flags read throughout. ReturnOnError decides whether errors throw, while ReplaceString,
        /// Transpose and UseReplStr steer value conversion. The getter-setter actions change them
        /// in place.
        /// </summary>
        public AlbeTix.CseOptions.CseInstanceOptions cseInstanceOptions { get; set; }

        /// <summary>
        /// Object options, kept as given to InitCseInstance.
        /// </summary>
        public AlbeTix.CseOptions.CseObjectOptions cseObjectOptions { get; set; }

        /// <summary>
        /// Name used in error messages, in APL stack labels, and as the key passed to
        /// RemoveCseInstanceFromDictionary.
        /// </summary>
        public string CseInstanceName { get; set; }

        /// <summary>
        /// Sets up the host for this instance and initializes its engine with the string values of
        /// the right argument, blocking on the task. With existingInstance true, the current host
        /// and its two callback subscriptions are reused. Success returns null. On any failure the
        /// instance is closed and removed from CseObject's dictionary before the error goes to
        /// CseInstanceError.
        /// </summary>
        public BrideTo.Data.Aval InitCseInstance(string cseLeftArgText, CseRarg cseRarg, AlbeTix.CseOptions.CseInstanceOptions _cseInstanceOptions, AlbeTix.CseOptions.CseObjectOptions _cseObjectOptions, bool existingInstance = false)
        {
            BrideTo.Data.Aval Result = null;
            // Assigned before the try so that the cleanup paths can remove the instance by this
            // name.
            this.CseInstanceName = cseLeftArgText;

            try
            {
                this.cseInstanceOptions = _cseInstanceOptions;
                this.cseObjectOptions = _cseObjectOptions;

                // Callbacks are attached only to a new host. A reused host already has them, and
                // attaching them again would run each handler twice per event.
                if (!existingInstance)
                {
                    this.cseScriptHost2 = new AlbeTix.Cse.ScriptEngine.ScriptHost2(apl.Logger);
                    this.cseScriptHost2.CustomEventCallback += this.CseScriptHost2OnCustomEventCallback;
                    this.cseScriptHost2.RoutedEventCallback += this.CseScriptHost2_RoutedEventCallback;
                }

                this.cseScriptHostResponse = this.cseScriptHost2.InitializeScriptEngine(cseRarg.CseRargActionValues.StringValues).Result;

                // A null response and a non-zero responseCode both count as failure. When
                // ReturnOnError is set, CseInstanceError throws here; the catch below then runs
                // the cleanup a second time and reports the exception's message.
                if (this.cseScriptHostResponse == null)
                {
                    CloseInstance(this);
                    CseObject.RemoveCseInstanceFromDictionary(this.CseInstanceName);
                    return CseInstanceError("Failed to initialize C# Script Engine", -1, this.cseInstanceOptions);
                }

                if (this.cseScriptHostResponse.responseCode != 0)
                {
                    CloseInstance(this);  
                    CseObject.RemoveCseInstanceFromDictionary(this.CseInstanceName);
                    return CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating or initializing the host lands here and is reported
                // with code -1.
                CloseInstance(this);
                CseObject.RemoveCseInstanceFromDictionary(this.CseInstanceName);
                return CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }

            return Result;
        }

        /// <summary>
        /// Called by the host for a routed event. Each handler flagged as routed for this object
        /// and event gets one APL call with a six-item right argument: instance name, object name,
        /// event name, event key, an n by 2 table of event data, and the handler argument. A
        /// missing object, event or routed handler raises CseError, since those checks force it.
        /// </summary>
        private void CseScriptHost2_RoutedEventCallback(string objName, string evtName, string evtKey, object[,] evtData)
        {
            try
            {
                // Marks a callback as in progress. The finally block undoes this even when a
                // handler fails.
                this.IsEventCallback.Push(1);

                // The three checks run in order and each throws on failure, so the indexers below
                // only ever see existing keys.
                if (!this.dictCseEvents.ContainsKey(objName)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine}No events subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);
                if (!this.dictCseEvents[objName].ContainsKey(evtName)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine}Event {evtName} not subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);
                if (!this.dictCseEvents[objName][evtName].Any(elt => elt.IsCustomEvent == false)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine} Routed Event {evtName} not subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);

                // ToArray takes a snapshot, so a handler that adds or removes subscriptions while
                // running does not disturb this loop.
                var selectedEvents = this.dictCseEvents[objName][evtName].Where(elt => elt.IsCustomEvent == false).ToArray();

                for (int i = 0; i < selectedEvents.Length; i++)
                {
                    var cseEvent = selectedEvents[i];
                    string cseNameOfAplEventHandlerFn = cseEvent.CseNameOfAplEventHandlerFn;
                    string processArguments = cseEvent.CseEventHandlerArgument;

                    // Label for the APL execution naming this instance and event; for an instance
                    // inst and event Click it gives >[⎕CSE:inst;Click].
                    SiReasonFunc siReasonFunc = (si) => { return $">[⎕CSE:{this.CseInstanceName};{evtName}]"; };

                    BrideTo.Data.Aval exArg = null;

                    // For EX handlers the argument text is executed as APL, waiting for
                    // completion, and its result is passed on. Otherwise the text itself is passed
                    // as characters.
                    if (cseEvent.IsExEvent)
                        apl.ExecAsync(processArguments, Who.Cse, Guid.NewGuid(), ExStepFlags.None, siReasonFunc, null, true).Wait(out exArg);
                    else
                        exArg = BrideTo.Data.Aval.MakeChars(processArguments);

                    // Six slots; slot 5 is filled only when exArg is non-null.
                    BrideTo.Data.Aval show4RArg = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 6);
                    show4RArg.UnPickChars(0, this.CseInstanceName);
                    show4RArg.UnPickChars(1, objName);
                    show4RArg.UnPickChars(2, evtName);
                    show4RArg.UnPickChars(3, evtKey);

                    // Create 4th-Right array: EvtData
                    BrideTo.Data.Aval show5RArgAval = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, evtData.GetLength(1), 2);

                    // evtData holds names in row 0 and values in row 1, one column per item, and
                    // column j fills row j of the table. For a 2 by 3 evtData the table is 3 by 2,
                    // filled at ravel positions 2j and 2j+1.
                    for (int j = 0; j < evtData.GetLength(1); j++)
                    {
                        show5RArgAval.UnPick(2 * j, BrideTo.Data.Aval.MakeChars(evtData[0, j].ToString()));

                        // A value that fails conversion is replaced by the event key as
                        // characters, so every row still has two items.
                        BrideTo.Data.Aval evData = BrideTo.Data.Aval.NetToAval(evtData[1, j], out this.errCode, out this.errMsg, null);
                        if (this.errCode == 0) show5RArgAval.UnPick((2 * j) + 1, evData);
                        else show5RArgAval.UnPick((2 * j) + 1, BrideTo.Data.Aval.MakeChars(evtKey));
                    }

                    // Demoted only after all rows are filled, then nested into slot 4.
                    show5RArgAval.IpDemote();
                    show4RArg.UnPick(4, show5RArgAval);

                    if (exArg != null) show4RArg.UnPick(5, exArg);
                    show4RArg.IpDemote();

                    // The handler receives show4RArg as its right argument with no left argument.
                    // Handlers run one after another in subscription order.
                    apl.Call(cseNameOfAplEventHandlerFn, null, show4RArg, Who.Cse, siReasonFunc);
                }
            }
            finally
            {
                // Guarded because CloseInstance, if run during a handler, leaves a new empty
                // stack, and Pop on an empty stack would throw.
                if (this.IsEventCallback.Count > 0) this.IsEventCallback.Pop();
            }
        }

        /// <summary>
        /// Called by the host for a custom event with an array of event data. Each custom handler
        /// for the object and event runs with the handler argument as its right argument. For the
        /// duration of the call, the instance name, object, event and converted data sit in
        /// CseObject.CArg. The same three forced checks as in the routed callback raise CseError
        /// when no custom handler exists.
        /// </summary>
        private void CseScriptHost2OnCustomEventCallback(string objName, string evtName, object[] csEventData)
        {
            try
            {
                this.IsEventCallback.Push(1);

                if (!this.dictCseEvents.ContainsKey(objName)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine}No events subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);
                if (!this.dictCseEvents[objName].ContainsKey(evtName)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine}Event {evtName} not subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);
                if (!this.dictCseEvents[objName][evtName].Any(elt => elt.IsCustomEvent == true)) this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine} Routed Event {evtName} not subscribed for object {objName}", -1, this.cseInstanceOptions, forceCseError: true);

                var selectedEvents = this.dictCseEvents[objName][evtName].Where(elt => elt.IsCustomEvent).ToArray();
                for (int i = 0; i < selectedEvents.Length; i++)
                {
                    var cseEvent = selectedEvents[i];
                    string cseNameOfAplEventHandlerFn = cseEvent.CseNameOfAplEventHandlerFn;
                    string processArguments = cseEvent.CseEventHandlerArgument;

                    SiReasonFunc siReasonFunc = (si) => { return $">[⎕CSE:{this.CseInstanceName};{evtName}]"; };

                    BrideTo.Data.Aval exArg = null;

                    // For EX handlers the argument is executed as APL. If that yields nothing, a
                    // constant from MC is used so the handler always gets a right argument.
                    if (cseEvent.IsExEvent)
                    {
                        apl.ExecAsync(processArguments, Who.Cse, Guid.NewGuid(), ExStepFlags.None, siReasonFunc, null, true).Wait(out exArg);
                        if (exArg == null)
                        {
                            exArg = BrideTo.Data.Aval.Const(BrideTo.Data.MC.MC0RHO0);
                        }
                    }
                    else
                        exArg = BrideTo.Data.Aval.MakeChars(processArguments);

                    // Marked shared before being handed to the handler.
                    exArg.SetShared();

                    // Four slots: instance name, object name, event name, then the converted event
                    // data.
                    BrideTo.Data.Aval show4RArg = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 4);
                    show4RArg.UnPickChars(0, this.CseInstanceName);
                    show4RArg.UnPickChars(1, objName);
                    show4RArg.UnPickChars(2, evtName);

                    BrideTo.Data.Aval show5RArg = null;

                    // With null event data no conversion is tried. A conversion failure is
                    // reported through CseInstanceError, which throws when ReturnOnError is set.
                    if (csEventData != null)
                    {
                        show5RArg = BrideTo.Data.Aval.NetToAval(csEventData, out this.errCode, out this.errMsg, null);
                        if (this.errCode != 0)
                            this.CseInstanceError($"EventResultCallback: Cse Instance Name: {this.CseInstanceName} Event Type: {"CustomEvent"} Event Name {evtName} \n{errMsg}", this.errCode, this.cseInstanceOptions);
                    }

                    // Create 4th-Right array: EvtData
                    show4RArg.UnPick(3, show5RArg);

                    show4RArg.IpDemote();

                    // Store the current CArg and set up the new value.
                    BrideTo.Data.Aval prevCArg = apl.CseObject.CArg;
                    // The try pairs with the restore below. A failing handler therefore still puts
                    // back the previous CArg, including the one an outer callback set when
                    // callbacks nest.
                    try
                    {
                        // The event details travel in CArg, while the handler's right argument is
                        // exArg.
                        apl.CseObject.CArg = show4RArg.SetShared();

                        apl.Call(cseNameOfAplEventHandlerFn, null, exArg, Who.Cse, siReasonFunc);
                    }
                    finally
                    {
                        // With each iteration of the loop, restore the CArg to the original value.
                        // This ensures that nothing leaks into other event handlers.
                        apl.CseObject.CArg = prevCArg;
                    }
                }
            }
            finally
            {
                if (this.IsEventCallback.Count > 0) this.IsEventCallback.Pop();
            }
        }

        /// <summary>
        /// Closes the instance and drops it from CseObject's dictionary, the same cleanup
        /// InitCseInstance does on failure.
        /// </summary>
        private void CseProcess_Exited(object sender, EventArgs e)
        {
            CloseInstance(this);
            CseObject.RemoveCseInstanceFromDictionary(this.CseInstanceName);
        }

        /// <summary>
        /// Clears all subscriptions, resets the callback depth, detaches both host callbacks and
        /// closes the host. Errors from Close are ignored, so the cleanup always runs to the end.
        /// </summary>
        public void CloseInstance(CseInstance cseInstance)
        {
            // After this, a callback that still arrives finds no subscriptions and raises CseError
            // rather than calling APL.
            this.dictCseEvents.Clear();
            this.IsEventCallback = new Stack<int>();
            this.cseScriptHost2.CustomEventCallback -= this.CseScriptHost2OnCustomEventCallback;
            this.cseScriptHost2.RoutedEventCallback -= this.CseScriptHost2_RoutedEventCallback;

            try
            {
                this.cseScriptHost2.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns host reply text into a character vector. When the text contains
        /// Environment.NewLine, it becomes a character matrix with one row per split piece instead.
        /// demote is passed on to either builder.
        /// </summary>
        public static BrideTo.Data.Aval StringToAval(string s, bool demote = true)
        {
            if (-1 == s.IndexOf(Environment.NewLine))
                return new BrideTo.Data.Aval(BrideTo.Data.Aval.MakeChars(s, demote));
            else
                return BrideTo.Data.Aval.MakeCharMat(s.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.None), demote);
        }

        /// <summary>
        /// Central error path, and the message is always stored in lastError. With ReturnOnError
        /// off and no force, the error code comes back as a scalar result, for example -1.
        /// Otherwise the text loses any "CSE ERROR:" marker, gets platform newlines, and is thrown
        /// as CseError. forceCseError makes it throw regardless of the option, as the event
        /// callbacks and GETVALUE paths do.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceError(string errMsg, int errCode, AlbeTix.CseOptions.CseInstanceOptions cseInstanceOptions, bool forceCseError = false)
        {
            this.lastError = errMsg;

            if (!cseInstanceOptions.ReturnOnError && !forceCseError)
                return new BrideTo.Data.Aval(errCode);
            else
            {
                // Example: "CSE ERROR: bad\nline" becomes " bad" and "line" joined by
                // Environment.NewLine.
                errMsg = errMsg.Replace("CSE ERROR:", "");
                errMsg = NormalizeStringWithNewLine(errMsg);
                throw new BrideTo.Data.CseError(errMsg);
            }
        }

        /// <summary>
        /// Drops every carriage return, then turns each line feed into Environment.NewLine. So
        /// "a\r\nb" and "a\nb" both end as a, NewLine, b, and a lone \r simply disappears.
        /// </summary>
        private string NormalizeStringWithNewLine(string s)
        {
            return s.Replace("\r", "").Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// Dispatches one action by its text. The match is exact and case-sensitive, so only the
        /// upper-case spellings below are recognized. The chosen method's result is demoted before
        /// being returned.
        /// </summary>
        public BrideTo.Data.Aval CseInstanceAction(CseRarg cseRarg)
        {
            BrideTo.Data.Aval Result = null;

            switch (cseRarg.CseRargActionText)
            {
                case "TRACKEVENTS": Result = this.CseInstanceTrackEvents(cseRarg); break;
                case "RETURNONERROR": Result = this.CseInstanceReturnOnError(cseRarg); break;
                case "REPLSTR": Result = this.CseInstanceReplstr(cseRarg); break;
                case "USEREPLSTR": Result = this.CseInstanceUseReplstr(cseRarg); break;
                case "ADDCUSTOMEVENTHANDLER": Result = this.CseInstanceAddEventHandler(cseRarg, false, true); break;
                case "ADDCUSTOMEVENTHANDLEREX": Result = this.CseInstanceAddEventHandler(cseRarg, true, true); break;
                case "ADDEVENTHANDLER": Result = this.CseInstanceAddEventHandler(cseRarg, false, false); break;
                case "ADDEVENTHANDLEREX": Result = this.CseInstanceAddEventHandler(cseRarg, true, false); break;
                case "EXEC": Result = this.CseInstanceExec(cseRarg); break;
                case "EXECFILE": Result = this.CseInstanceExecFile(cseRarg); break;
                case "EXECSTMT": Result = this.CseInstanceExecStmt(cseRarg); break;
                case "GETCUSTOMEVENTS": Result = this.CseInstanceGetCustomEvents(cseRarg); break;
                case "GETEVENTS": Result = this.CseInstanceGetEvents(cseRarg); break;
                case "GETLASTERROR": Result = this.CseInstanceGetLastError(cseRarg); break;
                case "GETMETHODS": Result = this.CseInstanceGetMethods(cseRarg); break;
                case "GETOBJECTTYPE": Result = this.CseInstanceGetObjectType(cseRarg); break;
                // Answered locally with 0; the host is not asked.
                case "GETPORTNUMBER": Result = new BrideTo.Data.Aval(0); break;
                case "GETPROPERTIES": Result = this.CseInstanceGetProperties(cseRarg); break;
                case "GETREFERENCES": Result = this.CseInstanceGetReferences(cseRarg); break;
                case "GETROUTEDEVENTS": Result = this.CseInstanceGetRoutedEvents(cseRarg); break;
                case "GETSESSIONTYPES": Result = this.CseInstanceGetSessionTypes(cseRarg); break;
                // GETVALUE and GETVALUEEX share one method. The flag picks between the plain value
                // and the code-and-value pair.
                case "GETVALUE": Result = this.CseInstanceGetValueEx(cseRarg, false); break;
                case "GETVALUEEX": Result = this.CseInstanceGetValueEx(cseRarg); break;
                case "GETVARIABLES": Result = this.CseInstanceGetVariables(cseRarg); break;
                case "LOADASSEMBLY": Result = this.CseInstanceLoadAssembly(cseRarg); break;
                case "LOADASSEMBLYBYNAME": Result = this.CseInstanceLoadAssemblyByName(cseRarg); break;
                case "REMOVECUSTOMEVENTHANDLER": Result = this.CseInstanceRemoveEventHandler(cseRarg, true); break;
                case "REMOVEEVENTHANDLER": Result = this.CseInstanceRemoveEventHandler(cseRarg, false); break;
                case "RETRIEVECUSTOMEVENTHANDLERS": Result = this.CseInstanceRetrieveEventHandlers(cseRarg, true); break;
                case "RETRIEVEEVENTHANDLERS": Result = this.CseInstanceRetrieveEventHandlers(cseRarg, false); break;
                case "SETVALUE": Result = this.CseInstanceSetValue(cseRarg); break;
                case "SHOW": Result = this.Show(cseRarg); break;
                case "SHOWDIALOG": Result = this.ShowDialog(cseRarg); break;
                // Unknown action text goes through the normal error path, so with ReturnOnError
                // off it yields -1.
                default: Result = this.CseInstanceError($"{cseRarg.CseRargActionText} (right argument) property or method not found", -1, this.cseInstanceOptions); break;
            }

            Result.IpDemote();

            return Result;
        }

        /// <summary>
        /// Getter-setter that always returns the previous flag. With action values, the first one
        /// becomes the new flag and is pushed to the host. Example: old 0 and argument 1 give
        /// result 0, and the host now tracks events.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceTrackEvents(CseRarg cseRarg)
        {
            try
            {
                bool oldV = this.cseInstanceOptions.TrackEvents;
                if (cseRarg.CseRargActionValues != null)
                {
                    // The host is updated from the stored option. A non-null reply from the setter
                    // is an error result and is returned instead of the old value.
                    this.cseInstanceOptions.TrackEvents = cseRarg.CseRargActionValues.PickBool(0);
                    BrideTo.Data.Aval wse = this.SetCseInstanceTrackEvents(this.cseInstanceOptions.TrackEvents);
                    if (wse != null) return wse;
                }

                return BrideTo.Data.Aval.Const(oldV);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Returns null on success, so callers recognise an error result by it being non-null.
        /// </summary>
        private BrideTo.Data.Aval SetCseInstanceTrackEvents(bool trackEvents)
        {
            BrideTo.Data.Aval WseReturnOnError = null;

            try
            {
                this.cseScriptHost2._SetTrackEvents(trackEvents);

                return WseReturnOnError;
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Same getter-setter shape, but ReturnOnError lives only in the local options and is not
        /// sent to the host. It changes how CseInstanceError treats every later error.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceReturnOnError(CseRarg cseRarg)
        {
            try
            {
                bool oldV = this.cseInstanceOptions.ReturnOnError;
                if (cseRarg.CseRargActionValues != null)
                    this.cseInstanceOptions.ReturnOnError = cseRarg.CseRargActionValues.PickBool(0);
                return BrideTo.Data.Aval.Const(oldV);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Reads or replaces the replacement-string table used by value conversion. A new table
        /// must be an n by 2 character matrix whose cells are characters or character vectors. The
        /// previous table is returned with each cell as a character array.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceReplstr(CseRarg cseRarg)
        {
            try
            {
                string[,] oldV = this.cseInstanceOptions.ReplaceString;
                if (cseRarg.CseRargActionValues != null)
                {
                    BrideTo.Data.Aval value = cseRarg.CseRargActionValues.Pick(0);
                    // The rank and column checks come first, so the cell loop can assume two
                    // columns.
                    if (value.Rank != 2) return this.CseInstanceError("RANK ERROR: Right argument 'replstr' value rank must be 2", -1, this.cseInstanceOptions);
                    if (value.Shape[1] != 2) return this.CseInstanceError("LENGTH ERROR: Right argument 'replstr' value shape must be 2-columns", -1, this.cseInstanceOptions);
                    // Converted without a replacement table, so the new pairs are read literally.
                    object[,] vValue = BrideTo.Data.Aval.AvalToNet(value, out this.errCode, out this.errMsg, null) as object[,];
                    if (this.errCode != 0) return this.CseInstanceError(this.errMsg, this.errCode, this.cseInstanceOptions);
                    string[,] newV = new string[value.Shape[0], value.Shape[1]];
                    for (var i = 0; i < vValue.GetLength(0); i++)
                    {
                        for (var j = 0; j < vValue.GetLength(1); j++)
                        {
                            object charArr = vValue[i, j];
                            // A one-character cell arrives as char and a longer one as char[]. Any
                            // other cell type throws DomainError, which the catch turns into an
                            // error result.
                            if (charArr is char) newV[i, j] = charArr.ToString();
                            else if (charArr is char[]) newV[i, j] = new string((char[])charArr);
                            else throw new BrideTo.Data.DomainError("");
                        }
                    }
                    // Stored locally, then sent to the host. The old table captured above is still
                    // what gets returned.
                    this.cseInstanceOptions.ReplaceString = newV;
                    BrideTo.Data.Aval wse = this.SetCseInstanceReplStr(this.cseInstanceOptions.ReplaceString);
                }

                // Each old string becomes a char array, so NetToAval builds nested character
                // vectors; a 2 by 2 table gives a 2 by 2 array of vectors.
                object[,] vReturn = new object[oldV.GetLength(0), oldV.GetLength(1)];
                for (var i = 0; i < oldV.GetLength(0); i++)
                {
                    for (var j = 0; j < oldV.GetLength(1); j++)
                    {
                        vReturn[i, j] = oldV[i, j].ToCharArray();
                    }
                }
                BrideTo.Data.Aval oldRetV = BrideTo.Data.Aval.NetToAval(vReturn, out this.errCode, out this.errMsg, null);
                if (this.errCode != 0) return this.CseInstanceError(this.errMsg, this.errCode, this.cseInstanceOptions);

                return oldRetV;
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Same null-on-success contract as SetCseInstanceTrackEvents.
        /// </summary>
        private BrideTo.Data.Aval SetCseInstanceReplStr(string[,] newV)
        {
            BrideTo.Data.Aval WseReturnOnError = null;

            try
            {
                this.cseScriptHost2.SetReplacementStrings(newV);

                return WseReturnOnError;
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Getter-setter for UseReplStr. It returns the old flag and, when given a new one, stores
        /// it and tells the host.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceUseReplstr(CseRarg cseRarg)
        {
            try
            {
                bool oldV = this.cseInstanceOptions.UseReplStr;
                if (cseRarg.CseRargActionValues != null)
                {
                    this.cseInstanceOptions.UseReplStr = cseRarg.CseRargActionValues.PickBool(0);
                    BrideTo.Data.Aval wse = this.SetCseInstanceUseReplStr(this.cseInstanceOptions.UseReplStr);
                    if (wse != null) return wse;
                }

                return BrideTo.Data.Aval.Const(oldV);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Null on success, an error result otherwise.
        /// </summary>
        private BrideTo.Data.Aval SetCseInstanceUseReplStr(bool newV)
        {
            BrideTo.Data.Aval WseReturnOnError = null;

            try
            {
                this.cseScriptHost2.SetUseReplacementStrings(newV);

                return WseReturnOnError;
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Subscribes an APL function to a C# event. Action values must be a 4-item vector: object
        /// name, event name, handler function name and handler argument. The first three must be
        /// non-empty; the argument may be empty. isExEvent makes the argument APL code run at event
        /// time, and isCustomEvent picks custom rather than routed events.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceAddEventHandler(CseRarg cseRarg, bool isExEvent, bool isCustomEvent)
        {
            try
            {
                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Action values rank must be 1", -1, this.cseInstanceOptions);
                if (cseRarg.CseRargActionValues.Shape[0] != 4)
                    return this.CseInstanceError("LENGTH ERROR: Action values must contain four elements", -1, this.cseInstanceOptions);

                string nameOfCsObjectExposingEvent = cseRarg.CseRargActionValues.Pick(0).GetString();
                if (string.IsNullOrEmpty(nameOfCsObjectExposingEvent))
                    return this.CseInstanceError("DOMAIN ERROR: Action value: C# object name required", -1, this.cseInstanceOptions);

                string nameOfRoutedEvent = cseRarg.CseRargActionValues.Pick(1).GetString();
                if (string.IsNullOrEmpty(nameOfRoutedEvent))
                    return this.CseInstanceError("DOMAIN ERROR: Action value: C# event name required", -1, this.cseInstanceOptions);

                string nameOfAplEventHandlerFn = cseRarg.CseRargActionValues.Pick(2).GetString();
                if (string.IsNullOrEmpty(nameOfAplEventHandlerFn))
                    return this.CseInstanceError("DOMAIN ERROR: Action value: APL event handler required", -1, this.cseInstanceOptions);

                string eventHandlerArgument = cseRarg.CseRargActionValues.Pick(3).GetString();

                CseEvent cseEvent = new CseEvent()
                {
                    CseEventHandlerArgument = eventHandlerArgument,
                    CseNameOfCsObjectExposingEvent = nameOfCsObjectExposingEvent,
                    CseNameOfAplEventHandlerFn = nameOfAplEventHandlerFn,
                    CseNameOfRoutedEvent = nameOfRoutedEvent,
                    IsCustomEvent = isCustomEvent,
                    IsExEvent = isExEvent
                };

                // The host is asked to subscribe only when the object or the event key is new
                // here. Example: adding H1 then H2 for btn and Click subscribes once, and a later
                // Click runs H1, then H2.
                bool flag = false;
                if (!this.dictCseEvents.ContainsKey(nameOfCsObjectExposingEvent))
                {
                    this.dictCseEvents.Add(nameOfCsObjectExposingEvent, new Dictionary<string, List<CseEvent>>());
                    flag = true;
                }

                if (!this.dictCseEvents[nameOfCsObjectExposingEvent].ContainsKey(nameOfRoutedEvent))
                {
                    this.dictCseEvents[nameOfCsObjectExposingEvent].Add(nameOfRoutedEvent, new List<CseEvent>());
                    flag = true;
                }

                if (flag)
                {
                    if (isCustomEvent)
                        this.cseScriptHostResponse = this.cseScriptHost2.SetCustomEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;
                    else
                        this.cseScriptHostResponse = this.cseScriptHost2.SetRoutedEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;

                    // A failed host subscription removes the new event entry again, so no handler
                    // stays recorded for an event the host is not delivering. The object entry
                    // remains.
                    if (this.cseScriptHostResponse == null || this.cseScriptHostResponse.responseCode != 0)
                        this.dictCseEvents[nameOfCsObjectExposingEvent].Remove(nameOfRoutedEvent);

                    if (this.cseScriptHostResponse == null)
                    {
                        string routedOrCustom = isCustomEvent ? "Custom" : "";
                        return this.CseInstanceError($"Failed to Add{routedOrCustom}EventHandler {cseEvent.CseNameOfRoutedEvent} for C# object {cseEvent.CseNameOfCsObjectExposingEvent}", -1, this.cseInstanceOptions);
                    }

                    if (this.cseScriptHostResponse.responseCode != 0)
                        return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);
                }

                // Reached on success or when the pair was already subscribed. The same handler may
                // be added more than once, and each copy runs.
                this.dictCseEvents[nameOfCsObjectExposingEvent][nameOfRoutedEvent].Add(cseEvent);
                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Runs C# script text given as the first action value. A scalar or vector is split into
        /// lines at newlines; a matrix becomes one line per row through Quad.SPLIT. Higher ranks
        /// are rejected. Without action values it does nothing and returns 0.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceExec(CseRarg cseRarg, bool isExecStmt = false)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);

                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument: Rank must be 1", -1, this.cseInstanceOptions);

                if (cseRarg.CseRargActionValues.Pick(0).Rank < 2)
                {
                    string scriptTextInput = cseRarg.CseRargActionValues.Pick(0).GetString();
                    // Newlines are normalized to \n before the text is split on \n.
                    scriptTextInput = apl.NormalizeNewLine(scriptTextInput, "\n");
                    return this.CseExecScript(scriptTextInput.Split("\n"));
                }

                if (cseRarg.CseRargActionValues.Pick(0).Rank != 2)
                    return this.CseInstanceError("RANK ERROR: Right argument: Elt#1: Rank>2", -1, this.cseInstanceOptions);

                BrideTo.Data.Aval aplScriptAval = Quad.SPLIT(this.apl, null, cseRarg.CseRargActionValues.Pick(0));
                List<string> aplScript = new List<string>();

                for (int i = 0; i < aplScriptAval.Shape[0]; i++)
                {
                    aplScript.Add(aplScriptAval.Pick(i).GetString());
                }

                return this.CseExecScript(aplScript.ToArray());
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Reads a script file as text and runs it like EXEC, line by line.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceExecFile(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);

                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument rank must be 1", -1, this.cseInstanceOptions);

                string scriptFilename = cseRarg.CseRargActionValues.Pick(0).GetString();
                // When PathCase is off, the name is trimmed for this check, so an all-blank name
                // is rejected. When it is on, only an empty name is rejected.
                if (string.IsNullOrEmpty(!apl.aplSysState.PathCase ? scriptFilename.Trim() : scriptFilename))
                    return this.CseInstanceError("DOMAIN ERROR: Right argument: CSE script filename required", -1, this.cseInstanceOptions);

                // A missing or unreadable file throws, which the catch reports with code -1.
                string scriptTextInput = System.IO.File.ReadAllText(scriptFilename);

                scriptTextInput = apl.NormalizeNewLine(scriptTextInput, "\n");
                string[] scriptText = scriptTextInput.Split(new string[] { "\n" }, StringSplitOptions.None);

                return this.CseExecScript(scriptText);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Runs one statement through the host's Execute with its second argument true, passing any
        /// further action values as arguments. An empty or blank statement returns 0 without
        /// calling the host.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceExecStmt(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);

                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument: Rank must be 1", -1, this.cseInstanceOptions);

                // The statement itself must be a scalar or vector. Later items may be any value
                // AvalToNet accepts.
                if (cseRarg.CseRargActionValues.Pick(0).Rank > 1)
                    return this.CseInstanceError("RANK ERROR: Right argument: Elt#1: Rank must be 0 or 1", -1, this.cseInstanceOptions);

                string script = cseRarg.CseRargActionValues.Pick(0).GetString();

                if (string.IsNullOrWhiteSpace(script))
                    return new BrideTo.Data.Aval(0);

                this.sendArg = new List<object>();

                if (cseRarg.CseRargActionValues.Shape[0] > 1)
                {
                    // Items after the first are converted with the current replacement and
                    // transpose options. char[] and char become strings, and a bool becomes its
                    // lower-case text, so true gives "true". Other values pass through unchanged.
                    for (int i = 1; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                    {
                        BrideTo.Data.Aval carg = cseRarg.CseRargActionValues.Pick(i);
                        object valNet = BrideTo.Data.Aval.AvalToNet(carg, out this.errCode, out this.errMsg, this.cseInstanceOptions.ReplaceString, this.cseInstanceOptions.Transpose, this.cseInstanceOptions.UseReplStr);
                        if (this.errCode != 0) return this.CseInstanceError(this.errMsg, this.errCode, this.cseInstanceOptions);

                        Type valType = valNet.GetType();

                        if (valType == typeof(char[])) this.sendArg.Add(new string((char[])valNet));
                        else if (valType == typeof(char)) this.sendArg.Add(valNet.ToString());
                        else if (valType == typeof(bool)) this.sendArg.Add(valNet.ToString().ToLower());
                        else this.sendArg.Add(valNet);
                    }
                }

                // With no extra items, the overload without arguments is used.
                if (this.sendArg.Count == 0)
                {
                    this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.Execute(script, true));
                }
                else
                {
                    this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.Execute(script, true, this.sendArg.ToArray()));
                }

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to ExecStmt", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Splits a script into C# runs and APL lines. Each line is trimmed, and blank lines and
        /// lines starting with // are dropped. A line starting with APL:, in any letter case, first
        /// runs the C# lines gathered so far, then executes the rest of the line in APL and waits.
        /// Example: int a=1; then APL: X←1 then a++; runs int a=1;, then X←1, then a++;.
        /// </summary>
        private BrideTo.Data.Aval CseExecScript(string[] script)
        {
            BrideTo.Data.Aval Result = new BrideTo.Data.Aval(0);

            try
            {
                List<string> stmtList = new List<string>();

                foreach (string s in script)
                {
                    string scriptLine = s.Trim();

                    if (!string.IsNullOrWhiteSpace(scriptLine))
                    {
                        if (scriptLine.TrimStart().ToUpper().StartsWith("APL:"))
                        {
                            // A non-null result means the C# run failed. It is returned at once,
                            // and the remaining lines are not run.
                            Result = this.CseExecSimpleScript(stmtList);
                            if (Result != null) return Result;

                            // Substring(4) drops the APL: prefix. The text is executed with a
                            // label naming this instance, and Wait keeps the APL and C# steps in
                            // script order.
                            this.apl.ExecAsync(scriptLine.Substring(4), Who.Cse, Guid.NewGuid(), ExStepFlags.None, (si) => ">[⎕CSE:" + this.CseInstanceName + ";Transfer Execution to APL64]", null, false).Wait();
                            // The gathered lines have been executed, so the buffer starts empty
                            // for the next run.
                            stmtList.Clear();
                        }
                        else if (!scriptLine.StartsWith("//"))
                            stmtList.Add(scriptLine);
                    }
                }
    
                // Runs whatever C# lines follow the last APL line, or the whole script when there
                // was none.
                Result = this.CseExecSimpleScript(stmtList);
                if (Result != null) return Result;

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Joins the gathered lines with Environment.NewLine and executes them as one script.
        /// Returns null when there is nothing to run or the run succeeds, and an error result
        /// otherwise; CseExecScript depends on that null.
        /// </summary>
        private BrideTo.Data.Aval CseExecSimpleScript(List<string> stmtList)
        {
            if (stmtList.Count > 0)
            {
                string scriptText = string.Join(Environment.NewLine, stmtList.ToArray());

                this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.Execute(scriptText, false));
                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to execute script", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);
            }

            return null;
        }

        /// <summary>
        /// Loads an assembly from a file name and returns the host's reply text as a character
        /// vector or matrix. A missing, non-vector or empty argument gives an error.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceLoadAssembly(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: assembly file name", -1, this.cseInstanceOptions);

                string valAssemblyFilename = cseRarg.CseRargActionValues.Pick(0).GetString();

                // Called directly rather than through ScriptExecutor, since LoadAssembly returns a
                // response, not a task. Its exceptions reach the catch below.
                this.cseScriptHostResponse = this.cseScriptHost2.LoadAssembly(valAssemblyFilename);

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'LoadAssembly'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return CseInstance.StringToAval(this.cseScriptHostResponse.responseData.ToString());
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Loads an assembly by name, with the same checks and result shape as LOADASSEMBLY.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceLoadAssemblyByName(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("1st right argument is required: assembly name", -1, this.cseInstanceOptions);

                string assemblyName = cseRarg.CseRargActionValues.Pick(0).GetString();

                this.cseScriptHostResponse = this.cseScriptHost2.LoadAssemblyByName(assemblyName);

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'LoadAssemblyByName'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return CseInstance.StringToAval(this.cseScriptHostResponse.responseData.ToString());
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Lists the host's imported namespaces. The reply is cast to string[], built into a
        /// character matrix and passed to Quad.SPLIT, the same shape the other list queries use.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetReferences(CseRarg cseRarg)
        {
            try
            {
                this.cseScriptHostResponse = this.cseScriptHost2.GetImportedNamespaces();

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetReferences'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Assigns a script variable and needs exactly two action values: the name, then the value.
        /// The value is converted with the current options and set through ScriptExecutor, so
        /// exceptions come back as responses with code -1.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceSetValue(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);
                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, this.cseInstanceOptions);

                string varName = cseRarg.CseRargActionValues.Pick(0).GetString();
                if (string.IsNullOrWhiteSpace(varName))
                    return this.CseInstanceError("DOMAIN ERROR: Variable name is required", -1, this.cseInstanceOptions);
                // Checked after the name, so a missing name is reported before a wrong count.
                if (cseRarg.CseRargActionValues.Shape[0] != 2)
                    return this.CseInstanceError("LENGTH ERROR: Too many argument values.", -1, this.cseInstanceOptions);

                BrideTo.Data.Aval etr = cseRarg.CseRargActionValues.Pick(1);
                object valNet = BrideTo.Data.Aval.AvalToNet(etr, out this.errCode, out this.errMsg, this.cseInstanceOptions.ReplaceString, this.cseInstanceOptions.Transpose, this.cseInstanceOptions.UseReplStr);
                if (this.errCode != 0) return this.CseInstanceError(this.errMsg, this.errCode, this.cseInstanceOptions);

                this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.SetValue(varName, valNet));

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'SetValue'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Reads a script variable, optionally passing extra arguments. For GETVALUE (isExOverload
        /// false), errors throw CseError and success returns the value itself. For GETVALUEEX with
        /// ReturnOnError off, errors are not thrown: lastError is set and a result built from the
        /// code and 0 comes back. Success there gives 0 paired with the value.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetValueEx(CseRarg cseRarg, bool isExOverload = true)
        {
            string cseResp = isExOverload ? "Ex" : "";
            string errText = string.Empty;

            try
            {
                if (cseRarg.CseRargActionValues == null)
                {
                    // Nothing to read: GETVALUEEX gives 0 0 and GETVALUE a scalar 0.
                    if (isExOverload)
                        return new BrideTo.Data.Aval(new int[] { 0, 0 });
                    else
                        return new BrideTo.Data.Aval(0);
                }

                if (cseRarg.CseRargActionValues.Rank != 1)
                {
                    errText = "RANK ERROR: Right argument must have rank = 1";
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, -1, this.cseInstanceOptions, forceCseError: true);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(-1, 0);
                }

                // A trailing semicolon is dropped, so "x;" reads x.
                string varName = cseRarg.CseRargActionValues.Pick(0).GetString().TrimEnd(';');
                if (string.IsNullOrWhiteSpace(varName))
                {
                    errText = "DOMAIN ERROR: Variable name is required";
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, -1, this.cseInstanceOptions, forceCseError: true);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(-1, 0);
                }

                this.sendArg = new List<object>();

                if (cseRarg.CseRargActionValues.Shape[0] > 1)
                {
                    // Extra items are converted like EXECSTMT arguments. A conversion error
                    // returns its own code rather than -1.
                    for (int i = 1; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                    {
                        BrideTo.Data.Aval carg = cseRarg.CseRargActionValues.Pick(i);
                        object valNet = BrideTo.Data.Aval.AvalToNet(carg, out this.errCode, out errText, this.cseInstanceOptions.ReplaceString, this.cseInstanceOptions.Transpose, this.cseInstanceOptions.UseReplStr);
                        if (this.errCode != 0)
                        {
                            if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                                return this.CseInstanceError(errText, this.errCode, this.cseInstanceOptions, forceCseError: true);

                            this.lastError = errText;
                            return new BrideTo.Data.Aval(this.errCode, 0);
                        }

                        Type valType = valNet.GetType();

                        if (valType == typeof(char[])) this.sendArg.Add(new string((char[])valNet));
                        else if (valType == typeof(char)) this.sendArg.Add(valNet.ToString());
                        else if (valType == typeof(bool)) this.sendArg.Add(valNet.ToString().ToLower());
                        else this.sendArg.Add(valNet);
                    }

                    this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.GetValue(varName, this.sendArg.ToArray()));
                }
                else
                {
                    this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.GetValue(varName));
                }

                // This case does not force, so GETVALUE with ReturnOnError off returns -1 here
                // instead of throwing.
                if (this.cseScriptHostResponse == null)
                {
                    errText = $"GetValue{cseResp} Failed";
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, -1, this.cseInstanceOptions);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(-1, 0);
                }

                if (this.cseScriptHostResponse.responseCode != 0)
                {
                    errText = this.cseScriptHostResponse.errorData.ToString();
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, this.cseScriptHostResponse.responseCode, this.cseInstanceOptions, forceCseError: true);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(this.cseScriptHostResponse.responseCode, 0);
                }

                // A successful reply without data still counts as an error.
                object respData = this.cseScriptHostResponse.responseData;
                if (respData == null)
                {
                    errText = $"GetValue{cseResp} failed: No value returned";
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, -1, this.cseInstanceOptions, forceCseError: true);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(-1, 0);
                }

                // Converted back with the same replacement, transpose and replace-string settings
                // used for the arguments.
                BrideTo.Data.Aval vValue = BrideTo.Data.Aval.NetToAval(respData, out this.errCode, out errText, this.cseInstanceOptions.ReplaceString, this.cseInstanceOptions.Transpose, this.cseInstanceOptions.UseReplStr);
                if (this.errCode != 0)
                {
                    if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                        return this.CseInstanceError(errText, this.errCode, this.cseInstanceOptions, forceCseError: true);

                    this.lastError = errText;
                    return new BrideTo.Data.Aval(this.errCode, 0);
                }

                if (!isExOverload)
                    return vValue;

                // Success pairs code 0 with the value.
                return new BrideTo.Data.Aval(new BrideTo.Data.Aval(0), vValue);
            }
            catch (Exception ex)
            {
                // Exceptions follow the same split: thrown for GETVALUE or with ReturnOnError,
                // otherwise -1 with lastError set.
                if (this.cseInstanceOptions.ReturnOnError || !isExOverload)
                    return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions, forceCseError: true);

                this.lastError = ex.Message;
                return new BrideTo.Data.Aval(-1, 0);
            }
        }

        /// <summary>
        /// Asks the host for an object's type by name and returns the reply text.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetObjectType(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);
                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);

                string objName = cseRarg.CseRargActionValues.Pick(0).GetString();

                this.cseScriptHostResponse = this.cseScriptHost2.GetObjectType(objName).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetObjectType'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return CseInstance.StringToAval(this.cseScriptHostResponse.responseData.ToString());
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Lists methods of an instance or class. Item 0 is the name and item 1 the
        /// instance-members flag. Any later item sets the static-members flag, with the last one
        /// winning, and absent flags stay false. Example: 'Form1' 1 0 asks for instance methods
        /// only.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetMethods(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("1st right argument is required: Instance/Class Name or 0⍴''", -1, cseInstanceOptions);

                string name = string.Empty;
                bool instanceMembers = false, staticMembers = false;

                for (int i = 0; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                {
                    if (i == 0) name = cseRarg.CseRargActionValues.Pick(i).GetString();
                    else if (i == 1) instanceMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    else staticMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                }

                this.cseScriptHostResponse = this.cseScriptHost2.GetMethods(name, instanceMembers, staticMembers).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetMethods'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Same argument rules as GETMETHODS, listing properties instead.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetProperties(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("1st right argument is required: Instance/Class Name or 0⍴''", -1, cseInstanceOptions);

                string name = string.Empty;
                bool instanceMembers = false, staticMembers = false;

                for (int i = 0; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                {
                    if (i == 0) name = cseRarg.CseRargActionValues.Pick(i).GetString();
                    else if (i == 1) instanceMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    else staticMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                }

                this.cseScriptHostResponse = this.cseScriptHost2.GetProperties(name, instanceMembers, staticMembers).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetProperties'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Answered from the local table, not the host. For each subscribed event of the object,
        /// the kind of its first handler decides whether the event name is listed. An unknown
        /// object yields no names.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetCustomEvents(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: class instance name or static class name", -1, this.cseInstanceOptions);

                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: class instance name or static class name", -1, this.cseInstanceOptions);

                string nameOfCsObjectExposingEvent = cseRarg.CseRargActionValues.Pick(0).GetString();
                List<string> customEventList = new List<string>();

                if (this.dictCseEvents.ContainsKey(nameOfCsObjectExposingEvent))
                {
                    foreach (List<CseEvent> lce in this.dictCseEvents[nameOfCsObjectExposingEvent].Values)
                    {
                        // An empty list has no first handler, so it is skipped here.
                        if (lce.Count == 0) continue;
                        CseEvent cseEvt = lce[0];
                        if (cseEvt.IsCustomEvent)
                            customEventList.Add(cseEvt.CseNameOfRoutedEvent);
                    }
                }

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(customEventList.ToArray()));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Asks the host for the events an object or class exposes.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetEvents(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: class instance name or static class name", -1, this.cseInstanceOptions);

                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: class instance name or static class name", -1, this.cseInstanceOptions);

                string name = cseRarg.CseRargActionValues.Pick(0).GetString();

                this.cseScriptHostResponse = this.cseScriptHost2.GetEvents(name).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetEvents'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Same argument rules as GETMETHODS, listing variables instead.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetVariables(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: Instance/Class Name or ''", -1, cseInstanceOptions);

                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: Instance/Class Name or ''", -1, cseInstanceOptions);

                string name = string.Empty;
                bool instanceMembers = false, staticMembers = false;

                for (int i = 0; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                {
                    if (i == 0) name = cseRarg.CseRargActionValues.Pick(i).GetString();
                    else if (i == 1) instanceMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    else staticMembers = cseRarg.CseRargActionValues.Pick(i).GetBool();
                }

                this.cseScriptHostResponse = this.cseScriptHost2.GetVariables(name, instanceMembers, staticMembers).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetVariables'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Lists the host's session types; no arguments are read.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetSessionTypes(CseRarg cseRarg)
        {
            try
            {
                this.cseScriptHostResponse = this.cseScriptHost2.GetSessionTypes().Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetSessionTypes'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Asks the host for the routed events of a .NET object.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetRoutedEvents(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);

                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                    return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);

                string name = cseRarg.CseRargActionValues.Pick(0).GetString();

                this.cseScriptHostResponse = this.cseScriptHost2.GetRoutedEvents(name).Result;

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'GetRoutedEvents'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                string[] valNet = (string[])this.cseScriptHostResponse.responseData;

                return Quad.SPLIT(this.apl, null, BrideTo.Data.Aval.MakeCharMat(valNet));
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Removes subscriptions of one kind. One action value removes all handlers of that kind
        /// for the object, two remove the whole event entry, and three remove the last handler with
        /// that name. The host is told to unsubscribe before the local entries go, and an error
        /// from the host stops the removal there.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceRemoveEventHandler(CseRarg cseRarg, bool isCustom)
        {
            try
            {
                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Action values rank must be 1", -1, this.cseInstanceOptions);
                if (cseRarg.CseRargActionValues.Shape[0] < 1 || cseRarg.CseRargActionValues.Shape[0] > 3)
                    return this.CseInstanceError("LENGTH ERROR: Action values must contain 1, 2  OR 3 elements", -1, this.cseInstanceOptions);

                // The first is the object name; it is required.
                string nameOfCsObjectExposingEvent = cseRarg.CseRargActionValues.Pick(0).GetString();
                if (string.IsNullOrEmpty(nameOfCsObjectExposingEvent))
                    return this.CseInstanceError("DOMAIN ERROR: Action value: C# object name required", -1, this.cseInstanceOptions);
                // Unknown objects are rejected before any host call.
                if (!this.dictCseEvents.ContainsKey(nameOfCsObjectExposingEvent))
                    return CseInstanceError($"DOMAIN ERROR: Action value: C# object {nameOfCsObjectExposingEvent} has no subscribed events", -1, this.cseInstanceOptions);

                // The second is the optional event name.
                string nameOfRoutedEvent = cseRarg.CseRargActionValues.Shape[0] >= 2 ? cseRarg.CseRargActionValues.Pick(1).GetString() : "";

                // The third potential value is the event handler name. This can only exist with the event name.
                string nameOfAplEventHandlerFn = cseRarg.CseRargActionValues.Shape[0] == 3 ? cseRarg.CseRargActionValues.Pick(2).GetString() : "";

                // In this branch the host is told to unsubscribe for each handler, then those
                // handlers and any event entries left empty are removed.
                if (string.IsNullOrEmpty(nameOfRoutedEvent))
                {
                    foreach (KeyValuePair<string, List<CseEvent>> evtList in this.dictCseEvents[nameOfCsObjectExposingEvent])
                    {
                        foreach (CseEvent cseEvent in evtList.Value)
                        {
                            BrideTo.Data.Aval errVal = this.RemoveEvent(cseEvent, isCustom);
                            if (errVal != null) return errVal;
                        }
                        evtList.Value.RemoveAll(elt => elt.IsCustomEvent == isCustom);
                    }
                    // The empty keys are copied into a list before removal, so the removals do not
                    // touch the sequence being enumerated.
                    foreach (string emptyKey in this.dictCseEvents[nameOfCsObjectExposingEvent].Where(kv => kv.Value.Count == 0).Select(kv => kv.Key).ToList())
                        this.dictCseEvents[nameOfCsObjectExposingEvent].Remove(emptyKey);
                }
                else
                {
                    // Check that nameOfRoutedEvent is valid.
                    if (!this.dictCseEvents[nameOfCsObjectExposingEvent].ContainsKey(nameOfRoutedEvent))
                        return CseInstanceError($"DOMAIN ERROR: Action value: Event {nameOfRoutedEvent} for C# object {nameOfCsObjectExposingEvent} has not been subscribed", -1, this.cseInstanceOptions);

                    if (string.IsNullOrEmpty(nameOfAplEventHandlerFn))
                    {
                        foreach (CseEvent cseEvent in this.dictCseEvents[nameOfCsObjectExposingEvent][nameOfRoutedEvent])
                        {
                            BrideTo.Data.Aval errVal = this.RemoveEvent(cseEvent, isCustom);
                            if (errVal != null) return errVal;
                        }
                        this.dictCseEvents[nameOfCsObjectExposingEvent].Remove(nameOfRoutedEvent);
                    }
                    else
                    {
                        // Check that nameOfAplEventHandlerFn is valid.
                        if (!this.dictCseEvents[nameOfCsObjectExposingEvent][nameOfRoutedEvent].Any(elt => elt.CseNameOfAplEventHandlerFn == nameOfAplEventHandlerFn))
                            return CseInstanceError($"DOMAIN ERROR: Action value: Event handler {nameOfAplEventHandlerFn} is not subscribed to the event {nameOfRoutedEvent} for C# object {nameOfCsObjectExposingEvent}", -1, this.cseInstanceOptions);

                        // FindLastIndex picks the most recent subscription when the same function
                        // was added more than once.
                        int idx = this.dictCseEvents[nameOfCsObjectExposingEvent][nameOfRoutedEvent].FindLastIndex(elt => elt.CseNameOfAplEventHandlerFn == nameOfAplEventHandlerFn);
                        // Host removal, needed only for the last handler of its kind, comes first.
                        // The list entry is removed only if the host call succeeds.
                        List<CseEvent> handlers = this.dictCseEvents[nameOfCsObjectExposingEvent][nameOfRoutedEvent];
                        // Example: routed handlers H1 and H2 for Click. Removing H2 counts two
                        // routed handlers, skips the host and leaves H1 subscribed. Removing H1
                        // next counts one, so the host unsubscribes.
                        BrideTo.Data.Aval errVal = handlers.Count(elt => elt.IsCustomEvent == handlers[idx].IsCustomEvent) > 1 ? null : this.RemoveEvent(handlers[idx], isCustom);
                        if (errVal != null) return errVal;
                        handlers.RemoveAt(idx);
                        if (handlers.Count == 0) this.dictCseEvents[nameOfCsObjectExposingEvent].Remove(nameOfRoutedEvent);
                    }
                }

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Unsubscribes one handler's event at the host when its kind matches isCustom. A different
        /// kind is skipped and counts as success. Returns null on success and an error result
        /// otherwise.
        /// </summary>
        private BrideTo.Data.Aval RemoveEvent(CseEvent cseEvent, bool isCustom)
        {
            try
            {
                if (cseEvent.IsCustomEvent != isCustom)
                    return null;

                if (isCustom)
                    this.cseScriptHostResponse = this.cseScriptHost2.RemoveCustomEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;
                else
                    this.cseScriptHostResponse = this.cseScriptHost2.RemoveRoutedEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;
                if (this.cseScriptHostResponse == null)
                {
                    string routedOrCustom = isCustom ? "Custom" : "";
                    return this.CseInstanceError($"Failed to Remove {routedOrCustom}Event {cseEvent.CseNameOfRoutedEvent} for C# object {cseEvent.CseNameOfCsObjectExposingEvent}", -1, this.cseInstanceOptions);
                }
                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);
                return null;
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Lists handlers of one kind as a character matrix, one padded row each. With no
        /// subscriptions at all, an empty matrix comes back without checking arguments. An object
        /// name is required; with exactly two items, the second names one event and its rows omit
        /// the event column. An unknown object or event throws KeyNotFoundException, which the
        /// catch reports.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceRetrieveEventHandlers(CseRarg cseRarg, bool selectCustomEvents)
        {
            try
            {
                List<string> retStr = new List<string>();
                if (this.dictCseEvents.Count > 0)
                {
                    if (cseRarg.CseRargActionValues == null || cseRarg.CseRargActionValues.Rank != 1)
                        return this.CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name exposing the event(s)", -1, cseInstanceOptions);
                    if (cseRarg.CseRargActionValues.Shape[0] == 0)
                        return this.CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name exposing the event(s)", -1, cseInstanceOptions);

                    string objectName = cseRarg.CseRargActionValues.Pick(0).GetString();
                    string eventName = string.Empty;
                    if (cseRarg.CseRargActionValues.Shape[0] == 2) eventName = cseRarg.CseRargActionValues.Pick(1).GetString();
                    List<CseEvent> cseEvents = new List<CseEvent>();
                    // Column widths: event name, handler, the EXE or STR tag (3 wide) and
                    // argument.
                    int[] fl = { 0, 0, 3, 0 };  // [routedEvent, handlerMethod[, eventType], hg]
                    Dictionary<string, List<CseEvent>> eventDic = this.dictCseEvents[objectName];

                    if (string.IsNullOrEmpty(eventName))
                    {
                        List<CseEvent> events = new List<CseEvent>();
                        foreach (KeyValuePair<string, List<CseEvent>> valuePair in eventDic)
                        {
                            if (valuePair.Value.Count > 0)
                            {
                                (events, fl) = this.GetEventHandlerEventList(objectName, valuePair.Key, selectCustomEvents);
                                cseEvents.AddRange(events);
                            }
                        }
                        retStr = this.FormatEventHandlerInfo(cseEvents, false, fl);
                    }
                    else
                    {
                        if (this.dictCseEvents[objectName][eventName].Count > 0)
                        {
                            (cseEvents, fl) = this.GetEventHandlerEventList(objectName, eventName, selectCustomEvents);
                            retStr = this.FormatEventHandlerInfo(cseEvents, true, fl);
                        }
                    }
                }
                return BrideTo.Data.Aval.MakeCharMat(retStr);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Collects the handlers of the requested kind for one object and event, and measures the
        /// widest event name, handler name and argument among them. Example: handlers OnClick and H
        /// give a handler width of 7, while fl[2] stays 3 for the tag.
        /// </summary>
        private (List<CseEvent> cseEvents, int[] fl) GetEventHandlerEventList(string objName, string eventName, bool selectCustomEvents)
        {
            List<CseEvent> cseEvents = new List<CseEvent>();

            int[] fl = { 0, 0, 3, 0 };

            foreach (var val in this.dictCseEvents[objName][eventName])
            {
                if (selectCustomEvents == val.IsCustomEvent)
                {
                    fl[0] = Math.Max(fl[0], val.CseNameOfRoutedEvent.Length);
                    fl[1] = Math.Max(fl[1], val.CseNameOfAplEventHandlerFn.Length);
                    fl[3] = Math.Max(fl[3], val.CseEventHandlerArgument.Length);
                    cseEvents.Add(val);
                }
            }
            return (cseEvents, fl);
        }

        /// <summary>
        /// Builds one row per handler, with each field padded to its width and the fields joined by
        /// single spaces. Example with widths 5, 7, 3 and 4: "Click OnClick EXE arg1". The event
        /// column is left out when the event is already known.
        /// </summary>
        private List<string> FormatEventHandlerInfo(List<CseEvent> list, bool eventNameKnown, int[] fl)
        {
            List<string> ret = new List<string>();

            foreach (CseEvent evt in list)
            {
                string formattedEntry;

                string rs = evt.IsExEvent ? "EXE" : "STR";

                if (eventNameKnown)
                    formattedEntry = $"{evt.CseNameOfAplEventHandlerFn.PadRight(fl[1])} {rs.PadRight(fl[2])} {evt.CseEventHandlerArgument.PadRight(fl[3])}";
                else
                    formattedEntry = $"{evt.CseNameOfRoutedEvent.PadRight(fl[0])} {evt.CseNameOfAplEventHandlerFn.PadRight(fl[1])} {rs.PadRight(fl[2])} {evt.CseEventHandlerArgument.PadRight(fl[3])}";

                ret.Add(formattedEntry);
            }
            return ret;
        }

        /// <summary>
        /// Returns the last error as characters. Runs of spaces collapse to one, line endings
        /// become \n, and the text is split into lines. An optional numeric item caps the line
        /// count, truncated toward zero. One line gives a vector; several give one vector with a
        /// CRLF after each line. With no error yet, a 0 by 0 empty value comes back.
        /// </summary>
        private BrideTo.Data.Aval CseInstanceGetLastError(CseRarg cseRarg)
        {
            if (string.IsNullOrEmpty(this.lastError))
                return BrideTo.Data.Aval.MakeEmpty(new int[] { 0, 0 }, BrideTo.Data.Aval.ProtoZc);

            // Example: "a  b\r\nc" splits on spaces into "a" and "b\r\nc", joins to "a b\r\nc",
            // and then becomes the lines "a b" and "c".
            string trimmedErr = string.Join(" ", this.lastError.Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries));
            trimmedErr = trimmedErr.Replace(Environment.NewLine, "\n");
            trimmedErr = trimmedErr.Replace("\r\n", "\n");

            string[] vErr = trimmedErr.Split("\n");
            int vSize;

            // Argument problems throw directly here instead of going through CseInstanceError.
            if (cseRarg.CseRargActionValues != null)
            {
                if (cseRarg.CseRargActionValues.Rank != 1) throw new BrideTo.Data.RankError("");
                if (cseRarg.CseRargActionValues.Shape[0] > 1) throw new BrideTo.Data.LengthError("");
                if (cseRarg.CseRargActionValues.Shape[0] == 1)
                {
                    if (!cseRarg.CseRargActionValues.Pick(0).IsNum()) throw new BrideTo.Data.DomainError("");
                    vSize = Convert.ToInt32(Math.Truncate(cseRarg.CseRargActionValues.PickDouble(0)));
                    // Take keeps the first lines, so a count of 1 on the example keeps only "a b".
                    // A count of 0 or less leaves none, giving an empty vector.
                    if (vErr.Length > vSize) vErr = vErr.Take(vSize).ToArray();
                }
            }

            if (vErr.Length == 0)
                return new BrideTo.Data.Aval(string.Empty.ToCharArray());
            else if (vErr.Length == 1)
                return new BrideTo.Data.Aval(vErr[0].ToCharArray());

            StringBuilder sb = new StringBuilder();

            foreach (string s in vErr)
            {
                sb.AppendLine(s);
            }

            // AppendLine adds a line end after every line, including the last, and
            // ReplaceLineEndings makes each one CRLF.
            return new BrideTo.Data.Aval(sb.ToString().ReplaceLineEndings("\r\n").ToCharArray());
        }

        /// <summary>
        /// Shows the form held in the named variable through the host's ShowForm. ScriptExecutor
        /// runs the call inside DispatcherInvoke.
        /// </summary>
        private BrideTo.Data.Aval Show(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);
                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, this.cseInstanceOptions);

                string varName = cseRarg.CseRargActionValues.Pick(0).GetString();
                if (string.IsNullOrWhiteSpace(varName))
                    return this.CseInstanceError("DOMAIN ERROR: Variable name is required", -1, this.cseInstanceOptions);

                this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.ShowForm(varName),inDispatcher: true);

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'SetValue'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Runs name.ShowDialog() as a script, for example f.ShowDialog() for name f, through
        /// ScriptExecutor without the dispatcher.
        /// </summary>
        private BrideTo.Data.Aval ShowDialog(CseRarg cseRarg)
        {
            try
            {
                if (cseRarg.CseRargActionValues == null)
                    return new BrideTo.Data.Aval(0);
                if (cseRarg.CseRargActionValues.Rank != 1)
                    return this.CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, this.cseInstanceOptions);

                string varName = cseRarg.CseRargActionValues.Pick(0).GetString();
                if (string.IsNullOrWhiteSpace(varName))
                    return this.CseInstanceError("DOMAIN ERROR: Variable name is required", -1, this.cseInstanceOptions);

                this.cseScriptHostResponse = this.ScriptExecutor(() => this.cseScriptHost2.Execute(varName +".ShowDialog()", false));

                if (this.cseScriptHostResponse == null)
                    return this.CseInstanceError("Failed to 'SetValue'", -1, this.cseInstanceOptions);

                if (this.cseScriptHostResponse.responseCode != 0)
                    return this.CseInstanceError(this.cseScriptHostResponse.errorData.ToString(), this.cseScriptHostResponse.responseCode, this.cseInstanceOptions);

                return new BrideTo.Data.Aval(0);
            }
            catch (Exception ex)
            {
                return this.CseInstanceError(ex.Message, -1, this.cseInstanceOptions);
            }
        }

        /// <summary>
        /// Runs a host call and waits for its task. Any exception, including one from a faulted
        /// task, becomes a response with code -1 and the exception message, so callers only need to
        /// check the response. With inDispatcher, the call runs inside
        /// SchedulerProvider.DispatcherInvoke.
        /// </summary>
        private AlbeTix.Cse.ScriptEngine.IScriptHostResponse3 ScriptExecutor(Func<Task<AlbeTix.Cse.ScriptEngine.IScriptHostResponse3>> actionToExecute, bool inDispatcher = false)
        {
            AlbeTix.Cse.ScriptEngine.IScriptHostResponse3 cseScriptHostResponse = null;

            if (inDispatcher)
            {
                this.apl.CseObject.SchedulerProvider.DispatcherInvoke(() =>
                {
                    try
                    {
                        // Result blocks until the task ends. A faulted task raises
                        // AggregateException, and its message is what FullErrorMessage reports.
                        cseScriptHostResponse = actionToExecute().Result;
                    }
                    catch (Exception ex)
                    {
                        cseScriptHostResponse = new AlbeTix.Cse.ScriptEngine.ScriptHostResponse2(-1, FullErrorMessage(ex));
                    }
                });
            }
            else
            {
                try
                {
                    cseScriptHostResponse = actionToExecute().Result;
                }
                catch (Exception ex)
                {
                    cseScriptHostResponse = new AlbeTix.Cse.ScriptEngine.ScriptHostResponse2(-1, FullErrorMessage(ex));
                }
            }

            return cseScriptHostResponse;
        }

        /// <summary>
        /// Prefixes the exception's own message with "Message: ". Inner exceptions and the stack
        /// trace are not included.
        /// </summary>
        private string FullErrorMessage(Exception ex)
        {
            return "Message: " + ex.Message;
        }
    }
}
