/*
 * Checks the package catalog loaded from embedded central-package props and the writer that builds
 * a generated project from it. The props file and an empty targets file are written beside the
 * project, and catalog references carry no versions. User references are injected ahead of the
 * catalog's references. The context files can then be deleted, leaving only the project.
 */
using System.Xml.Linq;
using AlbeTix.Common.Packaging;

namespace AlbeTix.Tests;

public class PackagingTests
{
    [Fact]
    public void DefaultCatalogLoadsFromTheEmbeddedProps()
    {
        var catalog = PackageCatalog.Default;
        Assert.Contains("<ManagePackageVersionsCentrally>true</ManagePackageVersionsCentrally>", catalog.RawXml);
        Assert.True(catalog.Contains("microsoft.codeanalysis.csharp"));
        // A catalog reference carries only the package id; the version stays in the props file.
        Assert.Equal("<PackageReference Include=\"Jint\" />", catalog.Reference("Jint").ToString());
    }

    [Fact]
    public void CpcProjectGetsCatalogReferencesUserPackagesAndContextFiles()
    {
        var dir = Path.Combine(Path.GetTempPath(), "h7cpc" + Guid.NewGuid().ToString("N"));
        var csproj = Path.Combine(dir, "Cpc.csproj");
        var catalog = PackageCatalog.Default;
        GeneratedProjectWriter.WriteCentralPackageManagementContext(dir, catalog);
        new XElement("Project", catalog.ReferenceItemGroup(["Newtonsoft.Json", "Autofac"])).Save(csproj);
        GeneratedProjectWriter.InjectUserPackageReferences(csproj, "<PackageReference Include=\"Jint\" />");

        var text = File.ReadAllText(csproj);
        // The injected user reference has to come before the catalog's references in the written
        // file.
        Assert.True(text.IndexOf("\"Jint\"") < text.IndexOf("\"Newtonsoft.Json\""));
        Assert.DoesNotContain("Version=", text);
        Assert.Equal(catalog.RawXml, File.ReadAllText(Path.Combine(dir, "Directory.Packages.props")));
        Assert.Equal("<Project>\r\n</Project>\r\n", File.ReadAllText(Path.Combine(dir, "Directory.Build.targets")));

        GeneratedProjectWriter.DeleteCentralPackageManagementContext(dir);
        Assert.Equal(["Cpc.csproj"], Directory.GetFiles(dir).Select(Path.GetFileName));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void UncataloguedPackageIdThrows()
    {
        // One unknown id makes the whole item group fail, even when it follows a known id.
        Assert.Throws<KeyNotFoundException>(() => PackageCatalog.Default.ReferenceItemGroup(["Newtonsoft.Json", "No.Such.Package"]));
    }
}
