/*
 * Implements the ⎕HTLC system function, which drives a remote APL session over HTTP. The action
 * name is read from the right argument, matched case-insensitively and dispatched. Help,
 * GetClientId and Timeout are answered locally. Every other action resolves a URL from the left
 * argument or the shared HTLC_URL and, for the request actions, wraps its arguments in an
 * HtlInputData. That object is serialized to XML, POSTed through one shared static HttpClient, and
 * the XML reply is turned back into an Aval. Stop and ServerOff post without waiting for a reply,
 * and ListenLocal launches a local server process instead of sending a request.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using BrideTo.Base;
using BrideTo.Data;
using static System.Net.Mime.MediaTypeNames;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        #region HTLC<>HTLC
        /// <summary>
        /// One client is shared by every request in the process. Only the Timeout action replaces
        /// it, so a new timeout applies to all later calls.
        /// </summary>
        private static HttpClient HTL_httpClient = new HttpClient();
        /// <summary>
        /// Default target used when ⎕HTLC is called without a left argument. It is set through
        /// ⎕HTLCURL, and an empty value means the left argument is required.
        /// </summary>
        internal static string HTLC_URL = "";
        /// <summary>
        /// Evaluated once when the static fields initialise. It falls back to the fixed literal
        /// when ProcessId is null or empty, and every request then carries this same id.
        /// </summary>
        private static string HTLC_ClientId = string.IsNullOrEmpty(ProcessId) ? "HTLC.Client.001" : ProcessId;
        /// <summary>
        /// Returned row by row as a character matrix by the Help and ? actions.
        /// </summary>
        private static string[] HTLC_Doc =
        {
            "⎕HTLC Syntax:",
            "     '' ⎕HTLC 'Help'",
            "Gets this help information.",
            "",
            "     '' ⎕HTLC 'GetClientId'",
            "Gets the client ID of the HTLC client.",
            "",
            " 'HTL Uri' ⎕HTLC 'Call' 'APL Call' [pramater list]",
            "Call an APL Sys or user defined function.",
            "Use [] for niladic argument. ",
            "",
            " 'HTL Uri' ⎕HTLC 'SysCall' 'APL Call' [var] [fixfun]",
            "Call an APL Sys or user defined function(See DevNotes.)",
            "Use [] for niladic argument and [] for no var or fixfun.",
            "",
            "       ⎕HTLC 'CallAsync' Doc Input Output ResL ResR [var] [fixfun]",
            "Call an APL Sys or user defined function without waiting",
            "for the output: Not all arguments are required",
            "Use '' for empty Doc, Input, Output, ResL, or ResR.",
            "Use [] for no var or fixfun.",
            "",
            " 'HTL Uri' ⎕HTLC 'SysCommand' '#Sys Command'",
            "Calls on an APL session to execute an APL # ⎕ ) command.",
            "A # or ⎕ char is automatically added.",
            "",
            " 'HTL Uri' ⎕HTLC 'Exec' 'APL Expression'",
            "Asks an APL session to execute an APL Expression.",
            "If the expression fails HTLC sends back failure.",
            "",
            " 'HTL Uri' ⎕HTLC 'SysVariable' 'Name'",
            "Get the value of an APL # or ⎕ variable.",
            "A # or ⎕ char is automatically added.",
            "",
            " 'HTL Uri' ⎕HTLC 'Variable' 'Name' [NewValue]",
            "Get the value of an APL non-system variable.",
            "If NewValue is provided, also sets the value."
        };

        /// <summary>
        /// Dispatches on the action named by the right argument. Argument checks raise APL errors
        /// (Rank, Length, Domain, Valence) before anything is sent. Network failures do not throw;
        /// they come back inside the HtlOutputData that HtlOutputDataToAval converts.
        /// </summary>
        [DevStatus(status: Q.HTLC, codeby: "Robin", sogen: null, testby: null, tested: null, document: null, dStatus: null, asT2: null, seqPart: null, reg: null)]
        internal static Aval HTLC(Apl apl, Aval? avLeft, Aval avRight)
        {
            string action = string.Empty;
            // A simple scalar or character right argument is the action itself, as in 'Help'. A
            // nested vector carries the action first and its parameters after it.
            switch (avRight.Type)
            {
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                case DT.Zc: case DT.Char: case DT.Ucs:
                    // Any type not listed leaves the action empty, which the check after the
                    // switch rejects as a DomainError.
                    action = avRight.GetString();
                    break;
                case DT.String:
                    action = avRight.StringValues[0];
                    break;
                case DT.Aval:
                    // A nested right argument must be a non-empty vector, because item 0 is taken
                    // as the action name.
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    if (avRight.Shape[0] == 0) throw new LengthError(string.Empty);
                    action = avRight.Pick(0).GetString();
                    break;
            }

            // Normalising here lets 'help', 'Help' and ' HELP ' all match the upper-case case
            // labels below.
            action = action.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(action))
                throw new DomainError("⎕HTLC: Action cannot be empty");

            // Check if action matches Help e.g. "'' ⎕HTLC 'Help'"
            if ((action == "HELP") || (action == "?")
                )
            {
                return Aval.MakeCharMat(HTLC_Doc);
            }

            if ((action == "GETCLIENTID") || (action == "CLIENTID"))
            {
                return Aval.MakeChars(GetClientId());
            }

            // Returns the timeout that was in force before the call, in milliseconds. With a fresh
            // HttpClient this is 100000, since the default is 100 seconds.
            if (action == "TIMEOUT")
            {
                if (avRight.Rank != 1) throw new RankError(string.Empty);
                double to = HTL_httpClient.Timeout.TotalMilliseconds;
                // A plain 'Timeout' string only queries the value. A nested pair such as 'Timeout'
                // 5000 also sets a new one.
                if (avRight.Type == DT.Aval)
                {
                    if (avRight.Shape[0] != 2) throw new LengthError(string.Empty);
                    var timeoutValue = avRight.Pick(1).GetInt();
                    if (timeoutValue <= 0) throw new DomainError($"⎕HTLC: {action}: Timeout must be positive");

                    try
                    {
                        // A fresh client is built because setting Timeout on an HttpClient that
                        // has already sent a request throws InvalidOperationException.
                        HTL_httpClient = new HttpClient();
                        HTL_httpClient.Timeout = TimeSpan.FromMilliseconds(timeoutValue);
                    }
                    catch (Exception ex)
                    {
                        throw new DomainError($"⎕HTLC: {action}: Invalid timeout value: {ex.Message}");
                    }
                }
                return new Aval(to);
            }

            // Determine URL
            string url = string.Empty;
            // An explicit left argument wins over HTLC_URL. When neither is given, the call fails
            // before any request is built.
            if (avLeft == null && HTLC_URL.Length > 0)
                url = HTLC_URL;
            else
            if (avLeft != null)
                url = avLeft.GetString().Trim();
            else throw new ValenceError("⎕HTLC: Left arg (url) required, or ⎕HTLCURL must be assigned");


            if (string.IsNullOrEmpty(url))
                throw new DomainError("⎕HTLC: URL cannot be empty");

            if (url[url.Length - 1] != '/') url += "/"; // make sure there is a trailing /


            switch (action)
            {
                case "CALL":
                case "SYSCALL":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    if (avRight.Shape[0] < 2) throw new LengthError(string.Empty);
                    // Item 1 is the function name, and items 2 and 3 are optional and forwarded as
                    // they stand.
                    var fName = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(fName)) throw new DomainError($"⎕HTLC: {fName} cannot be empty");

                    // For SysCall, 'NL' is sent as '⎕NL', while a name already starting with ⎕ is
                    // kept as is.
                    if (action == "SYSCALL" && fName[0] != '⎕') fName = "⎕" + fName.TrimStart(); // make sure system start with ⎕ char

                    Aval htlcInputARGS;
                    // Shape 2 sends only the name, shape 3 adds one argument and shape 4 adds two.
                    // Any longer vector is a LengthError.
                    switch (avRight.Shape[0])
                    {
                        case 2:
                            htlcInputARGS = new Aval(DT.Aval, 1);
                            htlcInputARGS.AvalValues[0] = new Aval(fName);
                            break;
                        case 3:
                            htlcInputARGS = new Aval(DT.Aval, 2);
                            htlcInputARGS.AvalValues[0] = new Aval(fName);
                            htlcInputARGS.AvalValues[1] = avRight.Pick(2);
                            break;
                        case 4:
                            htlcInputARGS = new Aval(DT.Aval, 3);
                            htlcInputARGS.AvalValues[0] = new Aval(fName);
                            htlcInputARGS.AvalValues[1] = avRight.Pick(2);
                            htlcInputARGS.AvalValues[2] = avRight.Pick(3);
                            break;
                        default:
                            throw new LengthError($"⎕HTLC: CALL/SYSCALL: Too many arguments");
                    }
                    HtlInputData htlInputCall = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = htlcInputARGS
                    };

                    // Blocks the calling APL thread until the POST completes or the client timeout
                    // expires.
                    HtlOutputData hlOutputData2 = HTLC_SendXmlAsync(url, htlInputCall).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputData2);

                case "CALLASYNC":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    // Items 1 to 4 (doc, function, left result, right result) are all required and
                    // must be non-blank. Items 5 and 6 are optional and forwarded unchanged.
                    if (avRight.Shape[0] < 5) throw new LengthError(string.Empty);
                    string docName = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(docName)) throw new DomainError($"⎕HTLC: CallAsync: {docName} cannot be empty");
                    string funcToCall = avRight.Pick(2).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(funcToCall)) throw new DomainError($"⎕HTLC: CallAsync: {funcToCall} cannot be empty");
                    string resLeft = avRight.Pick(3).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(resLeft)) throw new DomainError($"⎕HTLC: CallAsync: {resLeft} cannot be empty");
                    string resRight = avRight.Pick(4).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(resRight)) throw new DomainError($"⎕HTLC: CallAsync: {resRight} cannot be empty");

                    Aval htlcInputARGSasync;
                    // Shape 5 sends four items, 6 sends five and 7 sends six. More than 7 items is
                    // a LengthError.
                    switch (avRight.Shape[0])
                    {
                        case 5:
                            htlcInputARGSasync = new Aval(DT.Aval, 4);
                            // Only the document name is built with MakeChars; the other three
                            // strings use the Aval string constructor.
                            htlcInputARGSasync.AvalValues[0] = Aval.MakeChars(docName);
                            htlcInputARGSasync.AvalValues[1] = new Aval(funcToCall);
                            htlcInputARGSasync.AvalValues[2] = new Aval(resLeft);
                            htlcInputARGSasync.AvalValues[3] = new Aval(resRight);
                            break;
                        case 6:
                            htlcInputARGSasync = new Aval(DT.Aval, 5);
                            htlcInputARGSasync.AvalValues[0] = Aval.MakeChars(docName);
                            htlcInputARGSasync.AvalValues[1] = new Aval(funcToCall);
                            htlcInputARGSasync.AvalValues[2] = new Aval(resLeft);
                            htlcInputARGSasync.AvalValues[3] = new Aval(resRight);
                            htlcInputARGSasync.AvalValues[4] = avRight.Pick(5);
                            break;
                        case 7:
                            htlcInputARGSasync = new Aval(DT.Aval, 6);
                            htlcInputARGSasync.AvalValues[0] = Aval.MakeChars(docName);
                            htlcInputARGSasync.AvalValues[1] = new Aval(funcToCall);
                            htlcInputARGSasync.AvalValues[2] = new Aval(resLeft);
                            htlcInputARGSasync.AvalValues[3] = new Aval(resRight);
                            htlcInputARGSasync.AvalValues[4] = avRight.Pick(5);
                            htlcInputARGSasync.AvalValues[5] = avRight.Pick(6);
                            break;
                        default:
                            throw new LengthError($"⎕HTLC: CALLAsync: Too many arguments");
                    }
                    HtlInputData htlInputCallAsync = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = htlcInputARGSasync
                    };

                    // Despite the action name, this call still waits for the server's reply like
                    // the other requests.
                    HtlOutputData hlOutputDataAsync = HTLC_SendXmlAsync(url, htlInputCallAsync).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputDataAsync);

                case "SYSCOMMAND":
                case "EXEC":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    // Item 1 holds the command or expression, and any further items are ignored.
                    if (avRight.Shape[0] < 2) throw new LengthError(string.Empty);
                    var execStr = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(execStr)) throw new LengthError(string.Empty);
                    // A SysCommand such as 'clear' is sent as ')clear'. Exec expressions are sent
                    // unchanged.
                    if (action == "SYSCOMMAND" && execStr[0] != ')')
                        execStr = ")" + execStr.TrimStart(); // must start with ) char

                    // The text is wrapped as a one-item nested vector, the same layout that Call
                    // uses for a bare name.
                    Aval htlcInputEXEC = new Aval(DT.Aval, 1);
                    htlcInputEXEC.AvalValues[0] = new Aval(execStr);
                    HtlInputData htlInputExec = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = htlcInputEXEC
                    };

                    HtlOutputData hlOutputDataExec = HTLC_SendXmlAsync(url, htlInputExec).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputDataExec);

                case "GETVARIABLE":
                case "GETVAR":
                case "GETSYSVARIABLE":
                case "GETSYSVAR":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    if (avRight.Shape[0] < 2) throw new LengthError(string.Empty);
                    var getVarName = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(getVarName)) throw new DomainError($"⎕HTLC: Variable name cannot be empty");
                    // For the system forms, 'IO' becomes '⎕IO'. The name travels as a plain string
                    // Aval, not inside a nested vector.
                    if ((action == "GETSYSVARIABLE" || action == "GETSYSVAR") && getVarName[0] != '⎕') getVarName = "⎕" + getVarName;

                    HtlInputData htlInputGetVar = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = new Aval(getVarName)
                    };

                    HtlOutputData hlOutputGetVar = HTLC_SendXmlAsync(url, htlInputGetVar).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputGetVar);

                case "LISTENLOCAL":
                    // Refused inside a CPC or a runtime session, before any process is started.
                    if (apl.cpcInfo.IsCpc) throw new DomainError($"⎕HTLC: 'ListenLocal' not supported in an APL64 CPC: Use ⎕WSE instead");
                    if (apl.IsRunTime) throw new DomainError($"⎕HTLC: 'ListenLocal' not supported in an APL64 WRE: Use ⎕WSE instead");

                    // The server executable is found by taking the first command-line argument and
                    // switching its extension to .exe.
                    var exe = System.IO.Path.ChangeExtension(Environment.GetCommandLineArgs().First(), ".exe");

                    // Build arguments
                    string args = $"HTLLISTENURL={url}";
                    args += $" HTLCLIENTID={GetClientId()}";
                    string argsExtra = string.Empty;
                    bool closeIfUrlInUse = false;
                    // A nested argument of length 2 takes item 1 as either the boolean close flag
                    // or a workspace path. With length 3, a boolean item 1 makes item 2 the path,
                    // and otherwise item 1 is the path and item 2 the flag.
                    switch (avRight.Type)
                    {
                        case DT.Char:
                            // For a character argument, a second string value becomes the
                            // workspace to load.
                            if (avRight.StringValues.Length > 1)
                                argsExtra = $" WSTOLOAD=\"{avRight.StringValues[1]}\"";
                            break;
                        case DT.Bool:
                        case DT.Int:
                        case DT.Double:
                            break;
                        case DT.Aval:
                            switch (avRight.Shape[0])
                            {
                                case 2:
                                    if (avRight.Pick(1).Type == DT.Bool)
                                        closeIfUrlInUse = avRight.Pick(1).GetBool();
                                    else
                                        argsExtra = $" WSTOLOAD=\"{avRight.Pick(1).GetString()}\"";
                                    break;
                                case 3:
                                    if (avRight.Pick(1).Type == DT.Bool)
                                    {
                                        closeIfUrlInUse = avRight.Pick(1).GetBool();
                                        argsExtra = $" WSTOLOAD=\"{avRight.Pick(2).GetString()}\"";
                                    }
                                    else
                                    {
                                        argsExtra = $" WSTOLOAD=\"{avRight.Pick(1).GetString()}\"";
                                        closeIfUrlInUse = avRight.Pick(2).GetBool();
                                    }
                                    break;
                            }
                            break;
                        default:
                            throw new DomainError($"⎕HTLC: ListenLocal");
                    }

                    // Asks any server already on this URL to shut down, which blocks for about two
                    // seconds first.
                    if (closeIfUrlInUse)
                        ServerOffAction(url);

                    // UseShellExecute launches the executable through the shell. The workspace
                    // argument is quoted so paths with spaces survive.
                    ProcessStartInfo localServerStartInfo = new()
                    {
                        FileName = exe,
                        UseShellExecute = true,
                        Arguments = args + " " + argsExtra
                    };

                    HtlOutputData hlOutputData = new();
                    try
                    {
                        Process localHtlsProcess = new Process();
                        localHtlsProcess.StartInfo = localServerStartInfo;
                        // Start returns once the process is launched, so success here means the
                        // launch succeeded, not that the server is listening yet.
                        localHtlsProcess.Start();
                        hlOutputData = new HtlOutputData()
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = Aval.MakeChars($"⎕HTLC: Requested local exclusive server listening on {url}")
                        };
                    }
                    catch (Exception ex)
                    {
                        hlOutputData = new HtlOutputData()
                        {
                            htlHasError = true,
                            htlErrMsg = $"⎕HTLC: 'ListenLocal' failed to start local HTLS server process: {ex.Message}",
                            htlResult = null
                        };
                    }

                    // A failed launch is reported through the error fields rather than thrown.
                    return HtlOutputData.HtlOutputDataToAval(hlOutputData);

                case "LOADWS":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    // Requires exactly the action plus a workspace path, so any extra item is a
                    // LengthError.
                    if (avRight.Shape[0] != 2) throw new LengthError(string.Empty);
                    var wsPath = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(wsPath)) throw new DomainError($"⎕HTLC: {action}: Workspace path cannot be empty");

                    // Sent as a SysCall of ⎕Load, so the server handles it like any other
                    // system-function call.
                    Aval htlcInputLoadWS = new Aval(DT.Aval, 2);
                    htlcInputLoadWS.AvalValues[0] = new Aval("⎕Load");
                    htlcInputLoadWS.AvalValues[1] = new Aval(wsPath);
                    HtlInputData htlInputLoadWs = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = "SysCall",
                        htlActionArgs = htlcInputLoadWS
                    };
                    HtlOutputData hlOutputLoadWS = HTLC_SendXmlAsync(url, htlInputLoadWs).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputLoadWS);

                case "SERVEROFF":
                    // The result reports a successful request whether or not the server received
                    // it, because ServerOffAction does not read a reply.
                    HtlOutputData hlOutputSO = ServerOffAction(url);
                    return HtlOutputData.HtlOutputDataToAval(hlOutputSO);

                case "SETVARIABLE":
                case "SETVAR":
                case "SETSYSVARIABLE":
                case "SETSYSVAR":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    // Item 1 is the name and item 2 the new value. Items beyond the third are
                    // ignored.
                    if (avRight.Shape[0] < 3) throw new LengthError(string.Empty);
                    var setVarName = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(setVarName)) throw new DomainError($"⎕HTLC: {action}: Variable name cannot be empty");
                    // The system forms prefix ⎕, so 'IO' becomes '⎕IO'.
                    if ((action == "SETSYSVARIABLE" || action == "SETSYSVAR") && setVarName[0] != '⎕') setVarName = "⎕" + setVarName.TrimStart();
                    var setVarValue = avRight.Pick(2);

                    HtlInputData htlInputSetVar = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = new Aval(new Aval(setVarName), setVarValue)
                    };

                    HtlOutputData hlOutputSetVar = HTLC_SendXmlAsync(url, htlInputSetVar).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputSetVar);

                case "GETSERVERLOG":
                    // Carries no arguments, so only the client id and the action reach the server.
                    HtlInputData htlInputGetServerLog = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = null
                    };

                    HtlOutputData hlOutputGetServerLog = HTLC_SendXmlAsync(url, htlInputGetServerLog).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputGetServerLog);

                case "VARIABLE":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    if (avRight.Shape[0] < 2) throw new LengthError(string.Empty);
                    var varName = avRight.Pick(1).GetString().Trim();
                    if (string.IsNullOrWhiteSpace(varName)) throw new DomainError($"⎕HTLC: {action}: Variable name cannot be empty");

                    // if we have extra arg setvariable else getvariable
                    HtlInputData htlInputVariable;
                    // With three or more items, 'Variable' 'X' 5 becomes a SETVARIABLE of X to 5.
                    // With exactly two items it becomes a GETVARIABLE of X.
                    if (avRight.Shape[0] > 2)
                    {
                        htlInputVariable = new HtlInputData()// is a set
                        {
                            htlClientId = GetClientId(),
                            htlAction = "SETVARIABLE",
                            htlActionArgs = new Aval(new Aval(varName), avRight.Pick(2))
                        };
                    }
                    else
                    {
                        htlInputVariable = new HtlInputData() // is a get
                        {
                            htlClientId = GetClientId(),
                            htlAction = "GETVARIABLE",
                            htlActionArgs = new Aval(varName)
                        };
                    }
                    HtlOutputData hlOutputVariable = HTLC_SendXmlAsync(url, htlInputVariable).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputVariable);

                case "STOP":
                    HtlInputData htlInputStop = new HtlInputData()
                    {
                        htlClientId = GetClientId(),
                        htlAction = action,
                        htlActionArgs = null
                    };

                    // Fire-and-forget, so this returns before the request is sent. Any reply or
                    // transport error is never seen by the caller.
                    HTLC_SendXmlNoWaitAsync(url, htlInputStop);
                    HtlOutputData hlOutputStop = new HtlOutputData()
                    {
                        htlHasError = false,
                        htlErrMsg = "",
                        htlResult = Aval.MakeChars($"⎕HTLC: 'Stop': Requested Server to stop listening")
                    };
                    return HtlOutputData.HtlOutputDataToAval(hlOutputStop);

                case "VISIBLE":
                    if (avRight.Rank != 1) throw new RankError(string.Empty);
                    // A two-item argument sets visibility, while three or more items query it and
                    // the extra items are not sent.
                    if (avRight.Shape[0] < 2) throw new LengthError(string.Empty);
                    HtlInputData htlInputVisible;

                    HtlOutputData hlOutputVisible;
                    if (avRight.Shape[0] == 2)
                    {
                        // A non-numeric item maps to -1, so it fails the 0-or-1 check with the
                        // same DomainError as 2 or -3.
                        var onOff = avRight.Pick(1).IsNum() ? avRight.Pick(1).GetInt() : -1;
                        if (onOff != 0 && onOff != 1) throw new DomainError($"⎕HTLC: {action}: Visible can only be 1 or 0");

                        htlInputVisible = new HtlInputData()
                        {
                            htlClientId = GetClientId(),
                            htlAction = "SETVISIBLE",
                            htlActionArgs = new Aval(onOff)
                        };
                    }
                    else
                    {
                        htlInputVisible = new HtlInputData()
                        {
                            htlClientId = GetClientId(),
                            htlAction = "GETVISIBLE",
                            htlActionArgs = null
                        };
                    }
                    // Shares the blocking send path, so a set or a query waits for the server's
                    // reply.
                    hlOutputVisible = HTLC_SendXmlAsync(url, htlInputVisible).GetAwaiter().GetResult();
                    return HtlOutputData.HtlOutputDataToAval(hlOutputVisible);

                default:
                    // Reached by names that pass the URL checks but match no action label.
                    throw new DomainError($"⎕HTLC: Unknown action '{action}'");
            }
        }

        /// <summary>
        /// Used for every outgoing request, so all of them carry the id fixed when the static
        /// fields initialised.
        /// </summary>
        private static string GetClientId()
        {
            return HTLC_ClientId;
        }

        /// <summary>
        /// Converts transport failures into an HtlOutputData with htlHasError set instead of
        /// throwing. Callers therefore always get an object to pass to HtlOutputDataToAval.
        /// </summary>
        private static async Task<HtlOutputData> HTLC_SendXmlAsync(string url, HtlInputData htlInputData)
        {
            string inputXml = HtlInputData.SerializeToXML(htlInputData);
            // The body is the XML form of the request, declared as application/xml in UTF-8.
            var content = new StringContent(inputXml, Encoding.UTF8, "application/xml");

            try
            {
                var response = await HTL_httpClient.PostAsync(url, content);
                // A non-2xx status throws HttpRequestException, which the first catch turns into a
                // request-error result.
                response.EnsureSuccessStatusCode();

                var responseBody = await response.Content.ReadAsStringAsync();
                // 204 passes EnsureSuccessStatusCode as a success code, so it is mapped to an
                // error here before deserialization is attempted.
                if (response.StatusCode == HttpStatusCode.NoContent) return new HtlOutputData()
                {
                    htlHasError = true,
                    htlErrMsg = $"No content returned",
                    htlResult = null
                };

                // Any failure while parsing the reply falls to the general catch below.
                return HtlOutputData.DeSerializeFromXML(responseBody);
            }
            catch (HttpRequestException e)
            {
                return new HtlOutputData()
                {
                    htlHasError = true,
                    htlErrMsg = $"⎕HTLC: Request error: {e.Message}",
                    htlResult = null
                };
            }
            catch (Exception e)
            {
                // A client timeout surfaces as TaskCanceledException, so it lands here as an
                // unexpected error rather than a request error.
                return new HtlOutputData()
                {
                    htlHasError = true,
                    htlErrMsg = $"⎕HTLC: Unexpected error: {e.Message}",
                    htlResult = null
                };
            }
        }

        /// <summary>
        /// Serializes on the calling thread, then posts on a pool thread and returns at once. The
        /// caller never learns the outcome.
        /// </summary>
        private static void HTLC_SendXmlNoWaitAsync(string url, HtlInputData htlInputData)
        {
            string inputXml = HtlInputData.SerializeToXML(htlInputData);
            var content = new StringContent(inputXml, Encoding.UTF8, "application/xml");

            // Fire-and-forget HTTP POST on background thread
            Task.Run(async () =>
            {
                try
                {
                    // Uses the shared client, so a Timeout change also bounds these background
                    // posts.
                    await HTL_httpClient.PostAsync(url, content);
                }
                catch
                {
                    // Ignore errors async server closed
                }
            });
        }
        
        /// <summary>
        /// Sends ServerOff without waiting for a reply, then builds a success result locally. It is
        /// used both by the ServerOff action and by ListenLocal before a relaunch.
        /// </summary>
        private static HtlOutputData ServerOffAction(string url)
        {
            HtlInputData htlInputServerOff = new()
            {
                htlClientId = GetClientId(),
                htlAction = "ServerOff",
                htlActionArgs = null
            };

            HTLC_SendXmlNoWaitAsync(url, htlInputServerOff);
            // Blocks the caller for a fixed 2000 ms, giving the old server time to close before a
            // new one may bind the same URL.
            Task.Delay(2000).Wait(); // let server off

            HtlOutputData hlOutputSO = new HtlOutputData()
            {
                htlHasError = false,
                htlErrMsg = "",
                htlResult = Aval.MakeChars($"⎕HTLC: 'ServerOff': Requested Server to close it's APL64 instance")
            };

            return hlOutputSO;
        }
        #endregion
    }
}
