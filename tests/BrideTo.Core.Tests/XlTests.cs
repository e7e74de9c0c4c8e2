using AlbeTix.Common;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Core.Interfaces;
using AlbeTix.Modularity;
using AlbeTix.XL;
using Autofac;

namespace BrideTo.Core.Tests;

/// <summary>
/// The service locator is process-wide and these tests set it to their registry, so they run alone.
/// </summary>
[CollectionDefinition(nameof(XlTests), DisableParallelization = true)]
public class XlCollection { }

/// <summary>⎕XL run as session lines on workbooks and CSV files in a temp folder.</summary>
[Collection(nameof(XlTests))]
public class XlTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("aplxl").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Starts the interpreter with ⎕XL's engine as APL64.ClassLibraryServices's EngineFactory does: the bootstrapper registers AlbeTix.XL's
    /// assembly, the listed component type is registered last, and apl.XLTools is resolved from the registry.
    /// Runs the lines, '@' standing for the temp folder; gives the first line of each output.
    /// </summary>
    private List<string> Run(params string[] lines)
    {
        var registry = (IServiceRegistry)Activator.CreateInstance(typeof(Bootstrapper).Assembly.GetType("AlbeTix.Modularity.ServiceRegistry")!, true);
        var bootstrapper = new Bootstrapper(new AplMemoryBoundLogger(false), registry, new FakeResourceLoader());
        ServiceLocator.SetInstance(registry);
        bootstrapper.RegisterPreStartUp([typeof(XLTools).Assembly]);
        bootstrapper.RegisterPluginsAndFeatures(null);
        registry.Register(builder => builder.RegisterType(typeof(XLTools)).As(typeof(IXLTools)).SingleInstance());
        var session = new SessToApl(new Apl(registry) { XLTools = registry.Resolve<IXLTools>() });
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text.Split('\r')[0]));
        foreach (string line in lines)
            session.Exec(line.Replace("@", _dir));
        return output;
    }

    [Theory]
    [InlineData("xlsx")]
    [InlineData("xls")]
    public void Workbook_WrittenWithNumberTextAndDate_IsReadBack(string ext)
    {
        List<string> output = Run(
            $"1⊃⎕XL 'FromApl' '@/b.{ext}' 'Data' 1 (1 2 3) 'AplDateTime' (2.5 'text' (2024 2 29 13 45 30))",
            $"1⊃⎕XL 'NumberFormatRanges' '@/b.{ext}' 'Data' (1⍴⊂'C1') (1⍴⊂'yyyy-mm-dd hh:mm:ss')",
            $"r←⎕XL 'ToApl' '@/b.{ext}' 'Data' 1 (1 2 3 4) 'AplChar' 'AplDateTime' ¯1 ¯2",
            "(1⊃r),⍴x←2⊃r", "x[1;1]", "⊃x[1;2]", "⊃x[1;3]", "⊃x[1;4]",
            $"2⊃⎕XL 'WsNames' '@/b.{ext}'");
        Assert.Equal(["1", "1", "1 1 4", "2.5", "text", "2024 2 29 13 45 30 0", "¯1", " Sheet1 Data"], output);
    }

    [Fact]
    public void Range_IsSortedDescendingOnItsSecondColumn()
    {
        List<string> output = Run("r←⎕XL 'FromAplToRange' '@/s.xlsx' 'Sheet1' 'A1:B3' 'AplDateTime' (3 2⍴'b' 2 'c' 3 'a' 1)",
            "1⊃⎕XL 'SortRange' '@/s.xlsx' 'Sheet1' 'A1:B3' 0 (1 2⍴'BD')",
            "r←2⊃⎕XL 'ToAplFromRange' '@/s.xlsx' 'Sheet1' 'A1:B3' 'AplChar' 'AplDateTime' 0 0", "∊r[;1]", "r[;2]");
        Assert.Equal(["1", "cba", "3 2 1"], output);
    }

    /// <summary>'.' and ',' are read through the workbook reader, other separators through the CSV reader.</summary>
    [Theory]
    [InlineData(",")]
    [InlineData(";")]
    public void Sheet_SavedAsCsv_IsReadBack(string sep)
    {
        List<string> output = Run("r←⎕XL 'FromAplToRange' '@/c.xlsx' 'Sheet1' 'A1:B2' 'AplDateTime' (2 2⍴'x' 1.5 'y' 2)",
            $"1⊃⎕XL 'SaveWsAsCsv' '@/c.xlsx' 'Sheet1' '@/c.csv' 1 '.' '{sep}'",
            $"r←⎕XL 'ToAplFromCsv' '@/c.csv' (1 2) (1 2) 'AplChar' 'AplDateTime' 0 0 '.' '{sep}'",
            "(1⊃r),⍴x←2⊃r", "∊x[;1]", "x[;2]");
        Assert.Equal(["1", "1 2 2", "xy", "1.5 2"], output);
        Assert.Equal($"x{sep}1.5", File.ReadLines(Path.Combine(_dir, "c.csv")).First());
    }

    /// <summary>The CSV keeps the sheet's layout: a used range off A1 comes whole, after its blank row and column.</summary>
    [Fact]
    public void Sheet_UsedOffA1_IsSavedWholeAsCsv()
    {
        List<string> output = Run("r←⎕XL 'FromAplToRange' '@/o.xlsx' 'Sheet1' 'B2:D3' 'AplDateTime' (2 3⍴'x' 0.05 1 'y' 2.5 3)",
            "1⊃⎕XL 'SaveWsAsCsv' '@/o.xlsx' 'Sheet1' '@/o.csv' 1 '.' ','");
        Assert.Equal(["1"], output);
        Assert.Equal([",,,", ",x,0.05,1", ",y,2.5,3"], File.ReadAllLines(Path.Combine(_dir, "o.csv")));
    }

    [Theory]
    // a failing job answers 0 and its message
    [InlineData("0 ⎕XL: ToAPL failed: Could not find file", "r←⎕XL 'ToApl' '@/none.xlsx' 'Data' 1 1 'AplChar' 'AplDateTime' 0 0", "(⍕1⊃r),' ',2⊃r")]
    [InlineData("0 ⎕XL: FromAPL failed: DOMAIN ERROR: Individual source APL values", "r←⎕XL 'FromApl' '@/n.xlsx' 'Data' 1 1 'AplDateTime' (1⍴⊂'ab' 'cd')", "(⍕1⊃r),' ',2⊃r")]
    // a wrong right argument stops the line
    [InlineData("LENGTH ERROR: ⎕XL: Nine elements required in right argument.", "⎕XL 'ToApl' '@/b.xlsx' 'Data'")]
    [InlineData("DOMAIN ERROR", "⎕XL 'WsCount'")]
    [InlineData("DOMAIN ERROR: ⎕XL: right argument: Action unknown", "⎕XL 'Nothing' '@/b.xlsx'")]
    public void Xl_ReportsAFailedJobOrAWrongArgument(string expected, params string[] lines)
    {
        Assert.StartsWith(expected, Run(lines)[^1]);
    }
}
