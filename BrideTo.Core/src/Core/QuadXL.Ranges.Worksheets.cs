/*
 * Unpacks the ⎕XL right argument for the range, address, worksheet, CSV and sort actions, then
 * passes the decoded values to apl.XLTools, which does the workbook work and builds the returned
 * Aval. Each public handler first checks the right argument the same way: it must be a nested
 * vector of an exact length. Items are read from index 1 on, so item 0 is not read here. The
 * origin ⎕IO is taken from the Apl session and either passed to XLTools or used by GetInclElts and
 * IoAdj to shift row and column indices to zero-based. XLHelp returns the usage text for the
 * actions.
 */
using System.Collections.Generic;
using BrideTo.Data;
using AlbeTix.Core.Interfaces;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Expects six items: workbook path, worksheet name, range text, date-time option and the
        /// APL values to write, at positions 1 through 5. The date-time text selects XlDateTime
        /// only when it equals that option's name; any other text means AplDateTime.
        /// </summary>
        public static Aval FromApltoRange(Apl apl, Aval avRight)
        {
            // These three checks are repeated in every handler. In order, they reject a non-nested
            // argument, a non-vector, and a vector of the wrong length. The length counts item 0
            // as well.
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 6) throw new LengthError("⎕XL: Six elements required in right argument");

            var wbPath = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();
            var rangeInfo = avRight.AvalValues[3].GetString();
            var dateTimeConv = (avRight.AvalValues[4].GetString().ToUpper() == XLDateTimeOpts.XlDateTime.ToString()) ?
                               XLDateTimeOpts.XlDateTime : XLDateTimeOpts.AplDateTime;
            // Item 5 is passed on whole, with no checks here, as the array to write.
            var sourceAplVals = avRight.Pick(5);

            return apl.XLTools.FromAPLToRange(wbPath, wsName, rangeInfo, dateTimeConv, sourceAplVals);
        }

        /// <summary>
        /// Takes row and column numbers at items 1 and 2 and an optional workbook format at item 3.
        /// With only three items the format defaults to OPENWB. ⎕IO goes along with the numbers, so
        /// they are read in the session's origin.
        /// </summary>
        public static Aval GetA1AddrFromAbsR1C1Addr(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError("⎕XL: Three or four elements required in right argument");

            var row = avRight.PickInt(1);
            var col = avRight.PickInt(2);
            string wbFmt = "OPENWB";
            // The last item is read only when the length check above has allowed it, so the index
            // is always in range.
            if (avRight.Shape[0] == 4) wbFmt = avRight.Pick(3).GetString();

            return apl.XLTools.GetA1AddrFromAbsR1C1Addr(row, col, apl.QuadIO, wbFmt);
        }

        /// <summary>
        /// Same layout as the address conversion but one item shorter: a column number at item 1
        /// and an optional format at item 2, defaulting to OPENWB.
        /// </summary>
        public static Aval GetA1ColNameFromColNum(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3) throw new LengthError("⎕XL: Two or three elements required in right argument");

            var col = avRight.PickInt(1);
            string wbFmt = "OPENWB";
            if (avRight.Shape[0] == 3) wbFmt = avRight.Pick(2).GetString();

            return apl.XLTools.GetA1ColNameFromColNum(col, apl.QuadIO, wbFmt);
        }

        public static Aval GetR1C1AddrFromA1Addr(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3) throw new LengthError("⎕XL: Two or three elements required in right argument");

            // The A1 text is uppercased before the call, so 'b3' reaches XLTools as 'B3'.
            var A1Add = avRight.Pick(1).GetString().ToUpper();
            string wbFmt = "OPENWB";
            if (avRight.Shape[0] == 3) wbFmt = avRight.Pick(2).GetString();

            return apl.XLTools.GetR1C1AddrFromA1Addr(A1Add, apl.QuadIO, wbFmt);
        }

        /// <summary>
        /// Reads the workbook and worksheet names. A fourth item, read as a Boolean, sets
        /// ignoreEmptyCells, which stays false when only three items are given.
        /// </summary>
        public static Aval GetUsedRange(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError("⎕XL: Three or four elements required in right argument");

            var wbName = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();

            bool ignoreEmptyCells = false;
            if (avRight.Shape[0] == 4) ignoreEmptyCells = avRight.PickBool(3);

            return apl.XLTools.GetUsedRange(wbName, wsName, apl.QuadIO, ignoreEmptyCells);
        }

        /// <summary>
        /// Both worksheet queries take only a workbook name at item 1 and return whatever XLTools
        /// builds.
        /// </summary>
        public static Aval GetWorksheetCount(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 2) throw new LengthError("⎕XL: Two elements required in right argument");

            var wbName = avRight.AvalValues[1].GetString();

            return apl.XLTools.GetWorksheetCount(wbName);
        }

        public static Aval GetWorksheetNames(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 2) throw new LengthError("⎕XL: Two elements required in right argument");

            var wbName = avRight.AvalValues[1].GetString();

            return apl.XLTools.GetWorksheetNames(wbName);
        }

        /// <summary>
        /// Takes the workbook name, current sheet name and new sheet name at items 1 to 3 and
        /// forwards them unchanged.
        /// </summary>
        public static Aval RenameWorksheet(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 4) throw new LengthError("⎕XL: Four elements required in right argument");

            var wbName = avRight.AvalValues[1].GetString();
            var oldName = avRight.AvalValues[2].GetString();
            var newName = avRight.AvalValues[3].GetString();

            return apl.XLTools.RenameWorksheet(wbName, oldName, newName);
        }

        /// <summary>
        /// Nine items: the workbook path and sheet name at 1 and 2, and the included rows and
        /// columns at 3 and 4, which GetInclElts turns into zero-based indices. Then come the text
        /// and date-time options at 5 and 6, and the values to put in place of empty and error
        /// cells at 7 and 8.
        /// </summary>
        public static Aval ToApl(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 9) throw new LengthError("⎕XL: Nine elements required in right argument.");

            var wbPath = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();
            var inclRows = GetInclElts(apl, avRight.AvalValues[3], "rows'");
            var inclCols = GetInclElts(apl, avRight.AvalValues[4], "columns");
            // Text option: only text equal to the AplString name selects AplString; anything else
            // gives AplChar.
            var strCharConv = (avRight.AvalValues[5].GetString().ToUpper() == XLTextOpts.AplString.ToString()) ? XLTextOpts.AplString : XLTextOpts.AplChar;
            var dateTimeConv = (avRight.AvalValues[6].GetString().ToUpper() == XLDateTimeOpts.XlDateTime.ToString()) ?
                               XLDateTimeOpts.XlDateTime : XLDateTimeOpts.AplDateTime;
            // Items 7 and 8 are passed as whole arrays, so any APL value can stand in for empty or
            // error cells.
            var emptyCellAplValue = avRight.Pick(7);
            var errCellAplValue = avRight.Pick(8);

            return apl.XLTools.ToAPL(wbPath, wsName, inclRows, inclCols, strCharConv, dateTimeConv, emptyCellAplValue, errCellAplValue);
        }

        /// <summary>
        /// Works like ToApl, but a range text at item 3 replaces the row and column selections. The
        /// length is therefore eight, and the later items sit one position earlier.
        /// </summary>
        public static Aval ToAplFromRange(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 8) throw new LengthError("⎕XL: Eight elements required in right argument.");

            var wbPath = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();
            var rangeInfo = avRight.AvalValues[3].GetString();
            var strCharConv = (avRight.AvalValues[4].GetString().ToUpper() == XLTextOpts.AplString.ToString()) ? XLTextOpts.AplString : XLTextOpts.AplChar;
            var dateTimeConv = (avRight.AvalValues[5].GetString().ToUpper() == XLDateTimeOpts.XlDateTime.ToString()) ?
                               XLDateTimeOpts.XlDateTime : XLDateTimeOpts.AplDateTime;
            var emptyCellAplValue = avRight.Pick(6);
            var errCellAplValue = avRight.Pick(7);

            return apl.XLTools.ToAPLfromRange(wbPath, wsName, rangeInfo, strCharConv, dateTimeConv, emptyCellAplValue, errCellAplValue);
        }

        /// <summary>
        /// Ten items: the CSV path, the row and column selections, the text and date-time options,
        /// and the empty and error replacement values, then the decimal and field separators at 8
        /// and 9.
        /// </summary>
        public static Aval ToAplFromCsv(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 10) throw new LengthError("⎕XL: Ten elements required in right argument.");

            var csvPath = avRight.AvalValues[1].GetString();
            var inclRows = GetInclElts(apl, avRight.AvalValues[2], "rows'");
            var inclCols = GetInclElts(apl, avRight.AvalValues[3], "columns");
            var strCharConv = (avRight.AvalValues[4].GetString().ToUpper() == XLTextOpts.AplString.ToString()) ? XLTextOpts.AplString : XLTextOpts.AplChar;
            var dateTimeConv = (avRight.AvalValues[5].GetString().ToUpper() == XLDateTimeOpts.XlDateTime.ToString()) ?
                               XLDateTimeOpts.XlDateTime : XLDateTimeOpts.AplDateTime;
            var emptyCellAplValue = avRight.Pick(6);
            var errCellAplValue = avRight.Pick(7);
            var decimalSep = avRight.Pick(8).GetString();
            var fldSep = avRight.Pick(9).GetString();

            // With '.' as the decimal separator and ',' as the field separator, the file goes
            // through the general ToAPL reader under the sheet name Sheet1. Any other pair uses
            // ToAPLFromCsv, which receives the separators. For example, ',' as decimal with ';' as
            // field separator takes the second path.
            if (decimalSep.Equals(".") && fldSep.Equals(","))
                return apl.XLTools.ToAPL(csvPath, "Sheet1", inclRows, inclCols, strCharConv, dateTimeConv, emptyCellAplValue, errCellAplValue);
            else
                return apl.XLTools.ToAPLFromCsv(csvPath, inclRows, inclCols, strCharConv, dateTimeConv, emptyCellAplValue, errCellAplValue, decimalSep, fldSep);
        }

        /// <summary>
        /// Seven items: workbook path, sheet, target CSV path, an overwrite flag at item 4, then
        /// the decimal and field separators. All are forwarded unchanged.
        /// </summary>
        public static Aval SaveWorksheetAsCsv(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 7) throw new LengthError("⎕XL: Seven elements required in right argument.");

            var xlPath = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();
            var csvPath = avRight.AvalValues[3].GetString();
            var overWrite = avRight.AvalValues[4].GetBool();
            var decimalSeparator = avRight.Pick(5).GetString();
            var fieldSeparator = avRight.Pick(6).GetString();

            return apl.XLTools.SaveWorksheetAsCsv(xlPath, wsName, csvPath, overWrite, decimalSeparator, fieldSeparator);
        }

        /// <summary>
        /// Items 1 to 4 give the workbook, sheet, range text and a case-sensitivity flag. Item 5
        /// must be a character matrix with exactly two columns, one row per sort level.
        /// </summary>
        public static Aval SortSelectedRange(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError();
            if (avRight.Rank != 1) throw new RankError("⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 6) throw new LengthError("⎕XL: Six elements required in right argument.");

            var wbName = avRight.AvalValues[1].GetString();
            var wsName = avRight.AvalValues[2].GetString();
            var rangeInfo = avRight.AvalValues[3].GetString();
            var sortIsCaseSensitive = avRight.PickBool(4);

            // check type
            if (avRight.Pick(5).Type != DT.Char && avRight.Pick(5).Type != DT.Zc) throw new DomainError(": sortLevelsInfo.");
            // check rank
            if (avRight.Pick( 5).Rank != 2) throw new RankError("⎕XL: sortLevelsInfo.");
            // check length
            if (avRight.Pick(5).Shape[1] != 2) throw new LengthError("⎕XL: sortLevelsInfo: Two columns required.");

            // Copies the matrix row by row into an n-by-2 object array. Pick on the matrix uses a
            // flat row-major index, so row i's items are at i*2 and i*2+1. For a 3-by-2 matrix, i
            // = 1 reads flat items 2 and 3.
            var sortLevelsInfo = new object[avRight.Pick(5).Shape[0], 2];
            for (int i = 0; i < avRight.Pick(5).Shape[0]; i++)
            {
                sortLevelsInfo[i, 0] = avRight.Pick(5).Pick(i * avRight.Pick(5).Shape[1]).GetString();
                sortLevelsInfo[i, 1] = avRight.Pick(5).Pick(1 + (i * avRight.Pick(5).Shape[1])).GetString();
            }

            return apl.XLTools.SortSelectedRange(wbName, wsName, rangeInfo, sortIsCaseSensitive, sortLevelsInfo);
        }

        /// <summary>
        /// Shifts indices to zero-based in place, but only when the origin is 1: 1 3 2 becomes 0 2
        /// 1. Any other origin leaves the array unchanged.
        /// </summary>
        private static void IoAdj(int io, ref int[] vals)
        {
            if (io == 1)
            {
                for (int j = 0; j < vals.Length; j++)
                {
                    vals[j] = vals[j] - io;
                }
            }
        }

        /// <summary>
        /// Turns a row or column selection into zero-based ints for XLTools. Integer items are
        /// copied in order. Boolean items become the values 1 or 0, not a mask, and then get the
        /// same origin shift. Any other type raises a DomainError whose text includes errMsg.
        /// </summary>
        private static int[] GetInclElts(Apl apl, Aval vals, string errMsg)
        {
            List<int> tempVals = new List<int>();
            switch (vals.Type)
            {
                case DT.Int:
                {
                        tempVals.AddRange(vals.IntValues);
                        break;
                }

                case DT.Bool:
                {
                        var BoolAray = vals.BoolValues;
                        foreach (var val in BoolAray) tempVals.Add(val ? 1 : 0);
                        break;
                }

                default: throw new DomainError("⎕XL: Included " + errMsg + " must be integer or Boolean.");
            }

            var intVals = tempVals.ToArray();
            // The empty check runs after both conversion paths, so an empty integer or Boolean
            // selection raises a LengthError.
            if (intVals.Length == 0) throw new LengthError("⎕XL: No included " + errMsg + " provided.");

            IoAdj(apl.QuadIO, ref intVals);
            return intVals;
        }
        
        /// <summary>
        /// Collects strings from a character or nested array. A character scalar or vector gives
        /// one trimmed string, and a character matrix is split by SPLIT into rows, each trimmed.
        /// String-typed values of rank up to 2 are added as stored, without trimming. A nested
        /// vector gives one trimmed string per item, a nested matrix goes through SPLIT like a
        /// character one, and a nested scalar gives one untrimmed string. Higher ranks raise
        /// RankError; other types raise DomainError.
        /// </summary>
        private static List<string> GetStringList(Apl apl, Aval aval)
        {
            var tempVals = new List<string>();

            switch (aval.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                {
                    switch (aval.Rank)
                    {
                        case 0: tempVals.Add(aval.GetString().Trim()); break;

                        case 1: tempVals.Add(aval.GetString().Trim()); break;

                        case 2: var nestedSplits = SPLIT(apl, null, aval);
                            for (int i = 0; i < nestedSplits.Shape[0]; i++) tempVals.Add(nestedSplits.Pick(i).GetString().Trim()); break;

                        default: throw new RankError();
                    }
                    break;
                }

                case DT.String:
                {
                    if (aval.Rank > 2) throw new RankError();
                    tempVals.AddRange(aval.StringValues);
                    break;
                }

                case DT.Aval:
                {
                    switch (aval.Rank)
                    {
                        case 0: tempVals.Add(aval.GetString()); break;

                        case 1: for (int i = 0; i < aval.Shape[0]; i++) tempVals.Add(aval.Pick(i).GetString().Trim()); break;

                        case 2: var nestedSplits = SPLIT(apl, null, aval); 
                            for (int i = 0; i < nestedSplits.Shape[0]; i++) tempVals.Add(nestedSplits.Pick(i).GetString().Trim()); break;

                        default: throw new RankError();
                    }
                    break;
                }

                default: throw new DomainError();
            }

            return tempVals;
        }

        /// <summary>
        /// Builds the usage text for ⎕XL: one line per action, followed by notes on the arguments.
        /// </summary>
        private static Aval XLHelp(Apl apl)
        {
            var sb = new System.Text.StringBuilder();

            sb.AppendLine("⎕XL Documentation:");
            sb.AppendLine("");

            sb.AppendLine("(bRes aRes)←⎕XL 'A1>R1C1' a1Address [wbFmt]");
            sb.AppendLine("(bRes aRes)←⎕XL 'AddHyperlink' workbookPath worksheetName cellId hlAddr hlSubAddr hlTip hlText");
            sb.AppendLine("(bRes aRes)←⎕XL 'AddWorksheet' workbookPath worksheetName");
            sb.AppendLine("(bRes aRes)←⎕XL 'Autofit' workbookPath worksheetName ranges colOrRow");
            sb.AppendLine("(bRes aRes)←⎕XL 'COL#>COLNAME' colNum [wbFmt]");
            sb.AppendLine("(bRes aRes)←⎕XL 'CreateWorkbook' workbookPath");
            sb.AppendLine("(bRes aRes)←⎕XL 'DeleteWorksheet' workbookPath worksheetName");
            sb.AppendLine("(bRes aRes)←⎕XL 'FromApl' workbookPath worksheetName inclRows inclCols dateTimeConv sourceAplValues");
            sb.AppendLine("(bRes aRes)←⎕XL 'FromAPLToRange' wbPath wsName rangeInfo dateTimeConv sourceAplValues");
            sb.AppendLine("helpText   ←⎕XL 'Help'");
            sb.AppendLine("helpText   ←⎕XL '?'");
            sb.AppendLine("(bRes aRes)←⎕XL 'NumberFormatRanges' srcWbPath srcWsName ranges formats");
            sb.AppendLine("(bRes aRes)←⎕XL 'RemoveHyperlink' workbookPath worksheetName cellId");
            sb.AppendLine("(bRes aRes)←⎕XL 'RenameWorksheet' srcWbPath srcWsName tgtWsName");
            sb.AppendLine("(bRes aRes)←⎕XL 'R1C1>A1' addrR1C1 [wbFmt]");
            sb.AppendLine("(bRes aRes)←⎕XL 'SaveWorkSheetAsCsv' srcWbPath srcWsName tgtCsvPath overWrite decimalSeparator fieldSeparator");
            sb.AppendLine("(bRes aRes)←⎕XL 'SortRange' wbPath wsName rangeInfo sortIsCaseSensitive sortLevelsInfo");
            sb.AppendLine("(bRes aRes)←⎕XL 'ToApl' workbookPath worksheetName inclRows inclCols stringCharConv dateTimeConv xlEmptyCellAplValue xlCellErrorAplValue");
            sb.AppendLine("(bRes aRes)←⎕XL 'ToAPLFromCsv' csvPath inclRows inclCols stringCharConv dateTimeConv xlEmptyCellAplValue xlCellErrorAplValue decimalSeparator fieldSeparator");
            sb.AppendLine("(bRes aRes)←⎕XL 'ToAplFromRange' wbPath wsName rangeInfo stringCharConv dateTimeConv xlEmptyCellAplValue xlCellErrorAplValue");
            sb.AppendLine("(bRes aRes)←⎕XL 'UsedRange' workbookPath worksheetName [ignoreEmptyCells]");
            sb.AppendLine("(bRes aRes)←⎕XL 'WsCount' workbookPath");
            sb.AppendLine("(bRes aRes)←⎕XL 'WsNames' workbookPath");

            sb.AppendLine();
            sb.AppendLine("Notes:");
            sb.AppendLine(" bRes: 0/Fail, 1/OK");
            sb.AppendLine(" aRes: ErrMsg (APL64 character vector)/Fail");
            sb.AppendLine("       Depends on Action/OK");
            sb.AppendLine(" workbookPath: Full path of target Excel workbook or an Excel-compatible, csv-format file");
            sb.AppendLine(" worksheetName: Full name of target worksheet");
            sb.AppendLine(" inclRows, inclCols: Indices of rows/columns of worksheet to include in APL64 array. Order is significant. ⎕IO is significant.");
            sb.AppendLine(" stringCharConv: 'AplString': XL text converted to APL string");
            sb.AppendLine("                 'AplChar'  : XL text converted to APL char(s)");
            sb.AppendLine("                 Applies to Excel workbook cells with Value Type = Text.");
            sb.AppendLine(" dateTimeConv: 'AplDateTime': XL DateTime converted to 7-elt APL ⎕TS date time");
            sb.AppendLine("               'XlDateTime' : Floating point value relative to midnight 12/30/1899 (effectively no conversion)");
            sb.AppendLine("               DateTime cell determined by cell.ValueType (number) and cell.NumberFormat (date, datetime, time)");
            sb.AppendLine(" xlEmptyCellAplValue: Any APL64 object");
            sb.AppendLine(" xlCellErrorAplValue: Any APL64 object");
            sb.AppendLine(" addrR1C1: R1C1 address");
            sb.AppendLine(" rangeInfo: R1C1 address");
            sb.AppendLine(" sortIsCaseSensitive: bool");
            sb.AppendLine(" sortLevelsInfo: CharMat with rows: (ColumnName) (SortOrder A/Ascending D/Descending)");
            sb.AppendLine(" ⎕IO is significant for some actions.");
            sb.AppendLine(" colNum: APL integer scalar");
            sb.AppendLine(" wbFmt: 'Excel8' or 'OpenWb'");

            // AppendLine ends each line with the platform newline, so ReplaceLineEndings makes
            // every line end in CR LF before the text becomes a character array.
            return Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);
        }
    }
}
