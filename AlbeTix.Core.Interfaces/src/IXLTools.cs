/*
 * Declares workbook and worksheet operations, most keyed by a workbook path and a worksheet name,
 * each returning an Aval. Whole-sheet conversions pick cells with row and column index arrays,
 * while the Range variants take a range string, and the CSV members add decimal and field
 * separators. The address helpers take an index origin and a format text instead of a path. The
 * enums below supply text and date-time conversion options, output types, base target paths and
 * optional components.
 */
using System;
using System.Collections.Generic;
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces;

public interface IXLTools
{
    Aval AddHyperlink(string wbPath, string wsName, string cellId, string hlAddr, string hlSubAddr, string hlTip, string hlText);
    Aval RemoveHyperlink(string wbPath, string wsName, string cellId);
    Aval AddWorksheet(string wbPath, string wsName);
    Aval Autofit(string wbPath, string wsName, string colOrRow, List<string> ranges);
    Aval CreateWorkbook(string wbPath);
    Aval DeleteWorksheet(string wbPath, string wsName);
    /// <summary>
    /// inclRows and inclCols are Int32 arrays of row and column indexes, while xlDateTimeOpt
    /// chooses how date and time values are converted.
    /// </summary>
    Aval FromAPL(String wbPath, String wsName, Int32[] inclRows, Int32[] inclCols, XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues);
    Aval FromAPLToRange(String wbPath, String wsName, String range, XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues);
    /// <summary>
    /// io is passed with each address conversion alongside wbFmtText, so the same call can be made
    /// with either index origin.
    /// </summary>
    Aval GetA1AddrFromAbsR1C1Addr(int r1, int c1, int io, string wbFmtText);
    Aval GetA1ColNameFromColNum(int colNum, int io, string wbFmtText);
    Aval GetR1C1AddrFromA1Addr(string a1Addr, int io, string wbFmtText);
    Aval GetUsedRange(string wbPath, string wsName, int io, bool ignoreEmptyCells);
    Aval GetWorksheetCount(string wbPath);
    Aval GetWorksheetNames(string wbPath);
    Aval NumberFormatRanges(string wbPath, string wsName, List<string> ranges, List<string> formats);
    Aval RenameWorksheet(String workbookPath, String srcWsName, String tgtWsName);
    Aval ToAPL(string wbPath, string wsName, Int32[] inclRows, Int32[] inclCols, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue);
    /// <summary>
    /// Takes no worksheet name, unlike ToAPL, and its separators match those that
    /// SaveWorksheetAsCsv accepts.
    /// </summary>
    Aval ToAPLFromCsv(string wbPath, Int32[] inclRows, Int32[] inclCols, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue, string decimalSeparator, string fieldSeparator);
    Aval ToAPLfromRange(string wbPath, string wsName, string range, XLTextOpts textOpt, XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue);
    Aval SaveWorksheetAsCsv(String srcWbPath, String srcWsName, String tgtCsvPath, Boolean overWrite, String decimalSeparator, String fieldSeparator);
    /// <summary>
    /// sortLevelsInfo is a two-dimensional object array, one row per sort level.
    /// </summary>
    Aval SortSelectedRange(string wbPath, string wsName, string rangeInfo, bool sortIsCaseSensitive, object[,] sortLevelsInfo);
}

public enum XLWookbookFmts
{
    EXCEL8,
    OPENWB
}


/// <summary>
/// The aliases share underlying values, so AplChar equals APLCHAR and a switch cannot list both as
/// separate case labels.
/// </summary>
public enum XLTextOpts
{
    APLCHAR,
    APLSTRING,
    // Other names the parts use; declared after the originals, whose names ToString() keeps giving.
    AplChar = APLCHAR, AplString = APLSTRING
}


/// <summary>
/// DateTime, AplDateTime and APLDATETIME are one value, as are Serial, XlDateTime and XLDATETIME,
/// so comparisons treat them alike.
/// </summary>
public enum XLDateTimeOpts
{
    APLDATETIME,
    XLDATETIME,
    // Other names the parts use (DateTime: APL time stamps become date cells; Serial: numbers stay serials).
    AplDateTime = APLDATETIME, XlDateTime = XLDATETIME, DateTime = APLDATETIME, Serial = XLDATETIME
}

/// <summary>
/// Each member's Description attribute holds display text that can be read through reflection,
/// while ToString still gives the member name.
/// </summary>
public enum WreOutputTypes
{
    [System.ComponentModel.Description("Single Exe File Including All Dependencies")]
    SelfContainedWithAllDependencies,
    [System.ComponentModel.Description("Folder of Files Excluding .Net Runtime")]
    FolderWithoutNetRuntime,
    [System.ComponentModel.Description("Single Exe File Excluding .Net Runtime")]
    SingleFileWithoutNetRuntime
}

/// <summary>
/// The members take values 0 to 5 in order, and None, Base and Root carry no Description attribute.
/// </summary>
public enum RuntimeBaseTargetPaths
{
    [System.ComponentModel.Description("Executable Path")]
    ExecutablePath,
    [System.ComponentModel.Description("User Path")]
    UserPath,
    [System.ComponentModel.Description("Custom Path")]
    CustomPath,
    // The base targets the settings windows start new rows with.
    None,
    Base,
    Root
}

/// <summary>
/// Lists four optional components by name, with values 0 to 3.
/// </summary>
public enum OptionalComponentWre
{
    Excel,
    RNet,
    Sql,
    Cse
}
