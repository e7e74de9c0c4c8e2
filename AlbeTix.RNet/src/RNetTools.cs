/*
 * Implements the ⎕RNET system function, which lets APL code drive an embedded R engine through
 * RDotNet: starting R, running R text, moving values in both directions, building data frames and
 * rendering plots to image files. RNET reads an action name and argument list from the right
 * argument, dispatches on the upper-cased action, and wraps R failures in APL DomainErrors. The
 * REngine lives in one field that the InitR action fills; the other R-facing actions check that
 * field first, so InitR must run before them. Values going to R pass through
 * GetSymbolicExpressionFromAval, values coming back pass through GetCsValue and then
 * Aval.NetToAval via GetAplValue, and data-frame columns are prepared by
 * ProcessDataFrameColumnData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using AlbeTix.Common;
using AlbeTix.Core;
using AlbeTix.Core.Interfaces;
using BrideTo.Core;
using BrideTo.Data;
using RDotNet;

namespace AlbeTix.RNet;

/// <summary>
/// Registered with a singleton lifespan, so the engine stored by InitR stays available to later
/// ⎕RNET calls on the same instance.
/// </summary>
[RegisterAs(Lifespan.Singleton)]
public class RNetTools : IRNetTools
{
    #region Member
    
    /// <summary>
    /// Null until the InitR action succeeds; Cdf, CdfNm, Evaluate, GetSymbol, SetSymbol and Plot
    /// each throw a DomainError while it is null.
    /// </summary>
    private REngine? apl_rEngine;
    private readonly IServiceLocator _serviceLocator;
    
    /// <summary>
    /// Lines returned as a character matrix by the '?' or HELP action; the constructor fills them
    /// once.
    /// </summary>
    private string[] rNetHelpText;
    
    #endregion

    #region Public Functions

    public RNetTools(IServiceLocator serviceLocator)
    {
        _serviceLocator = serviceLocator;
        rNetHelpText = [
            "⎕RNET Documentation Summary"," ",
            "Actions:",
            "charMat  ← ⎕RNET '?'",
            "           ⎕RNET 'Cdf' dfName dataMat checkRows checkNames stringsAsFactors [colNames] [rowNames]",
            "           ⎕RNET 'CdfNm' dfName nestedMatrix checkRows checkNames stringsAsFactors",
            "           ⎕RNET 'Evaluate' textToEvaluate [subValue1] [subValue2]...",
            "aplValue ← ⎕RNET 'GetSymbol' symbolName [subValue1] [subValue2]...",
            "           ⎕RNET 'InitR' RInstallationPath",
            "           ⎕RNET 'Plot' tgtFilePath tgtFileType plotCommand width height resolution",
            "           ⎕RNET 'SetSymbol' symbolName aplValue"
        ];
    }
    
    /// <summary>
    /// Handles one ⎕RNET call. The right argument carries the action name followed by its
    /// arguments, and the first parameter is cast to the interpreter instance used for splits,
    /// takes, newline handling and APL execution. The result is the help matrix, the converted R
    /// value for GetSymbol, or null for actions that only change R state.
    /// </summary>
    public Aval RNET(object oapl, Aval left, Aval right)
    {
        // code and text receive the status and message from Aval.AvalToNet; text is later reused
        // as the script-line label in Evaluate's error message.
        int code = 0;
        string text = null;
        
        var apl = (Apl)oapl;
        var action = "";
        // Stays null when the right argument holds only an action name, which is why the argument
        // checks below test it for null before reading a count.
        Aval rawArgs = null;

        // Only a scalar or vector is accepted; a matrix right argument fails here before any type
        // handling.
        if (right.Rank > 1)
        {
            throw new RankError("⎕RNET: Right arg: Rank must be 0 or 1");
        }
        
        switch (right.Type)
        {
            // Plain character data is read as one string, so it can name an action but carry no
            // arguments, e.g. ⎕RNET '?'.
            case DT.Char:
            case DT.Zc:
            case DT.Ucs:
                action = right.GetString();
                break;
            case DT.String:
                if (right.Rank == 0)
                {
                    
                    action = right.GetString();
                }
                else
                {
                    // An empty vector holds no action, so it is rejected rather than indexed.
                    if (right.Shape[0] == 0)
                    {
                        throw new LengthError("⎕RNET: Right arg: Insufficient elements");
                    }
                    // A vector of strings splits into the action (item 0) and string-only
                    // arguments (the rest); e.g. 'GetSymbol' 'x' gives action GetSymbol and a
                    // one-item rawArgs holding x.
                    var list = new List<string>();
                    for (var vi = 0; vi < right.Shape[0]; vi++)
                    {
                        list.Add(right.Pick(vi).GetString());
                    }
                    action = list[0];
                    rawArgs = new Aval(list.Skip(1));
                }
                break;
            
            // A nested vector keeps each argument's own type: item 0 must hold the action text and
            // items 1..n-1 are copied into rawArgs at positions 0..n-2, so numbers and matrices
            // reach the actions intact.
            case DT.Aval:
                if (right.Rank == 0)
                {
                    action = right.GetString();
                }
                else
                {
                    if (right.Shape[0] == 0)
                    {
                        throw new LengthError("Right argument invalid: Insufficient elements");
                    }
                    action = right.Pick(0).GetString();
                    rawArgs = new Aval(DT.Aval, right.Shape[0] - 1);
                    for (var vi = 1; vi < right.Shape[0]; vi++)
                    {
                        rawArgs.UnPick(vi - 1, right.Pick(vi));
                    }
                }
                break;
            default:
                throw new DomainError("⎕RNET: Right arg: Type not supported");
        }
        // Whitespace-only actions are refused here so the dispatch below never sees an empty name.
        if (String.IsNullOrWhiteSpace(action))
        {
            throw new DomainError("⎕RNET: Right arg: Action: Cannot be empty");
        }
        // Help is checked before upper-casing and before any engine test, so it works without
        // InitR.
        if (action == "?" || action.Equals("HELP", StringComparison.InvariantCultureIgnoreCase))
        {
            return Aval.MakeCharMat(rNetHelpText);
        }
        // Matching below is on the upper-cased name, so 'cdf', 'Cdf' and 'CDF' pick the same case;
        // several actions also accept aliases such as EVAL and EV.
        var func = action.ToUpper();
        switch (func)
        {
            // Arguments after the action are dfName, a rank-2 dataMat, three flags, then optional
            // colNames and rowNames; rowNames can only sit in seventh position, so supplying it
            // requires colNames as well.
            case "CREATEDATAFRAME" or "CDF":
                if (apl_rEngine == null)
                {
                    throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                }
                if (rawArgs == null || rawArgs.Shape[0] < 5 || rawArgs.Shape[0] > 7)
                {
                    throw new LengthError("⎕RNET: Syntax: ⎕RNET 'Cdf' dfName dataMat checkRows checkNames stringsAsFactors [colNames] [rowNames]");
                }
                
                var dfName = rawArgs.Pick(0).GetString();
                var dataMatrix = rawArgs.Pick(1);
                if (dataMatrix.Rank != 2)
                {
                    throw new RankError("⎕RNET: nestedMat: Rank ≠ 2");
                }

                // The three flags go unchanged to CreateDataFrame as its checkRows, checkNames and
                // stringsAsFactors options.
                bool checkRows = rawArgs.Pick(2).GetBool();
                bool checkNames = rawArgs.Pick(3).GetBool();
                bool stringsAsFactors = rawArgs.Pick(4).GetBool();
                
                string[] columnNames = new string[dataMatrix.Shape[1]];

                // With only five arguments the columns are named Col1..ColN; e.g. a 4×3 dataMat
                // gets Col1 Col2 Col3.
                if (rawArgs.Shape[0] <= 5)
                {
                    for (var c = 0; c < dataMatrix.Shape[1]; c++)
                    {
                        columnNames[c] = $"Col{c+1}";
                    }
                }
                else
                {
                    var columnNamesAval = rawArgs.Pick(5);
                    // Supplied column names must form a vector with exactly one name per matrix
                    // column; a mismatch fails before R is touched.
                    if (columnNamesAval.Rank != 1)
                    {
                        throw new RankError("⎕RNET: colNames: Rank ≠ 1");
                    }
                    if (columnNamesAval.Shape[0] != dataMatrix.Shape[1])
                    {
                        throw new LengthError($"⎕RNET: DataMat cols ({dataMatrix.Shape[1]}) ≠ colNames length ({columnNamesAval.Shape[0]})");
                    }
                    for (var c = 0; c < columnNamesAval.Shape[0]; c++)
                    {
                        columnNames[c] = columnNamesAval.Pick(c).GetString();
                    }
                }
                string[] rowNames = new string[dataMatrix.Shape[0]];

                // Without a seventh argument the rows are named Row1..RowM; e.g. a 4×3 dataMat
                // gets Row1 to Row4.
                if (rawArgs.Shape[0] <= 6)
                {
                    for (var c = 0; c < dataMatrix.Shape[0]; c++)
                    {
                        rowNames[c] = $"Row{c+1}";
                    }
                }
                else
                {
                    var rowNamesAval = rawArgs.Pick(6);
                    if (rowNamesAval.Rank != 1)
                    {
                        throw new RankError("⎕RNET: rowNames: Rank ≠ 1");
                    }
                    if (rowNamesAval.Shape[0] != dataMatrix.Shape[0])
                    {
                        throw new LengthError($"⎕RNET: DataMat rows ({dataMatrix.Shape[0]}) ≠ rowNames length ({rowNamesAval.Shape[0]})");
                    }
                    for (var r = 0; r < rowNamesAval.Shape[0]; r++)
                    {
                        rowNames[r] = rowNamesAval.Pick(r).GetString();
                    }
                }
                
                // Splitting on the first axis gives one item per matrix column, which is why
                // Shape[0] of the result lines up with columnNames; e.g. a 4×3 matrix becomes 3
                // items of length 4.
                dataMatrix = Quad.SPLIT(apl, null, dataMatrix, new Aval(apl.QuadIO));
                
                // dataFrameColumns receives one typed array per column, and logicalColumns
                // collects the indexes of columns that should end up as R logicals.
                var dataFrameColumns = new IEnumerable[dataMatrix.Shape[0]];
                var logicalColumns = new List<int>();
                for (var c = 0; c < dataMatrix.Shape[0]; c++)
                {
                    ProcessDataFrameColumnData(dataMatrix, c, ref dataFrameColumns, ref logicalColumns);
                }
                
                try
                {
                    // The frame must be bound to dfName in R before the as.logical commands below,
                    // since those commands refer to it by that name.
                    var df = apl_rEngine.CreateDataFrame(dataFrameColumns, columnNames, rowNames, checkRows, checkNames: checkNames, stringsAsFactors: stringsAsFactors);
                    apl_rEngine.SetSymbol(dfName, df);
                    // Each flagged column is rewritten inside R; for dfName d and column Flag the
                    // command is d$Flag <- as.logical(d$Flag), turning 0/1 values into FALSE/TRUE.
                    for (var c = 0; c < logicalColumns.Count; c++)
                    {
                        var columnName = columnNames[logicalColumns[c]];
                        var convertCommand = $"{dfName}${columnName} <- as.logical({dfName}${columnName})";
                        apl_rEngine.Evaluate(convertCommand);
                    }
                    return null;
                }
                catch (Exception exp)
                {
                    // Any failure in the R calls, including the logical conversions, becomes a
                    // DomainError carrying R's message with its line breaks normalised.
                    var errMsg = apl.NormalizeNewLine(exp.Message);
                    throw new DomainError($"⎕RNET: 'CreateDataFrame failed:\r\n{errMsg}");
                }
                
                
            // Takes exactly five arguments; the nested matrix carries its own headers, with the
            // first row giving column names, the first column giving row names and the corner item
            // skipped.
            case "CDFNM" :
                {
                    if (apl_rEngine == null)
                    {
                        throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                    }
                    if (rawArgs == null || rawArgs.Shape[0] != 5)
                    {
                        throw new LengthError("⎕RNET: Syntax: ⎕RNET 'CdfNm' dfName nestedMatrix checkRows checkNames stringsAsFactors");
                    }
                
                    dfName = rawArgs.Pick(0).GetString();
                    var nestedMat = rawArgs.Pick(1);
                    if (nestedMat.Rank != 2)
                    {
                        throw new RankError("⎕RNET: nestedMat: Rank ≠ 2");
                    }

                    checkRows = rawArgs.Pick(2).GetBool();
                    checkNames = rawArgs.Pick(3).GetBool();
                    stringsAsFactors = rawArgs.Pick(4).GetBool();
                
                    // Splitting by columns and taking the first item gives the header column;
                    // after disclose and ravel its items from index 1 on become the row names, so
                    // a matrix with 5 rows yields 4 row names.
                    var dfRowHeaders = Quad.SPLIT(apl, null, nestedMat, new Aval(apl.QuadIO));
                    dfRowHeaders = Prim.Take(apl, new Aval(1), dfRowHeaders, true);
                    dfRowHeaders = Prim.DiscloseT(apl, dfRowHeaders);
                    dfRowHeaders = Prim.Ravel(apl, dfRowHeaders);
                    rowNames = new string[dfRowHeaders.Shape[0] - 1];
                    for (var r = 1; r < dfRowHeaders.Shape[0]; r++)
                    {
                        rowNames[r-1] = dfRowHeaders.Pick(r).GetString();
                    }
                
                    // The same steps on the second axis give the header row, whose items from
                    // index 1 on become the column names.
                    var dfHeaders = Quad.SPLIT(apl, null, nestedMat, new Aval(1 + apl.QuadIO));
                    dfHeaders = Prim.Take(apl, new Aval(1), dfHeaders, true); 
                    dfHeaders = Prim.DiscloseT(apl, dfHeaders);
                    dfHeaders = Prim.Ravel(apl, dfHeaders);
                    columnNames = new string[dfHeaders.Shape[0] - 1];
                    for (var c = 1; c < dfHeaders.Shape[0]; c++)
                    {
                        columnNames[c-1] = dfHeaders.Pick(c).GetString();
                    }
                    nestedMat = Prim.Take(apl, new Aval(new int[] { 1, 1 }), nestedMat, false);
                    
                    // As in Cdf, splitting on the first axis yields one item per column for
                    // ProcessDataFrameColumnData, and each item is paired with columnNames by
                    // position.
                    nestedMat = Quad.SPLIT(apl, null, nestedMat, new Aval(apl.QuadIO));
                
                    dataFrameColumns = new IEnumerable[nestedMat.Shape[0]];
                    logicalColumns = new List<int>();
                    for (var c = 0; c < nestedMat.Shape[0]; c++)
                    {
                        ProcessDataFrameColumnData(nestedMat, c, ref dataFrameColumns, ref logicalColumns);
                    }
                
                    try
                    {
                        var df = apl_rEngine.CreateDataFrame(dataFrameColumns, columnNames, rowNames, checkRows, checkNames: checkNames, stringsAsFactors: stringsAsFactors);
                        apl_rEngine.SetSymbol(dfName, df);
                        for (var c = 0; c < logicalColumns.Count; c++)
                        {
                            var colName = columnNames[logicalColumns[c]];
                            var convertCommand = $"{dfName}${colName} <- as.logical({dfName}${colName})";
                            apl_rEngine.Evaluate(convertCommand);
                        }
                        return null;
                    }
                    catch (Exception exp)
                    {
                        var errMsg = apl.NormalizeNewLine(exp.Message);
                        throw new DomainError($"⎕RNET: 'CreateDataFrame failed:\r\n{errMsg}");
                    }
                }
            // Arguments are one R script text and optional substitution values. When values
            // follow, the script is passed to String.Format, so placeholders are {0}, {1} and so
            // on, and any literal braces in the script must then be doubled.
            case "EVALUATE" or "EVAL" or "EV" :
                if (apl_rEngine == null)
                {
                    throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                }
                if (rawArgs == null || rawArgs.Shape[0] == 0)
                {
                    throw new LengthError("⎕RNET: Right Arg: Required values: Action, Expression [subVals]");
                }
                var evalExpr = rawArgs.Pick(0).GetString().Trim();
                evalExpr = apl.NormalizeNewLine(evalExpr);
                if (rawArgs.Shape[0] > 1)
                {
                    var expressionArgs = new List<object>();
                    for (var c = 1; c < rawArgs.Shape[0]; c++)
                    {
                        // Each substitution value is converted to a .NET object; a nonzero code
                        // stops the action and reports c, which counts the values from 1 after the
                        // script text.
                        object R_Element = Aval.AvalToNet(rawArgs.Pick(c), out code, out text);
                        if (code != 0)
                        {
                            throw new DomainError($"⎕RNET: Right Arg: Substitution Value: {c}\r\n{text}");
                        }
                        Type iType = R_Element.GetType();
                        // Character data becomes plain strings and booleans become lower-case
                        // text, so 'x <- {0}' with the value 5 gives x <- 5 and a true boolean
                        // gives the text true; other values are formatted by String.Format itself.
                        if (iType == typeof(char[]))
                        {
                            expressionArgs.Add(new String(R_Element as char[]));
                        }
                        else if (iType == typeof(char))
                        {
                            expressionArgs.Add(R_Element.ToString());
                        }
                        else if (iType == typeof(bool))
                        {
                            expressionArgs.Add(R_Element.ToString().ToLower());
                        }
                        else
                        {
                            expressionArgs.Add(R_Element);
                        }
                    }

                    evalExpr = String.Format(evalExpr, expressionArgs.ToArray());
                }

                // The split drops empty lines, and each remaining line is trimmed at the start and
                // evaluated on its own.
                var evalLines = evalExpr.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
                text = "";
                try
                {
                    for (var li = 0; li < evalLines.Length; li++)
                    {
                        evalExpr = evalLines[li].TrimStart();
                        text = $" Script line {li+apl.QuadIO}:";
                        // A line beginning with APL: in any case is handed back to the
                        // interpreter: the rest of the line runs through ExecAsync in the same
                        // context, and Executor.Wait together with the inner .Wait() keep the
                        // script from moving to the next line until that APL code finishes.
                        if (evalExpr.ToUpperInvariant().StartsWith("APL:"))
                        {
                            apl.Executor.Wait(Who.DYALOG,(Who)(-1), (_) => "<[⎕RNET;Transfer Execution to APL64]", ()=>
                            {
                                apl.ExecAsync(evalExpr.Substring(4), Who.DYALOG, Guid.NewGuid(),
                                    ExStepFlags.SAME_CTX, (_) => ">[⎕RNET;Transfer Execution to APL64]", null)
                                    .Wait();
                            }, null);
                        }
                        else
                        {
                            apl_rEngine.Evaluate(evalExpr);
                        }
                    }
                    // Cleared once every line has succeeded, so no line label is left behind.
                    text = "";
                }
                catch (Exception exp)
                {
                    var errMsg = apl.NormalizeNewLine(exp.Message);
                    throw new DomainError($"⎕RNET: Evaluate failed:{text}\r\n{errMsg}");
                }
                // Evaluate leaves the switch here and reaches the final return, so it yields null.
                break;
            // The text goes through the same trimming and String.Format substitution as Evaluate,
            // so values can be spliced into the name or expression.
            case "GET" or "GETSYMBOL" or "GETSYM" :
                if (apl_rEngine == null)
                {
                    throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                }
                if (rawArgs == null || rawArgs.Shape[0] == 0)
                {
                    throw new LengthError("⎕RNET: Right Arg: Required values: Action, SymbolName [subValue1]...");
                }
                evalExpr = rawArgs.Pick(0).GetString().Trim();
                evalExpr = apl.NormalizeNewLine(evalExpr);
                if (rawArgs.Shape[0] > 1)
                {
                    var expressionArgs = new List<object>();
                    for (var c = 1; c < rawArgs.Shape[0]; c++)
                    {
                        object R_Element = Aval.AvalToNet(rawArgs.Pick(c), out code, out text);
                        if (code != 0)
                        {
                            throw new DomainError($"⎕RNET: Right Arg: Substitution Value: {c}\r\n{text}");
                        }
                        Type iType = R_Element.GetType();
                        if (iType == typeof(char[]))
                        {
                            expressionArgs.Add(new String(R_Element as char[]));
                        }
                        else if (iType == typeof(char))
                        {
                            expressionArgs.Add(R_Element.ToString());
                        }
                        else if (iType == typeof(bool))
                        {
                            expressionArgs.Add(R_Element.ToString().ToLower());
                        }
                        else
                        {
                            expressionArgs.Add(R_Element);
                        }
                    }

                    evalExpr = String.Format(evalExpr, expressionArgs.ToArray());
                }

                // Backslashes are doubled and double quotes become backslash-quote so the text can
                // sit inside the R string literal given to exists().
                var existsName = evalExpr.Replace("\\", "\\\\").Replace("\"", "\\\"");
                // When the text names no existing R object it is evaluated as an expression
                // instead, so 'GetSymbol' 'mean(x)' returns the computed value; an existing name
                // is fetched directly with GetSymbol.
                if (!apl_rEngine.Evaluate($"exists(\"{existsName}\")").AsLogical().ToArray()[0])
                {
                    try
                    {
                        var sRes = apl_rEngine.Evaluate(evalExpr);
                        var aRes = GetAplValue(sRes);
                        Aval.Demote(aRes);
                        return aRes;
                    }
                    catch (Exception exp)
                    {
                        var errMsg = apl.NormalizeNewLine(exp.Message);
                        throw new DomainError($"⎕RNET: GetSymbol failed:\r\n {errMsg}");
                    }
                }
                try
                {
                    var aRes = apl_rEngine.GetSymbol(evalExpr);
                    var sRes = GetAplValue(aRes);
                    Aval.Demote(sRes);
                    return sRes;
                }
                catch (Exception exp)
                {
                    var errMsg = apl.NormalizeNewLine(exp.Message);
                    throw new DomainError($"⎕RNET: GetSymbol failed:\r\n {errMsg}");
                }
            case "GGPLOT2" :
                return null;
            // Needs exactly one argument, the R installation folder. APL's high minus ¯ is
            // replaced by '-' first; the engine instance is then initialised and kept in
            // apl_rEngine for the later actions.
            case "INITR" :
                if (rawArgs == null || rawArgs.Shape[0] != 1)
                {
                    throw new LengthError("⎕RNET: Right Arg: Required value: Path to x64 R installation folder");
                }
                try
                {
                    REngine.SetEnvironmentVariables(rawArgs.Pick(0).GetString().Replace('¯', '-'));
                    apl_rEngine = REngine.GetInstance();
                    apl_rEngine.Initialize();
                    return null;
                }
                catch (Exception exp)
                {
                    var errMsg = apl.NormalizeNewLine(exp.Message);
                    throw new DomainError($"⎕RNET: 'InitR failed:\r\n {errMsg}");
                }
            // Takes a name and a value; the value is converted by GetSymbolicExpressionFromAval
            // before the try, so a conversion DomainError reaches the caller as it is, while a
            // SetSymbol failure is wrapped.
            case "SET" or "SETSYMBOL" or "SETSYM" :
                if (apl_rEngine == null)
                {
                    throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                }
                if (rawArgs == null || rawArgs.Shape[0] != 2)
                {
                    throw new LengthError("⎕RNET: Right Arg: Required values: Action, SymbolName, SymbolValue");
                }
                var symbolName = rawArgs.Pick(0).GetString();
                var symbolValue = rawArgs.Pick(1);
                var symbolicExpression = GetSymbolicExpressionFromAval(apl, symbolValue);
                try
                {
                    apl_rEngine.SetSymbol(symbolName, symbolicExpression);
                    return null;
                }
                catch (Exception exp)
                {
                    var errMsg = apl.NormalizeNewLine(exp.Message);
                    throw new DomainError($"⎕RNET: SetSymbol failed:\r\n {errMsg}");
                }
            case "PLOT":
                {
                    if (apl_rEngine == null)
                    {
                        throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                    }

                    // Plot reads six arguments without a count check; the fourth is used as width
                    // and the fifth as height, in the order shown in the help text.
                    var tgtPath = rawArgs.Pick(0).GetString();
                    var fileType = rawArgs.Pick(1).GetString().ToUpper();
                    var plotCode = rawArgs.Pick(2).GetString();
                    var width = rawArgs.PickDouble(3);
                    var height = rawArgs.PickDouble(4);
                    var resolution = rawArgs.PickDouble(5);
                    fileType = fileType.ToLowerInvariant();

                    try
                    {
                        // The magick package is loaded, and installed from CRAN first if require
                        // reports it missing, which needs network access on that first use.
                        apl_rEngine.Evaluate("if(!require(magick)) install.packages('magick', repos='http://cran.r-project.org')");

                        apl_rEngine.Evaluate("library(magick)");

                        // image_graph opens a magick graphics device of the given width, height
                        // and resolution, so the plot code draws into img; dev.off closes that
                        // device and completes the image.
                        apl_rEngine.Evaluate($"img = image_graph(width = {width}, height = {height}, res = {resolution})");

                        apl_rEngine.Evaluate(plotCode);

                        apl_rEngine.Evaluate("dev.off()");
                        // A zero length means the plot code drew nothing; the DomainError thrown
                        // here is caught below and reported inside the "Plot failed" message.
                        if (apl_rEngine.Evaluate("length(img)").AsInteger().ToArray()[0] == 0)
                        {
                            throw new DomainError("⎕RNET: Plot: No image generated by plot command");
                        }
                        apl_rEngine.Evaluate("raw_pixel_data = image_data(img)");

                        // With path = raw(), image_write returns the encoded bytes in the
                        // requested format (a fileType of PNG arrives as png); the bytes are
                        // copied out of R and written to tgtPath, replacing any existing file.
                        apl_rEngine.Evaluate($"png_bytes = image_write(img, format = '{fileType}', path = raw())");

                        var raw_pixel_data = apl_rEngine.GetSymbol("png_bytes").AsRaw().ToArray();

                        File.WriteAllBytes(tgtPath, raw_pixel_data);
                        return null;
                    }
                    catch (Exception exp)
                    {
                        var errMsg = apl.NormalizeNewLine(exp.Message);
                        throw new DomainError($"⎕RNET: Plot failed:\r\n {errMsg}");
                    }
                }
                
            default :
                throw new DomainError($"⎕RNET: Action {action} unknown");
        }
        return null;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Stores a typed array for one column of the split matrix in dfCols[colN] and records in
    /// logicalColumns the columns that R should later turn into logicals. The column index is used
    /// both as the slot in dfCols and as the index into the column names, so the caller must pass
    /// columns in order.
    /// </summary>
    private void ProcessDataFrameColumnData(Aval nestedMat, int colN, ref IEnumerable[] dfCols, ref List<int> logicalColumns)
    {
        var col = nestedMat.Pick(colN);
        Aval.Demote(col);
        switch (col.Type)
        {
            // Text and nested columns are read item by item with GetString and sent as a string
            // array.
            case DT.Char or DT.Zc or DT.Ucs or DT.String or DT.Aval:
                var arrStr = new string[col.Shape[0]];
                for (var r = 0; r < col.Shape[0]; r++)
                {
                    arrStr[r] = col.Pick(r).GetString();
                }
                dfCols[colN] = arrStr;
                break;
            case DT.Int:
                dfCols[colN] = col.IntValues;
                // A whole-number column holding only 0 and 1, e.g. 0 1 1, is flagged and later
                // becomes FALSE TRUE TRUE in R; All returns true for an empty column, so an empty
                // column is flagged too.
                if (col.IntValues.All(i => i == 0 || i == 1)) logicalColumns.Add(colN);
                break;
            case DT.Bool:
                // Booleans are sent as 0/1 integers and always flagged, so the as.logical step
                // turns them back into R logicals.
                dfCols[colN] = Array.ConvertAll(col.BoolValues.Unpack(), b => b ? 1 : 0);
                logicalColumns.Add(colN);
                break;
            case DT.Double:
                dfCols[colN] = col.DoubleValues;
                // Doubles follow the same 0/1 rule, so 1 0 1 is flagged but 0.5 1 is not.
                if (col.DoubleValues.All(i => i == 0 || i == 1)) logicalColumns.Add(colN);
                break;
            default:
                // Any other column type is rejected, reporting the 0-based column index.
                throw new DomainError($"⎕RNET: DataMat: Col: {colN} Mixed Data Type not supported");
        }
    }
    
    /// <summary>
    /// Returns true when the text looks like an R assignment: it must not start with '_', a digit
    /// or '.' followed by a digit, and every character from index 1 up to the first '&lt;-' or '='
    /// must be a letter, digit, '_', '.' or space. E.g. my.var &lt;- 3 gives true, while f(x) = 2
    /// gives false at '('.
    /// </summary>
    private bool CheckForAssignment(string evalExpr)
    {
        bool res = false;
        
        // Trim leading/trailing whitespace
        evalExpr = evalExpr.Trim();
        
        if (string.IsNullOrWhiteSpace(evalExpr))
        {
            return res;
        }

        // First char cannot be _ or digit or .digit
        if (evalExpr[0] == '_')
        {
            return res;
        }

        if (char.IsDigit(evalExpr[0]))
        {
            return res;
        }
        
        if (evalExpr[0] == '.' && evalExpr.Length > 1 && char.IsDigit(evalExpr[1]))
        {
            return res;
        }
        
        // Look for assignment operators: '<-' or '='
        int arrowIndex = evalExpr.IndexOf("<-");
        int eqIndex = evalExpr.IndexOf("=");
        
        if (eqIndex == -1 && arrowIndex == -1)
        {
            return res;
        }
        
        // Determine which operator comes first in the text
        if ((eqIndex < arrowIndex && eqIndex != -1) || (arrowIndex == -1))
        {
            if (eqIndex == -1)
            {
                return res;
            }

            // Check that all characters before '=' are valid
            for (int i = 1; i < eqIndex; i++)
            {
                if (!char.IsLetterOrDigit(evalExpr[i]) && 
                    evalExpr[i] != '_' && 
                    evalExpr[i] != '.' &&
                    evalExpr[i] != ' ')
                {
                    return res;
                }
            }
            return true;
        }
        else
        {
            if (arrowIndex == -1)
            {
                return res;
            }

            // Check characters before '<-'
            for (int i = 1; i < arrowIndex; i++)
            {
                if (!char.IsLetterOrDigit(evalExpr[i]) && 
                    evalExpr[i] != '_' && 
                    evalExpr[i] != '.' &&
                    evalExpr[i] != ' ')
                {
                    return res;
                }
            }
            return true;
        }
    }
    
    /// <summary>
    /// Converts an R result into a .NET object tree for Aval.NetToAval: data frames become a 2-D
    /// object array, lists become object arrays, matrices become typed 2-D arrays and vectors
    /// become typed arrays, with R text always as char[]. The data-frame test comes first because a
    /// data frame is also an R list, and the matrix test precedes the vector test because an R
    /// matrix is a vector with dimensions.
    /// </summary>
    private object GetCsValue(SymbolicExpression sExpr)
    {
        if (sExpr.IsDataFrame())
        {
            var df = sExpr.AsDataFrame();
            var cols = df.ColumnNames;
            var rows = df.RowNames;

            var rc = df.RowCount;
            var cc = df.ColumnCount;
            
            // The first index runs over columns: [0,0] holds a blank, [c+1,0] the column names and
            // [0,r+1] the row names, so a frame of 3 rows and 2 columns gives a 3×4 array; null
            // names become empty text.
            var tbl = Array.CreateInstance(typeof(object), cc+1, rc+1);
            tbl.SetValue(' ', 0,0);
            for (int c = 0; c < cols.Length; c++) tbl.SetValue((cols[c] == null? "" : cols[c]).ToCharArray(), c + 1, 0);
            for (int r = 0; r < rows.Length; r++) tbl.SetValue((rows[r] == null? "" : rows[r]).ToCharArray(), 0, r + 1);

            // Each column is copied according to its R storage type; any other type, such as a
            // list column, fails with its 0-based index.
            for (int i = 0; i < cc; i++)
            {
                var col = df[i];
                switch (col.Type)
                {
                    case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                        var llcol1 = col.AsLogical().ToArray();
                        for (int r = 0; r < rc; r++) tbl.SetValue(llcol1[r],1+i,1+r);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                        var llcol2 = col.AsInteger().ToArray();
                        for (int r = 0; r < rc; r++) tbl.SetValue(llcol2[r],1+i,1+r);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                        var llcol4 = col.AsNumeric().ToArray();
                        for (int r = 0; r < rc; r++) tbl.SetValue(llcol4[r],1+i,1+r);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                        var llcol6 = col.AsCharacter().ToArray();
                        // Null strings are stored as empty text so every cell of a character
                        // column is a char[].
                        for (int r = 0; r < rc; r++) tbl.SetValue((llcol6[r] ?? "").ToCharArray(),1+i,1+r);
                        break;
                    default:
                        throw new DomainError($"⎕RNET: Dataframe: R-column# {i} has no representation in APL64");
                }
            }
            return tbl;
        }
        if (sExpr.IsList())
        {
            var list = sExpr.AsList();

            var arrList = new List<object>();
            
            for (int l = 0; l < list.Length; l++)
            {
                // Nested lists are converted element by element through recursion, so a list of
                // vectors becomes an array of arrays; break and continue both move on to the next
                // element here.
                switch (list[l].Type)
                {
                    case RDotNet.Internals.SymbolicExpressionType.List:
                        var l1 = list[l].AsList();
                        var l1a = new object[l1.Length];
                        
                        for (int k = 0; k < l1.Length; k++)
                        {
                            l1a[k] = GetCsValue(l1[k]);
                        }
                        arrList.Add(l1a);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                        var llcol1 = list[l].AsLogical().ToArray();
                        arrList.Add(llcol1);
                        continue;
                    case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                        var llcol2 = list[l].AsInteger().ToArray();
                        arrList.Add(llcol2);
                        continue;
                    case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                        var llcol3 = list[l].AsNumeric().ToArray();
                        arrList.Add(llcol3);
                        continue;
                    case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                        var llcol4 = list[l].AsCharacter().ToArray();
                        // A character element with one string becomes that text, and any other
                        // length becomes a vector of strings.
                        arrList.Add(llcol4.Length == 1 ? (object)(llcol4[0] ?? "").ToCharArray() : llcol4.Select(s => (s ?? "").ToCharArray()).ToArray());
                        continue;
                    default:
                        throw new DomainError($"⎕RNET: Result has no representation in APL64");
                        
                }
            }
            return arrList.ToArray();

        }
        if (sExpr.IsMatrix())
        {
            switch (sExpr.Type)
            {
                case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                    // Each typed matrix is copied into a fresh .NET array with the same
                    // RowCount×ColumnCount shape.
                    var lmat1 = sExpr.AsLogicalMatrix();
                    var llmat1 = new bool[lmat1.RowCount, lmat1.ColumnCount];
                    lmat1.CopyTo(llmat1 as bool[,], lmat1.RowCount, lmat1.ColumnCount, 0, 0, 0, 0);
                    return llmat1;
                case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                    var lmat2 = sExpr.AsIntegerMatrix(); 
                    var llmat2 = new int[lmat2.RowCount, lmat2.ColumnCount];
                    lmat2.CopyTo(llmat2 as int[,], lmat2.RowCount, lmat2.ColumnCount, 0, 0, 0, 0);
                    return llmat2;
                case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                    var lmat3 = sExpr.AsNumericMatrix();
                    var llmat3 = new double[lmat3.RowCount, lmat3.ColumnCount];
                    lmat3.CopyTo(llmat3 as double[,], lmat3.RowCount, lmat3.ColumnCount, 0, 0, 0, 0);
                    return llmat3;
                case RDotNet.Internals.SymbolicExpressionType.CharacterVector :
                    var lmat4 = sExpr.AsCharacterMatrix();
                    var llmatArr4new = Array.CreateInstance(typeof(object), lmat4.RowCount, lmat4.ColumnCount);
                    for (int r = 0; r < lmat4.RowCount; r++)
                    {
                        for (int c = 0; c < lmat4.ColumnCount; c++)
                        {
                            // Null cells become empty text, as in the other character conversions.
                            llmatArr4new.SetValue((lmat4[r,c] ?? "").ToCharArray(), r, c);
                        }
                    }
                    return llmatArr4new;
                default:
                    throw new DomainError($"⎕RNET: Result has no representation in APL64");
            }
        }
        // A vector of length one still comes back as a one-element array, e.g. R's 5L gives an
        // int[] holding 5; a character vector always becomes an array of char[], unlike the
        // single-string case inside lists.
        if (sExpr.IsVector())
        {
            switch (sExpr.Type)
            {
                case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                    var llres1 = sExpr.AsLogical().ToArray();
                    return llres1;
                case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                    var llres2 = sExpr.AsInteger().ToArray();
                    return llres2;
                case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                    var llres3 = sExpr.AsNumeric().ToArray();
                    return llres3;
                case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                    var evRes4 = sExpr.AsCharacter();
                    var llArr4 = new List<char[]>();
                    foreach (var sVal in evRes4)
                    {
                        llArr4.Add((sVal ?? "").ToCharArray());
                    }
                    return llArr4.ToArray();
                default:
                    throw new DomainError($"⎕RNET: Result has no representation in APL64");
            }
        }

        throw new DomainError("⎕RNET: Result has no representation in APL");
    }
    
    /// <summary>
    /// Runs GetCsValue and hands the tree to Aval.NetToAval; a return code of 1 becomes a
    /// DomainError carrying the converter's message, and otherwise the converted value is returned.
    /// </summary>
    private Aval GetAplValue(SymbolicExpression sExpr)
    {
        var returnTree = GetCsValue(sExpr);
        var aRes = Aval.NetToAval(returnTree, out var rCode, out var rText);
        if (rCode == 1)
        {
            throw new DomainError($"⎕RNET: {rText}");
        }

        return aRes;
    }

    /// <summary>
    /// Builds an R object from an APL value with the engine held in apl_rEngine, so it may only run
    /// after InitR, which the SetSymbol action checks. Strings, integers, doubles and booleans map
    /// to an R scalar, vector or matrix for rank 0, 1 or 2; nested values are converted
    /// recursively, and any other rank or type raises a DomainError.
    /// </summary>
    private SymbolicExpression GetSymbolicExpressionFromAval(Apl apl, Aval aval)
    {
        var si = apl_rEngine;
        
        // EnString runs first and the switch has no plain character case, so text is accepted only
        // once it appears as DT.String.
        aval = Prim.EnString(apl, aval);
        switch (aval.Type)
        {
            case DT.String :
                switch (aval.Rank)
                {
                    case 0 :
                        return si.CreateCharacter(aval.StringValues[0]);
                    case 1 :
                        return si.CreateCharacterVector(aval.StringValues);
                    case 2 :
                        var str2d = Aval.Fill2dMatFromAval(aval.StringValues, aval.Shape);
                        return si.CreateCharacterMatrix(str2d as string[,]);
                    default :
                        throw new DomainError("⎕RNET: Values: String: Rank "+ aval.Rank +" > 2");
                }
            case DT.Int :
                switch (aval.Rank)
                {
                    case 0 :
                        return si.CreateInteger(aval.IntValues[0]);
                    case 1 :
                        return si.CreateIntegerVector(aval.IntValues);
                    case 2 :
                        var int2d = Aval.Fill2dMatFromAval(aval.IntValues, aval.Shape);
                        return si.CreateIntegerMatrix(int2d as int[,]);
                    default :
                        throw new DomainError("⎕RNET: Values: Integer: Rank "+ aval.Rank +" > 2");
                }
            case DT.Double :
                switch (aval.Rank)
                {
                    case 0 :
                        return si.CreateNumeric(aval.DoubleValues[0]);
                    case 1 :
                        return si.CreateNumericVector(aval.DoubleValues);
                    case 2 :
                        var dbl2d = Aval.Fill2dMatFromAval(aval.DoubleValues, aval.Shape);
                        return si.CreateNumericMatrix(dbl2d as double[,]);
                    default :
                        throw new DomainError("⎕RNET: Values: Double: Rank " + aval.Rank + " > 2");
                }
            case DT.Bool :
                switch (aval.Rank)
                {
                    case 0 :
                        return si.CreateLogical(aval.AsBool()[0]);
                    case 1 :
                        return si.CreateLogicalVector(aval.AsBool());
                    case 2 :
                        var bool2d = Aval.Fill2dMatFromAval(aval.AsBool().ToArray(), aval.Shape);
                        return si.CreateLogicalMatrix(bool2d as bool[,]);
                    default :
                        throw new DomainError("⎕RNET: Values: Double: Rank " + aval.Rank + " > 2");
                }
            case DT.Aval :
                switch (aval.Rank)
                {
                    // A nested scalar is unwrapped and its single item converted, so an enclosed
                    // vector is sent as that vector.
                    case 0 : 
                        return GetSymbolicExpressionFromAval(apl, aval.AvalValues[0]);
                    case 1 :
                        // A nested vector becomes an R list (GenericVector) with one element per
                        // item, each converted by recursion, so two numeric vector items give an R
                        // list of two vectors; nested matrices fall to the default and are
                        // rejected.
                        var lstExp = new GenericVector(si, aval.AvalValues.Length);
                        for (var i1 = 0; i1 < aval.AvalValues.Length; i1++)
                        {
                            lstExp[i1] = GetSymbolicExpressionFromAval(apl, aval.AvalValues[i1]);
                        }
                        return lstExp;
                    default :
                        throw new DomainError("⎕RNET: Values: Rank " + aval.Rank + " > 1");
                }
            default :
                throw new DomainError("⎕RNET: Datatype " + aval.Type + " not supported");
        }
    }
    
    #endregion

    #region Internal classes
    
    private enum RequestedTypes {Numeric, Logical, Integer, Character};
    #endregion
}
