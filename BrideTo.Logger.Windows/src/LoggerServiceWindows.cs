using AlbeTix.Common;
using AlbeTix.Logger;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Targets;
using NLog;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using LogLevel = NLog.LogLevel;

namespace BrideTo.Logger.Windows;
[RegisterAs(Lifespan.Singleton)]
public class LoggerServiceWindows : ILoggerService
{
  public ILogger CreateEventLogger(
    string applicationName,
    int catID)
  {
    ILoggerFactory loggerFactory = LoggerService.GetLoggerFactory();
    EventLogSettings eventLogSettings = new()
    {
      SourceName = applicationName
    };
    loggerFactory.AddProvider(
      new EventLogLoggerProvider(eventLogSettings));
    // The category name is catID written as decimal text.
    return loggerFactory.CreateLogger(catID.ToString());
  }

  // -------------------------------------------------

  public ILogger LogOpen(
    string applicationName,
    string logFilePath,
    string logFilename,
    out string outLogFilename)
  {
    // An empty logFilename throws at the dot check below.
    outLogFilename = logFilePath;

    // Append a timestamp if the logfile name contains *.
    if (logFilename.Contains('*'))
    {
      // Each * becomes a 17-digit UTC timestamp down to milliseconds.
      logFilename = logFilename.Replace(
        "*",
        DateTime.UtcNow.ToString("yyyyMMddHHmmssfff"));
    }
    // Prepend the applicationName if the logfile begins with a dot.
    if ("." == logFilename[..1])
    {
      outLogFilename = Path.Combine(
        logFilePath,
        applicationName);
      logFilename = logFilename[1..];
    }
    // Without a leading dot, outLogFilename is still logFilePath here, so the file is put in that
    // folder.
    outLogFilename = Path.Combine(outLogFilename, logFilename);
    // Construct the log file.
    LoggingConfiguration configuration = new();
    FileTarget fileTarget = new("logfile")
    {
      FileName = outLogFilename,
      DeleteOldFileOnStartup = true,
      Layout = "${message}",
      LineEnding = LineEndingMode.None,
    };
    // Trace and Debug messages are not written.
    configuration.AddRule(LogLevel.Info, LogLevel.Fatal, fileTarget);
    // This replaces the whole NLog configuration, so a later call redirects output away from this
    // file.
    LogManager.Configuration = configuration;

    // Add an additional logger.
    ILoggerFactory loggerFactory = LoggerService.GetLoggerFactory();
    loggerFactory.AddProvider(new NLogLoggerProvider());
    return loggerFactory.CreateLogger(applicationName);
  }
}
