/*
 * Fixed help texts of ⎕ functions whose right argument starts with an action name, each kept as a
 * static array with one string per output line. The ⎕SCOM texts are the exception: a dictionary
 * maps each action to a one-line description instead. ⎕XML's actions are grouped by what they work
 * on, while ⎕MATHNET, ⎕STRING and ⎕DRIVEINFO list theirs alphabetically. ⎕HTLS and ⎕RNET give one
 * call form per line. The fields are readonly, so the arrays cannot be replaced, but their
 * elements can still be changed in place.
 */
namespace BrideTo.Core;

internal partial class Quad
{
    // Help texts of the ⎕ functions that take an action name ('?' or 'Help'): the actions each
    // function's dispatch accepts (the first spelling where it takes several).

    private static readonly string[] QuadXMLDoc =
    [
        "Syntax: result ← [left] ⎕XML 'Action' args…   ('?' or 'Help' shows this text)",
        "Documents:  DocCreate DocLoad DocParse DocSave DocInsert DocRemove DocRemoveXobj",
        "            GetDocRoot GetDocDecl SetDocDecl GetDocXmlText",
        "Elements:   EltCreate EltAdd EltAddXobj EltLoad EltParse EltSave EltRemove EltRemoveAll",
        "            EltGet EltGetElt EltGetEltByName EltGetFirstElt EltGetFirstEltByName",
        "            EltGetByIndex EltGetAttByIndex EltGetValue EltSetEltVal EltNAtts EltNElts",
        "            EltIsEmpty EltAttGet EltAttRemove EltRemoveAtts SetEltAttVal GetEltXmlText",
        "            NDescendants NDescendantsAndSelf XPathSelectElt",
        "Attributes: AttCreate AttGetVal GetAttXmlText",
        "CData:      CDataCreate CDataGetVal CDataSetVal GetCDataXmlText",
        "Other:      ComCreate GetComXmlText DeclCreate GetDeclXmlText NsCreate GetNsXmlText",
        "            DictDispObj DictObjInfo GetXmlText XmlToJson JsonToXml",
    ];

    /// <summary>
    /// Unlike the other texts, this one opens with a title line rather than a "Syntax:" line. It
    /// shows the optional client id on the left of Listen only, which fits HTLS being in QfBoth.
    /// Each call form is followed by a line saying what it does.
    /// </summary>
    private static readonly string[] HTLS_Doc =
    [
        "⎕HTLS Syntax:",
        "     [clientId] ⎕HTLS 'Listen' url [certPath certPassword]",
        "Start the server on one URL or a nested vector of URLs.",
        "     ⎕HTLS 'Pause' url…      ⎕HTLS 'Resume' url…",
        "Stop or restart listening on some of the URLs.",
        "     ⎕HTLS 'UrlInfo'",
        "The URLs listened on and their client ids.",
        "     ⎕HTLS 'Stop'            ⎕HTLS 'ServerOff'",
        "Stop listening; ServerOff also ends this instance.",
        "     ⎕HTLS 'GetLog'          ⎕HTLS 'ClearLog'",
        "     ⎕HTLS 'LogFileOptions' [path maxSizeMB maxFiles includeHeader]",
        "Read, clear or set up the server's log file.",
        "     ⎕HTLS 'Help'",
        "Gets this help information.",
    ];

    /// <summary>
    /// After the syntax line come the action names, in alphabetical order and wrapped over several
    /// lines. Solve, SolvePI and SolveQR are listed as separate actions, not as spellings of one
    /// action.
    /// </summary>
    private static readonly string[] QuadMathnetDoc =
    [
        "Syntax: result ← [left] ⎕MATHNET 'Action' matrix   ('?' or 'Help' shows this text)",
        "ConditionNumber Determinant Diagonal FrobeniusNorm Inverse IsSymmetric L1Norm L2Norm",
        "LowerTriangle PseudoInverse Solve SolvePI SolveQR StrictlyLowerTriangle",
        "StrictlyUpperTriangle UpperTriangle",
    ];

    /// <summary>
    /// After the syntax line come the action names, in alphabetical order over four lines. Most of
    /// them share their names with members of the .NET String class.
    /// </summary>
    private static readonly string[] QuadStringDoc =
    [
        "Syntax: result ← [left] ⎕STRING 'Action' args…   ('?' or 'Help' shows this text)",
        "Compare CompareOrdinal Concat Contains EndsWith Equals Format GetCultureInfo GetHashCode",
        "IndexOf IndexOfAny Insert IsNormalized IsNullOrEmpty IsNullOrWhiteSpace Join LastIndexOf",
        "LastIndexOfAny Length Normalize PadLeft PadRight Remove Replace SortIndex Split StartsWith",
        "Substring ToCharArray ToLower ToLowerInvariant ToUpper ToUpperInvariant Trim TrimEnd TrimStart",
    ];

    /// <summary>
    /// The syntax line shows no left argument, which fits DRIVEINFO being listed in QfMon. The
    /// action names follow in alphabetical order over two lines.
    /// </summary>
    private static readonly string[] QuadDriveInfoDoc =
    [
        "Syntax: result ← ⎕DRIVEINFO 'Action' drive   ('?' or 'Help' shows this text)",
        "AvailableFreeSpace DriveFormat DriveType IsReady Name RootDirectory TotalFreeSpace",
        "TotalSize VolumeLabel",
    ];

    /// <summary>
    /// Names in parentheses are further spellings of the action on the same line. CdfNm is the
    /// CreateDataFrame form that takes names. No left argument is shown, which fits RNET being in
    /// QfMon.
    /// </summary>
    private static readonly string[] rNetHelpText =
    [
        "⎕RNET Syntax:",
        "     ⎕RNET 'InitR'                              Start the R engine",
        "     ⎕RNET 'Evaluate' expression                 (Eval, Ev)",
        "     ⎕RNET 'GetSymbol' name                      (GetSym, Get)",
        "     ⎕RNET 'SetSymbol' name value                (SetSym, Set)",
        "     ⎕RNET 'CreateDataFrame' …                   (Cdf; CdfNm with names)",
        "     ⎕RNET 'Plot' …      ⎕RNET 'GGPlot2' …",
        "     ⎕RNET 'Help'                                Gets this help information",
    ];

    // ⎕SCOM actions and what each does (keys upper case, HelpText looks them up that way).
    private static readonly Dictionary<string, string> dictSComHelp = new()
    {
        ["BREAKSTATE"] = "Query or set the break signal state",
        ["BYTESTOREAD"] = "Number of bytes in the receive buffer",
        ["BYTESTOWRITE"] = "Number of bytes in the send buffer",
        ["CDHOLDING"] = "State of the Carrier Detect line",
        ["CLOSE"] = "Close the port",
        ["CONFIGURATION"] = "The port's current settings",
        ["CONFIGUREPORT"] = "Set the port's settings",
        ["CONFIGUREDPORTS"] = "The ports configured in this session",
        ["CTSHOLDING"] = "State of the Clear-to-Send line",
        ["DATARECEIVEDEVENT"] = "Set the APL handler run when data arrives",
        ["DISCARDINBUFFER"] = "Discard the receive buffer",
        ["DISCARDOUTBUFFER"] = "Discard the send buffer",
        ["DSRHOLDING"] = "State of the Data Set Ready line",
        ["ERRORRECEIVEDEVENT"] = "Set the APL handler run on a port error",
        ["ISOPEN"] = "Whether the port is open",
        ["OPEN"] = "Open the port",
        ["PORTNAMES"] = "The serial ports of this computer",
        ["READBYTE"] = "Read one byte",
        ["READBYTES"] = "Read a number of bytes",
        ["READCHAR"] = "Read one character",
        ["READCHARS"] = "Read a number of characters",
        ["READEXISTING"] = "Read everything available",
        ["READLINE"] = "Read up to the new-line value",
        ["READTO"] = "Read up to a given string",
        ["WRITEBYTES"] = "Write bytes",
        ["WRITECHARS"] = "Write characters",
        ["WRITELINE"] = "Write a string and the new-line value",
        ["WRITESTRING"] = "Write a string",
    };
}
