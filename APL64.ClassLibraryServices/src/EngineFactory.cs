/*
 * Builds a runtime interpreter from a workspace stream and wraps it in an engine. The
 * four-argument CreateAplEngine stores the configuration stream and optional components in fields,
 * then the two-argument form calls StartApl, which reads them. StartApl fills a service registry,
 * creates the interpreter from it and wires in the resolved services. Unless the configuration
 * reports an error, it starts the workspace load on a background task. A non-zero exit code makes
 * CreateAplEngine throw; otherwise the interpreter and the still-running load task are handed to
 * AplCaller.
 */
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.ExternalConfiguration;
using AlbeTix.Logger;
using AlbeTix.Modularity;
using AlbeTix.XL;
using BrideTo.Base;
using BrideTo.Core;
using BrideTo.Data;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using IServiceLocator = AlbeTix.Common.IServiceLocator;
using Microsoft.Extensions.Logging;
using Autofac;

namespace APL64.ClassLibraryServices;

public class EngineFactory
{
    private Apl _apl;
    private AplEngine _aplEngine;
    /// <summary>
    /// Set by LoadWs when the background load starts and passed to AplCaller, which receives it
    /// unfinished.
    /// </summary>
    private Task _loadTask;
    private Stream _apl64ConfigStream;
    private List<(OptionalComponentWre, Type)> _optionalComponents;

    public AplEngine CreateAplEngine(Stream wsContentStream, string runtimeName)
    {
        // The result is -1 after a configuration error or any caught exception, otherwise system
        // option 21 read just after the load starts, so a non-zero option value also ends here.
        int retCode = StartApl(wsContentStream, runtimeName);

        if (retCode != 0)
            throw new ApplicationException("Unable to create application workspace.");

        return new AplEngine(new AplCaller(_apl, _loadTask));
    }

    /// <summary>
    /// The form the generated class libraries call: the configuration stream (may be null) sets the
    /// system state, and each listed type serves its optional component.
    /// </summary>
    public AplEngine CreateAplEngine(Stream wsContentStream, Stream apl64ConfigStream, string runtimeName,
        List<(OptionalComponentWre, Type)> optionalComponents)
    {
        // StartApl reads these fields; calling the two-argument form directly uses whatever an
        // earlier call stored, or null.
        _apl64ConfigStream = apl64ConfigStream;
        _optionalComponents = optionalComponents;
        return CreateAplEngine(wsContentStream, runtimeName);
    }

    /// <summary>
    /// Registers each listed type as the service of its optional component; APL64R's StartApl calls it too.
    /// </summary>
    public static void RegisterOptionalComponents(IServiceRegistry registry, List<(OptionalComponentWre, Type)> optionalComponents)
    {
        // A null list registers nothing. Excel, RNet and Sql map to their own interfaces, and any
        // other component value is registered as ICseTools; SingleInstance gives one shared
        // instance per container.
        foreach (var (component, componentType) in optionalComponents ?? new())
            registry.Register(builder => builder.RegisterType(componentType).As(component switch
            {
                OptionalComponentWre.Excel => typeof(IXLTools),
                OptionalComponentWre.RNet => typeof(IRNetTools),
                OptionalComponentWre.Sql => typeof(ISqlTools),
                _ => typeof(ICseTools),
            }).SingleInstance());
    }

    private int StartApl(Stream wsContentStream, string runtimeName)
    {
        // Stays -1 unless the workspace load is started, so every failure path returns -1.
        int exitCode = -1;

        string productName = "APL64";

        RuntimeExeName = runtimeName;

        ILogger? logger = null;
        ILoggerFactory? loggerFactory = null;

        string logName = "";

        try
        {
            AplMemoryBoundLogger aplLogger = new AplMemoryBoundLogger(false, 20000u);

            // The registry is passed to the bootstrapper, set as the global service locator and
            // later given to the interpreter, so all of them share one set of services.
            ServiceRegistry registry = new();

            FakeResourceLoader resourceLoader = new();
            Bootstrapper bootstrapper = new(aplLogger, registry, resourceLoader, Array.Empty<Type>());
            ServiceLocator.SetInstance(registry);

            bootstrapper.RegisterPreStartUp(new[] { typeof(XLTools).Assembly });

            bootstrapper.RegisterPluginsAndFeatures(null);

            var fakePfDefn = new FakePfDefn();
            var pfDefns = new PfDefns();
            var fakeAplOutputBuffering = new AplOutputBuffering();
            // Without a configuration stream the reader gives the defaults and no error.
            var fakeAplSysState = AplSysStateReader.Read(_apl64ConfigStream, out string cfgErrorMessage);
            var fakeOsInfo = new Fakes.OsInfo();
            var fakeSessionVisibility = new FakeSessionVisibility();

            Fakes.LoggerService fakeLoggerService = new Fakes.LoggerService();

            // Each of these instances is registered directly, so later resolves return these same
            // objects.
            registry.Register<IPfDefn>(fakePfDefn);
            registry.Register<IPfDefns>(pfDefns);
            registry.Register<IAplOutputBuffering>(fakeAplOutputBuffering);
            registry.Register<IAplSysState>(fakeAplSysState);
            registry.Register<IOsInfo>(fakeOsInfo);
            registry.Register<ILoggerService>(fakeLoggerService);
            registry.Register<ISessionVisibility>(fakeSessionVisibility);

            // Registered last, the listed (real or fake) type is the one resolved for its component.
            RegisterOptionalComponents(registry, _optionalComponents);

            var externalConfig = registry.Resolve<IExternalConfiguration>();

            loggerFactory = AlbeTix.Logger.LoggerService.GetLoggerFactory();

            // logName labels the current step, and the inner catch puts it in its error message,
            // so a failure is reported under the last step reached.
            logName = "Logger Factory: ";
            loggerFactory = LoggerFactory.Create(builder =>
            {
                builder
                    .AddFilter("Microsoft", LogLevel.Warning)
                    .AddFilter("System", LogLevel.Warning)
                    .AddEventSourceLogger();
            });

            logger = loggerFactory.CreateLogger("EngineFactory");
            logger.LogInformation("APL64.ClassLibraryServices Starting for "
                + runtimeName);

            logger.LogInformation("APL64.ClassLibraryServices - " +
                runtimeName + " - About to materialize files");

            logName = "APL64 Interpreter Initialization:";

            logger.LogInformation("APL64.ClassLibraryServices - " +
                runtimeName + " - Step: " +
                logName);

            // The interpreter is built from the filled registry, which must therefore be complete
            // before this line.
            _apl = new Apl(registry);

            try
            {
                _apl.ProductName = productName;
                _apl.OnInterpFail += Apl_OnInterpFail;
                _apl.OsInfo = registry.Resolve<IOsInfo>();
                _apl.LoggerService = registry.Resolve<ILoggerService>();
                _apl.XLTools = registry.Resolve<IXLTools>();
                _apl.CseTools = registry.Resolve<ICseTools>();
                _apl.SessionVisibility = registry.Resolve<ISessionVisibility>();
                // The logger must be set before LoadWs, because the background task and
                // Apl_OnInterpFail log through _apl.Logger.
                _apl.Logger = logger;
                // The wrapper keeps a reference back to this interpreter, so its properties always
                // read current state.
                _apl.AplToFiles = new AplToFiles(_apl);
                _apl.IsRunTime = true;
                _apl.cpcInfo.IsCpc = true;

                // A configuration error stops here: the workspace is not loaded and exitCode stays -1.
                if (!String.IsNullOrEmpty(cfgErrorMessage))
                {
                    logger.LogError("Application failed: " +
                        "APL64 Configuration: " +
                        cfgErrorMessage);
                }
                else
                {
                    LoadWs(wsContentStream);

                    // Read as soon as the task starts, so this value doesn't reflect the outcome
                    // of the load; load failures are only logged.
                    exitCode = _apl.SysOpts[21].val;
                }
            }
            catch (Exception ex1)
            {
                logger?.LogError(ex1, "Application failed: " + logName);
            }
        }
        catch (Exception ex)
        {
            // If the failure comes before the logger is created, this logs nothing and exitCode
            // stays -1.
            logger?.LogError(ex, "Fatal application failure");
        }
        finally
        {
            logger?.LogInformation($"APL64R Ending for {runtimeName} - ExitCode: {exitCode}");
            // The factory is kept alive once its logger has been handed to _apl, so messages from
            // the background load and later interpreter failures can still be logged.
            if (_apl == null || _apl.Logger != logger)
                loggerFactory?.Dispose();
        }

        return exitCode;

    }

    public string RuntimeExeName
    {
        get; set;
    }

    /// <summary>
    /// Starts a task is the background to allow the application to accept user interaction
    /// </summary>
    private void LoadWs(Stream wsContentStream)
    {
        // Task.Run returns at once, so StartApl continues while the workspace loads.
        _loadTask = Task.Run(() =>
        {
            try
            {
                // The load result only reaches the log; nothing is passed back to StartApl or the
                // engine.
                LoadStatus loadStatus = _apl.LoadWorkspaceFromStream(wsContentStream, true);

                switch (loadStatus)
                {
                    // These five statuses are logged as errors; any other status passes without a
                    // message.
                    case LoadStatus.Error:
                    case LoadStatus.NamespaceExists:
                    case LoadStatus.NamespaceRequired:
                    case LoadStatus.InterpretedFileError:
                    case LoadStatus.NamespacesNotSupported:
                        _apl.Logger.LogError($"Could not load application start-up workspace. Load status:" +
                            $"{loadStatus}");
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception thrown during the load is caught and logged here, so it never
                // reaches the returned task.
                _apl.Logger.LogError(ex, "Could not load application start-up workspace");
            }
        });
    }

    /// <summary>
    /// Intercept the interpreter on failure to log its error messages
    /// </summary>
    private void Apl_OnInterpFail(string message, string details)
    {
        try
        {
            // The null checks let the handler run before the interpreter or its logger exists, in
            // which case nothing is logged.
            _apl?.Logger?.LogError(message, details);
        }
        catch
        {
            // If logging itself throws, the failure is replaced by a plain exception carrying only
            // the message, and the details are lost.
            throw new Exception(message);
        }
    }
}
