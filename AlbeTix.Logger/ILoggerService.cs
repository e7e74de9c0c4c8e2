using Microsoft.Extensions.Logging;

namespace AlbeTix.Logger;

/// <summary>
/// Opens the loggers behind ⎕LOG: a file log and the operating system's event log.
/// </summary>
public interface ILoggerService
{
    ILogger LogOpen(string applicationName, string logFilePath, string logFilename, out string outLogFilename);

    ILogger CreateEventLogger(string applicationName, int catID);
}
