using Microsoft.Extensions.Logging;

namespace AlbeTix.Logger;

public static class LoggerService
{
    /// <summary>
    /// A new factory for each caller: a logger service adds its provider to it, so each log opened
    /// writes an entry once.
    /// </summary>
    public static ILoggerFactory GetLoggerFactory() => new LoggerFactory();
}
