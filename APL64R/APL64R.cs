using AlbeTix.Common;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.Modularity;
using AlbeTix.Modularity.WPF;
using AlbeTix.WinRuntime;
using Autofac;
using BrideTo.Core;
using BrideTo.Logger.Windows;
using BrideTo.OsInfo.Windows;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace APL64R
{
    /// <summary>
    /// Starts the interpreter of a runtime executable: it materializes the embedded additional files,
    /// configures an interpreter from the embedded configuration, registers the optional components
    /// the program was made with, and loads the start-up workspace through the runtime window.
    /// </summary>
    public static class APL64R
    {
        /// <returns>The interpreter's exit code (system option 21), or -1 when it could not start.</returns>
        public static int StartApl(string guid, Stream wsContentStream, Stream apl64ConfigStream, Stream addnlFilesInfoStream,
            string runtimeName, bool showEmbeddedResourceNames, List<(OptionalComponentWre, Type)> optionalComponents)
        {
            var assembly = Assembly.GetEntryAssembly();
            if (showEmbeddedResourceNames)
                MessageBox.Show(string.Join(Environment.NewLine, assembly.GetManifestResourceNames()), runtimeName);

            if (addnlFilesInfoStream != null)
                MaterializeAdditionalFiles(assembly, addnlFilesInfoStream);

            var serviceRegistry = new ServiceRegistry();
            var bootstrapper = new Bootstrapper(new AplMemoryBoundLogger(false), serviceRegistry, new ResourceLoader());
            ServiceLocator.SetInstance(serviceRegistry);
            bootstrapper.RegisterPreStartUp([typeof(OsInfo).Assembly, typeof(LoggerServiceWindows).Assembly]);
            bootstrapper.RegisterPluginsAndFeatures(null);
            // Registered last, the listed (real or fake) type is the one resolved for its component.
            APL64.ClassLibraryServices.EngineFactory.RegisterOptionalComponents(serviceRegistry, optionalComponents);
            serviceRegistry.Register(builder => builder.RegisterType<AlbeTix.SessionConfigOpts.AplSysState>().As<IAplSysState>().SingleInstance());
            var sessionVisibility = new FakeSessionVisibility();
            serviceRegistry.Register<ISessionVisibility>(sessionVisibility);

            var apl = new Apl(serviceRegistry)
            {
                ProductName = runtimeName,
                OsInfo = serviceRegistry.Resolve<BrideTo.Base.IOsInfo>(),
                LoggerService = serviceRegistry.Resolve<AlbeTix.Logger.ILoggerService>(),
                XLTools = serviceRegistry.Resolve<IXLTools>(),
                CseTools = serviceRegistry.Resolve<ICseTools>(),
                SessionVisibility = sessionVisibility,
                IsRunTime = true,
            };
            apl.Logger = apl.LoggerService.LogOpen(runtimeName, Path.GetTempPath(), $"{runtimeName}.log", out _);
            apl.OnInterpFail += (message, details) => MessageBox.Show(message + "\n" + details, runtimeName, MessageBoxButton.OK, MessageBoxImage.Error);

            var args = new AlbeTix.AplCmdLineArgs.AplCmdLineArgs();
            args.ConfigureAplInstance(AppContext.BaseDirectory, out string configError, apl.IsRunTime, apl64ConfigStream);
            if (!string.IsNullOrEmpty(configError))
            {
                MessageBox.Show("Configuration initialization failed:\r\n" + configError, runtimeName, MessageBoxButton.OK, MessageBoxImage.Error);
                return -1;
            }
            ConfigureApl(apl, args);

            // The runtime window loads the workspace and closes; the program then lives until the
            // interpreter stops.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            new AlbeTix.WinSplash.WSplash().ShowWinSplash(apl, args.aplSysState.SplashImagePath, args.aplSysState.SplashImageTop, args.aplSysState.SplashImageCenter);
            var session = new SessToApl(apl);
            session.OnStop += flags =>
            {
                application.Dispatcher.InvokeAsync(application.Shutdown);
                return true;
            };
            application.Run(new WinRuntime
            {
                _Apl = apl,
                aplCmdLineArgs = args,
                aplSessionOptions = args.aplSessionOptions,
                wsContentStream = wsContentStream,
                runtimeExeName = runtimeName,
            });
            return apl.SysOpts[21].val;
        }

        /// <summary>
        /// Hands the settings read from the configuration to the interpreter.
        /// </summary>
        public static void ConfigureApl(Apl apl, AlbeTix.AplCmdLineArgs.AplCmdLineArgs args)
        {
            apl.hostErrorMapsForOs = args.hostErrorMappings.GetHostErrorMaps(HostTypes.Windows);
            apl.aplOutputBuffering = args.aplSessionOptions.aplOutputBuffering;
            apl.aplSysState = args.aplSysState;
            apl.aplLibraries = args.aplLibraries;
            apl.Apl64ConfigPath = args.Apl64ConfigPath;
            apl.AplA32CmdLineArgs = args.BrideTo32CmdLineArgs.ToString();
            apl.CseTools.CseObjectOptions = args.cseObjectOptions;
            apl.CseTools.DefaultCseInstanceOptions = args.cseInstanceOptions;
            apl.SuppressValueTips = args.aplEditorOptions.SuppressValueTips;
            apl.SortLocals = args.aplEditorOptions.FnEdSortLocals;
            apl.WhiteSpaceLocals = args.aplEditorOptions.FnEdWhiteSpaceLocals;
            // UcmdInitialize is cleared after use, so the same system state does not trigger a second initialization.
            apl.InitializeUcmdFiles(args.aplSysState.UcmdInitialize);
            args.aplSysState.UcmdInitialize = false;
            apl.SysOpts[1].val = (int)apl.aplSysState.ComponentFileCommitSync;
        }

        /// <summary>
        /// Writes each file or zipped folder that the info XML lists from the program's resources to its
        /// target: beside the program (ExecutablePath), in the runtime folder (RuntimePath) or at the
        /// path given (CustomPath). An existing file is kept unless Overwrite is true.
        /// </summary>
        private static void MaterializeAdditionalFiles(Assembly assembly, Stream addnlFilesInfoStream)
        {
            var exePath = Path.GetDirectoryName(Environment.ProcessPath);
            foreach (var file in XElement.Load(addnlFilesInfoStream).Descendants("AddnFile"))
            {
                var suffix = file.Element("TargetPathSuffix").Value;
                var targetPath = file.Element("BaseTargetPath").Value switch
                {
                    "ExecutablePath" => Path.Combine(exePath, suffix),
                    "RuntimePath" => Path.Combine(AppContext.BaseDirectory, suffix),
                    _ => suffix,
                };
                if (file.Element("Overwrite").Value.ToUpper() != "TRUE" && File.Exists(targetPath))
                    continue;
                using var resourceStream = assembly.GetManifestResourceStream(file.Element("ResourceName").Value);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
                if (file.Element("IsFolder").Value.ToUpper() == "TRUE")
                    ZipFile.ExtractToDirectory(resourceStream, targetPath, true);
                else
                {
                    using var fileStream = File.Create(targetPath);
                    resourceStream.CopyTo(fileStream);
                }
            }
        }
    }
}
