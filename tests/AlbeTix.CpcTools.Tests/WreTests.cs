using System.Xml.Linq;
using AlbeTix.Core.Interfaces;
using AlbeTix.WreTools;

namespace AlbeTix.CpcTools.Tests;

public class WreTests
{
    // What ⎕WRE writes for a workspace: a project that references the runtime starter from beside
    // the tool, and a Main that hands the embedded workspace to it with the components to use.
    [Fact]
    public void WreProjectStartsTheRuntimeWithTheWorkspace()
    {
        var wre = new WreObject();
        wre.windowsRuntimeExecutableInfo.ExcludedItems.First(e => e.WreComponent == OptionalComponentWre.RNet).IsSelected = true;
        var project = new XElement("Project");
        wre.AddAssemblyReferences(project);
        wre.AddOptionalComponents(project);
        var hintPaths = project.Descendants("HintPath").Select(h => h.Value).ToList();
        Assert.Contains(Path.Combine(wre.apl64ExePath, "APL64R.dll"), hintPaths);
        Assert.Contains(Path.Combine(wre.apl64ExePath, "AlbeTix.XL.dll"), hintPaths);
        Assert.DoesNotContain(Path.Combine(wre.apl64ExePath, "AlbeTix.RNet.dll"), hintPaths);   // excluded

        var main = wre.GetRuntimeExecutableSourceCode("Pay Roll", "RtStartUpFiles", "RtStartUpFiles.Pay Roll.ws64", "", "RtStartUpFiles.AddnlFilesRuntimeInfo.xml");
        Assert.Contains("namespace Pay_Roll", main);
        Assert.Contains("EndsWith(\"RtStartUpFiles.Pay Roll.ws64\"", main);
        Assert.Contains("(AlbeTix.Core.Interfaces.OptionalComponentWre.RNet, typeof(AlbeTix.Core.Interfaces.Fakes.RNetToolsFake))", main);
        Assert.Contains("(AlbeTix.Core.Interfaces.OptionalComponentWre.Excel, typeof(AlbeTix.XL.XLTools))", main);
        Assert.Contains("APL64R.APL64R.StartApl(guidString, wsContentStream, apl64ConfigStream, addnlFilesInfoStream, \"Pay Roll\", SERNS, excludedComponentsWre)", main);
    }
}
