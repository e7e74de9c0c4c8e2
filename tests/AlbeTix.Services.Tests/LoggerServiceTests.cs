/*
 * Opens logs through LoggerServiceWindows in a random temp folder and checks where each file
 * lands. A name pattern with a leading dot becomes a timestamped file in a subfolder named for the
 * app. A plain name goes straight into the folder.
 */
using BrideTo.Logger.Windows;
using Microsoft.Extensions.Logging;

namespace AlbeTix.Services.Tests;

public class LoggerServiceTests
{
    [Fact]
    public void LogOpenWritesInformationButNotDebugToTheFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var logger = new LoggerServiceWindows().LogOpen("App", dir, ".run*.log", out string file);
        logger.LogDebug("hidden");
        logger.LogInformation("shown");
        // Flushing NLog first makes the file's text complete when it is read.
        NLog.LogManager.Shutdown();
        Assert.Matches(@"^run\d{17}\.log$", Path.GetFileName(file));
        Assert.Equal(Path.Combine(dir, "App"), Path.GetDirectoryName(file));
        Assert.Equal("shown", File.ReadAllText(file));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void LogOpenPutsANameWithoutADotInTheGivenFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        new LoggerServiceWindows().LogOpen("App", dir, "plain.log", out string file);
        NLog.LogManager.Shutdown();
        Assert.Equal(Path.Combine(dir, "plain.log"), file);
    }
}
