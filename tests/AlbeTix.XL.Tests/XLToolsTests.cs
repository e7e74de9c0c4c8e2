/*
 * Resolves one IXLTools through the module bootstrapper and runs its workbook, worksheet,
 * hyperlink, address and CSV jobs against files in a temporary folder that Dispose deletes. Ok and
 * Fail unwrap the status pair and assert which branch was taken. Most write jobs create the target
 * workbook or sheet on the fly. Results are checked against known cell values, sheet names and
 * coordinates.
 */
using AlbeTix.Common.Fakes;
using AlbeTix.Core.Interfaces;
using AlbeTix.Modularity;
using BrideTo.Data;

namespace AlbeTix.XL.Tests;

/// <summary>
/// Runs ⎕XL jobs of AlbeTix.XL's XLTools on temporary workbooks; BrideTo.Core.Tests' XlTests run the others through the
/// interpreter. Every job answers (1 result) or (0 'message').
/// </summary>
public class XLToolsTests : IDisposable
{
    /// <summary>
    /// Static, so the registry is built once and shared by every test in the class.
    /// </summary>
    private static readonly IXLTools xl = Resolve();
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets its own folder.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("xl").FullName;

    // As APL64.ClassLibraryServices' EngineFactory does: the bootstrapper registers AlbeTix.XL's assembly and IXLTools comes from the registry
    // (its ServiceRegistry is internal to AlbeTix.Modularity, hence the reflection).
    private static IXLTools Resolve()
    {
        // The true argument lets Activator use a non-public constructor; the ! asserts that
        // GetType found the type.
        var registry = (IServiceRegistry)Activator.CreateInstance(typeof(Bootstrapper).Assembly.GetType("AlbeTix.Modularity.ServiceRegistry")!, true);
        var bootstrapper = new Bootstrapper(new AplMemoryBoundLogger(false), registry, new FakeResourceLoader());
        // The assembly that holds XLTools is registered before the plugin step and before the
        // resolve.
        bootstrapper.RegisterPreStartUp([typeof(XLTools).Assembly]);
        bootstrapper.RegisterPluginsAndFeatures(null);
        return registry.Resolve<IXLTools>();
    }

    public void Dispose() => Directory.Delete(dir, true);

    private string P(string name) => Path.Combine(dir, name);

    private static Aval Ok(Aval r)
    {
        // The message is built only when the status is not 1, since only then is item 1 the error
        // text.
        Assert.True(r.PickInt(0) == 1, r.PickInt(0) == 1 ? "" : r.Pick(1).GetString());
        return r.Pick(1);
    }

    private static string Fail(Aval r)
    {
        Assert.Equal(0, r.PickInt(0));
        // Requires exactly two items and a rank-1 message, so a scalar or matrix message fails the
        // test.
        Assert.Equal(2, r.Nelm);
        Assert.Equal(1, r.Pick(1).Rank);
        return r.Pick(1).GetString();
    }

    private static int[] Ints(Aval a) => Enumerable.Range(0, a.Nelm).Select(a.PickInt).ToArray();

    private static Aval Items(params Aval[] items) => new(items);

    [Fact]
    public void TextAndDateOptionsChooseStringsAndSerialNumbers()
    {
        var wb = P("opts.xlsx");
        // A1 gets a character vector and B1 a three-integer date, which APLDATETIME makes the
        // writer treat as a date.
        Ok(xl.FromAPLToRange(wb, "Sheet1", "A1:B1", XLDateTimeOpts.APLDATETIME, Items(Aval.MakeChars("ab"), new Aval(new[] { 2024, 1, 2 }))));
        Ok(xl.NumberFormatRanges(wb, "Sheet1", ["B1"], ["yyyy-mm-dd"]));

        // APLSTRING returns the text as a string item. XLDATETIME leaves B1 as its serial number,
        // 45293, rather than converting it back.
        var back = Ok(xl.ToAPLfromRange(wb, "Sheet1", "A1:B1", XLTextOpts.APLSTRING, XLDateTimeOpts.XLDATETIME, new Aval(0), new Aval(0)));
        Assert.Equal(DT.String, back.Pick(0).Type);
        Assert.Equal(45293, back.Pick(1).GetDouble());
    }

    [Fact]
    public void WorksheetsAreAddedRenamedCountedAndDeleted()
    {
        var wb = P("sheets.xlsx");
        Ok(xl.CreateWorkbook(wb));
        Ok(xl.AddWorksheet(wb, "Two"));
        Ok(xl.RenameWorksheet(wb, "Two", "Second"));
        var names = Ok(xl.GetWorksheetNames(wb));
        // Names come back in creation order: the default Sheet1, then the renamed sheet.
        Assert.Equal(["Sheet1", "Second"], Enumerable.Range(0, names.Nelm).Select(names.PickString));
        // Worksheet names match without regard to case, so SHEET1 deletes Sheet1 and one sheet
        // remains.
        Ok(xl.DeleteWorksheet(wb, "SHEET1"));
        Assert.Equal(1, Ok(xl.GetWorksheetCount(wb)).PickInt(0));
    }

    [Fact]
    public void MissingFilesAndSheetsAreReportedNotThrown()
    {
        var wb = P("errs.xlsx");
        Ok(xl.CreateWorkbook(wb));
        // Each failure comes back as a status 0 message rather than an exception. SHEET1 clashes
        // with the existing Sheet1 because names are compared without regard to case.
        Assert.Contains("already exists", Fail(xl.CreateWorkbook(wb)));
        Assert.Contains("already exists", Fail(xl.AddWorksheet(wb, "SHEET1")));
        Assert.Contains("Cannot access worksheet", Fail(xl.DeleteWorksheet(wb, "Nope")));
        Assert.Contains("Cannot access worksheet", Fail(xl.RenameWorksheet(wb, "sheet1", "X")));
        Assert.Contains("not found", Fail(xl.ToAPL(wb, "Nope", [0], [0], XLTextOpts.APLCHAR, XLDateTimeOpts.XLDATETIME, new Aval(0), new Aval(0))));
        Assert.Contains("not found", Fail(xl.GetUsedRange(wb, "Nope", 1, false)));
        Assert.Contains("Cannot access", Fail(xl.GetWorksheetCount(P("missing.xlsx"))));
    }

    [Fact]
    public void GetUsedRangeGivesTheCornersInTheCallersIndexOrigin()
    {
        // An .xls workbook with data only in B2:C3.
        var wb = P("used.xls");
        Ok(xl.FromAPLToRange(wb, "U", "B2:C3", XLDateTimeOpts.XLDATETIME, new Aval(new[] { 1, 2, 3, 4 })));
        // In origin 1 the corners are row 2, column 2 and row 3, column 3. In origin 0 every index
        // is one less.
        Assert.Equal([2, 2, 3, 3], Ints(Ok(xl.GetUsedRange(wb, "U", 1, false))));
        Assert.Equal([1, 1, 2, 2], Ints(Ok(xl.GetUsedRange(wb, "U", 0, true))));
    }

    [Fact]
    public void HyperlinksAreAddedAndRemoved()
    {
        var wb = P("links.xlsx");
        Ok(xl.CreateWorkbook(wb));
        Ok(xl.AddHyperlink(wb, "Sheet1", "B2", "https://example.com/", "", "tip", "text"));
        Assert.Equal(1, SpreadsheetGear.Factory.GetWorkbook(wb).Worksheets["Sheet1"].Cells["B2"].Hyperlinks.Count);
        // An empty range argument still removes the link at B2.
        Ok(xl.RemoveHyperlink(wb, "Sheet1", ""));
        Assert.Equal(0, SpreadsheetGear.Factory.GetWorkbook(wb).Worksheets["Sheet1"].Cells["B2"].Hyperlinks.Count);
        Assert.Contains("Cannot access worksheet", Fail(xl.AddHyperlink(wb, "Nope", "B2", "https://example.com/", "", "", "")));
    }

    [Fact]
    public void AutofitCreatesAMissingWorkbookAndSheet()
    {
        // Neither the file nor the sheet exists yet; a count of 2 shows a workbook was created
        // holding Fit and one other sheet.
        Ok(xl.Autofit(P("new.xls"), "Fit", "COLS", ["A1"]));
        Assert.Equal(2, Ok(xl.GetWorksheetCount(P("new.xls"))).PickInt(0));
    }

    [Fact]
    public void AutofitRowsOfABlankEntryFitsTheWholeSheet()
    {
        var wb = P("rows.xlsx");
        Ok(xl.FromAPLToRange(wb, "S", "A3", XLDateTimeOpts.XLDATETIME, Aval.MakeChars("x")));
        // A blank range entry with ROWS is accepted; the test checks only that the job succeeds.
        Ok(xl.Autofit(wb, "S", "ROWS", [""]));
    }

    [Fact]
    public void AddressesConvertBetweenA1AndRowColumnNumbers()
    {
        // Column 27 is AA, so column 28 in origin 1 gives $AB$1. The format name matches in any
        // case.
        Assert.Equal("$AB$1", Ok(xl.GetA1AddrFromAbsR1C1Addr(1, 28, 1, "OPENWB")).GetString());
        // In origin 0, column 2 is the third column, C.
        Assert.Equal("C", Ok(xl.GetA1ColNameFromColNum(2, 0, "openwb")).GetString());
        // $B$3:D10 gives top row 3, left column 2, bottom row 10 and right column 4; the $ markers
        // change nothing.
        Assert.Equal([3, 2, 10, 4], Ints(Ok(xl.GetR1C1AddrFromA1Addr("$B$3:D10", 1, "OPENWB"))));
        Assert.Contains("Check address", Fail(xl.GetR1C1AddrFromA1Addr("A1:B2:C3", 1, "OPENWB")));
    }

    [Fact]
    public void Excel8LimitsApplyOnlyToExcel8AndUnknownFormatsFail()
    {
        // OpenWb accepts row 65537, but Excel8 caps rows at 65536 and columns at 256, so 65537 and
        // 257 fail there.
        Assert.Equal("$A$65537", Ok(xl.GetA1AddrFromAbsR1C1Addr(65537, 1, 1, "OpenWb")).GetString());
        Assert.Contains("Invalid row index", Fail(xl.GetA1AddrFromAbsR1C1Addr(65537, 1, 1, "Excel8")));
        Assert.Contains("Invalid column index", Fail(xl.GetA1ColNameFromColNum(257, 1, "EXCEL8")));
        Assert.Contains("Unrecognized Excel format", Fail(xl.GetA1ColNameFromColNum(1, 1, "XLSB")));
        // Here the out-of-range row throws exactly Exception instead of returning a status 0 pair.
        Assert.Throws<Exception>(() => xl.GetR1C1AddrFromA1Addr("A70000", 1, "EXCEL8"));
    }

    [Fact]
    public void LowerCaseColumnLettersGiveTheSameColumns()
    {
        // ab3 is read like AB3, as a one-cell range whose two corners are both row 3, column 28.
        Assert.Equal([3, 28, 3, 28], Ints(Ok(xl.GetR1C1AddrFromA1Addr("ab3", 1, "OPENWB"))));
    }

    [Fact]
    public void CsvWithOtherSeparatorsKeepsTheTextsCommasAndPeriods()
    {
        var wb = P("sep.xlsx");
        // The texts contain a comma, a period and a semicolon, so the output shows which
        // characters force quoting.
        Ok(xl.FromAPLToRange(wb, "Sheet1", "A1:C1", XLDateTimeOpts.XLDATETIME, Items(Aval.MakeChars("a,b. c"), new Aval(1.5), Aval.MakeChars("x;y"))));
        Ok(xl.SaveWorksheetAsCsv(wb, "Sheet1", P("sep.csv"), true, ",", ";"));
        // With a comma decimal separator and a semicolon field separator, texts holding either one
        // are quoted, and 1.5 is written as 1,5.
        Assert.Equal("\"a,b. c\";1,5;\"x;y\"", File.ReadLines(P("sep.csv")).First());
        var back = Ok(xl.ToAPLFromCsv(P("sep.csv"), [0], [0, 1, 2], XLTextOpts.APLCHAR, XLDateTimeOpts.XLDATETIME, new Aval(0), new Aval(0), ",", ";"));
        Assert.Equal(["a,b. c", "x;y"], new[] { back.Pick(0).GetString(), back.Pick(2).GetString() });
        Assert.Equal(1.5, back.Pick(1).GetDouble());
        // A quoted field holding 1,5 is still read back as the number 1.5 under the same
        // separators.
        File.WriteAllText(P("q.csv"), "\"1,5\";2\r\n");
        Assert.Equal(1.5, Ok(xl.ToAPLFromCsv(P("q.csv"), [0], [0], XLTextOpts.APLCHAR, XLDateTimeOpts.XLDATETIME, new Aval(0), new Aval(0), ",", ";")).Pick(0).GetDouble());
    }
}
