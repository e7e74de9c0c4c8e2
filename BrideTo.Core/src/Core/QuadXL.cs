/*
 * Dispatches ⎕XL requests to the interpreter's XLTools component. The right argument is either a
 * plain string naming the action or a nested vector whose first element names it. The action name
 * is matched without regard to case or surrounding blanks, and several actions accept short
 * aliases. Each handler checks the vector's type, rank and length, reads its positional elements
 * as strings, lists or index arrays, and passes them to the matching XLTools method, whose result
 * is returned as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;
using AlbeTix.Core.Interfaces;
namespace BrideTo.Core
{
    /// <summary>
    /// Quad XL
    /// The Excel access interface
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// EXCEL quad
        /// </summary>
        /// <exception cref="DomainError"></exception>
        /// <exception cref="LengthError"></exception>
        /// <exception cref="RankError"></exception>
        [DevStatus(Q.XL, "CodeBy: Casey")]
        internal static Aval XL(Apl apl, Aval avLeft, Aval avRight)
        {
            // Scalars and vectors are allowed; a matrix raises RankError before the action is
            // looked up.
            if (avRight.Rank > 1)
                throw new RankError($"⎕XL: right argument");
            string func = string.Empty;
            // A character array supplies the action name directly, while a nested array supplies
            // it from element 0 and carries the parameters in the remaining elements; any other
            // type raises DomainError.
            switch (avRight.Type)
            {
                case DT.Char:
                case DT.Ucs:
                case DT.Zc:
                    func = avRight.GetString();
                    break;
                case DT.Aval:
                    func = avRight.Pick(0).GetString();
                    break;
                default:
                    throw new DomainError($"⎕XL: right argument");
            }

            // Names are trimmed and upper-cased, so " usedRange" matches USEDRANGE; each alias
            // shares a case label with its long name, so both spellings call the same handler.
            switch (func.Trim().ToUpperInvariant())
            {
                case "ADDHYPERLINK":
                    return  AddHyperlink(apl, avRight);
                case "AUTOFIT":
                    return Autofit(apl, avRight);
                case "ADDWORKSHEET":
                    return AddWorksheet(apl, avRight);
                case "CREATEWORKBOOK":
                    return CreateWorkbook(apl, avRight);
                case "DELETEWORKSHEET":
                    return DeleteWorksheet(apl, avRight);
                case "NUMBERFORMATRANGES":
                    return NumberFormatRanges(apl, avRight);
                case "FROMAPL":
                    return FromApl(apl, avRight);
                case "FROMAPLTORANGE":
                    return FromApltoRange(apl, avRight);
                case "GETA1ADDRFROMABSR1C1ADDR":
                case "R1C1>A1":
                    return GetA1AddrFromAbsR1C1Addr(apl, avRight);
                case "GETA1COLNAMEFROMCOLNUM":
                case "COL#>COLNAME":
                    return GetA1ColNameFromColNum(apl, avRight);
                case "GETR1C1ADDRFROMA1ADDR":
                case "A1>R1C1":
                    return GetR1C1AddrFromA1Addr(apl, avRight);
                case "GETUSEDRANGE":
                case "USEDRANGE":
                    return GetUsedRange(apl, avRight);
                case "GETWORKSHEETCOUNT":
                case "WSCOUNT":
                    return GetWorksheetCount(apl, avRight);
                case "GETWORKSHEETNAMES":
                case "WSNAMES":
                    return GetWorksheetNames(apl, avRight);
                // HELP takes no parameters, so a plain string such as "?" is enough for this
                // action.
                case "HELP":
                case "?":
                    return XLHelp(apl);
                case "REMOVEHYPERLINK":
                    return RemoveHyperlink(apl, avRight);
                case "RENAMEWORKSHEET":
                    return RenameWorksheet(apl, avRight);
                case "SAVEWORKSHEETASCSV":
                case "SAVEWSASCSV":
                    return SaveWorksheetAsCsv(apl, avRight);
                case "SORTSELECTEDRANGE":
                case "SORTRANGE":
                    return SortSelectedRange(apl, avRight);
                case "TOAPL":
                    return ToApl(apl, avRight);
                case "TOAPLFROMRANGE":
                    return ToAplFromRange(apl, avRight);
                case "TOAPLFROMCSV":
                    return ToAplFromCsv(apl, avRight);
                default:
                    throw new DomainError("⎕XL: right argument: Action unknown");
            }
        }
        /// <summary>
        /// This is the function that actually adds a hyperlink to an Excel worksheet cell.
        /// Exactly one of address and sub-address must be non-empty.
        /// </summary>
        /// <exception cref="RankError"></exception>
        /// <exception cref="LengthError"></exception>
        public static Aval AddHyperlink(Apl apl, Aval avRight)
        {
            // Eight elements: action name, a func string, workbook path, sheet name, cell address,
            // sub-address, display text and tooltip.
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 8) throw new LengthError($"⎕XL: Eight elements required in right argument");
            // Element 1 is passed to XLTools as func and is separate from the action name in
            // element 0.
            string func = avRight.Pick(1).GetString();
            string excelPath = avRight.Pick(2).GetString();
            string sheetName = avRight.Pick(3).GetString();
            string cellAddr = avRight.Pick(4).GetString();
            string subAddr = avRight.Pick(5).GetString();
            // Blankness is tested with IsNullOrWhiteSpace, so an address of only spaces counts as
            // empty; exactly one of the two must be given.
            if (string.IsNullOrWhiteSpace(cellAddr) && string.IsNullOrWhiteSpace(subAddr)) throw new DomainError($"⎕XL: Hyperlink address and sub-address cannot both be empty");
            if (!string.IsNullOrWhiteSpace(cellAddr) && !string.IsNullOrWhiteSpace(subAddr)) throw new DomainError($"⎕XL: Hyperlink address and sub-address cannot both non-empty");
            string displayText = avRight.Pick(6).GetString();
            string toolTip = avRight.Pick(7).GetString();
            return apl.XLTools.AddHyperlink(func, excelPath, sheetName, cellAddr, subAddr, displayText, toolTip);
        }
        /// <summary>
        /// This is the function that actually removes a hyperlink from an Excel cell range.
        /// </summary>
        /// <exception cref="RankError"></exception>
        /// <exception cref="LengthError"></exception>
        public static Aval RemoveHyperlink(Apl apl, Aval avRight)
        {
            // Four elements: action name, workbook path, sheet name and cell address.
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 4) throw new LengthError($"⎕XL: Four elements required in right argument");
            string excelPath = avRight.Pick(1).GetString();
            string sheetName = avRight.Pick(2).GetString();
            string cellAddr = avRight.Pick(3).GetString();
            return apl.XLTools.RemoveHyperlink(excelPath, sheetName, cellAddr);
        }
        /// <summary>
        /// This is the function that actually autofits cell row heights and column widths.
        /// </summary>
        public static Aval Autofit(Apl apl, Aval avRight)
        {
            // Five elements: action name, path, sheet, a COLS or ROWS indicator and the list of
            // columns or rows.
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 5) throw new LengthError($"⎕XL: 4 or 5 elements required in right argument");
            // The type check above ensures that AvalValues holds the nested elements read here.
            string excelPath = avRight.AvalValues[1].GetString();
            string sheetName = avRight.AvalValues[2].GetString();
            // The indicator is upper-cased before the check, so "cols" and "Rows" are accepted and
            // passed on in upper case.
            string colRow = avRight.Pick(3).GetString().ToUpper();
            if (!new string[] { "COLS", "ROWS" }.Contains(colRow)) throw new DomainError("⎕XL: Unknown Cols/Rows indicator: " + colRow);
            // GetStringList turns element 4 into the list of strings that XLTools receives.
            List<string> cols = GetStringList(apl, avRight.Pick(4));
            return apl.XLTools.Autofit(excelPath, sheetName, colRow, cols);
        }
        /// <summary>
        /// This is the function that actually adds an Excel worksheet.
        /// </summary>
        /// <exception cref="RankError"></exception>
        /// <exception cref="LengthError"></exception>
        public static Aval AddWorksheet(Apl apl, Aval avRight)
        {
            // Three elements: action name, workbook path and the new sheet name.
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 3) throw new LengthError($"⎕XL: 3 elements required in right argument");
            string excelPath = avRight.AvalValues[1].GetString();
            string sheetName = avRight.AvalValues[2].GetString();
            return apl.XLTools.AddWorksheet(excelPath, sheetName);
        }
        /// <summary>
        /// This is the function that actually creates an Excel workbook.
        /// </summary>
        /// <exception cref="RankError"></exception>
        /// <exception cref="LengthError"></exception>
        public static Aval CreateWorkbook(Apl apl, Aval avRight)
        {
            // Two elements: action name and the path of the workbook to create.
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 2) throw new LengthError($"⎕XL: 2 elements required in right argument");
            string excelPath = avRight.AvalValues[1].GetString();
            return apl.XLTools.CreateWorkbook(excelPath);
        }
        /// <summary>
        /// This is the function that actually deletes an Excel worksheet.
        /// </summary>
        /// <exception cref="RankError"></exception>
        /// <exception cref="LengthError"></exception>
        public static Aval DeleteWorksheet(Apl apl, Aval avRight)
        {

            // Three elements: action name, workbook path and the name of the sheet to delete.
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 3) throw new LengthError($"⎕XL: 3 elements required in right argument");
            string excelPath = avRight.AvalValues[1].GetString();
            string sheetName = avRight.AvalValues[2].GetString();
            return apl.XLTools.DeleteWorksheet(excelPath, sheetName);
        }
        /// <summary>
        /// NumberFormatRanges: This is the function that actually applies number formats to Excel worksheet ranges.
        /// </summary>
        /// <exception cref="DomainError"></exception>
        /// <exception cref="LengthError"></exception>
        /// <exception cref="RankError"></exception>
        public static Aval NumberFormatRanges(Apl apl, Aval avRight)
        {
            // Five elements: action name, path, sheet, a list of ranges and a list of number
            // formats.
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 5) throw new LengthError($"⎕XL: 5 elements required in right argument");
            string excelPath = avRight.AvalValues[1].GetString();
            string sheetName = avRight.AvalValues[2].GetString();
            List<string> ranges = GetStringList(apl, avRight.AvalValues[3]);
            List<string> formats = GetStringList(apl, avRight.AvalValues[4]);
            // Ranges and formats are paired by position, so two ranges need exactly two formats;
            // any other count raises LengthError reporting both counts.
            if (ranges.Count != formats.Count) throw new LengthError($"⎕XL: #ranges: {ranges.Count} ≠ #formats: {formats.Count}");
            return apl.XLTools.NumberFormatRanges(excelPath, sheetName, ranges, formats);
        }
        /// <summary>
        /// Writes APL data into a worksheet. It takes seven elements: action name, path, sheet,
        /// included rows, included columns, a date-time form name and the source array.
        /// </summary>
        public static Aval FromApl(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError("");
            if (avRight.Rank != 1) throw new RankError($"⎕XL: Right argument must be a vector");
            if (avRight.Shape[0] != 7) throw new LengthError($"⎕XL: Seven elements required in right argument");
            string excelPath = avRight.AvalValues[1].GetString();
            string sheetName = avRight.AvalValues[2].GetString();
            // GetInclElts turns elements 3 and 4 into integer arrays of the included rows and
            // columns.
            int[] rows = GetInclElts(apl, avRight.AvalValues[3], "rows");
            int[] columns = GetInclElts(apl, avRight.AvalValues[4], "columns");
            XLDateTimeOpts dateTimeForm = avRight.AvalValues[5].GetString().ToUpper() == XLDateTimeOpts.DateTime.ToString() ?
                XLDateTimeOpts.DateTime : XLDateTimeOpts.Serial;// If not DateTime then default to Serial
            // Pick(6) takes the source array itself, which may have any type or shape; only its
            // element count is checked here.
            Aval source = avRight.Pick(6);
            // Included rows times included columns is the number of cells to fill; for example 3
            // rows and 4 columns need at least 12 source elements, and a source with more elements
            // also passes.
            if (rows.Length * columns.Length > source.Nelm)
                throw new LengthError("⎕XL:Insufficient source APL values for included rows and columns.");
            return apl.XLTools.FromAPL(excelPath, sheetName, rows, columns, dateTimeForm, source);
        }
    }
}
