using AlbeTix.Logger;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using NLog;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Targets;
using System.IO;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using LogLevel = NLog.LogLevel;

namespace APL64.ClassLibraryServices.Fakes;

public class LoggerService : ILoggerService
{
    /// <summary>
    /// Start a file based logger
    /// </summary>
    public ILogger LogOpen(string applicationName, string logFilePath, string logFilename,
        out string outLogFilename)
    {
        outLogFilename = logFilePath;

        // Each '*' becomes a UTC timestamp that sorts in time order, for example
        // 20250918203255444.
        if (logFilename.Contains('*'))
        {
            // Replace the '*' with a date/time string in a comparable sort order. For example: 20250918203255444
            logFilename = logFilename.Replace("*", DateTime.UtcNow.ToString("yyyyMMddHHmmssfff"));
        }

        // A leading '.' puts the file in a folder named after the application under logFilePath
        // and drops the dot. An empty logFilename throws here.
        if ("." == logFilename.Substring(0, 1))
        {
            outLogFilename = Path.Combine(logFilePath, applicationName);
       
            logFilename = logFilename.Substring(1);
        }

        // Without a leading '.', outLogFilename is still logFilePath, so the file is put in that
        // folder.
        outLogFilename = Path.Combine(outLogFilename, logFilename);

        // Configure NLog programmatically
        var config = new NLog.Config.LoggingConfiguration();

        var logfile = new FileTarget("logfile")
        {
            FileName = outLogFilename,
            Layout = "${message}",
            DeleteOldFileOnStartup = true,
            LineEnding = LineEndingMode.None
        };

        config.AddRule(
            minLevel: LogLevel.Info,
            maxLevel: LogLevel.Fatal,
            target: logfile,
            loggerNamePattern: "*"   // logs from all MS-compatible loggers
        );

        // This replaces the global NLog configuration, so only the most recently opened log file
        // receives output.
        LogManager.Configuration = config;

        // Create factory that routes Microsoft.Extensions.Logging → NLog
        var factory = AlbeTix.Logger.LoggerService.GetLoggerFactory();
        
        // The provider is added to a factory of its own, so each entry is written once.
        factory.AddProvider(new NLogLoggerProvider());
        
        var appLogger = factory.CreateLogger(applicationName);

        return appLogger; // Pure ILogger, fully compliant
    }

    public ILogger CreateEventLogger(string applicationName, int catID)
    {

        var factory = AlbeTix.Logger.LoggerService.GetLoggerFactory();

        EventLogSettings eventLogSettings = new EventLogSettings
        {
            SourceName = applicationName

        };

        // The event-log provider is added to a factory of its own, apart from the NLog provider.
        factory.AddProvider(new EventLogLoggerProvider(eventLogSettings));
        
        // The category ID is used as the logger category name.
        ILogger logger = factory.CreateLogger(catID.ToString());

        return logger;
    }
}
