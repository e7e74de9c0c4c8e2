/*
 * Checks that CheckFilePath creates the missing folder and file, and that a second call with
 * shorter text leaves only that text, with no tail of the longer one; the temp root is deleted
 * whatever the outcome.
 */
namespace AlbeTix.Tests;

public class SpecialFolderToolsTests
{
    [Fact]
    public void CheckFilePathCreatesFolderAndFileAndReplacesText()
    {
        var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var file = Path.Combine(root, "sub", "f.txt");
        try
        {
            Assert.True(SpecialFolderTools.Tools.CheckFilePath(file, true, "a longer text"));
            Assert.True(SpecialFolderTools.Tools.CheckFilePath(file, true, "short"));
            Assert.Equal("short", File.ReadAllText(file));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
