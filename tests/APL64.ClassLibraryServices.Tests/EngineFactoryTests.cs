/*
 * Builds engines through EngineFactory.CreateAplEngine from in-memory streams that hold no valid
 * workspace. It then checks what the factory leaves behind: the services it registers in
 * ServiceLocator, the config values it applies, the files written through ⎕LOG, and the exception
 * raised by a config of the wrong shape. The last test opens a log through the fake logger service
 * directly.
 */
using System.Text;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Fakes;

namespace APL64.ClassLibraryServices.Tests;

// Runs without a workspace: the load in the background fails and is only logged, so an engine
// comes back; the registry the factory sets up stays in ServiceLocator.
public class EngineFactoryTests
{
    static MemoryStream Text(string s) => new(Encoding.UTF8.GetBytes(s));

    [Fact]
    public void GeneratedFormAppliesConfigAndListedComponents()
    {
        // Listing Excel with XLToolsFake makes the factory register that type for IXLTools, which
        // the assertion below resolves.
        var components = new List<(OptionalComponentWre, Type)> { (OptionalComponentWre.Excel, typeof(XLToolsFake)) };
        var engine = new EngineFactory().CreateAplEngine(Text("not a workspace"),
            Text("<APL64Config><AplSysState><MaxDiscard>5</MaxDiscard></AplSysState></APL64Config>"), "T", components);

        Assert.NotNull(engine);
        Assert.IsType<XLToolsFake>(ServiceLocator.Instance.Resolve<IXLTools>());   // AlbeTix.XL's XLTools otherwise
        Assert.Equal(5u, ServiceLocator.Instance.Resolve<IAplSysState>().MaxDiscard);
    }

    /// <summary>⎕LOG writes through the logger service the factory hands its interpreter; a second log file gets each entry once.</summary>
    [Fact]
    public void LogEntriesAreWrittenToTheLogFile()
    {
        string dir = Directory.CreateTempSubdirectory("apllog").FullName;
        var engine = new EngineFactory().CreateAplEngine(Text("not a workspace"), null, "T", new());
        // The function L sets the log folder to its argument, writes hello to x.log, switches to
        // y.log, and writes again. It returns the '?' query result, which the test reads as the
        // current log file's path.
        engine.CallMethod("⎕FX", engine.FromCs(new[] { "R←L D", "'config' ⎕LOG 'LogFilePath' D",
            "'config' ⎕LOG 'LogFileName' '.x.log'", "⎕LOG 'hello'", "'config' ⎕LOG 'LogFileName' '.y.log'",
            "⎕LOG 'again'", "R←'?' ⎕LOG ''" }));
        string file = engine.CallMethod("L", engine.FromCs(dir)).GetString();
        Assert.StartsWith(dir, file);
        Assert.EndsWith("###\rhello", File.ReadAllText(Path.Combine(Path.GetDirectoryName(file), "x.log")));
        Assert.Matches("^\r###[^#]+###\ragain$", File.ReadAllText(file));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void BadConfigStopsTheStart()
    {
        var e = Assert.Throws<ApplicationException>(() =>
            new EngineFactory().CreateAplEngine(Text("not a workspace"), Text("<Other/>"), "T", new()));
        Assert.Equal("Unable to create application workspace.", e.Message);
    }

    [Fact]
    public void SessionLoggerPutsALogNameWithoutADotInTheGivenFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        new APL64.ClassLibraryServices.Fakes.LoggerService().LogOpen("App", dir, "plain.log", out string file);
        // Shutting NLog down flushes and closes the log target before the path is checked.
        NLog.LogManager.Shutdown();
        Assert.Equal(Path.Combine(dir, "plain.log"), file);
    }
}
