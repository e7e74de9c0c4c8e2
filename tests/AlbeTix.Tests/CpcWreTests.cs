/*
 * Checks three behaviours of the component and executable tools. Saving and loading component info
 * keeps an additional folder and the Cse exclusion but clears the name. The generated component
 * class registers a fake only for the excluded component. Loading a missing executable info file
 * fails and leaves the info in place. Each result is read by position: element 0 is the status, 0
 * on success and -1 for the missing file, and element 1 is a message.
 */
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using AlbeTix.CpcTools;
using AlbeTix.WreTools;

namespace AlbeTix.Tests;

public class CpcWreTests
{
    [Fact]
    public void CpcInfoSavedAndLoadedKeepsAddnlFolderAndExclusionAndClearsSameAsName()
    {
        // A unique temp name per run. The file is deleted as soon as it has been loaded.
        var path = Path.Combine(Path.GetTempPath(), "h13cpc" + Guid.NewGuid().ToString("N") + ".cpci");
        var cpc = new CpcObject();
        var info = cpc.crossPlatformComponentInfo;
        // Set before saving. After loading it is empty, so this name does not come back from the
        // file.
        info.CpcNameNoExt = "Stale";
        info.CseExclusion.IsSelected = true;
        info.AddnlAppFiles.Add(new AddnlAppFile { AddnAppFileSrcPath = "/data", IsFolder = true, RuntimeBaseTargetPath = RuntimeBaseTargetPaths.ExecutablePath });
        Assert.Equal(0, cpc.CpcSave(path).PickInt(0));
        // The object is renewed between save and load, so the values checked are the ones the load
        // sets.
        cpc.CpcNew();

        var res = cpc.CpcLoad(path);
        File.Delete(path);
        Assert.Equal(0, res.PickInt(0));
        var file = Assert.Single(cpc.crossPlatformComponentInfo.AddnlAppFiles);
        Assert.True(file.IsFolder);
        Assert.Equal(RuntimeBaseTargetPaths.ExecutablePath, file.RuntimeBaseTargetPath);
        Assert.True(cpc.crossPlatformComponentInfo.CseExclusion.IsSelected);
        Assert.Equal("", cpc.crossPlatformComponentInfo.CpcNameNoExt);
    }

    [Fact]
    public void GeneratedCpcClassRegistersTheFakeOfAnExcludedComponentOnly()
    {
        var cpc = new CpcObject();
        cpc.crossPlatformComponentInfo.ClassName = "Calc";
        // Only Cse is excluded. In the source, Cse gets its fake type and Excel keeps its real
        // tools type.
        cpc.crossPlatformComponentInfo.CseExclusion.IsSelected = true;

        var src = cpc.GetRuntimeExecutableSourceCode("My Lib", "RtStartUpFiles", "RtStartUpFiles.calc.ws64", "", "RtStartUpFiles.AddnlFilesRuntimeInfo.xml");
        Assert.Contains("namespace My_Lib", src);
        Assert.Contains("optionalComponentsCpc.Add((AlbeTix.Core.Interfaces.OptionalComponentWre.Cse, typeof(AlbeTix.Core.Interfaces.Fakes.CseToolsFake)));", src);
        Assert.Contains("optionalComponentsCpc.Add((AlbeTix.Core.Interfaces.OptionalComponentWre.Excel, typeof(AlbeTix.XL.XLTools)));", src);
        // The empty fourth argument given as the config resource name shows up as a null config
        // resource in the source.
        Assert.Contains("string resourceApl64Config = null;", src);
        Assert.Contains("CreateAplEngine(assembly.GetManifestResourceStream(resourceNameWs64), apl64ConfigStream, \"Calc\", optionalComponentsCpc)", src);
    }

    [Fact]
    public void WreLoadOfAMissingFileReportsFailureAndKeepsTheInfo()
    {
        var wre = new WreObject();
        var before = wre.windowsRuntimeExecutableInfo;

        // This file is never created. The message names it, and the info object is the same one as
        // before the call.
        var res = wre.WreLoad(Path.Combine(Path.GetTempPath(), "h13-no-such.wrei"));
        Assert.Equal(-1, res.PickInt(0));
        Assert.Contains("h13-no-such.wrei", res.Pick(1).GetString());
        Assert.Same(before, wre.windowsRuntimeExecutableInfo);
    }
}
