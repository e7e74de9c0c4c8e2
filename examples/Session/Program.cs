// A console session for the interpreter: it starts the interpreter as a host program does
// (service registry, bootstrapper, new Apl(registry)), wraps it in SessToApl, prints what the
// session events hand over and runs each line of standard input. It ends at the end of input.
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Modularity;
using Autofac;
using BrideTo.Core;

AplMemoryBoundLogger aplLogger = new(false, 20000u);
ServiceRegistry registry = new();
Bootstrapper bootstrapper = new(aplLogger, registry, new FakeResourceLoader(), Array.Empty<Type>());
ServiceLocator.SetInstance(registry);
bootstrapper.RegisterPreStartUp([typeof(AlbeTix.XL.XLTools).Assembly, typeof(AlbeTix.CpcTools.CpcObject).Assembly, typeof(AlbeTix.WreTools.WreObject).Assembly]);
bootstrapper.RegisterPluginsAndFeatures(null);
// ⎕PF resolves a new definition for each key it sets, and adds it to the list the definitions hold.
registry.Register(builder => builder.RegisterType<FakePfDefn>().As<IPfDefn>());
registry.Register<IPfDefns>(new PfDefns { pfDefnsList = [] });
registry.Register<IAplOutputBuffering>(new AplOutputBuffering());
registry.Register<IAplSysState>(AplSysStateReader.Read((Stream)null, out _));
registry.Register<ISessionVisibility>(new FakeSessionVisibility());
registry.Register<AlbeTix.Logger.ILoggerService>(new APL64.ClassLibraryServices.Fakes.LoggerService());
registry.Register<BrideTo.Base.IOsInfo>(new APL64.ClassLibraryServices.Fakes.OsInfo());
// AlbeTix.Core.Interfaces' XLToolsFake registers itself too: the real ⎕XL engine is registered last, as EngineFactory does.
registry.Register(builder => builder.RegisterType<AlbeTix.XL.XLTools>().As<AlbeTix.Core.Interfaces.IXLTools>().SingleInstance());

Apl apl = new(registry)
{
    ProductName = "APL64",
    LoggerService = registry.Resolve<AlbeTix.Logger.ILoggerService>(),
    SessionVisibility = registry.Resolve<ISessionVisibility>(),
    XLTools = registry.Resolve<AlbeTix.Core.Interfaces.IXLTools>(),
    CseTools = new AlbeTix.Cse.CseTools(),
};
SessToApl session = new(apl);
// An output may hold several lines, split by '\r', "\r\n" or '\n' (as SessToApl.FetchAux reads them).
session.OnOutput += (task, output) =>
{
    foreach (AplOutput o in output)
        Console.WriteLine(o.Text.Replace("\r\n", "\r").Replace('\n', '\r').Replace("\r", Environment.NewLine));
};
session.OnShowMessage += (message, fail) => Console.Error.WriteLine(message);
session.OnSuspend += () => ResumeReason.None;
// ⍞, ⎕, ⎕ASK and ⎕ASKEX ask the host: the answer is the next line of standard input; at its end there is none.
session.OnAsk += (caption, prompt, defaultValue, userNote, selectDefaultResponse) => Console.ReadLine() is string answer ? BrideTo.Data.Aval.MakeChars(answer) : null;
// )OFF: the session may always stop, and stopping ends the program.
session.OnStop += flags =>
{
    if (flags == SessionStopFlags.eDoStop) Environment.Exit(0);
    return true;
};

string line;
while ((line = Console.ReadLine()) != null)
    session.Exec(line);
