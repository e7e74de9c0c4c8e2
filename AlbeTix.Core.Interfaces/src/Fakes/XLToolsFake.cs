/*
 * The catalog's fake for the Excel component, registered as a singleton, so RegistrationSourceLine
 * emits typeof(XLToolsFake) in place of AlbeTix.XL.XLTools when ⎕XL is excluded. The class must
 * implement every IXLTools member with a matching signature to compile. Every method ignores its
 * arguments, calls NonceError.Throw, and then returns null.
 */
using System.Collections.Generic;
using BrideTo.Data;
using AlbeTix.Common;

namespace AlbeTix.Core.Interfaces.Fakes
{
    [RegisterAs(Lifespan.Singleton)]
    public class XLToolsFake : IXLTools
    {
        /// <summary>
        /// Each of the seven hyperlink strings is ignored, so no workbook file is opened or
        /// written.
        /// </summary>
        public Aval AddHyperlink(string wbPath, string wsName, string cellId, string hlAddr, string hlSubAddr, string hlTip, string hlText)
        {
            NonceError.Throw();
            return null;
        }

        public Aval AddWorksheet(string wbPath, string wsName)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The column-or-row selector and the ranges list are not read, so a null or empty list
        /// changes nothing here.
        /// </summary>
        public Aval Autofit(string wbPath, string wsName, string colOrRow, List<string> ranges)
        {
            NonceError.Throw();
            return null;
        }

        public Aval CreateWorkbook(string wbPath)
        {
            NonceError.Throw();
            return null;
        }

        public Aval DeleteWorksheet(string wbPath, string wsName)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The row and column index arrays, the date-time option and the source values are all
        /// ignored, so a null array reaches NonceError.Throw just the same.
        /// </summary>
        public Aval FromAPL(string wbPath, string wsName, int[] inclRows, int[] inclCols, XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues)
        {
            NonceError.Throw();
            return null;
        }

        public Aval FromAPLToRange(string wbPath, string wsName, string range, XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The address and column-name conversions take no workbook path, yet they still call
        /// NonceError.Throw like the file-based members, so no member of this fake gives a result.
        /// </summary>
        public Aval GetA1AddrFromAbsR1C1Addr(int r1, int c1, int io, string wbFmtText)
        {
            NonceError.Throw();
            return null;
        }

        public Aval GetA1ColNameFromColNum(int colNum, int io, string wbFmtText)
        {
            NonceError.Throw();
            return null;
        }

        public Aval GetR1C1AddrFromA1Addr(string a1Addr, int io, string wbFmtText)
        {
            NonceError.Throw();
            return null;
        }

        public Aval GetUsedRange(string wbPath, string wsName, int io, bool ignoreEmptyCells)
        {
            NonceError.Throw();
            return null;
        }

        public Aval GetWorksheetCount(string wbPath)
        {
            NonceError.Throw();
            return null;
        }

        public Aval GetWorksheetNames(string wbPath)
        {
            NonceError.Throw();
            return null;
        }

        public Aval NumberFormatRanges(string wbPath, string wsName, List<string> ranges, List<string> formats)
        {
            NonceError.Throw();
            return null;
        }

        public Aval RemoveHyperlink(string wbPath, string wsName, string cellId)
        {
            NonceError.Throw();
            return null;
        }

        public Aval RenameWorksheet(string workbookPath, string srcWsName, string tgtWsName)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The overwrite flag and both separators are not read, so no CSV file is created or
        /// replaced.
        /// </summary>
        public Aval SaveWorksheetAsCsv(string srcWbPath, string srcWsName, string tgtCsvPath, bool overWrite, string decimalSeparator, string fieldSeparator)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// sortLevelsInfo is a two-dimensional object array that is never read.
        /// </summary>
        public Aval SortSelectedRange(string wbPath, string wsName, string rangeInfo, bool sortIsCaseSensitive, object[,] sortLevelsInfo)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The empty-cell and cell-error values are ignored along with the text and date-time
        /// options.
        /// </summary>
        public Aval ToAPL(string wbPath, string wsName, int[] inclRows, int[] inclCols, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// Same as ToAPL, with a CSV source and two separators, and no worksheet name.
        /// </summary>
        public Aval ToAPLFromCsv(string wbPath, int[] inclRows, int[] inclCols, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue, string decimalSeparator, string fieldSeparator)
        {
            NonceError.Throw();
            return null;
        }

        public Aval ToAPLfromRange(string wbPath, string wsName, string range, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue)
        {
            NonceError.Throw();
            return null;
        }
    }
}
