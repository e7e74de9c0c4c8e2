using System.IO.Compression;
using System.Reflection;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.CpcTools;
using AlbeTix.Modularity;
using AlbeTix.WreTools;
using Autofac;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.CpcTools.Tests;

// ⎕CPC and ⎕WRE run by an interpreter that a host starts as the session does, with the two tools
// registered; this test's output folder stands for the tool's folder that generated projects
// reference.
public class CpcTests
{
    static (SessToApl session, IServiceRegistry registry) Start()
    {
        var registry = (IServiceRegistry)Activator.CreateInstance(typeof(Bootstrapper).Assembly.GetType("AlbeTix.Modularity.ServiceRegistry"), true);
        Bootstrapper bootstrapper = new(new AplMemoryBoundLogger(false, 20000u), registry, new FakeResourceLoader(), Array.Empty<Type>());
        ServiceLocator.SetInstance(registry);
        bootstrapper.RegisterPreStartUp([typeof(CpcObject).Assembly, typeof(WreObject).Assembly]);
        bootstrapper.RegisterPluginsAndFeatures(null);
        registry.Register(b =>
        {
            b.RegisterInstance(new FakePfDefn()).As<IPfDefn>();
            b.RegisterInstance(new PfDefns()).As<IPfDefns>();
            b.RegisterInstance(new AplOutputBuffering()).As<IAplOutputBuffering>();
            b.RegisterInstance(AplSysStateReader.Read((Stream)null, out _)).As<IAplSysState>();
            b.RegisterInstance(new FakeSessionVisibility()).As<ISessionVisibility>();
        });
        return (new SessToApl(new Apl(registry) { ProductName = "APL64" }), registry);
    }

    static Aval Exec(SessToApl s, string line) => s.ExecRes(line, Who.User, Guid.NewGuid());

    static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), $"cpc-{Guid.NewGuid():N}")).FullName;

    // Saves the workspace that the lines define, creates the component Test.<name> from it with the optional
    // components that keep() leaves in, and returns the folder and the package's extracted folder.
    static (string dir, string pkg) CreateComponent(string name, Func<OptionalExcludedItems, bool> keep, params string[] lines)
    {
        var dir = NewFolder();
        var (s, registry) = Start();
        foreach (var line in lines)
            Exec(s, line);
        Exec(s, $")SAVE {dir}/{name}");
        Exec(s, "'New' ⎕CPC ''");
        foreach (var item in registry.Resolve<ICpcObject>().crossPlatformComponentInfo.ExcludedItems)
            item.IsSelected = !keep(item);
        Exec(s, $"'PropValue' ⎕CPC 'TGTFOLDER' '{dir}'");
        Exec(s, $"'PropValue' ⎕CPC 'COMPCLASSNAME' '{name}'");
        Exec(s, "'PropValue' ⎕CPC 'CONAME' 'Test'");
        var r = Exec(s, "'Create' ⎕CPC ''");
        Assert.True(r.Pick(0).GetInt() == 0, r.Pick(1).GetString());
        ZipFile.ExtractToDirectory(Path.Combine(dir, $"Test.{name}.1.0.0.nupkg"), Path.Combine(dir, "pkg"));
        return (dir, Path.Combine(dir, "pkg"));
    }

    [Fact]
    public void CreatedComponentCallsTheWorkspaceFunction()
    {
        // The optional components' fakes keep the restore small.
        var (dir, pkg) = CreateComponent("Roots", item => false, "⎕FX ':public double[]@R←SqRt double[]@X' 'R←X*0.5'");

        // The component is the package: its lib folder holds the built assembly, and those of ours that EngineFactory
        // loads (this process holds them anyway; a program that references the package has only the package's).
        foreach (var name in typeof(APL64.ClassLibraryServices.EngineFactory).Assembly.GetReferencedAssemblies().Select(n => n.Name).Where(n => n.StartsWith("AlbeTix.") || n.StartsWith("BrideTo.")))
            Assert.True(File.Exists(Path.Combine(pkg, "lib", "net10.0", name + ".dll")), name);
        var type = Assembly.LoadFrom(Path.Combine(pkg, "lib", "net10.0", "Roots.dll")).GetType("Roots.Roots");
        using var component = (IDisposable)Activator.CreateInstance(type);
        Assert.Equal(new[] { 2.0, 3 }, type.GetMethod("SqRt").Invoke(component, [new[] { 4.0, 9 }]));
        Directory.Delete(dir, true);
    }

    // The stand-in that takes the place of the spreadsheet package no registry serves is packed with a component
    // that keeps ⎕XL, with a dependency on the package it works over, and the component reads its workbook through it.
    [Fact]
    public void ComponentWithXlPacksTheSpreadsheetStandInAndReadsAWorkbook()
    {
        var (dir, pkg) = CreateComponent("Sheets", item => item.WreComponent == OptionalComponentWre.Excel,
            "⎕FX ':public double@R←Total string@F' 'r←⎕XL ''FromAplToRange'' F ''Sheet1'' ''A1:B1'' ''AplDateTime'' (1 2⍴1.5 2)' " +
            "'R←+/,2⊃⎕XL ''ToAplFromRange'' F ''Sheet1'' ''A1:B1'' ''AplChar'' ''AplDateTime'' 0 0'");
        var lib = Path.Combine(pkg, "lib", "net10.0");
        Assert.True(File.Exists(Path.Combine(lib, "SpreadsheetGear.dll")));
        Assert.Contains("id=\"NPOI\"", File.ReadAllText(Path.Combine(pkg, "Test.Sheets.nuspec")));   // what the stand-in works over
        var type = Assembly.LoadFrom(Path.Combine(lib, "Sheets.dll")).GetType("Sheets.Sheets");
        using var component = (IDisposable)Activator.CreateInstance(type);
        Assert.Equal(3.5, type.GetMethod("Total").Invoke(component, [Path.Combine(dir, "t.xlsx")]));
        Directory.Delete(dir, true);
    }

    // An unknown property name, base target path or output type is ⎕WRE's own DOMAIN ERROR, naming what it was given.
    [Theory]
    [InlineData("'PropValue' ⎕WRE 'Nope'", "DOMAIN ERROR: ⎕WRE: Action PropValue: Property Name: NOPE")]
    [InlineData("'PropValue' ⎕WRE 'ADDNLAPPFILES' (1 5⍴'x' 0 'Bad' '' 0)", "DOMAIN ERROR: ⎕WRE: Base Target Path: Bad")]
    [InlineData("'PropValue' ⎕WRE 'WREOUTTYPE' 'Nope'", "DOMAIN ERROR: ⎕WRE:PropValue Action: WRE Output Type Nope not")]
    [InlineData("'PropValue' ⎕WRE ⊂'SIGNWRE'", "DOMAIN ERROR")]   // one name, no value: not a pair
    [InlineData("'PropValue' ⎕CPC ,⊂'VERSION'", "DOMAIN ERROR")]
    public void WreNamesItselfForAnUnknownProperty(string line, string expected)
    {
        var (s, _) = Start();
        var e = Assert.ThrowsAny<Exception>(() => Exec(s, line));
        Assert.StartsWith(expected, e.Message);
    }

    // With no additional files the list is an empty 0×5 matrix.
    [Fact]
    public void CpcAddnlAppFilesStartsAsAnEmptyMatrix()
    {
        var (s, _) = Start();
        Exec(s, "'New' ⎕CPC ''");
        Assert.Equal(new[] { 0, 5 }, Exec(s, "⍴'PropValue' ⎕CPC 'ADDNLAPPFILES'").AsInt());
    }
}
