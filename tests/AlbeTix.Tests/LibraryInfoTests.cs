/*
 * Checks how a library string splits into a number and a path, and that only permanent libraries
 * are written when libraries pass through XML. The parse test sets up a service registry and the
 * service locator before parsing.
 */
using System.Xml.Linq;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.LibraryInfo;
using AlbeTix.Modularity;

namespace AlbeTix.Tests;

public class LibraryInfoTests
{
    /// <summary>
    /// A negative number gives -1 and drops the number. Text with no number gives -1 and keeps all
    /// of it as the path. A null pathcase uppercases the path and trims its trailing space.
    /// </summary>
    [Theory]
    [InlineData("12 /lib/My Lib", true, 12, "/lib/My Lib")]
    [InlineData("-5 X", true, -1, "X")]
    [InlineData("abc def", true, -1, "abc def")]
    [InlineData("3 c:\\my lib ", null, 3, "C:\\MY LIB")]
    public void LibraryStringGivesNumberAndPath(string text, bool? pathcase, int libNo, string path)
    {
        var registry = new ServiceRegistry();
        new Bootstrapper(new AplMemoryBoundLogger(false), registry, new FakeResourceLoader()).RegisterPreStartUp([]);
        ServiceLocator.SetInstance(registry);

        var lib = AplLibrary.GetAplLibraryFromLibraryString(text, pathcase);
        Assert.Equal(libNo, lib.LibraryNo);
        Assert.Equal(path, lib.LibraryPath);
    }

    [Fact]
    public void OnlyPermanentLibrariesAreSaved()
    {
        var libs = new AplLibraries();
        libs.AplLibraryColl.Add(new AplLibrary { LibraryNo = 1, LibraryPath = "/a", LibraryIsTransient = false });
        // LibraryIsTransient is left at its default. Library 2 does not come back, so the default
        // counts as not permanent.
        libs.AplLibraryColl.Add(new AplLibrary { LibraryNo = 2, LibraryPath = "/b" });

        var back = AplLibraries.GetAplLibraries(AplLibraries.SetAplLibraries(new XElement("Root"), libs), null);
        Assert.Equal("/a", back.GetAplLibraryPath(1));
        Assert.False(back.Contains(2));
        // Saving leaves the live collection holding both libraries.
        Assert.Equal(2, libs.AplLibraryColl.Count);
    }
}
