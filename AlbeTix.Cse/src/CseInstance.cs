/*
 * Wraps one C# scripting session that is driven from APL. InitCseInstance starts or reuses a
 * ScriptHost2 and subscribes to its event callbacks. CseInstanceAction then sends each action
 * keyword to a handler that checks the right-argument values, calls the engine, checks the
 * IScriptHostResponse3 and turns the result into an Aval. Failures go through CseInstanceError,
 * which records lastError and then returns a code or throws CseError. APL event handlers live in
 * dictCseEvents; the engine subscribes with the first handler of a kind, and the two callbacks
 * look handlers up there.
 */
using AlbeTix.Cse.ScriptEngine;
using AlbeTix.CseOptions;
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using BrideTo.Base;
using NETException = System.Exception;
using NETType = System.Type;

namespace AlbeTix.Cse;

public partial class CseInstance
{
    /// <summary>
    /// Only keeps the APL host and the owning CseTools. No engine exists until InitCseInstance
    /// runs.
    /// </summary>
    public CseInstance(ICseAplHost host, CseTools owner)
    {
        this.host = host;
        this.owner = owner;
    }
    /// <summary>
    /// Set by InitCseInstance from the left-argument text. It is the key passed to
    /// CseTools.RemoveCseInstanceFromDictionary, and it appears in every output label built by the
    /// event callbacks.
    /// </summary>
    public string CseInstanceName { get; set; }
    /// <summary>
    /// Read by nearly every handler: ReturnOnError decides between returning and throwing,
    /// TrackEvents and UseReplStr are echoed back, and ReplaceString, Transpose and UseReplStr
    /// steer every AvalToNet/NetToAval conversion.
    /// </summary>
    public CseInstanceOptions cseInstanceOptions { get; set; }
    public CseObjectOptions cseObjectOptions { get; set; }
    private Guid cseInstanceGuid = Guid.NewGuid();
    private readonly ICseAplHost host;
    /// <summary>
    /// Holds the last engine response. Every engine call overwrites it, so it describes only the
    /// call that set it most recently.
    /// </summary>
    private IScriptHostResponse3 cseScriptHostResponse;
    /// <summary>
    /// Created in InitCseInstance unless existingInstance is true. In that case the engine already
    /// held here is reused, so it must have been set by an earlier call.
    /// </summary>
    private ScriptHost2 cseScriptHost2;
    /// <summary>
    /// Set by CseInstanceError and by the non-throwing paths of CseInstanceGetValueEx, and read by
    /// GETLASTERROR. Successful calls do not clear it, so it keeps the most recent failure.
    /// </summary>
    private string lastError = string.Empty;
    /// <summary>
    /// These are the out targets of the Aval conversion calls and are shared by several handlers.
    /// Each conversion overwrites them right before they are tested.
    /// </summary>
    private int errCode;
    private string errMsg;
    /// <summary>
    /// Holds the engine arguments built by EXECSTMT and GETVALUE/GETVALUEEX. Each of those calls
    /// starts a new list, so no values carry over between calls.
    /// </summary>
    private List<Object> sendArg;
    /// <summary>
    /// Each callback pushes one entry on entry and pops it in its finally block, so the count
    /// equals the number of callbacks running at once. CloseInstance replaces it with an empty
    /// stack.
    /// </summary>
    private Stack<int> IsEventCallback = new Stack<int> { };
    /// <summary>
    /// Maps C# object name, then event name, to the APL handlers registered for it. Routed and
    /// custom handlers share one list and are told apart by IsCustomEvent. Removing handlers
    /// empties the lists but leaves both key levels in place.
    /// </summary>
    private Dictionary<string, Dictionary<string, List<CseEvent>>> dictCseEvents = new Dictionary<string, Dictionary<string, List<CseEvent>>>();
    /// <summary>
    /// The CseTools that created this instance. Its SchedulerProvider runs dispatcher work, and its
    /// CArg is swapped while a custom event handler runs.
    /// </summary>
    private readonly CseTools owner;

    /// <summary>
    /// On failure returns (true, first line of the error); on success returns (false, empty text).
    /// The third item always echoes the left-argument text. When existingInstance is true, no
    /// engine is created and the callbacks are not subscribed again.
    /// </summary>
    public (Boolean errCode, String errMsg, string cseLeftArgText) InitCseInstance(string cseLeftArgText, CseRarg cseRarg, CseInstanceOptions _cseInstanceOptions, CseObjectOptions _cseObjectOptions, Boolean existingInstance=false)
    {
        var erc = false;
        var errMsg = string.Empty;
        string r_cseLeftArgText=cseLeftArgText;
        try
        {
            // Name and options are stored before the engine starts, so the failure paths below can
            // remove the registry entry under this name.
            CseInstanceName = cseLeftArgText;
            cseInstanceOptions = _cseInstanceOptions;
            cseObjectOptions = _cseObjectOptions;

            if (!existingInstance)
            {
                cseScriptHost2 = new ScriptHost2(host.Logger);
                // Both callbacks are attached once for each engine created here. CloseInstance
                // detaches them again.
                cseScriptHost2.CustomEventCallback += CseScriptHost2OnCustomEventCallback;
                cseScriptHost2.RoutedEventCallback += CseScriptHost2_RoutedEventCallback;
            }

            // .Result blocks until the engine task finishes. The startup strings are the string
            // values of the right argument. An exception from the task ends in the catch below,
            // which does the same cleanup.
            cseScriptHostResponse = cseScriptHost2.InitializeScriptEngine(cseRarg.CseRargActionValues.StringValues).Result;
            // Both a null response and a nonzero responseCode count as failure. In either case the
            // instance is closed and removed from the registry before the error text is returned.
            if (cseScriptHostResponse == null)
            {
                CloseInstance(this);
                CseTools.RemoveCseInstanceFromDictionary(CseInstanceName);
                erc = true;
                errMsg = "Failed to initialize C# Script Engine";
            }
            else if (cseScriptHostResponse.responseCode != 0)
            {
                CloseInstance(this);
                CseTools.RemoveCseInstanceFromDictionary(CseInstanceName);
                erc = true;
                errMsg = cseScriptHostResponse.errorData.ToString().Split(Environment.NewLine, StringSplitOptions.None)[0];
            }
        }
        catch (NETException e)
        {
            CloseInstance(this);
            CseTools.RemoveCseInstanceFromDictionary(CseInstanceName);
            erc = true;
            // The exception message is cut to its first line in the same way as engine error text.
            errMsg = e.Message.Split(Environment.NewLine, StringSplitOptions.None)[0];
        }

        return (erc,errMsg,r_cseLeftArgText);
    }
    
    /// <summary>
    /// The engine calls this for routed events. It takes the non-custom handlers registered for
    /// objName/evtName and calls each APL function with a vector holding the instance name, object
    /// name, event name, event key, a name/value matrix of the event data and, when there is one,
    /// the handler result.
    /// </summary>
    private void CseScriptHost2_RoutedEventCallback(string objName, string evtName, string evtKey, object[,] evtData)
    {
        try
        {
            // The push happens inside the try, so the finally always pops exactly one entry, even
            // when a lookup check below throws.
            IsEventCallback.Push(1);
            // Each of these checks passes forceCseError true, so CseInstanceError throws CseError
            // and control never reaches the dictionary lookups below with a missing key.
            if (!dictCseEvents.ContainsKey(objName))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine}No events subscribed for object {objName}", -1,
                    cseInstanceOptions, true);
            }
            if (!dictCseEvents[objName].ContainsKey(evtName))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine}Event {evtName} not subscribed for object {objName}", -1, cseInstanceOptions, true);
            }
            if (!dictCseEvents[objName][evtName].Any(elt => !elt.IsCustomEvent))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"RoutedEvent"} EventResultCallback Error Message:{Environment.NewLine} Routed Event {evtName} not subscribed for object {objName}", -1, cseInstanceOptions, true);
            }
            // ToArray takes a snapshot, so a handler that adds or removes subscriptions while it
            // runs does not change which handlers this loop visits.
            var onlyRoutedEvents = dictCseEvents[objName][evtName].Where(elt => !elt.IsCustomEvent).ToArray();
            for (var i = 0; i < onlyRoutedEvents.Length; i++)
            {
                var cseEvent = onlyRoutedEvents[i];
                var aplEventHandlerFn = cseEvent.CseNameOfAplEventHandlerFn;
                var aplEventHandlerArg = cseEvent.CseEventHandlerArgument;
                
                // Labels output produced while the handler runs. For instance inst1 and event
                // Click it reads >[⎕CSE:inst1;Click].
                Func<string> DefaultOutputLabelFunc = () => $">[⎕CSE:{CseInstanceName};{evtName}]";
                Aval aplEventHandlerResult = null;
                // For Ex handlers the stored argument is APL code: the host runs it and its result
                // goes into the event vector. For other handlers the argument text itself is
                // passed as a character vector.
                if (cseEvent.IsExEvent)
                {
                    aplEventHandlerResult = host.ExecuteAndWait(aplEventHandlerArg, DefaultOutputLabelFunc, true);
                }
                else
                {
                    aplEventHandlerResult = Aval.MakeChars(aplEventHandlerArg);
                }

                // Six items: four texts, the data matrix and the handler result. Item 5 stays
                // unset when ExecuteAndWait returned null.
                var eventInfo = new Aval(DT.Aval, 2 + 4);
                eventInfo.UnPickChars(0, CseInstanceName);
                eventInfo.UnPickChars(1, objName);
                eventInfo.UnPickChars(2, evtName);
                eventInfo.UnPickChars(3, evtKey);
                // Event data arrive as a 2×n array, with names in row 0 and values in row 1. The
                // matrix is filled two items per row, so for j = 1 the name goes to index 2 and
                // the value to index 3.
                var evtDataMatrix = new Aval(DT.Aval, evtData.GetLength(1), 2);
                for (var j = 0; j < evtData.GetLength(1); j++)
                {
                    evtDataMatrix.UnPick(2*j, Aval.MakeChars(evtData[0, j].ToString()));
                    var aval = Aval.NetToAval(evtData[1, j], out errCode, out errMsg, null);
                    // A value that NetToAval cannot convert is replaced by the event key text, so
                    // every row still has two items.
                    if (errCode == 0)
                    {
                        evtDataMatrix.UnPick(1 + 2*j, aval);
                    }
                    else
                    {
                        evtDataMatrix.UnPick(1 + 2*j, Aval.MakeChars(evtKey));
                    }
                }
                evtDataMatrix.IpDemote();
                eventInfo.UnPick(4, evtDataMatrix);
                if (aplEventHandlerResult != null)
                {
                    eventInfo.UnPick(5, aplEventHandlerResult);
                }
                eventInfo.IpDemote();

                // The APL handler receives eventInfo as its argument. Its result is not read here.
                host.CallFunction(aplEventHandlerFn, eventInfo, DefaultOutputLabelFunc);
            }
        }
        finally
        {
            IsEventCallback.Pop();
        }
    }

    /// <summary>
    /// The engine calls this for custom events. Only custom handlers are called, and each one gets
    /// the handler result as its argument. The four-item event vector (instance, object, event,
    /// converted data) is reached through owner.CArg while the call runs.
    /// </summary>
    private void CseScriptHost2OnCustomEventCallback(string objName, string evtName, object[] csEventData)
    {
        try
        {
            // Pushed inside the try so the finally below always pops it, even when a lookup check
            // throws.
            IsEventCallback.Push(1);
            if (!dictCseEvents.ContainsKey(objName))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine}No events subscribed for object {objName}", -1,
                    cseInstanceOptions, true);
            }
            if (!dictCseEvents[objName].ContainsKey(evtName))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine}Event {evtName} not subscribed for object {objName}", -1, cseInstanceOptions, true);
            }
            // Custom handlers share the per-event list with routed ones, so this check passes as
            // long as at least one entry has IsCustomEvent set.
            if (!dictCseEvents[objName][evtName].Any(elt => elt.IsCustomEvent))
            {
                var ex = CseInstanceError(
                    $"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"CustomEvent"} EventResultCallback Error Message:{Environment.NewLine} Routed Event {evtName} not subscribed for object {objName}", -1, cseInstanceOptions, true);
            }
            var onlyCustomEvents = dictCseEvents[objName][evtName].Where(elt => elt.IsCustomEvent).ToArray();
            for (var i = 0; i < onlyCustomEvents.Length; i++)
            {
                var cseEvent = onlyCustomEvents[i];
                var aplEventHandlerFn = cseEvent.CseNameOfAplEventHandlerFn;
                var aplEventHandlerArg = cseEvent.CseEventHandlerArgument;
          
                Func<string> DefaultOutputLabelFunc = () => $">[⎕CSE:{CseInstanceName};{evtName}]";
                Aval aplEventHandlerResult = null;
                if (cseEvent.IsExEvent)
                {
                    aplEventHandlerResult = host.ExecuteAndWait(aplEventHandlerArg, DefaultOutputLabelFunc, true);
                    // A null result from ExecuteAndWait is replaced by the constant MC.MC0RHO0, so
                    // SetShared and the handler call below always get a value.
                    if (aplEventHandlerResult == null)
                    {
                        aplEventHandlerResult = Aval.Const(MC.MC0RHO0);
                    }
                }
                else
                {
                    aplEventHandlerResult = Aval.MakeChars(aplEventHandlerArg);
                }
                aplEventHandlerResult.SetShared();

                var eventInfo = new Aval(DT.Aval, 2 + 2);
                eventInfo.UnPickChars(0, CseInstanceName);
                eventInfo.UnPickChars(1, objName);
                eventInfo.UnPickChars(2, evtName);
                Aval customEventDataArray = null;
                // With null event data nothing is converted, and item 3 is given a null reference.
                if (csEventData != null)
                {
                    customEventDataArray = Aval.NetToAval(csEventData, out errCode, out errMsg, null);
                    if (errCode != 0)
                    {
                        // This call does not force an error, so it throws only when ReturnOnError
                        // is set. Otherwise it records lastError, its return value is dropped and
                        // the handler is still called.
                        CseInstanceError($"EventResultCallback: Cse Instance Name: {CseInstanceName} Event Type: {"CustomEvent"} Event Name {evtName} \n{errMsg}", errCode, cseInstanceOptions);
                    }
                }

                eventInfo.UnPick(3, customEventDataArray);
                eventInfo.IpDemote();
                // CArg is saved here and restored in the finally block. This way a nested callback
                // or a handler that throws still leaves the owner's previous CArg in place.
                var cArg = owner.CArg;
                try
                {
                    owner.CArg = eventInfo.SetShared();
                    host.CallFunction(aplEventHandlerFn, aplEventHandlerResult, DefaultOutputLabelFunc);
                }
                finally
                {
                    owner.CArg = cArg;
                }
            }
        }
        finally
        {
            IsEventCallback.Pop();
        }
    }

    /// <summary>
    /// Closes the engine and removes this instance from the CseTools registry by name. This is the
    /// same cleanup that a failed initialization performs.
    /// </summary>
    private void CseProcess_Exited(object sender, EventArgs e)
    {
        CloseInstance(this);
        CseTools.RemoveCseInstanceFromDictionary(CseInstanceName);
    }

    /// <summary>
    /// Clears all subscriptions and the nesting stack, then detaches both callbacks before closing
    /// the engine, so the engine no longer calls this object's handlers.
    /// </summary>
    public void CloseInstance(CseInstance cseInstance)
    {
        dictCseEvents.Clear();
        IsEventCallback = new Stack<int>();

        cseScriptHost2.CustomEventCallback -= CseScriptHost2OnCustomEventCallback;
        cseScriptHost2.RoutedEventCallback -= CseScriptHost2_RoutedEventCallback;
        try
        {
            // Exceptions from Close are swallowed, so closing always finishes after the local
            // state has already been reset.
            cseScriptHost2.Close();
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Text that contains no Environment.NewLine becomes a character vector. Otherwise the text is
    /// split on the newline characters and each piece becomes one row of a character matrix.
    /// </summary>
    public static Aval StringToAval(string s, Boolean demote = true)
    {
        if (-1 == s.IndexOf(Environment.NewLine))
        {
            return new Aval(Aval.MakeChars(s, demote));
        }
        else
        {
            return Aval.MakeCharMat(s.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.None), demote);
        }

    }

    /// <summary>
    /// CSE instance error handler
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceError(string errMsg, int errCode, CseInstanceOptions cseInstanceOptions, bool forceCseError = false)
    {
        // lastError is set before the branch, so GETLASTERROR sees the text whether the error is
        // returned or thrown. The code comes back as a value only when ReturnOnError is false and
        // force is off. In every other case CseError is thrown.
        lastError = errMsg;
        if (!cseInstanceOptions.ReturnOnError && !forceCseError)
        {
            return new Aval(errCode);
        }
        else
        {
            // Replace removes every occurrence of the marker, wherever it appears in the text.
            errMsg = errMsg.Replace("CSE ERROR:", "");
            errMsg = NormalizeStringWithNewLine(errMsg);
            throw new CseError(errMsg);
        }
    }
    
    /// <summary>
    /// replaces \r with "" and \n with System.Environment.NewLine
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private string NormalizeStringWithNewLine(string s)
    {
        // Removing \r first keeps CRLF from turning into two line breaks. For example, "a\r\nb"
        // becomes "a\nb", and then a, NewLine, b.
        return s.Replace("\r", "").Replace("\n", Environment.NewLine);
    }
    
    /// <summary> 
    /// CSE CSE instance actions
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    public Aval CseInstanceAction(CseRarg cseRarg)
    {
        Aval aval;
        // The keyword is matched exactly and is case-sensitive, so it must arrive in upper case.
        // GETVALUE and GETVALUEEX share one method and differ in result shape and error handling.
        // The four ADD…EVENTHANDLER forms differ by two flags: Ex, where the argument is APL code,
        // and custom versus routed.
        switch (cseRarg.CseRargActionText)
        {
            case "TRACKEVENTS":
                aval = CseInstanceTrackEvents(cseRarg);
                break;
            case "RETURNONERROR":
                aval = CseInstanceReturnOnError(cseRarg);
                break;
            case "REPLSTR":
                aval = CseInstanceReplstr(cseRarg);
                break;
            case "USEREPLSTR":
                aval = CseInstanceUseReplstr(cseRarg);
                break;
            case "ADDCUSTOMEVENTHANDLER":
                aval = CseInstanceAddEventHandler(cseRarg, false, true);
                break;
            case "ADDCUSTOMEVENTHANDLEREX":
                aval = CseInstanceAddEventHandler(cseRarg, true, true);
                break;
            case "ADDEVENTHANDLER":
                aval = CseInstanceAddEventHandler(cseRarg, false, false);
                break;
            case "ADDEVENTHANDLEREX":
                aval = CseInstanceAddEventHandler(cseRarg, true, false);
                break;
            case "EXEC":
                aval = CseInstanceExec(cseRarg);
                break;
            case "EXECFILE":
                aval = CseInstanceExecFile(cseRarg);
                break;
            case "EXECSTMT":
                aval = CseInstanceExecStmt(cseRarg);
                break;
            case "GETCUSTOMEVENTS":
                aval = CseInstanceGetCustomEvents(cseRarg);
                break;
            case "GETEVENTS":
                aval = CseInstanceGetEvents(cseRarg);
                break;
            case "GETLASTERROR":
                aval = CseInstanceGetLastError(cseRarg);
                break;
            case "GETMETHODS":
                aval = CseInstanceGetMethods(cseRarg);
                break;
            case "GETOBJECTTYPE":
                aval = CseInstanceGetObjectType(cseRarg);
                break;
            case "GETPORTNUMBER":
                // GETPORTNUMBER answers 0 without calling the engine.
                aval = new Aval(0);
                break;
            case "GETPROPERTIES":
                aval = CseInstanceGetProperties(cseRarg);
                break;
            case "GETREFERENCES":
                aval = CseInstanceGetReferences(cseRarg);
                break;
            case "GETROUTEDEVENTS":
                aval = CseInstanceGetRoutedEvents(cseRarg);
                break;
            case "GETSESSIONTYPES":
                aval = CseInstanceGetSessionTypes(cseRarg);
                break;
            case "GETVALUE":
                aval = CseInstanceGetValueEx(cseRarg, false);
                break;
            case "GETVALUEEX":
                aval = CseInstanceGetValueEx(cseRarg);
                break;
            case "GETVARIABLES":
                aval = CseInstanceGetVariables(cseRarg);
                break;
            case "LOADASSEMBLY":
                aval = CseInstanceLoadAssembly(cseRarg);
                break;
            case "LOADASSEMBLYBYNAME":
                aval = CseInstanceLoadAssemblyByName(cseRarg);
                break;
            case "LOADNUGETPACKAGE":
                aval = CseInstanceLoadNugetPackage(cseRarg);
                break;
            case "REMOVECUSTOMEVENTHANDLER":
                aval = CseInstanceRemoveEventHandler(cseRarg, true);
                break;
            case "REMOVEEVENTHANDLER":
                aval = CseInstanceRemoveEventHandler(cseRarg, false);
                break;
            case "RETRIEVECUSTOMEVENTHANDLERS":
                aval = CseInstanceRetrieveEventHandlers(cseRarg, true);
                break;
            case "RETRIEVEEVENTHANDLERS":
                aval = CseInstanceRetrieveEventHandlers(cseRarg, false);
                break;
            case "SETVALUE":
                aval = CseInstanceSetValue(cseRarg);
                break;
            case "SHOW":
                aval = Show(cseRarg);
                break;
            case "SHOWDIALOG":
                aval = ShowDialog(cseRarg);
                break;
            default:
                // An unknown keyword goes through CseInstanceError without force. It returns -1
                // when ReturnOnError is false and throws otherwise.
                aval = CseInstanceError(cseRarg.CseRargActionText + " (right argument) property or method not found", -1, cseInstanceOptions, false);
                break;
        }
        aval.IpDemote();
        return aval;
    }
    
    /// <summary>
    /// CSE CSE instance track events
    /// </summary>
    /// <param name="CSE"></param>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceTrackEvents(CseRarg cseRarg)
    {
        try
        {
            // The old setting is captured first and is what the action returns, so TRACKEVENTS
            // with no value only reads it. The option is changed before the engine is told. If the
            // engine call fails, the option keeps the new value and the error value is returned
            // instead.
            var existingValue = cseInstanceOptions.TrackEvents;
            if (cseRarg.CseRargActionValues is not null)
            {
                // Only the first value is read, as a boolean.
                cseInstanceOptions.TrackEvents = cseRarg.CseRargActionValues.PickBool(0);
                var aval = SetCseInstanceTrackEvents(cseInstanceOptions.TrackEvents);
                if (aval is not null)
                {
                    return aval;
                }
            }
            return Aval.Const(existingValue);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Call the setTrackEvents method of the c# execution engine
    /// </summary>
    /// <param name="trackEvents"></param>
    /// <returns></returns>
    private Aval SetCseInstanceTrackEvents(Boolean trackEvents)
    {
        // Returns null on success. That lets CseInstanceTrackEvents tell success apart from an
        // error value produced by CseInstanceError.
        Aval aval=null;
        try
        {
            cseScriptHost2._SetTrackEvents(trackEvents);
            return aval;
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance return on error
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceReturnOnError( CseRarg cseRarg)
    {
        try
        {
            // Changes only the local option; the engine is not told. Because CseInstanceError
            // throws when this is true, setting it turns later failures into CseError instead of
            // returned codes. The previous setting is returned.
            var existingValue = cseInstanceOptions.ReturnOnError;
            if (cseRarg.CseRargActionValues is not null)
            {
                cseInstanceOptions.ReturnOnError = cseRarg.CseRargActionValues.PickBool(0);
           }
            
            return Aval.Const(existingValue);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance replstr
    /// </summary>
    /// <param name="CSE"></param>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceReplstr(CseRarg cseRarg)
    {
        try
        {
            // The old table is kept by reference. The new one is a fresh array, so the echo below
            // still shows the old values.
            var existingReplstr = cseInstanceOptions.ReplaceString;
            if (cseRarg.CseRargActionValues is not null)
            {
                var replStrValues = cseRarg.CseRargActionValues.Pick(0);
                // The table must be an n×2 matrix with two string columns per row. For example,
                // three pairs give a 3 2 shape.
                if (replStrValues.Rank !=2)
                {
                    return CseInstanceError("RANK ERROR: Right argument 'replstr' value rank must be 2", -1, cseInstanceOptions);
                }

                if (replStrValues.Shape[1] != 2)
                {
                    return CseInstanceError("LENGTH ERROR: Right argument 'replstr' value shape must be 2-columns", -1, cseInstanceOptions);
                }

                // Conversion runs without the instance's replacement settings, so the cell text is
                // taken exactly as given.
                object[,] replStrArr= Aval.AvalToNet(replStrValues, out errCode, out errMsg, null) as object[,];
                if (errCode !=0)
                {
                    return CseInstanceError(errMsg, errCode, cseInstanceOptions);
                }
                var strArr = new string[replStrValues.Shape[0],replStrValues.Shape[1]];
                for (var i = 0; i < replStrArr.GetLength(0); i++)
                {
                    for (var j = 0; j < replStrArr.GetLength(1); j++)
                    {
                        var eltVal = replStrArr[i, j];
                        // A one-character cell arrives as char and a longer one as char[]. Any
                        // other cell type, a number for instance, is rejected with DomainError.
                        switch (eltVal)
                        {
                            case char c:
                                strArr[i, j] = eltVal.ToString();
                                break;
                            case char[] chars:
                                strArr[i, j] = new string(eltVal as char[]);
                                break;
                            default:
                                throw new DomainError("");
                        }
                    }
                }
                
                cseInstanceOptions.ReplaceString = strArr;
                //send replstr to session
                SetCseInstanceReplStr(cseInstanceOptions.ReplaceString);
            }
            //echo previous replstring values left behind
            var netValue = new object[existingReplstr.GetLength(0),existingReplstr.GetLength(1)];
            // Each old string goes back as char[], so NetToAval builds character items. An old
            // table holding "a" and "bb" comes back with both as text.
            for (var i = 0; i < existingReplstr.GetLength(0); i++)
            {
                for (var j = 0; j < existingReplstr.GetLength(1); j++)
                {
                    netValue[i, j] = existingReplstr[i, j].ToCharArray();
                }
            }

            var aval = Aval.NetToAval(netValue, out errCode, out errMsg, null);
            if (errCode != 0)
            {
                return CseInstanceError(errMsg, errCode, cseInstanceOptions);
            }
            return aval;
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Call the setReplacementString method of the c# execution engine
    /// </summary>
    /// <param name="trackEvents"></param>
    /// <returns></returns>
    private Aval SetCseInstanceReplStr(string[,] newV)
    {
        // Returns null on success, matching SetCseInstanceTrackEvents. Its result is not used by
        // CseInstanceReplstr.
        Aval aval=null;
        try
        {
            cseScriptHost2.SetReplacementStrings(newV);
            return aval;
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE Instance use replstr
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceUseReplstr(CseRarg cseRarg)
    {
        try
        {
            // Follows the TRACKEVENTS pattern: it returns the old flag, stores the new one, then
            // forwards it to the engine. If forwarding fails, the engine's error value is
            // returned. The stored flag also feeds every later AvalToNet/NetToAval call.
            var existingValue = cseInstanceOptions.UseReplStr;
            if (cseRarg.CseRargActionValues is not null)
            {
                cseInstanceOptions.UseReplStr = cseRarg.CseRargActionValues.PickBool(0);
                var aval = SetCseInstanceUseReplStr(cseInstanceOptions.UseReplStr);
                if (aval is not null)
                {
                    return aval;
                }
            }
            return Aval.Const(existingValue);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Call the setUseReplacementStrings method of the c# execution engine
    /// </summary>
    /// <param name="trackEvents"></param>
    /// <returns></returns>
    private Aval SetCseInstanceUseReplStr(bool newV)
    {
        Aval aval=null;
        try
        {
            cseScriptHost2.SetUseReplacementStrings(newV);
            return aval;
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance add event handler
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="isExEvent"></param>
    /// <param name="isCustomEvent"></param>
    /// <returns></returns>
    private Aval CseInstanceAddEventHandler(CseRarg cseRarg, Boolean isExEvent, Boolean isCustomEvent)
    {
        // Expects exactly four values: C# object name, event name, APL function name and handler
        // argument. The first three must be non-empty. isExEvent marks the argument as APL code to
        // run when the event fires, and isCustomEvent picks the engine's custom or routed
        // subscription call.
        Aval aval;
        try
        {
            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                aval=CseInstanceError("RANK ERROR: Action values rank must be 1", -1, cseInstanceOptions);
                return aval;
            }
            if (cseRarg.CseRargActionValues.Shape[0] != 4)
            {
                aval=CseInstanceError("LENGTH ERROR: Action values must contain four elements", -1, cseInstanceOptions);
                return aval;
            }
            string cseObjName = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrEmpty(cseObjName))
            {
                aval=CseInstanceError("DOMAIN ERROR: Action value: C# object name required", -1, cseInstanceOptions);
                return aval;
            }
            var routedEventName = cseRarg.CseRargActionValues.Pick(1).GetString();
            if (string.IsNullOrEmpty(routedEventName))
            {
                aval=CseInstanceError("DOMAIN ERROR: Action value: C# event name required", -1, cseInstanceOptions);
                return aval;
            }
            var aplEventHandlerFunctionName = cseRarg.CseRargActionValues.Pick(2).GetString();
            if (string.IsNullOrEmpty(aplEventHandlerFunctionName))
            {
                aval=CseInstanceError("DOMAIN ERROR: Action value: APL event handler required", -1, cseInstanceOptions);
                return aval;
            }

            // The fourth value is stored as text without checks, so an empty handler argument is
            // allowed.
            var eventHandlerArgument = cseRarg.CseRargActionValues.Pick(3).GetString();
            var cseEvent = new CseEvent
            {
                CseEventHandlerArgument = eventHandlerArgument,
                CseNameOfCsObjectExposingEvent = cseObjName,
                CseNameOfAplEventHandlerFn = aplEventHandlerFunctionName,
                CseNameOfRoutedEvent = routedEventName,
                IsCustomEvent = isCustomEvent,
                IsExEvent = isExEvent
            };

            // The engine is asked to subscribe only when no handler of the same kind exists yet
            // for this object and event. For example, a second ADDEVENTHANDLER for button1/Click
            // only appends. A first ADDCUSTOMEVENTHANDLER on that same pair still subscribes,
            // because the list holds no custom entry.
            Boolean callScriptEngine = false;
            if (!dictCseEvents.ContainsKey(cseObjName))
            {
                // Dictionary levels are created before the engine call and stay if that call
                // fails. The empty list then has no handler of this kind, so the next attempt
                // subscribes again.
                dictCseEvents.Add(cseObjName, new Dictionary<string, List<CseEvent>>());
                callScriptEngine = true;
            }

            if (!dictCseEvents[cseObjName].ContainsKey(routedEventName))
            {
                dictCseEvents[cseObjName].Add(routedEventName, new List<CseEvent>());
                callScriptEngine = true;
            }

            if (!dictCseEvents[cseObjName][routedEventName].Any(elt => elt.IsCustomEvent == isCustomEvent))
            {
                callScriptEngine = true;
            }

            if (callScriptEngine)
            {
                if (isCustomEvent)
                {
                    // .Result blocks on the engine task. A thrown exception ends in the catch
                    // below and becomes the error.
                    cseScriptHostResponse =
                        cseScriptHost2.SetCustomEvent(cseEvent.CseNameOfCsObjectExposingEvent,
                            cseEvent.CseNameOfRoutedEvent).Result;
                }
                else
                {
                    cseScriptHostResponse =
                        cseScriptHost2.SetRoutedEvent(cseEvent.CseNameOfCsObjectExposingEvent,
                            cseEvent.CseNameOfRoutedEvent).Result;
                }
                if (cseScriptHostResponse is null)
                {
                    var errMsg = isCustomEvent ? "Custom" : "";
                    aval=CseInstanceError(
                        $"Failed to Add{errMsg}EventHandler {cseEvent.CseNameOfRoutedEvent} for C# object {cseEvent.CseNameOfCsObjectExposingEvent}", -1,
                        cseInstanceOptions);
                    return aval;
                }

                if (cseScriptHostResponse.responseCode != 0)
                {
                    aval=CseInstanceError(cseScriptHostResponse.errorData.ToString(),
                        cseScriptHostResponse.responseCode, cseInstanceOptions);
                return aval;
                }
            }

            // The handler is recorded only after the engine accepted the subscription, or when no
            // subscription was needed.
            dictCseEvents[cseObjName][routedEventName].Add(cseEvent);
            aval=new Aval(0);
        }
        catch (NETException e)
        {
            aval=CseInstanceError(e.Message, -1, cseInstanceOptions);
        }

        return aval;
    }
    
    /// <summary>
    /// CSE Instance Exec
    /// </summary>
    /// <param name="cseInstanceName"></param>
    /// <param name="cseObjectOptions"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>

    private Aval CseInstanceExec(CseRarg cseRarg, bool isExecStmt = false)
    {
         try
        {
            // Runs one script given as a character vector, which is split into lines, or as a
            // character matrix, one statement per row. Items after the first are not read. Passing
            // no value at all returns 0.
            if (cseRarg.CseRargActionValues is null)
            {
                return new Aval(0);
            }

            if (cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: Right argument: Rank must be 1", -1, cseInstanceOptions);
            }

            if (cseRarg.CseRargActionValues.Pick(0).Rank < 2)
            {
                var script = cseRarg.CseRargActionValues.Pick(0).GetString();
                // The host rewrites line endings to \n, so one Split call separates lines whether
                // the text used CRLF or LF.
                script=host.NormalizeNewLine(script, "\n");
                
                return CseExecScript(script.Split("\n"));
            }

            if (cseRarg.CseRargActionValues.Pick(0).Rank !=2)
            {
                return CseInstanceError("RANK ERROR: Right argument: Elt#1: Rank>2", -1, cseInstanceOptions);
            }
            
            // Each row of the split matrix becomes one statement string. Shape[0] is the row
            // count.
            var stmtMat = host.SplitCharMatrix(cseRarg.CseRargActionValues.Pick(0));
            var stmtArray= new List<string>();
            for (var i = 0; i < stmtMat.Shape[0]; i++)
            {
                stmtArray.Add(stmtMat.Pick(i).GetString());
            }

            return CseExecScript(stmtArray.ToArray());
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE Instance ExecFile
    /// </summary>
    /// <param name="cseInstanceName"></param>
    /// <param name="cseObjectOptions"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    /// 

    private Aval CseInstanceExecFile(CseRarg cseRarg)
    {
        try
        {
            // Reads the whole file named by the first value and runs it through the same line
            // handling as EXEC. So APL: lines and // lines work in files too.
            if (cseRarg.CseRargActionValues is null)
            {
                return new Aval(0);
            }

            if (cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: Right argument rank must be 1", -1, cseInstanceOptions);
            }
            var scriptFileName = cseRarg.CseRargActionValues.Pick(0).GetString();
            // With host.SysState.PathCase set, the name is checked exactly as given. Otherwise it
            // is trimmed for this emptiness check only. ReadAllText still receives the untrimmed
            // name.
            if (string.IsNullOrEmpty(host.SysState.PathCase ? scriptFileName: scriptFileName.Trim()))
            {
                return CseInstanceError("DOMAIN ERROR: Right argument: CSE script filename required", -1, cseInstanceOptions);
            }

            // A missing or unreadable file throws, and the catch turns that exception's message
            // into the error.
            var script = File.ReadAllText(scriptFileName);
            script = host.NormalizeNewLine(script, "\n");
            var scriptLines = script.Split(new[]{"\n"}, StringSplitOptions.None);
            return CseExecScript(scriptLines);

        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    
    /// <summary>
    /// CSE Instance ExecStmt
    /// </summary>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceExecStmt(CseRarg cseRarg)
    {
        // Runs the first value as one statement and passes the remaining values as arguments. No
        // values, or a blank statement, returns 0 without calling the engine.
        try
        {
            if (cseRarg.CseRargActionValues is null)
            {
                return new Aval(0);
            }
            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                return CseInstanceError("RANK ERROR: Right argument: Rank must be 1", -1, cseInstanceOptions);
            }
            // Only the statement item is rank-checked. Argument items may have any shape the
            // converter accepts.
            if (cseRarg.CseRargActionValues.Pick(0).Rank > 1)
            {
                return CseInstanceError("RANK ERROR: Right argument: Elt#1: Rank must be 0 or 1", -1, cseInstanceOptions);
            }
            
            var script = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrWhiteSpace(script))
            {
                return new Aval(0);
            }

            sendArg = new List<Object>();
            if (cseRarg.CseRargActionValues.Shape[0] > 1)
            {
                for (var i = 1; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                {
                    // Each argument is converted with the instance's replacement table, Transpose
                    // and UseReplStr settings.
                    var aval = Aval.AvalToNet(cseRarg.CseRargActionValues.Pick(i), out errCode, out errMsg, cseInstanceOptions.ReplaceString, cseInstanceOptions.Transpose, cseInstanceOptions.UseReplStr);
                    if (errCode !=0)
                    {
                        return CseInstanceError(errMsg, errCode, cseInstanceOptions);
                    }

                    var netType = aval.GetType();
                    // Text arrives as char[] or char and is sent as string. A bool is sent as its
                    // ToString text lowered, so True becomes "true". Every other value is sent
                    // exactly as converted.
                    if (netType == typeof(char[]))
                    {

                        sendArg.Add(new string(aval as char[]));
                    }
                    else if (netType == typeof(char))
                    {
                        sendArg.Add(aval.ToString());
                    }
                    else if (netType == typeof(bool))
                    {
                        sendArg.Add(aval.ToString().ToLower());
                    }
                    else
                    {
                        sendArg.Add(aval);
                    }
                    
                }
            }
            // The argument-taking overload is used only when at least one extra value was given.
            // Both calls pass true as the second Execute argument, while CseExecSimpleScript
            // passes false.
            if (sendArg.Count == 0)
            {
                cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.Execute(script, true));
            }
            else
            {
                cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.Execute(script, true, sendArg.ToArray()));
            }
            
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to ExecStmt", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            // Success answers 0. Any value the statement produced is not returned.
            return new Aval(0);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Execute script
    /// </summary>
    /// <param name="cseInstanceName"></param>
    /// <param name="cseObjectOptions"></param>
    /// <param name="stmts"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseExecScript(string[] script)
    {
        // Lines are trimmed, and blank lines and // lines are dropped. C# lines are collected and
        // run as one script. A line starting with APL:, in any letter case, first runs the
        // collected lines and then runs its own remainder in APL. Example: "int x=1;", "apl:
        // Report", "x++;" runs "int x=1;", then " Report" in APL, then "x++;".
        var aval = new Aval(0);
        try
        {
            var stmtList = new List<string>();
            foreach (var kStmt in script)
            {
                var iStmt = kStmt.Trim();
                if (!string.IsNullOrWhiteSpace(iStmt))
                {
                    if (iStmt.ToUpper().StartsWith("APL:"))
                    {
                        aval = CseExecSimpleScript(stmtList);
                        // A non-null result is an error value from the collected lines. Execution
                        // stops there, so this APL line and every later line is skipped.
                        if (aval is not null)
                        {
                            return aval;
                        }

                        // Only the text after the four-character prefix runs, leading blanks
                        // included. The APL result is not used.
                        host.ExecuteAndWait((iStmt.Substring(4)), () => $">[⎕CSE:{CseInstanceName};Transfer Execution to APL64]", false);
                        // Clearing the list keeps C# lines that came before an APL: line from
                        // running a second time.
                        stmtList.Clear();
                    }
                    else if (!iStmt.StartsWith("//"))
                    {
                        stmtList.Add(iStmt);
                    }
                }
            }
            
            // Runs whatever lines follow the last APL: line. A null result means success and is
            // reported as 0.
            aval = CseExecSimpleScript(stmtList);
            
            return aval??new Aval(0);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Returns null when there was nothing to run or the engine reported success. Otherwise it
    /// returns an error value, or throws through CseInstanceError. The lines are rejoined with
    /// Environment.NewLine so the engine receives them as one script.
    /// </summary>
    private Aval CseExecSimpleScript(List<string> stmtList)
    {
        if (stmtList.Count > 0)
        {
            var script = string.Join(Environment.NewLine, stmtList.ToArray());
            cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.Execute(script, false));
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to execute script", -1, cseInstanceOptions);
            }

            if (cseScriptHostResponse.responseCode != 0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
        }
        return null;
    }

    private Aval CseInstanceLoadAssembly(CseRarg cseRarg)
    {
        try
        {
            // Needs a non-empty vector; only the first value, a file name, is used. The engine's
            // response text comes back as a vector, or as a matrix if it has several lines.
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank !=1 || cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: assembly file name", -1, cseInstanceOptions);
            }
            var assemblyFileName = cseRarg.CseRargActionValues.Pick(0).GetString();
            // LoadAssembly returns its response directly rather than a task, so no .Result is
            // needed.
            cseScriptHostResponse = cseScriptHost2.LoadAssembly(assemblyFileName);

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'LoadAssembly'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return StringToAval(cseScriptHostResponse.responseData.ToString(), true);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    private Aval CseInstanceLoadAssemblyByName(CseRarg cseRarg)
    {
        // Same flow as LOADASSEMBLY, but the first value is a fully qualified assembly name passed
        // to LoadAssemblyByName.
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0]==0)
            {
                return CseInstanceError("1st right argument is required: assembly name", -1, cseInstanceOptions);
            }
            var assemblyFullyQualifiedName = cseRarg.CseRargActionValues.Pick(0).GetString();
            cseScriptHostResponse = cseScriptHost2.LoadAssemblyByName(assemblyFullyQualifiedName);
           
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'LoadAssemblyByName'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }

            return StringToAval(cseScriptHostResponse.responseData.ToString(), true);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    private Aval CseInstanceLoadNugetPackage(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank !=1 || cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("1st right argument is required: Nuget package name", -1, cseInstanceOptions);
            }
            var packageFilename = cseRarg.CseRargActionValues.Pick(0).GetString();
            // The second value, if given, is the package version. Without it null is passed,
            // leaving the version choice to the engine.
            string version=null;
            if (cseRarg.CseRargActionValues.Shape[0] >  1)
            {
                version = cseRarg.CseRargActionValues.Pick(1).GetString();
            }

            cseScriptHostResponse = cseScriptHost2.LoadNugetPackage(packageFilename, version);
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'LoadNugetPackage'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }

            return StringToAval(cseScriptHostResponse.responseData.ToString(), true);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE Instance get references
    /// </summary>
    /// <param name="cseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <returns></returns>
    private Aval CseInstanceGetReferences(CseRarg cseRarg)
    {
        try
        {
            // GETREFERENCES takes no values; it asks the engine for its imported namespaces.
            cseScriptHostResponse = cseScriptHost2.GetImportedNamespaces();
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetReferences'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            // The response data must be a string array. Any other type fails the cast, and the
            // catch reports the exception message.
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    /// <summary>
    /// CSE script set values
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceSetValue(CseRarg cseRarg)
    {
        // Expects exactly two values: a variable name, then a value. The name is checked before
        // the count, so a single blank name reports the missing name, while a single valid name
        // fails the count check.
        Aval aval;
        try
        {
            if (cseRarg.CseRargActionValues is null)
            {
                aval=new Aval(0);
                return aval;
            }

            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                aval=CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, cseInstanceOptions);
                return aval;
            }

            var varName = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrWhiteSpace(varName))
            {
                aval=CseInstanceError("DOMAIN ERROR: Variable name is required", -1, cseInstanceOptions);
                return aval;
            }

            if (cseRarg.CseRargActionValues.Shape[0] != 2)
            {
                aval=CseInstanceError("LENGTH ERROR: Too many argument values.", -1, cseInstanceOptions);
                return aval;
            }
            

            var aplVal = cseRarg.CseRargActionValues.Pick(1);
            // The value is converted with the instance's replacement and transpose settings before
            // it reaches the engine.
            var valNet =(object) Aval.AvalToNet(aplVal, out errCode, out errMsg, cseInstanceOptions.ReplaceString, cseInstanceOptions.Transpose, cseInstanceOptions.UseReplStr);
            if (errCode !=0)
            {
                aval=CseInstanceError(errMsg, errCode, cseInstanceOptions);
                return aval;
            }

            // Runs through ScriptExecutor without the dispatcher, so a failing task comes back as
            // a response with code -1 instead of an exception.
            cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.SetValue(varName, valNet));
            
            if (cseScriptHostResponse is null)
            {
                aval=CseInstanceError("Failed to 'SetValue'", -1, cseInstanceOptions);
                return aval;
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                aval=CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
                return aval;
            }
            aval=new Aval(0);
        }
        catch (NETException e)
        {
            aval=CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
        return aval;
    }
    
    /// <summary>
    /// GETVALUE returns the value itself. GETVALUEEX returns (0, value) on success, and (code, 0)
    /// plus lastError on failure when ReturnOnError is false. Most GETVALUE failures are forced and
    /// therefore raise CseError. With ReturnOnError true, both forms raise. Values after the name
    /// are converted and passed to the engine as arguments.
    /// </summary>
    private Aval CseInstanceGetValueEx(CseRarg cseRarg, bool isExOverload = true)
    {
        var mName = isExOverload ? "Ex" : "";
        var errMsg = string.Empty;
        try
        {
            if (cseRarg.CseRargActionValues is null)
            {
                // With no values, GETVALUEEX answers two zeros and GETVALUE a single 0.
                return isExOverload ? new Aval(new int[2]) : new Aval(0); 
            }

            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                errMsg = "RANK ERROR: Right argument must have rank = 1";
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    return CseInstanceError(errMsg, -1, cseInstanceOptions, true);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(-1, 0);
                }
            }

            // Trailing semicolons are dropped, so "x;" and "x" name the same variable.
            var varName = cseRarg.CseRargActionValues.Pick(0).GetString().TrimEnd(';');
            if (string.IsNullOrWhiteSpace(varName))
            {
                errMsg = "DOMAIN ERROR: Variable name is required";
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    return CseInstanceError(errMsg, -1, cseInstanceOptions, true);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(-1, 0);
                }
            }
            
            // Argument conversion matches EXECSTMT: text becomes string, booleans become lowercase
            // text, and other values pass through unchanged.
            sendArg = new List<Object>();
            if (cseRarg.CseRargActionValues.Shape[0] > 1)
            {
                for (var i = 1; i < cseRarg.CseRargActionValues.Shape[0]; i++)
                {
                        var aval = Aval.AvalToNet(cseRarg.CseRargActionValues.Pick(i), out errCode, out errMsg, cseInstanceOptions.ReplaceString, cseInstanceOptions.Transpose, cseInstanceOptions.UseReplStr);
                    if (errCode != 0)
                    {
                        if (cseInstanceOptions.ReturnOnError || !isExOverload)
                        {
                            return CseInstanceError(errMsg, errCode, cseInstanceOptions, true);
                        }
                        else
                        {
                            lastError=errMsg;
                            return new Aval(errCode, 0);
                        }
                    }

                    var netType = aval.GetType();
                    if (netType == typeof(char[]))
                    {
                        
                        sendArg.Add( new string(aval as char[]));
                    }
                    else if (netType == typeof(char))
                    {
                        sendArg.Add(aval.ToString());
                    }
                    else if (netType == typeof(bool))
                    {
                        sendArg.Add(aval.ToString().ToLower());
                    }
                    else
                    {
                        sendArg.Add(aval);
                    }

                }
           
            
                cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.GetValue(varName, sendArg.ToArray()));
            }
            else
            {
                cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.GetValue(varName));
            }
            
            if (cseScriptHostResponse is null)
            {
                errMsg = $"GetValue{mName} Failed";
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    // This branch is not forced. So GETVALUE with ReturnOnError false returns -1
                    // here instead of raising.
                    return CseInstanceError(errMsg, -1, cseInstanceOptions);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(-1, 0);
                }
            }

            if (cseScriptHostResponse.responseCode !=0)
            {
                errMsg = cseScriptHostResponse.errorData.ToString();
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    return CseInstanceError(errMsg, cseScriptHostResponse.responseCode, cseInstanceOptions, true);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(cseScriptHostResponse.responseCode, 0);
                }
            }

            // A successful response that carries no data is still treated as a failure.
            var csValue = cseScriptHostResponse.responseData;
            if (csValue is null)
            {
                errMsg = $"GetValue{mName} failed: No value returned";
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    return CseInstanceError(errMsg, -1, cseInstanceOptions, true);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(-1, 0);
                }
            }
            
            // The returned C# value is converted back with the same replacement and transpose
            // settings that were used for sending.
            var aplValue =
                Aval.NetToAval(csValue, out errCode, out errMsg, cseInstanceOptions.ReplaceString, cseInstanceOptions.Transpose, cseInstanceOptions.UseReplStr);
            if (errCode !=0)
            {
                if (cseInstanceOptions.ReturnOnError || !isExOverload)
                {
                    return CseInstanceError(errMsg, errCode, cseInstanceOptions, true);
                }
                else
                {
                    lastError=errMsg;
                    return new Aval(errCode, 0);
                }
            }
            
            if (!isExOverload)
            {
                return aplValue;
            }
            // The Ex form prefixes a 0 status to the value, so a C# value 42 comes back paired
            // with 0.
            var retVal = new Aval(new Aval(0), aplValue);
            return retVal;
        }
        catch (NETException e)
        {
            if (cseInstanceOptions.ReturnOnError || !isExOverload)
            {
                return CseInstanceError(e.Message, -1, cseInstanceOptions, true);
            }
            else
            {
                lastError=e.Message;
                return new Aval(-1, 0);
            }
        }
    }
    
    /// <summary>
    /// CSE CSE instance get object type
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetObjectType( CseRarg cseRarg)
    {
        try
        {
            // Needs the C# object name as the first value of a vector. The engine's type
            // description comes back as text.
            if (cseRarg.CseRargActionValues is null ||  cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);
            }
            if (cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);
            }
            var csObjName = cseRarg.CseRargActionValues.Pick(0).GetString();
            cseScriptHostResponse = cseScriptHost2.GetObjectType(csObjName).Result;
            
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetObjectType'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            
            return StringToAval(cseScriptHostResponse.responseData.ToString(), true);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    /// <summary>
    /// CSE CSE instance get methods
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetMethods(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0]==0)
            {
                return CseInstanceError("1st right argument is required: Instance/Class Name or 0⍴''", -1, cseInstanceOptions);
            }
            // Values are read by position. Position 0 is the instance or class name and position 1
            // sets includingStatic. Every later position sets inherited, so with four values the
            // fourth one decides it. Flags that are not given stay false.
            string instOrClsName= string.Empty;
            bool includingStatic = false;
            bool inherited = false;
            for (var i = 0; i <  cseRarg.CseRargActionValues.Shape[0]; i++)
            {
                if (i == 0)
                {
                    instOrClsName = cseRarg.CseRargActionValues.Pick(i).GetString();
                }
                else
                {
                    if (i == 1)
                    {
                        includingStatic = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                    else
                    {

                        inherited = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                }
            }
           
            // .Result blocks on the engine task. The response data must be a string array, one
            // member per result row.
            cseScriptHostResponse =  cseScriptHost2.GetMethods(instOrClsName, includingStatic, inherited).Result;

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetMethods'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance get properties
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetProperties(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1 || cseRarg.CseRargActionValues.Shape[0]==0)
            {
                return CseInstanceError("1st right argument is required: Instance/Class Name or 0⍴''", -1, cseInstanceOptions);
            }
            // Values are read by position exactly as for GETMETHODS: name, includingStatic, then
            // inherited from the last later value.
            string instOrClsName= string.Empty;
            bool includingStatic = false;
            bool inherited = false;
            for (var i = 0; i <  cseRarg.CseRargActionValues.Shape[0]; i++)
            {
                if (i == 0)
                {
                    instOrClsName = cseRarg.CseRargActionValues.Pick(i).GetString();
                }
                else
                {
                    if (i == 1)
                    {
                        includingStatic = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                    else
                    {

                        inherited = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                }
            }
            
            // .Result blocks on the engine task. The string array that comes back becomes one row
            // per property.
            cseScriptHostResponse =  cseScriptHost2.GetProperties(instOrClsName, includingStatic, inherited).Result;

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetProperties'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance get custom events
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetCustomEvents(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: class instance name or static class name", -1, cseInstanceOptions);
            }
            if (cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("LENGTH ERROR: 1st right argument is required: class instance name or static class name", -1, cseInstanceOptions);
            }
            // Answers from dictCseEvents, not from the engine. Only custom events with an APL
            // handler registered here appear, in dictionary order, and an object with none gives
            // an empty matrix.
            var csObjName = cseRarg.CseRargActionValues.Pick(0).GetString();
            
            var customEvents = new List<string>();
            if (dictCseEvents.ContainsKey(csObjName))
            {
                foreach (var ck in dictCseEvents[csObjName].Values)
                {
                    // The first custom handler of each event, if any, supplies the event name.
                    var cseEvent = ck.FirstOrDefault(elt => elt.IsCustomEvent);
                    if (cseEvent is not null)
                    {
                        customEvents.Add(cseEvent.CseNameOfRoutedEvent);
                    }
                }
            }
                return host.SplitCharMatrix(Aval.MakeCharMat((string[]) customEvents.ToArray(), true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance get events
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetEvents(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: class instance name or static class name", -1, cseInstanceOptions);
            }
            if (cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("LENGTH ERROR: 1st right argument is required: class instance name or static class name", -1, cseInstanceOptions);
            }
            // Asks the engine rather than dictCseEvents, so the list does not depend on which
            // handlers were registered here.
            var csObjName = cseRarg.CseRargActionValues.Pick(0).GetString();
            cseScriptHostResponse = cseScriptHost2.GetEvents(csObjName).Result;
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetEvents'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    /// <summary>
    /// CSE CSE instance get variables
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetVariables(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null || cseRarg.CseRargActionValues.Rank != 1)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: Instance/Class Name or ''", -1, cseInstanceOptions);
            }
            if (cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("LENGTH ERROR: 1st right argument is required: Instance/Class Name or ''", -1, cseInstanceOptions);
            }
            // Same positional reading as GETMETHODS and GETPROPERTIES; a single empty name is
            // accepted as the first value.
            var instOrClsName= string.Empty;
            var includingStatic = false;
            var inherited = false;
            for (var i = 0; i <  cseRarg.CseRargActionValues.Shape[0]; i++)
            {
                if (i == 0)
                {
                    instOrClsName = cseRarg.CseRargActionValues.Pick(i).GetString();
                }
                else
                {
                    if (i == 1)
                    {
                        includingStatic = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                    else
                    {
                        inherited = cseRarg.CseRargActionValues.Pick(i).GetBool();
                    }
                }
            }
            
            // .Result blocks on the engine task. The string array that comes back gives one row
            // per variable.
            cseScriptHostResponse = cseScriptHost2.GetVariables(instOrClsName, includingStatic, inherited).Result;

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetVariables'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    /// <summary>
    /// CSE CSE instance get session types
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetSessionTypes(CseRarg cseRarg)
    {
        try
        {
            // Reads no values. The engine's session types come back one per row.
            cseScriptHostResponse = cseScriptHost2.GetSessionTypes().Result;

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetSessionTypes'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance get routed events
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceGetRoutedEvents(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null ||  cseRarg.CseRargActionValues.Rank != 1 ||cseRarg.CseRargActionValues.Shape[0]==0)
            {
                return CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);
            }

            if (cseRarg.CseRargActionValues.Shape[0] == 0)
            {
                return CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name", -1, cseInstanceOptions);
            }
            // Asks the engine for the routed events of the named object, independent of
            // dictCseEvents.
            var csObjName = cseRarg.CseRargActionValues.Pick(0).GetString();
            cseScriptHostResponse = cseScriptHost2.GetRoutedEvents(csObjName).Result;

            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'GetRoutedEvents'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return host.SplitCharMatrix(Aval.MakeCharMat((string[]) cseScriptHostResponse.responseData, true));
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance remove event handler
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <param name="isCustomEvent"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceRemoveEventHandler(CseRarg cseRarg, Boolean isCustom)
    {
        // Accepts one to three values: object name, then optionally event name and APL handler
        // name. With only the object, every handler of the selected kind on all its events is
        // removed. With an event, only that event's handlers are removed. With a handler name, a
        // single entry is removed.
        try
        {
            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                return CseInstanceError("RANK ERROR: Action values rank must be 1", -1, cseInstanceOptions);
            }
            if (cseRarg.CseRargActionValues.Shape[0] <1 || cseRarg.CseRargActionValues.Shape[0] > 3)
            {
                return CseInstanceError("LENGTH ERROR: Action values must contain 1, 2  OR 3 elements", -1, cseInstanceOptions);
            }
            string objName = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrEmpty(objName))
            {
                return CseInstanceError("DOMAIN ERROR: Action value: C# object name required", -1, cseInstanceOptions);
            }

            // An unknown object is an error. An object left with empty lists by earlier removals
            // passes this check.
            if (!dictCseEvents.ContainsKey(objName))
            {
                return CseInstanceError($"DOMAIN ERROR: Action value: C# object {objName} has no subscribed events", -1, cseInstanceOptions);
            }
            // Values that are not given read as empty text, which selects the wider removal below.
            var eventName = cseRarg.CseRargActionValues.Shape[0] >= 2 ? cseRarg.CseRargActionValues.Pick(1).GetString() : "";
            var ehName = cseRarg.CseRargActionValues.Shape[0] == 3 ? cseRarg.CseRargActionValues.Pick(2).GetString() : "";

            if (string.IsNullOrEmpty(eventName))
            {
                // The engine subscriptions are removed first, then the handlers of the matching
                // kind are removed from the dictionary.
                foreach (var ccse in dictCseEvents[objName])
                {
                    foreach (var cseEvent in ccse.Value)
                    {
                        // RemoveEvent is called once per matching handler, so an event with two
                        // handlers of this kind gets two engine removal calls. A failure returns
                        // before any dictionary entry is removed.
                        var aval = RemoveEvent(cseEvent, isCustom);
                        if (aval is not null)
                        {
                            return aval;
                        }
                    }
                }
                foreach (var ccse in dictCseEvents[objName])
                {
                    ccse.Value.RemoveAll(elt => elt.IsCustomEvent == isCustom);
                }
            }
            else
            {
                if (!dictCseEvents[objName].ContainsKey(eventName))
                {
                    return CseInstanceError(
                        $"DOMAIN ERROR: Action value: Event {eventName} for C# object {objName} has not been subscribed",
                        -1, cseInstanceOptions);
                }

                if (string.IsNullOrEmpty(ehName))
                {
                    // As in the object-wide case, each matching handler triggers an engine
                    // removal. An engine failure returns before the list is changed.
                    foreach (var cseEvent in dictCseEvents[objName][eventName])
                    {
                        var aval = RemoveEvent(cseEvent, isCustom);
                        if (aval is not null)
                        {
                            return aval;
                        }
                    }
                    // Only handlers of the matching kind are removed. Handlers of the other kind
                    // that RemoveEvent skipped stay in place.
                    dictCseEvents[objName][eventName].RemoveAll(elt => elt.IsCustomEvent == isCustom);
                }
                else
                {
                    // The handler name is matched here without regard to the custom or routed
                    // kind.
                    if (!dictCseEvents[objName][eventName].Any(elt => elt.CseNameOfAplEventHandlerFn == ehName))
                    {
                        return CseInstanceError(
                            $"DOMAIN ERROR: Action value: Event handler {ehName} is not subscribed to the event {eventName} for C# object {objName}",
                            -1, cseInstanceOptions);
                    }

                    // FindLastIndex picks the most recently added entry when the same APL function
                    // was registered more than once for this event.
                    var eventRemovalIndex =
                        dictCseEvents[objName][eventName].FindLastIndex(elt =>
                            elt.CseNameOfAplEventHandlerFn == ehName);
                    // For the routed/custom mismatch case RemoveEvent returns null, and the entry
                    // is still removed from the list afterwards.
                    // The engine subscription is removed only with the last handler of this kind.
                    var aval = dictCseEvents[objName][eventName].Count(elt => elt.IsCustomEvent == isCustom) == 1
                        ? RemoveEvent(dictCseEvents[objName][eventName][eventRemovalIndex], isCustom)
                        : null;
                    if (aval is not null)
                    {
                        return aval;
                    }

                    // Only this one entry leaves the list. The other handlers of the event stay
                    // registered.
                    dictCseEvents[objName][eventName].RemoveAt(eventRemovalIndex);
                }
            }
            return new Aval(0);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    private Aval RemoveEvent(CseEvent cseEvent, Boolean isCustom)
    {
        // Returns null both when the handler is of the other kind and when the engine removal
        // succeeded. A value comes back only on failure.
        try
        {
            if (cseEvent.IsCustomEvent != isCustom)
            {
                return null;
            }
            if (isCustom)
            {
                cseScriptHostResponse =  cseScriptHost2.RemoveCustomEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;
            }
            else
            {
                cseScriptHostResponse =  cseScriptHost2.RemoveRoutedEvent(cseEvent.CseNameOfCsObjectExposingEvent, cseEvent.CseNameOfRoutedEvent).Result;
            }
            if (cseScriptHostResponse is null)
            {
                var errMsg = isCustom?"Custom":"";
                return CseInstanceError(
                    $"Failed to Remove {errMsg}Event {cseEvent.CseNameOfRoutedEvent} for C# object {cseEvent.CseNameOfCsObjectExposingEvent}", -1,
                    cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return null;
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// CSE CSE instance retrieve event handlers
    /// </summary>
    /// <param name="CseInstance"></param>
    /// <param name="cseRarg"></param>
    /// <param name="isCustomEvent"></param>
    /// <exception cref="CseError"></exception>
    private Aval CseInstanceRetrieveEventHandlers(CseRarg cseRarg, Boolean selectCustomEvents)
    {
        try
        {
            // Lists handlers of the selected kind as padded text rows. With no subscriptions at
            // all, the values are not checked and an empty matrix is returned.
            var eh = new List<string>();
            if (dictCseEvents.Count > 0)
            {
            
                if (cseRarg.CseRargActionValues is null ||  cseRarg.CseRargActionValues.Rank != 1)
                {
                    return CseInstanceError("RANK ERROR: 1st right argument is required: .Net object name exposing the event(s)", -1, cseInstanceOptions);
                }
                if (cseRarg.CseRargActionValues.Shape[0] == 0)
                {
                    return CseInstanceError("LENGTH ERROR: 1st right argument is required: .Net object name exposing the event(s)", -1, cseInstanceOptions);
                }
                var objName = cseRarg.CseRargActionValues.Pick(0).GetString();
                var eventName = string.Empty;
                // The event name is read only when exactly two values are given. One value or
                // three values list all events of the object.
                if (cseRarg.CseRargActionValues.Shape[0] == 2)
                {
                    eventName = cseRarg.CseRargActionValues.Pick(1).GetString();
                }
                var cseEvents = new List<CseEvent> { };
                var fl = new int[] { 0, 0, 3, 0 };
                // An object with no entry throws KeyNotFoundException here, which the catch turns
                // into an error carrying the exception message.
                var dctCseEvtsForObjName = dictCseEvents[objName];
                if (string.IsNullOrEmpty(eventName))
                {
                    var ehList = new List<CseEvent> { };
                    foreach (var ccse in dctCseEvtsForObjName)
                    {
                        // Each call returns fresh widths. fl ends up holding the widths of the
                        // last event that has handlers, and those widths pad every row.
                        if (ccse.Value.Count > 0)
                        {
                            (ehList, fl) = GetEventHandlerEventList(objName, ccse.Key, selectCustomEvents);
                            cseEvents.AddRange(ehList);
                        }
                    }
                    // The event name is not fixed here, so each row starts with it.
                    eh = FormatEventHandlerInfo(cseEvents, false, fl);
                }
                else
                {
                    // An unknown event name throws KeyNotFoundException at this lookup and is
                    // reported through the catch.
                    if (dictCseEvents[objName][eventName].Count > 0)
                    {
                        (cseEvents, fl) = GetEventHandlerEventList(objName, eventName, selectCustomEvents);
                        eh = FormatEventHandlerInfo(cseEvents, true, fl);
                    }
                }
            }
         
            return Aval.MakeCharMat(eh.ToArray(), true);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    private (List<CseEvent>, int[]) GetEventHandlerEventList(string objName, string eventName, bool selectCustomEvents)
    {
        List<CseEvent> cseEvents = new List<CseEvent>();
        // Padding widths: event name, APL function, a fixed 3 for "EXE"/"STR", and handler
        // argument. Each width is the longest value among the selected handlers; functions
        // "OnClick" and "Go" give fl[1] = 7.
        var fl = new int[] {0, 0, 3, 0};
        foreach (var cev in dictCseEvents[objName][eventName])
        {
            if (selectCustomEvents == cev.IsCustomEvent)
            {
                fl[0] = Math.Max(fl[0], cev.CseNameOfRoutedEvent.Length);
                fl[1] = Math.Max(fl[1], cev.CseNameOfAplEventHandlerFn.Length);
                fl[3] = Math.Max(fl[3], cev.CseEventHandlerArgument.Length);
                cseEvents.Add(cev);
            }
        }

        return (cseEvents, fl);
    }
    private List<string> FormatEventHandlerInfo(List<CseEvent> list, Boolean eventNameKnown, int[] fl)
    {
        var eh = new List<string>();
        foreach (var cse in list)
        {
            string msgPart;
            // EXE marks handlers whose argument runs as APL code. STR marks those that pass it as
            // text.
            var strExe = cse.IsExEvent?  "EXE":"STR";
                
            if (eventNameKnown)
            {
                // Padded columns are joined by single blanks. With widths 7, 3 and 1, handler Go
                // gives "Go      EXE x".
                msgPart = $"{cse.CseNameOfAplEventHandlerFn.PadRight(fl[1])} {(strExe).PadRight(fl[2])} {cse.CseEventHandlerArgument.PadRight(fl[3])}";
            }
            else
            {
                msgPart = $"{cse.CseNameOfRoutedEvent.PadRight(fl[0])} {cse.CseNameOfAplEventHandlerFn.PadRight(fl[1])} {(strExe).PadRight(fl[2])} {cse.CseEventHandlerArgument.PadRight(fl[3])}";
            }
            eh.Add(msgPart);
        }

        return eh;
    }
    
    /// <summary>
    /// CSE CSE!getLastError
    /// </summary>
    /// <param name="cseInstanceGuid"></param>
    /// <param name="cseRarg"></param>
    private Aval CseInstanceGetLastError(CseRarg cseRarg)
    {
        // Returns an empty result of shape {0,0} when nothing has failed yet. Otherwise runs of
        // blanks collapse to one, line endings become \n, and the text is split into lines.
        if (string.IsNullOrEmpty(lastError))
        {
            return  Aval.MakeEmpty(new int[2], Aval.ProtoZc);
        }
        // Example: "a  b\r\n  c" splits on blanks into a, b\r\n and c. These rejoin as "a b\r\n
        // c", which becomes the lines "a b" and " c".
        var splitMessage = string.Join(" ",
            lastError.Trim().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries))
                .Replace(Environment.NewLine, "\n")
                .Replace("\r\n", "\n")
                .Split("\n");
      
        if (cseRarg.CseRargActionValues is not null)
        {
            if (cseRarg.CseRargActionValues.Rank != 1)
            {
                // These checks throw APL errors directly instead of using CseInstanceError, so
                // asking for the last error never overwrites it.
                throw new RankError("");
            }
            if (cseRarg.CseRargActionValues.Shape[0] > 1)
            {
                throw new LengthError("");
            }

            if (cseRarg.CseRargActionValues.Shape[0] == 1)
            {
                if (!cseRarg.CseRargActionValues.Pick(0).IsNum())
                {
                    throw new DomainError("");
                }

                // A numeric value N keeps the first N lines. The fraction is truncated, so 2.7
                // keeps two, and a negative N keeps none.
                var lastN = Convert.ToInt32(Math.Truncate(cseRarg.CseRargActionValues.PickDouble(0)));
                if (splitMessage.Length > lastN)
                {
                    splitMessage=splitMessage.Take(lastN).ToArray();
                }
            }
        }
        // No lines give an empty vector and one line a plain vector. Several lines become one
        // vector with CRLF after every line, the last one included.
        switch (splitMessage.Length)
        {
            case 0:
                return new Aval(string.Empty.ToCharArray());
            case 1:
                return new Aval(splitMessage[0].ToCharArray());
            default:
                var sb = new System.Text.StringBuilder();
                foreach (var msg in splitMessage)
                {
                    sb.AppendLine(msg);
                }
                return new Aval(sb.ToString().ReplaceLineEndings("\r\n").ToCharArray());
        }
    }
    
    /// <summary>
    /// CSE CSE instance show
    /// </summary>
    /// <param name="CSE"></param>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval Show(CseRarg cseRarg)
    {
        try
        {
            // Calls ShowForm on the named variable inside the owner's DispatcherInvoke; SHOWDIALOG
            // below runs without the dispatcher. No value returns 0.
            if (cseRarg.CseRargActionValues is null)
            {
                return new Aval(0);
            }
            
            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                return CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, cseInstanceOptions);
            }
            var varName = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrWhiteSpace(varName))
            {
                return CseInstanceError("DOMAIN ERROR: Variable name is required", -1, cseInstanceOptions);
            }

            // Passing true to ScriptExecutor routes the engine call through
            // owner.SchedulerProvider.DispatcherInvoke.
            cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.ShowForm(varName), true);
            
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'SetValue'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return new Aval(0);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }

    /// <summary>
    /// CSE CSE instance show dialog
    /// </summary>
    /// <param name="CSE"></param>
    /// <param name="CseInstance"></param>
    /// <exception cref="CseError"></exception>
    private Aval ShowDialog(CseRarg cseRarg)
    {
        try
        {
            if (cseRarg.CseRargActionValues is null)
            {
                return new Aval(0);
            }

            if (cseRarg.CseRargActionValues.Rank !=1)
            {
                return CseInstanceError("RANK ERROR: Right argument must have rank = 1", -1, cseInstanceOptions);
            }
            var varName = cseRarg.CseRargActionValues.Pick(0).GetString();
            if (string.IsNullOrWhiteSpace(varName))
            {
                return CseInstanceError("DOMAIN ERROR: Variable name is required", -1, cseInstanceOptions);
            }

            // The call is built as C# text, varName.ShowDialog(), so the variable name is inserted
            // into the script exactly as given.
            cseScriptHostResponse = ScriptExecutor(() => cseScriptHost2.Execute($"{varName}.ShowDialog()", false));
            
            if (cseScriptHostResponse is null)
            {
                return CseInstanceError("Failed to 'SetValue'", -1, cseInstanceOptions);
            }
            if (cseScriptHostResponse.responseCode !=0)
            {
                return CseInstanceError(cseScriptHostResponse.errorData.ToString(), cseScriptHostResponse.responseCode, cseInstanceOptions);
            }
            return new Aval(0);
        }
        catch (NETException e)
        {
            return CseInstanceError(e.Message, -1, cseInstanceOptions);
        }
    }
    
    /// <summary>
    /// Execute scripts that return dialogs.
    /// </summary>
    /// <param name="actionToExecute"></param>
    /// <param name="inDispatcher"></param>
    /// <returns></returns>
    private IScriptHostResponse3 ScriptExecutor( Func<Task<IScriptHostResponse3>> actionToExecute, bool inDispatcher=false)
    {
        // Blocks on the engine task with .Result and turns a thrown exception into a response with
        // code -1 and the text from FullErrorMessage. This local hides the field, so callers store
        // the returned response themselves.
        IScriptHostResponse3 cseScriptHostResponse = null;
        if (inDispatcher)
        {
            // The result is read after DispatcherInvoke returns, so it holds a response only if
            // the delegate has run by then. Otherwise null comes back, and callers report that as
            // a failure.
            owner.SchedulerProvider.DispatcherInvoke(() =>
            {
                try
                {
                    cseScriptHostResponse = actionToExecute().Result;
                }
                catch (NETException e)
                {
                    // .Result on a faulted task throws AggregateException, so the recorded text is
                    // that wrapper's own message.
                    cseScriptHostResponse = new ScriptHostResponse2(-1, FullErrorMessage(e));
                }
                return;
            });
        }
        else
        {
            try
            {
                cseScriptHostResponse = actionToExecute().Result;
            }
            catch (NETException e)
            {
                cseScriptHostResponse = new ScriptHostResponse2(-1, FullErrorMessage(e));
            }
        }

        return cseScriptHostResponse;
    }
    
    private string FullErrorMessage(NETException ex)
    {
        // Only the top exception's message is kept, prefixed with "Message: ". Inner exceptions
        // and the stack trace are left out.
        return $"Message: {ex.Message}";
    }
}
