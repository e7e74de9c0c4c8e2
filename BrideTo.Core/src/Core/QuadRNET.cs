/*
 * Implements the ⎕RNET system function, which lets APL drive an embedded R engine through R.NET.
 * The first item of the right argument names an action, and the remaining items are passed as
 * arguments to a local function for that action. The local functions share captured state:
 * `apl.rEngine`, the trailing items in `cmdArg2`, and the result in `retVal`. InitR must run
 * first, because every other action except help stops with a DomainError while `apl.rEngine` is
 * null. Data-frame actions convert APL columns with `ProcessDataFrameColumnData`, and R or .NET
 * exceptions come back as DomainErrors whose message newlines are normalized to CRLF.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

using RDotNet;
using RDotNet.Devices;

using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Splits the right argument into an action name (`arg1`) and its arguments (`cmdArg2`),
        /// then runs the matching local function. The result is null except for help, which returns
        /// a character matrix, and GetSymbol, which returns the converted R value.
        /// </summary>
        [DevStatus(Q.RNET, "CodeBy: Alex")]
        internal static Aval RNET(Apl apl, Aval left, Aval right)
        {
            // These are out targets for `Aval.AvalToNet` in evaluate and getsymbol, where a
            // nonzero `errNum` means that substitution value could not be converted.
            int errNum = 0;
            string errStr = null;

            Aval retVal = null;

            string arg1 = "";
            // This stays null when the whole right argument is just the action text, as a
            // character vector or a scalar. Of the actions, only InitR tests it for null.
            Aval cmdArg2 = null;

            // Check argument constraints.
            if ((right.Rank) > 1) throw (new Data.RankError("⎕RNET: Right arg: Rank must be 0 or 1"));

            switch (right.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    // A simple character vector is read as the action name alone, with no further
                    // items.
                    arg1 = right.GetString();
                    break;
                // For a string vector every item is read as a string, so the action's values
                // arrive as text.
                case DT.String:
                    if (right.Rank == 0) arg1 = right.GetString();
                    else
                    {
                        // An empty string vector has no action to read, so it stops here rather
                        // than failing later at `data[0]`.
                        if (right.Shape[0] == 0) throw new Data.LengthError("⎕RNET: Right arg: Insufficient elements");
                        var data = new List<string>();
                        for (int d = 0; d < right.Shape[0]; d++)
                        {
                            data.Add(right.Pick(d).GetString());
                        }

                        arg1 = data[0];
                        // Example: the string vector 'Eval' 'x<-1' gives `arg1` "Eval" and a
                        // one-item `cmdArg2` holding "x<-1".
                        cmdArg2 = new Aval(data.Skip(1));
                    }
                    break;

                case DT.Aval:
                    if (right.Rank == 0) arg1 = right.GetString();
                    else
                    {
                        if (right.Shape[0] == 0) throw new Data.LengthError("Right argument invalid: Insufficient elements");
                        arg1 = right.Pick(0).GetString();
                        // Items after the first are copied unchanged into a new nested vector, so
                        // they keep their types. Example: 'Set' 'v' (1 2 3) gives `cmdArg2[0]`='v'
                        // and `cmdArg2[1]`=1 2 3.
                        cmdArg2 = new Aval(DT.Aval, right.Shape[0] - 1);
                        for (int i = 1; i < right.Shape[0]; i++)
                        {
                            cmdArg2.UnPick(i - 1, right.Pick(i));
                        }
                    }
                    break;

                default:
                    throw (new Data.DomainError("⎕RNET: Right arg: Type not supported"));


            }

            // This rejects an empty action, and also a scalar or vector whose text is only blanks.
            if (String.IsNullOrWhiteSpace(arg1)) throw (new Data.DomainError("⎕RNET: Right arg: Action: Cannot be empty"));

            if (arg1 == "?" || arg1.Equals("HELP", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = Aval.MakeCharMat(rNetHelpText,true);
            }
            else
            {
                // Upper-casing makes action names case-insensitive, and each group of labels lists
                // aliases for one action.
                switch (arg1.ToUpper())
                {
                    case "CREATEDATAFRAME":
                    case "CDF":
                        createdataframe();
                        break;

                    case "CDFNM":
                        NestedMatrixCreateDataFrame();
                        break;

                    case "EVALUATE":
                    case "EVAL":
                    case "EV":
                        evaluate();
                        break;

                    case "GETSYMBOL":
                    case "GETSYM":
                    case "GET":
                        getsymbol();
                        break;
                    
                    case "GGPLOT2":
                        // GGPLOT2 is accepted as an action but does nothing and returns null.
                        retVal = null;
                        break;

                    case "INITR":
                        initr();
                        break;

                    case "PLOT":
                        plot();
                        break;

                    case "SETSYMBOL":
                    case "SETSYM":
                    case "SET":
                        setsymbol();
                        break;


                    default:
                        throw (new Data.DomainError($"⎕RNET: Action {arg1} unknown"));
                }
            }

            return retVal;


            // Builds an R data frame from a rank-2 APL matrix. The items are dfName, dataMat,
            // checkRows, checkNames, stringsAsFactors and, optionally, colNames and then rowNames.
            void createdataframe()
            {
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                // Five items means no name vectors are given, six adds colNames, and seven adds
                // rowNames as well.
                if (cmdArg2.Shape[0] < 5 || cmdArg2.Shape[0] > 7) throw new LengthError("⎕RNET: Syntax: ⎕RNET 'Cdf' dfName dataMat checkRows checkNames stringsAsFactors [colNames] [rowNames]");
                string dataFrameName = cmdArg2.Pick(0).GetString();
                Aval dataMat = cmdArg2.Pick(1);
                if (dataMat.Rank != 2) throw new RankError("⎕RNET: nestedMat: Rank ≠ 2");
                bool checkRows = cmdArg2.Pick(2).GetBool();
                bool checkNames = cmdArg2.Pick(3).GetBool();
                bool stringsAsFactors = cmdArg2.Pick(4).GetBool();
                string[] colNames = new string[dataMat.Shape[1]];
                // Without a colNames item, columns are named Col1, Col2 and so on. A 4×3 matrix
                // gets Col1 Col2 Col3.
                if (cmdArg2.Shape[0] <= 5)
                {
                    for (int i = 0; i < dataMat.Shape[1]; i++)
                    {
                        colNames[i] = $"Col{i + 1}";
                    }
                }
                else
                {
                    Aval colNames1 = cmdArg2.Pick(5);
                    if (colNames1.Rank != 1) throw new RankError("⎕RNET: colNames: Rank ≠ 1");
                    // Example: a matrix with 3 columns and a colNames vector of 2 names raises
                    // "DataMat cols (3) ≠ colNames length (2)".
                    if(colNames1.Shape[0] != dataMat.Shape[1]) throw new LengthError($"⎕RNET: DataMat cols ({dataMat.Shape[1]}) ≠ colNames length ({colNames1.Shape[0]})");
                    for (int i = 0; i < colNames1.Shape[0]; i++)
                    {
                        colNames[i] = colNames1.Pick(i).GetString();
                    }
                }

                string[] rowNames = new string[dataMat.Shape[0]];
                if (cmdArg2.Shape[0] <= 6)
                {
                    for (int i = 0; i < dataMat.Shape[0]; i++)
                    {
                        rowNames[i] = $"Row{i + 1}";
                    }
                }
                else
                {
                    Aval rowNames1 = cmdArg2.Pick(6);
                    if (rowNames1.Rank != 1) throw new RankError("⎕RNET: rowNames: Rank ≠ 1");
                    if (rowNames1.Shape[0] != dataMat.Shape[0]) throw new LengthError($"⎕RNET: DataMat rows ({dataMat.Shape[0]}) ≠ rowNames length ({rowNames1.Shape[0]})");
                    for (int i = 0; i < rowNames1.Shape[0]; i++)
                    {
                        rowNames[i] = rowNames1.Pick(i).GetString();
                    }
                }
                
                // Splitting along the first axis (`apl.QuadIO` names it) turns the matrix into a
                // vector of its columns. As a result, `dfCols` gets one entry per column, matching
                // the length of `colNames`.
                dataMat = SPLIT(apl, null, dataMat, new Aval(apl.QuadIO));
                var dfCols = new IEnumerable[dataMat.Shape[0]];
                List<int> logicalColumns = new List<int>();
                for (int colN = 0; colN < dataMat.Shape[0]; colN++)
                {
                    // Each column becomes a typed .NET array in `dfCols`, and the indices of 0/1
                    // columns are collected for later conversion to logical.
                    ProcessDataFrameColumnData(dataMat, colN, ref (dfCols), ref (logicalColumns));
                }

                // Logical columns are sent as 0/1 numbers and only turned into R logicals after
                // the frame exists. The conversion refers to the column by its number (R counts
                // from 1), as R may change the name given here.
                try
                {
                    var df = REngineExtension.CreateDataFrame(apl.rEngine, dfCols, colNames, rowNames, checkRows, checkNames, stringsAsFactors);
                    apl.rEngine.SetSymbol(dataFrameName, df);

                    for (int i = 0; i < logicalColumns.Count; i++)
                    {
                        int columnNumber = logicalColumns[i] + 1;
                        string logicalString = $"{dataFrameName}[[{columnNumber}]] <- as.logical({dataFrameName}[[{columnNumber}]])";
                        apl.rEngine.Evaluate(logicalString);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, whether it comes from R or from the column conversion call, is
                    // reported as a single DomainError that carries the original message.
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: 'CreateDataFrame failed:\r\n" + exMessage);
                }
                retVal = null;
            }

            // Builds a data frame from one matrix that carries its own names: the first row holds
            // column names, the first column holds row names, and the corner item is ignored.
            // Example: the 3×3 matrix ('' 'A' 'B')('r1' 1 2)('r2' 3 4) gives colNames A B,
            // rowNames r1 r2 and 2×2 data.
            void NestedMatrixCreateDataFrame()
            {
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                // Exactly five items are required, because names come from the matrix itself
                // rather than from extra items.
                if (cmdArg2.Shape[0] != 5) throw new LengthError("⎕RNET: Syntax: ⎕RNET 'CdfNm' dfName nestedMatrix checkRows checkNames stringsAsFactors");
                string dataFrameName = cmdArg2.Pick(0).GetString();
                Aval nestedMatrix = cmdArg2.Pick(1);
                if (nestedMatrix.Rank != 2) throw new RankError("⎕RNET: nestedMat: Rank ≠ 2");
                bool checkRows = cmdArg2.Pick(2).GetBool();
                bool checkNames = cmdArg2.Pick(3).GetBool();
                bool stringsAsFactors = cmdArg2.Pick(4).GetBool();
                // This splits the matrix into columns, takes the first column, then discloses and
                // ravels it into a simple vector. Skipping item 0 (the corner) leaves one row name
                // per data row.
                Aval rowNamesA = SPLIT(apl, null, nestedMatrix, new Aval(apl.QuadIO));
                rowNamesA = Prim.Take(apl, new Aval(1), rowNamesA, true);
                rowNamesA = Prim.DiscloseT(apl, rowNamesA);
                rowNamesA = Prim.Ravel(apl, rowNamesA);
                string[] rowNames = new string[rowNamesA.Shape[0] - 1];
                for (int i = 1; i < rowNamesA.Shape[0]; i++)
                {
                    rowNames[i - 1] = rowNamesA.Pick(i).GetString();
                }

                // This splits along the second axis into rows and takes the first row. Skipping
                // the corner again leaves one name per data column.
                Aval colNamesA = SPLIT(apl, null, nestedMatrix, new Aval(1 + apl.QuadIO));
                colNamesA = Prim.Take(apl, new Aval(1), colNamesA, true);
                colNamesA = Prim.DiscloseT(apl, colNamesA);
                colNamesA = Prim.Ravel(apl, colNamesA);
                string[] colNames = new string[colNamesA.Shape[0] - 1];
                for (int i = 1; i < colNamesA.Shape[0]; i++)
                {
                    colNames[i - 1] = colNamesA.Pick(i).GetString();
                }

                // The name row and name column are removed here, so only the data reaches the
                // column split. Otherwise the column count would not match `colNames`.
                nestedMatrix = Prim.Take(apl, new Aval(new int[] { 1, 1 }), nestedMatrix, false);
                nestedMatrix = SPLIT(apl, null, nestedMatrix, new Aval(apl.QuadIO));
                var dfCols = new IEnumerable[nestedMatrix.Shape[0]];
                List<int> logicalColumns = new List<int>();
                for (int colN = 0; colN < nestedMatrix.Shape[0]; colN++)
                {
                    ProcessDataFrameColumnData(nestedMatrix, colN, ref (dfCols), ref (logicalColumns));
                }
                try
                {
                    var df = REngineExtension.CreateDataFrame(apl.rEngine, dfCols, colNames, rowNames, checkRows, checkNames, stringsAsFactors);
                    apl.rEngine.SetSymbol(dataFrameName, df);

                    for (int i = 0; i < logicalColumns.Count; i++)
                    {
                        int columnNumber = logicalColumns[i] + 1;
                        string logicalString = $"{dataFrameName}[[{columnNumber}]] <- as.logical({dataFrameName}[[{columnNumber}]])";
                        apl.rEngine.Evaluate(logicalString);
                    }
                }
                catch (Exception ex)
                {
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: 'CreateDataFrame failed:\r\n" + exMessage);
                }
                retVal = null;
            }

            // Runs R code line by line. If substitution values follow the expression, they are
            // placed into it first through `String.Format`.
            void evaluate()
            {
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                if (cmdArg2.Shape[0] == 0) throw new LengthError("⎕RNET: Right Arg: Required values: Action, Expression [subVals]");
                string evalExpr = cmdArg2.Pick(0).GetString().Trim();
                evalExpr = apl.NormalizeNewLine(evalExpr, "\r\n");
                // Substitution uses .NET composite formatting, where {0} is the first value after
                // the expression. Example: 'x <- {0} * {1}' with values 2 and 3 becomes 'x <- 2 *
                // 3'. Any literal braces in the R code must be doubled when values are given.
                if (cmdArg2.Shape[0] > 1)
                {
                    var rNetArgs = new List<object>();
                    for (int sub = 1; sub < cmdArg2.Shape[0]; sub++)
                    {
                        object sub1 = Aval.AvalToNet(cmdArg2.Pick(sub), out errNum, out errStr, null, false, false);
                        if (errNum!=0) throw new Data.DomainError($"⎕RNET: Right Arg: Substitution Value: {sub}\r\n{errStr}");
                        Type v = sub1.GetType();
                        // Character data becomes plain text and booleans become lower-case "true"
                        // or "false" before formatting. Other values use their default .NET
                        // formatting.
                        if (v == typeof(char[])) rNetArgs.Add(new string(sub1 as char[]));
                        else if (v == typeof(char)) rNetArgs.Add(sub1.ToString());
                        else if (v == typeof(bool)) rNetArgs.Add(sub1.ToString().ToLower());
                        else rNetArgs.Add(sub1);
                    }
                    evalExpr = String.Format(evalExpr, rNetArgs.ToArray());
                }

                // Empty lines are dropped, and each remaining CRLF-separated line is sent to R as
                // a separate `Evaluate` call. The line number shown in `errmsg` counts from ⎕IO.
                var lines = evalExpr.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
                string errmsg = "";
                try
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        evalExpr = lines[i];
                        errmsg = $" Script line {(i + apl.QuadIO)}:";
                        // A line that starts with "APL:" (matched case-insensitively) is not sent
                        // to R. Its text after those four characters is trimmed and executed as
                        // APL through the executor.
                        if (evalExpr.ToUpperInvariant().StartsWith("APL:"))
                        {
                            Action execute = () => { apl.Executor.Wait(Who.HostCommand, Who.All, _ => "<[⎕RNET;Transfer Execution to APL64]", () => apl.Execute(evalExpr[4..].Trim()), null); };
                            apl.Executor.Wait(Who.HostCommand, Who.All, _ => "<[⎕RNET;Transfer Execution to APL64]", execute, null);
                            continue;
                        }
                        
                        apl.rEngine.Evaluate(evalExpr);
                    }
                    errmsg = "";
                    retVal = null;
                }
                catch (Exception ex)
                {
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: Evaluate failed:" + errmsg + "\r\n" + exMessage);
                }

            }

            // Returns an R value as an APL array. The name can be formatted with substitution
            // values exactly as in evaluate.
            void getsymbol()
            {
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                if (cmdArg2.Shape[0] == 0) throw new LengthError("⎕RNET: Right Arg: Required values: Action, SymbolName [subValue1]...");
                string symbolName = cmdArg2.Pick(0).GetString().Trim();
                symbolName = apl.NormalizeNewLine(symbolName, "\r\n");
                if (cmdArg2.Shape[0] > 1)
                {
                    var rNetArgs = new List<object>();
                    for (int sub = 1; sub < cmdArg2.Shape[0]; sub++)
                    {
                        object sub1 = Aval.AvalToNet(cmdArg2.Pick(sub), out errNum, out errStr, null, false, false);
                        if (errNum!=0) throw new Data.DomainError($"⎕RNET: Right Arg: Substitution Value: {sub}\r\n{errStr}");
                        Type v = sub1.GetType();
                        if (v == typeof(char[])) rNetArgs.Add(new string(sub1 as char[]));
                        else if (v == typeof(char)) rNetArgs.Add(sub1.ToString());
                        else if (v == typeof(bool)) rNetArgs.Add(sub1.ToString().ToLower());
                        else rNetArgs.Add(sub1);
                    }
                    symbolName = String.Format(symbolName, rNetArgs.ToArray());
                }
                

                
                // Backslashes and double quotes are escaped so the name forms a valid R string
                // literal. Example: the name my"x is tested as exists("my\"x").
                var test = apl.rEngine.Evaluate($"exists(\"{symbolName.Replace("\\", "\\\\").Replace("\"", "\\\"")}\")");
                // If no variable with that exact name exists, the text is evaluated as an R
                // expression instead, so forms like df$col or mean(x) also return a value.
                // Otherwise the variable is fetched directly with `GetSymbol`.
                if (!test.AsLogical().ToArray()[0])
                {
                    try
                    {
                        var sym = apl.rEngine.Evaluate(symbolName);
                        Aval r = GetAplValue(sym);
                        Aval.Demote(r);
                        retVal = r;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                        throw new Data.DomainError("⎕RNET: GetSymbol failed:\r\n " + exMessage);
                    }
                }
                else
                {
                    try
                    {
                        var sym = apl.rEngine.GetSymbol(symbolName);
                        Aval r = GetAplValue(sym);
                        Aval.Demote(r);
                        retVal = r;
                    }
                    catch (Exception ex)
                    {
                        string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                        throw new Data.DomainError("⎕RNET: GetSymbol failed:\r\n " + exMessage);
                    }
                }
            }

            // Requires exactly one item: the R installation folder. The environment variables are
            // set from it before the engine instance is obtained and initialized.
            void initr()
            {
                if (cmdArg2 == null || cmdArg2.Shape[0] != 1) throw new LengthError("⎕RNET: Right Arg: Required value: Path to x64 R installation folder");
                try
                {
                    // Remeber to always set path asap and perform init once if needed.
                    string path = cmdArg2.Pick(0).GetString();
                    // Any APL high minus ¯ in the path is changed to an ASCII hyphen before it is
                    // passed to R.NET.
                    path = path.Replace('¯', '-');
                    REngine.SetEnvironmentVariables(path);

                    apl.rEngine = REngine.GetInstance();
                    apl.rEngine.Initialize();
                    retVal = null;
                }
                catch (Exception ex)
                {
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: 'InitR failed:\r\n " + exMessage);
                }

            }
            // Items are imagePath, imageType, plotCommand, width, height and res, in that order.
            // The image is drawn through magick, which is installed from CRAN if it cannot be
            // loaded.
            void plot()
            {
                // The item count is not checked here, so fewer than six items fail at the first
                // `Pick` that goes past the end.
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                string imagePath = cmdArg2.Pick(0).GetString();
                string imageType = cmdArg2.Pick(1).GetString().ToUpper();
                string plotCommand = cmdArg2.Pick(2).GetString();
                double width = cmdArg2.PickDouble(3);
                double height = cmdArg2.PickDouble(4);
                double res = cmdArg2.PickDouble(5);

                

                // The type ends up lower-case because it is passed to magick as the format string,
                // for example 'png' or 'jpeg'.
                imageType = imageType.ToLowerInvariant();
                try
                {
                    // The `require` call loads magick and installs it from CRAN only when loading
                    // fails. Then `library` loads it for use.
                    var install_and_load_rcpp = @"if(!require(magick)) install.packages('magick', repos='https://cran.r-project.org')";
                    apl.rEngine.Evaluate(install_and_load_rcpp);
                    var load_rcpp_again = @"library(magick)";
                    apl.rEngine.Evaluate(load_rcpp_again);
                    // `image_graph` opens a magick graphics device, so anything drawn by
                    // `plotCommand` goes into `img`. `dev.off()` must follow to close the device
                    // before the image is read.
                    var setup_image = @$"img = image_graph(width = {width}, height = {height}, res = {res})";
                    apl.rEngine.Evaluate(setup_image);
                    apl.rEngine.Evaluate(plotCommand);
                    apl.rEngine.Evaluate("dev.off()");
                    // A length of zero means the plot command drew nothing. The DomainError raised
                    // here is caught below and rewrapped as "Plot failed".
                    var imageGenerated = apl.rEngine.Evaluate("length(img)").AsInteger().ToArray()[0];
                    if (imageGenerated == 0) throw new Data.DomainError("⎕RNET: Plot: No image generated by plot command");
                    apl.rEngine.Evaluate("raw_pixel_data = image_data(img)");
                    // Writing to `path = raw()` returns the encoded bytes as an R raw vector
                    // instead of writing a file. Those bytes are then fetched and written to
                    // `imagePath` with `File.WriteAllBytes`.
                    apl.rEngine.Evaluate($"png_bytes = image_write(img, format = '{imageType}', path = raw())");
                    var imageBytes = apl.rEngine.GetSymbol("png_bytes").AsRaw().ToArray();
                    File.WriteAllBytes(imagePath, imageBytes);

                    retVal = null;
                }
                catch (Exception ex)
                {
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: Plot failed:\r\n " + exMessage);
                }

            }

            // Assigns one APL value to an R variable. Exactly two items are required: the name and
            // the value.
            void setsymbol()
            {
                if(apl.rEngine == null) throw new DomainError("⎕RNET: Use InitR action to initalize the R engine");
                if (cmdArg2.Shape[0] != 2) throw new LengthError("⎕RNET: Right Arg: Required values: Action, SymbolName, SymbolValue");
                string symbolName = cmdArg2.Pick(0).GetString();
                Aval value = cmdArg2.Pick(1);


                // The conversion happens before the try, so an exception from
                // `GetSymbolicExpressionFromAval` reaches the caller without the "SetSymbol
                // failed" wrapping.
                SymbolicExpression sExp = GetSymbolicExpressionFromAval(apl, value);
                try
                {
                    apl.rEngine.SetSymbol(symbolName, sExp);
                    retVal = null;
                }
                catch (Exception ex)
                {
                    string exMessage = apl.NormalizeNewLine(ex.Message, "\r\n");
                    throw new Data.DomainError("⎕RNET: SetSymbol failed:\r\n " + exMessage);
                }
            }


        }

        /// <summary>
        /// Converts column `colN` of a split matrix into a typed array at `dfCols[colN]`. Columns
        /// that should become R logicals are recorded in `logicalColumns`.
        /// </summary>
        private static void ProcessDataFrameColumnData(Aval nestedMat, int colN, ref IEnumerable[] dfCols, ref List<int> logicalColumns)
        {
            var tempCol = nestedMat.Pick(colN);
            // Demoting first lets a nested column whose items are all numbers reach a numeric case
            // instead of the string case.
            Aval.Demote(tempCol);
            switch (tempCol.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                case DT.Aval:
                case DT.String:
                    // Text and nested columns become string arrays, with each row item read as a
                    // string.
                    var trows = new string[tempCol.Shape[0]];
                    for (int r = 0; r < tempCol.Shape[0]; r++)
                    {
                        trows[r] = tempCol.Pick(r).GetString();
                    }

                    dfCols[colN] = trows;
                    break;

                case DT.Int:
                    dfCols[colN] = tempCol.IntValues;
                    // An integer column holding only 0 and 1 is marked logical. For example, 1 0 1
                    // ends up as TRUE FALSE TRUE in R. A column with no rows also passes this
                    // test.
                    if (tempCol.IntValues.All(i => i == 0 || i == 1)) logicalColumns.Add(colN);
                    break;

                case DT.Bool:
                    // Boolean columns are sent as 0/1 integers and are always marked logical, so R
                    // converts them back after the frame is built.
                    dfCols[colN] = Array.ConvertAll(tempCol.BoolValues.Unpack().ToArray(), b => b ? 1 : 0);
                    logicalColumns.Add(colN);
                    break;

                case DT.Double:
                    dfCols[colN] = tempCol.DoubleValues;
                    // Doubles follow the same 0/1 rule, so 0.0 1.0 1.0 also becomes a logical
                    // column.
                    if (tempCol.DoubleValues.All(i => i == 0 || i == 1)) logicalColumns.Add(colN);
                    break;

                default:
                    throw new DomainError($"⎕RNET: DataMat: Col: {colN} Mixed Data Type not supported");
            }

        }





        /// <summary>
        /// Decides whether a line of R text starts with an assignment to a plain name. It uses the
        /// first "=" or "&lt;-" in the text and requires every character between position 1 and
        /// that operator to be a letter, digit, underscore, dot or space.
        /// </summary>
        private static bool CheckForAssignment(string evalExpr)
        {
            bool assignment = false;
            evalExpr = evalExpr.Trim();
            // Text that is empty or starts with an underscore, a digit, or a dot followed by a
            // digit is rejected, because none of these start a name.
            if (String.IsNullOrWhiteSpace(evalExpr)) return assignment;
            if (evalExpr[0] == '_') return assignment;
            if (Char.IsDigit(evalExpr[0])) return assignment;
            if (evalExpr[0] == '.' && evalExpr.Length > 1 && Char.IsDigit(evalExpr[1])) return assignment;

            var arrowPos = evalExpr.IndexOf("<-");
            var equalPos = evalExpr.IndexOf("=");
            // No arrows and no equals...not assignment
            if (equalPos == -1 && arrowPos == -1) return assignment;
            // The operator found first in the text decides which branch runs. Example: in "x.1 =
            // 5" the "=" at index 4 comes first, and ".1 " before it passes the check, so the
            // result is true. In "f(x) <- 3" the "(" at index 1 fails the check, so the result is
            // false.
            if ((equalPos < arrowPos && equalPos != -1) || arrowPos == -1)
            {
                if (equalPos == -1) return assignment;
                for (int i = 1; i < equalPos; i++)
                {
                    if (!(Char.IsLetterOrDigit(evalExpr[i]) || evalExpr[i] == '_' || evalExpr[i] == '.' || evalExpr[i] == ' ')) return assignment;
                }
                return true;
            }
            else
            {
                if (arrowPos == -1) return assignment;
                for (int i = 1; i < arrowPos; i++)
                {
                    if (!(Char.IsLetterOrDigit(evalExpr[i]) || evalExpr[i] == '_' || evalExpr[i] == '.' || evalExpr[i] == ' ')) return assignment;
                }
                return true;
            }
        }


    }
}
