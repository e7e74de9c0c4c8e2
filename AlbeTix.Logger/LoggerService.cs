using Microsoft.Extensions.Logging;

namespace AlbeTix.Logger;

public static class LoggerService
{
    private static readonly ILoggerFactory loggerFactory = new LoggerFactory();

    /// <summary>
    /// The one factory of the process; the logger services add their providers to it.
    /// </summary>
    public static ILoggerFactory GetLoggerFactory() => loggerFactory;
}
