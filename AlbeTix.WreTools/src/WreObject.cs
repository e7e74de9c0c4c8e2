/*
 * Builds a Windows runtime executable from a workspace file. One settings object
 * (windowsRuntimeExecutableInfo) is created, loaded, saved and compared by the Wre* methods, and
 * CreateWre turns it into a generated C# project in RuntimeExePath. That project embeds the
 * workspace, optional config files and user-chosen extra files as resources, references
 * install-folder assemblies and catalog packages, and contains a generated Main that passes the
 * embedded streams to a startup call. CreateWre then runs dotnet publish, writes its output to log
 * files, reports a status code and message, and deletes the intermediate files. The Aval wrappers
 * return a two-element Aval (status 0 or -1, then message) and catch exceptions rather than throw
 * them.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using AlbeTix.Common;
using AlbeTix.Common.Packaging;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using BrideTo.Data;
using static BrideTo.Data.Aval;

namespace AlbeTix.WreTools
{
  /// <summary>
  /// Each instance holds the settings object, the workspace path and a saved XML snapshot. Both
  /// public property setters raise PropertyChanged, including the assignment made in the
  /// constructor before anyone can subscribe.
  /// </summary>
  [RegisterAs(Lifespan.Hierarchy)]
  public class WreObject : IWreObject, INotifyPropertyChanged
  {
    /// <summary>
    /// Package ids only. Their versions come from _packages when AddBasePackageReferences turns
    /// this list into one ItemGroup, and every generated project gets all of them regardless of
    /// which optional components are excluded.
    /// </summary>
    private static readonly string[] WreBasePackages =
    [
      "Microsoft.CodeAnalysis.CSharp",
      "Microsoft.Extensions.Logging",
      "Microsoft.Extensions.Logging.Console",
      "Microsoft.Extensions.Logging.EventLog",
      "Microsoft.Extensions.Logging.EventSource",
      "Newtonsoft.Json",
      "NLog.Extensions.Logging",
      "System.IO.Ports",
      "System.Management",
      "System.Reactive",
      "zlib.net-mutliplatform",
      "Autofac",
      "MathNet.Numerics",
      "WpfAnimatedGif",
      "Microsoft.AspNetCore.Hosting",
      "Microsoft.AspNetCore.Server.Kestrel",
      "Microsoft.Extensions.Hosting",
      "pythonnet",
      "Jint",
    ];

    /// <summary>
    /// The same catalog resolves base and optional-component package references, and it is passed
    /// to WriteCentralPackageManagementContext after the project file has been written.
    /// </summary>
    private readonly PackageCatalog _packages = PackageCatalog.Default;
    /// <summary>
    /// Consulted only through the three helpers below, each of which passes the current settings
    /// object's ExcludedItems. The constructor, WreNew and WreLoad call AdjustExcludedComponents
    /// after replacing the settings.
    /// </summary>
    private readonly OptionalComponentSelection _selection = new();

    /// <summary>
    /// The AppDomain base directory of the running host. It is the source of the default config
    /// paths, the three core binaries added as Content, and every HintPath in the generated
    /// project.
    /// </summary>
    public string apl64ExePath;
    private string _WreWorkspacePath = string.Empty;
    private IWindowsRuntimeExecutableInfo _windowsRuntimeExecutableInfo;

    /// <summary>
    /// Snapshot taken by SetPriorWreInfoXml. Until the first snapshot, CheckForWreInfoEdit compares
    /// the current XML against an empty string.
    /// </summary>
    private string priorWreInfoXml = string.Empty;

    public WreObject()
    {
      apl64ExePath = AppDomain.CurrentDomain.BaseDirectory;

      // Default paths point at the .adf, .ini and manifest files beside the host executable.
      windowsRuntimeExecutableInfo = new WindowsRuntimeExecutableInfo
      {
        BrideTo32AdfFilePath = Path.Combine(apl64ExePath, "BrideTo32.adf"),
        BrideTo32ConfigFilePath = Path.Combine(apl64ExePath, "BrideTo32.ini"),
        BrideTo32ManifestFilePath = Path.Combine(apl64ExePath, "BrideTo32.exe.Manifest")
      };

      // The ini and manifest paths are blanked when the file is missing, so CreateWre's
      // IsNullOrWhiteSpace checks skip them. The .adf path is kept even when absent; if its
      // include flag is set, the File.Copy in CreateWre throws and the build reports -1 through
      // its catch.
      if (!File.Exists(windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath))
        windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath = string.Empty;

      if (!File.Exists(windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath))
        windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath = string.Empty;

      AdjustExcludedComponents();
    }

    /// <summary>
    /// Keeps the excluded list in sync with the optional-component selection.
    /// </summary>
    private void AdjustExcludedComponents()
      => _selection.Synchronize(windowsRuntimeExecutableInfo.ExcludedItems);

    /// <summary>
    /// True when the component is excluded.
    /// </summary>
    private bool IsExcluded(OptionalComponentWre component)
      => _selection.IsExcluded(windowsRuntimeExecutableInfo.ExcludedItems, component);

    /// <summary>
    /// Optional components included in the WRE.
    /// </summary>
    private IEnumerable<OptionalComponentDescriptor> IncludedOptionalComponents()
      => _selection.Included(windowsRuntimeExecutableInfo.ExcludedItems);

    /// <summary>
    /// The setter raises PropertyChanged even when the value is unchanged. CreateWre copies this
    /// file as the embedded workspace and may derive the executable name from it.
    /// </summary>
    public string WreWorkspacePath { get => _WreWorkspacePath; set { _WreWorkspacePath = value; OnPropertyChanged(nameof(WreWorkspacePath)); } }

    /// <summary>
    /// WreNew and WreLoad replace this object wholesale. CreateWre takes the settings as a
    /// parameter, but IsExcluded, which drives the NuGet step and the generated exclusion list,
    /// always reads this property.
    /// </summary>
    public IWindowsRuntimeExecutableInfo windowsRuntimeExecutableInfo
    {
      get => _windowsRuntimeExecutableInfo; 
      set { _windowsRuntimeExecutableInfo = value; OnPropertyChanged(nameof(windowsRuntimeExecutableInfo)); }
    }

    /// <summary>
    /// Unlike the constructor, this fills in no default .adf, .ini or manifest paths on the fresh
    /// object. AvalValues[0] is 0 on success or -1 on exception, and AvalValues[1] holds the
    /// message.
    /// </summary>
    public Aval WreNew()
    {
      try
      {
        windowsRuntimeExecutableInfo = new WindowsRuntimeExecutableInfo();

        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(0);
        returnVal.AvalValues[1] = MakeChars("New Wre Info successful", demote: true);

        AdjustExcludedComponents();

        return returnVal;
      }
      catch (Exception ex)
      {
        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(-1);
        returnVal.AvalValues[1] = MakeChars(ex.Message, demote: true);
        return returnVal;
      }
    }

    /// <summary>
    /// The property is assigned only after DeSerializeFromXML returns. If reading or deserializing
    /// throws, the previous settings stay in place and -1 is returned.
    /// </summary>
    public Aval WreLoad(string wrteiFilename)
    {
      try
      {
        var xmlStr = File.ReadAllText(wrteiFilename);

        windowsRuntimeExecutableInfo = WindowsRuntimeExecutableInfo.DeSerializeFromXML(xmlStr);

        // This runs after the assignment. If it throws, the loaded object is already current, but
        // the selection has not been resynchronised and -1 is returned.
        windowsRuntimeExecutableInfo.ApplySameAsOptionsAfterLoad();

        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(0);
        returnVal.AvalValues[1] = MakeChars($"Load Wre Info successful from: {wrteiFilename}", demote: true);

        AdjustExcludedComponents();

        return returnVal;
      }
      catch (Exception ex)
      {
        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(-1);
        returnVal.AvalValues[1] = MakeChars(ex.Message, demote: true);
        return returnVal;
      }
    }

    /// <summary>
    /// Wraps CreateWre over the current settings and copies its errCode straight into
    /// AvalValues[0], so -1 can mean a failed publish with no exception reaching here. The tuple's
    /// second item is the log CreateWre chose (errors or info log), or empty if the publish
    /// produced no output or an exception was caught.
    /// </summary>
    public (Aval status, string message) WreCreate()
    {
      var errCode = 0;
      var errMsg = string.Empty;
      var logFilePath = string.Empty;

      try
      {
        var windowsRuntimeExecutableFilePath = windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".exe";

        CreateWre(windowsRuntimeExecutableInfo, out errCode, out errMsg, out logFilePath);

        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(errCode);
        returnVal.AvalValues[1] = MakeChars($"Create WRE result: {errMsg}", demote: true);
        return (returnVal, logFilePath);
      }
      catch (Exception ex)
      {
        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(-1);
        returnVal.AvalValues[1] = MakeChars(ex.Message, demote: true);
        return (returnVal, logFilePath);
      }
    }

    /// <summary>
    /// Waits at most waitForExitMs milliseconds (-1 waits without limit). AvalValues[0] is 0
    /// whenever the process started, whatever its exit code. The exit code appears only in the
    /// message, and only if the process exited in time; otherwise that part is empty and the
    /// process keeps running.
    /// </summary>
    public Aval WreRun(string wrePath, int waitForExitMs, string cmdLineArgs)
    {
      try
      {
        var process = new Process();
        process.StartInfo = new ProcessStartInfo
        {
          FileName = wrePath,
          UseShellExecute = false,
          Arguments = cmdLineArgs,
        };

        process.Start();
        process.EnableRaisingEvents = true;        
        process.WaitForExit(waitForExitMs);

        var exitCode = process.HasExited ? $"Exit code: {process.ExitCode}" : "";

        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(0);
        returnVal.AvalValues[1] = MakeChars($"Ran WRE: {wrePath} with Exit Code: {exitCode}", demote: true);
        return returnVal;
      }
      catch (Exception ex)
      {
        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(-1);
        returnVal.AvalValues[1] = MakeChars(ex.Message, demote: true);
        return returnVal;
      }
    }

    /// <summary>
    /// Serializes through the concrete WindowsRuntimeExecutableInfo type, so a settings object of
    /// another IWindowsRuntimeExecutableInfo implementation makes the cast throw, which is reported
    /// as -1. An existing file is overwritten.
    /// </summary>
    public Aval WreSave(string wrteiFilename)
    {
      try
      {
        var resultStr = WindowsRuntimeExecutableInfo.SerializeToXML((WindowsRuntimeExecutableInfo)windowsRuntimeExecutableInfo);

        File.WriteAllText(wrteiFilename, resultStr);

        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(0);
        returnVal.AvalValues[1] = MakeChars($"Save Wre Info successful to: {wrteiFilename}", demote: true);
        return returnVal;
      }
      catch (Exception ex)
      {
        var returnVal = new Aval(DT.Aval, 2);
        returnVal.AvalValues[0] = new Aval(-1);
        returnVal.AvalValues[1] = MakeChars(ex.Message, demote: true);
        return returnVal;
      }
    }

    /// <summary>
    /// Sets the baseline for CheckForWreInfoEdit. Calling it after a load or save makes later
    /// checks compare against that state. The same cast as WreSave applies here, but it is not
    /// caught.
    /// </summary>
    public void SetPriorWreInfoXml() => priorWreInfoXml = WindowsRuntimeExecutableInfo.SerializeToXML((WindowsRuntimeExecutableInfo)windowsRuntimeExecutableInfo);

    // Returns true if no edits, else false
    public bool CheckForWreInfoEdit() => priorWreInfoXml.Equals(WindowsRuntimeExecutableInfo.SerializeToXML((WindowsRuntimeExecutableInfo)windowsRuntimeExecutableInfo), StringComparison.InvariantCultureIgnoreCase);

    #region create

    /// <summary>
    /// Runs synchronously and writes everything under RuntimeExePath: it clears leftovers, writes
    /// the .csproj, the generated .cs and the startup-files folder, runs dotnet publish, then
    /// deletes the intermediates. Exceptions are caught into errCode -1 and errMsg, and in that
    /// case the remaining steps, including clean-up, are skipped. The passed object may be
    /// modified, since RuntimeExecutableNameNoExt can be overwritten.
    /// </summary>
    public void CreateWre(IWindowsRuntimeExecutableInfo windowsRuntimeExecutableInfo, out int errCode, out string errMsg, out string logFilePath)
    {
      errCode = 0;
      errMsg = string.Empty;
      logFilePath = string.Empty;
      // Set only when the Cse component is excluded and a NuGet list was given, so that a note is
      // appended to errMsg after publishing.
      var excludedWreSpecified = false;
      // Both single-file modes bundle into one exe. Only SelfContainedWithAllDependencies also sets
      // PublishSelfContained.
      var singleFileOutput = windowsRuntimeExecutableInfo.WreOutputType == WreOutputTypes.SingleFileWithoutNetRuntime ||
                             windowsRuntimeExecutableInfo.WreOutputType == WreOutputTypes.SelfContainedWithAllDependencies;
      // For any other output type both flags are false: PublishDir is the Publish subfolder, the
      // output is not single-file, and it is not self-contained.
      var selectContainedOutput = windowsRuntimeExecutableInfo.WreOutputType == WreOutputTypes.SelfContainedWithAllDependencies;

      try
      {
        // Overwrites the stored name on the passed object. For example, a workspace path
        // C:\work\Payroll.ws gives the name Payroll, which then drives every derived path below.
        if (windowsRuntimeExecutableInfo.RuntimeExecutableNameSameAsWs)
        {
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt = Path.GetFileNameWithoutExtension(WreWorkspacePath);
        }

        var runtimeExecutableFileName = windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".exe";
        var csPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".cs");
        var pdbPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".pdb");
        var vsPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, ".vs");
        var binPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, "bin");
        var objPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, "obj");
        var csProjPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".csproj");
        var publishPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, "Publish");
        // The folder is created before the deletes that follow, because File.Delete ignores a
        // missing file but throws for a missing directory.
        Directory.CreateDirectory(windowsRuntimeExecutableInfo.RuntimeExePath);
        // Removes outputs of a previous run, including the Publish folder, so nothing stale is
        // compiled, embedded or mixed into the new output.
        DeleteRuntimeSourceFiles(csPath, pdbPath, csProjPath, vsPath, binPath, objPath, publishPath);

        // Folder under RuntimeExePath that holds every embedded input. It is also the middle
        // segment of each resource name, so it must match the names passed to
        // GetRuntimeExecutableSourceCode.
        var runtimeStartUpFiles = "RtStartUpFiles";

        // The first group fixes a Release x64 Windows build, and PublishDir also goes on the
        // command line later. EnableDefaultCompileItems is false so that only the generated .cs,
        // added explicitly as a Compile item, is compiled, not any other .cs file sitting in
        // RuntimeExePath.
        var projXElt = new XElement("Project",
          new XAttribute("Sdk", "Microsoft.NET.Sdk"),
          new XElement("PropertyGroup",
            new XElement("Configuration", "Release"),
            new XElement("Platform", "x64"),
            new XElement("PublishDir", singleFileOutput ? windowsRuntimeExecutableInfo.RuntimeExePath : publishPath),
            new XElement("PublishProtocol", "FileSystem"),
            new XElement("TargetFramework", "net10.0-windows10.0.26100.0"),
            new XElement("RuntimeIdentifier", "win-x64"),
            new XElement("PublishSelfContained", selectContainedOutput ? "true" : "false"),
            new XElement("PublishSingleFile", singleFileOutput ? "true" : "false"),
            new XElement("IncludeNativeLibrariesForSelfExtract", "true"),
            new XElement("IncludeAllContentForSelfExtract", "true"),
            new XElement("PublishReadyToRun", "false"),
            new XElement("PublishTrimmed", "false"),
            new XElement("EnableDefaultCompileItems", "false")),
          new XElement("PropertyGroup",
            new XElement("IgnoreVersionUpdate", "True"),
            new XElement("OutputType", "WinExe"),
            new XElement("UseWPF", "true"),
            new XElement("UseWindowsForms", "true")));

        // Each metadata setting below gets its own PropertyGroup and is added only when non-empty,
        // so MSBuild defaults apply to anything left blank.
        AddBasePackageReferences(projXElt);
        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.FileDescription))
          projXElt.Add(new XElement("PropertyGroup", new XElement("AssemblyTitle", windowsRuntimeExecutableInfo.FileDescription)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.ProductName))
          projXElt.Add(new XElement("PropertyGroup", new XElement("Product", windowsRuntimeExecutableInfo.ProductName)));

        projXElt.Add(new XElement("PropertyGroup", new XElement("Copyright", windowsRuntimeExecutableInfo.Copyright + " - Portions © BrideTo, LLC & AlbeTix, LLC")));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.FileVersion))
          projXElt.Add(new XElement("PropertyGroup", new XElement("FileVersion", windowsRuntimeExecutableInfo.FileVersion)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.Version))
          projXElt.Add(new XElement("PropertyGroup", new XElement("Version", windowsRuntimeExecutableInfo.Version)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.CompanyName))
          projXElt.Add(new XElement("PropertyGroup", new XElement("Company", windowsRuntimeExecutableInfo.CompanyName)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.AppDescription))
          projXElt.Add(new XElement("PropertyGroup", new XElement("Description", windowsRuntimeExecutableInfo.AppDescription)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.AssemblyVersion))
          projXElt.Add(new XElement("PropertyGroup", new XElement("AssemblyVersion", windowsRuntimeExecutableInfo.AssemblyVersion)));

        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.NeutralLanguage))
          projXElt.Add(new XElement("PropertyGroup", new XElement("NeutralLanguage", windowsRuntimeExecutableInfo.NeutralLanguage)));

        // AppDescription and Description both set the MSBuild Description property. When both are
        // present, this later definition is the one MSBuild keeps.
        if (!string.IsNullOrEmpty(windowsRuntimeExecutableInfo.Description))
          projXElt.Add(new XElement("PropertyGroup", new XElement("Description", windowsRuntimeExecutableInfo.Description)));

        // The fixed install-folder assemblies go first, then the assemblies and packages of each
        // included optional component.
        AddAssemblyReferences(projXElt);
        AddOptionalComponents(projXElt);

        // Recreated empty so that files from earlier builds are not embedded again.
        if (Directory.Exists(Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, runtimeStartUpFiles)))
        {
          Directory.Delete(Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, runtimeStartUpFiles), true);
        }
        var startUpFilesPath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, runtimeStartUpFiles);
        Directory.CreateDirectory(startUpFilesPath);

        //APL64 core binaries
        projXElt.Add(new XElement("ItemGroup", new XElement("Content", new XAttribute("Include", Path.Combine(apl64ExePath, "BrideTo32.exe")), new XElement("CopyToOutputDirectory", "Always"))));
        // These binaries are Content items with CopyToOutputDirectory Always, so they are copied
        // into the output rather than embedded as resources.
        projXElt.Add(new XElement("ItemGroup", new XElement("Content", new XAttribute("Include", Path.Combine(apl64ExePath, "BrideTo.X64.dll")), new XElement("CopyToOutputDirectory", "Always"))));
        projXElt.Add(new XElement("ItemGroup", new XElement("Content", new XAttribute("Include", Path.Combine(apl64ExePath, "Ijwhost.dll")), new XElement("CopyToOutputDirectory", "Always"))));

        // Same expression as in GetRuntimeExecutableSourceCode, and it prefixes every ResourceName
        // in the AddnFile entries. It also becomes an XML element name, so a value that is not a
        // valid XML name makes the XElement constructor throw into the catch.
        var newNamespace = windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt.Trim().Replace(" ", "_");
        // The root element, named after the executable, collects one AddnFile entry per file to be
        // provisioned; its text content is a fixed label.
        var addnlFilesRuntimeInfo = new XElement(newNamespace, "Application-specific Files Information");

        // Workspace
        string destinationFilePath;
        // The workspace is always embedded under its own file name. An empty or missing
        // WreWorkspacePath makes File.Copy throw, and the build ends in the catch.
        destinationFilePath = Path.Combine(startUpFilesPath, Path.GetFileName(WreWorkspacePath));
        File.Copy(WreWorkspacePath, destinationFilePath, overwrite: true);
        projXElt.Add(
          new XElement("ItemGroup",
            new XElement("EmbeddedResource",
              new XAttribute("Include", destinationFilePath))));

        //APL64 XML config file
        var apl64ConfigResourceName = string.Empty;
        // The config file gets no AddnFile entry because it reaches the startup call as a stream.
        // When it is not included, apl64ConfigResourceName stays empty and that empty name goes to
        // the generated lookup.
        if (windowsRuntimeExecutableInfo.IncludeAPL64XmlFile && !string.IsNullOrEmpty(windowsRuntimeExecutableInfo.APL64ConfigFilePath))
        {
          destinationFilePath = Path.Combine(startUpFilesPath, Path.GetFileName(windowsRuntimeExecutableInfo.APL64ConfigFilePath));
          File.Copy(windowsRuntimeExecutableInfo.APL64ConfigFilePath, destinationFilePath, overwrite: true);
          projXElt.Add(
            new XElement("ItemGroup",
              new XElement("EmbeddedResource",
                new XAttribute("Include", destinationFilePath))));
          // The name has no namespace prefix, for example RtStartUpFiles.settings.xml. The
          // workspace and info-file names passed to the generator are built the same way.
          apl64ConfigResourceName = runtimeStartUpFiles + "." + Path.GetFileName(windowsRuntimeExecutableInfo.APL64ConfigFilePath);
        }

        //ADF
        if (windowsRuntimeExecutableInfo.IncludeBrideTo32Adf && !string.IsNullOrWhiteSpace(windowsRuntimeExecutableInfo.BrideTo32AdfFilePath))
        {
          // Stored under a fixed name whatever the source file is called, so its AddnFile entry
          // can use constants.
          destinationFilePath = Path.Combine(startUpFilesPath, @"BrideTo32.adf");
          File.Copy(windowsRuntimeExecutableInfo.BrideTo32AdfFilePath, destinationFilePath, overwrite: true);
          projXElt.Add(
            new XElement("ItemGroup",
              new XElement("EmbeddedResource",
                new XAttribute("Include", destinationFilePath))));
          // The ResourceName is namespace, folder and file name. For an executable named My App,
          // this gives My_App.RtStartUpFiles.BrideTo32.adf.
          addnlFilesRuntimeInfo.Add(new XElement("AddnFile",
            new XElement("ResourceName", newNamespace + ".RtStartUpFiles." + @"BrideTo32.adf"),
            new XElement("BaseTargetPath", "RuntimePath"),
            new XElement("TargetPathSuffix", @"BrideTo32.adf"),
            new XElement("Overwrite", "true"),
            new XElement("BrideTo32ConfigType", "false"),
            new XElement("IsFolder", "false")));
        }

        //BrideTo32 config ini
        if (windowsRuntimeExecutableInfo.IncludeBrideTo32Ini && !string.IsNullOrWhiteSpace(windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath))
        {
          // Like the .adf, the ini is provisioned to RuntimePath under its fixed file name with
          // Overwrite true.
          destinationFilePath = Path.Combine(startUpFilesPath, @"BrideTo32.ini");
          File.Copy(windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath, destinationFilePath, overwrite: true);
          projXElt.Add(
            new XElement("ItemGroup",
              new XElement("EmbeddedResource",
                new XAttribute("Include", destinationFilePath))));
          // Only the ini entry is marked with BrideTo32ConfigType true.
          addnlFilesRuntimeInfo.Add(new XElement("AddnFile",
            new XElement("ResourceName", newNamespace + ".RtStartUpFiles." + @"BrideTo32.ini"),
            new XElement("BaseTargetPath", "RuntimePath"),
            new XElement("TargetPathSuffix", @"BrideTo32.ini"),
            new XElement("Overwrite", "true"),
            new XElement("BrideTo32ConfigType", "true"),
            new XElement("IsFolder", "false")));
        }

        //BrideTo32 config manifest
        if (windowsRuntimeExecutableInfo.IncludeBrideTo32Manifest && !string.IsNullOrWhiteSpace(windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath))
        {
          // Stored and provisioned as "manifest" in lower case, while the constructor's default
          // source path ends in "Manifest".
          destinationFilePath = Path.Combine(startUpFilesPath, @"BrideTo32.exe.manifest");
          File.Copy(windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath, destinationFilePath, overwrite: true);
          projXElt.Add(
            new XElement("ItemGroup",
              new XElement("EmbeddedResource",
                new XAttribute("Include", destinationFilePath))));
          addnlFilesRuntimeInfo.Add(new XElement("AddnFile",
            new XElement("ResourceName", newNamespace + ".RtStartUpFiles." + @"BrideTo32.exe.manifest"),
            new XElement("BaseTargetPath", "RuntimePath"),
            new XElement("TargetPathSuffix", @"BrideTo32.exe.manifest"),
            new XElement("Overwrite", "true"),
            new XElement("BrideTo32ConfigType", "false"),
            new XElement("IsFolder", "false")));
        }

        // Entries with an empty source path are skipped silently. The rest are stored under
        // GUID-based names so two sources with the same file name never collide. The real
        // destination comes only from RuntimeBaseTargetPath and AddnAppFileTargetPath.
        foreach (var addnlFile in windowsRuntimeExecutableInfo.AddnlAppFiles)
        {
          if (!string.IsNullOrEmpty(addnlFile.AddnAppFileSrcPath))
          {
            if (addnlFile.IsFolder)
            {
              var folderToZip = addnlFile.AddnAppFileSrcPath;
              // For example, GUID 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
              // 3F2504E0_4F89_11D3_9A0C_0305E82C3301.zip.
              var zipFile = Guid.NewGuid().ToString().ToUpper().Replace(@"-", @"_") + ".zip";
              // With includeBaseDirectory true, the folder itself is the top entry of the archive,
              // so its contents sit one level down. The entry is flagged IsFolder true.
              ZipFile.CreateFromDirectory(folderToZip, Path.Combine(startUpFilesPath, zipFile), CompressionLevel.SmallestSize, true);
              projXElt.Add(
                new XElement("ItemGroup",
                  new XElement("EmbeddedResource",
                    new XAttribute("Include", Path.Combine(startUpFilesPath, zipFile)))));
              addnlFilesRuntimeInfo.Add(new XElement("AddnFile",
                new XElement("ResourceName", newNamespace + ".RtStartUpFiles." + zipFile),
                new XElement("BaseTargetPath", addnlFile.RuntimeBaseTargetPath),
                new XElement("TargetPathSuffix", addnlFile.AddnAppFileTargetPath),
                new XElement("Overwrite", addnlFile.AddnAppFileOverwrite ? "true" : "false"),
                new XElement("BrideTo32ConfigType", "false"),
                new XElement("IsFolder", addnlFile.IsFolder ? "true" : "false")));
            }
            else
            {
              // Stored with a ".addnlFile" extension, and the source file's own name is not kept
              // in the entry.
              var originalFile = Guid.NewGuid().ToString().ToUpper().Replace(@"-", @"_") + ".addnlFile";
              destinationFilePath = Path.Combine(startUpFilesPath, Path.GetFileName(originalFile));
              File.Copy(addnlFile.AddnAppFileSrcPath, destinationFilePath, overwrite: true);
              projXElt.Add(
                new XElement("ItemGroup",
                  new XElement("EmbeddedResource",
                    new XAttribute("Include", destinationFilePath))));
              addnlFilesRuntimeInfo.Add(new XElement("AddnFile",
                new XElement("ResourceName", newNamespace + ".RtStartUpFiles." + Path.GetFileName(originalFile)),
                new XElement("BaseTargetPath", addnlFile.RuntimeBaseTargetPath),
                new XElement("TargetPathSuffix", addnlFile.AddnAppFileTargetPath),
                new XElement("Overwrite", addnlFile.AddnAppFileOverwrite ? "true" : "false"),
                new XElement("BrideTo32ConfigType", "false"),
                new XElement("IsFolder", addnlFile.IsFolder ? "true" : "false")));
            }
          }
        }

        // Application icon for the executable
        var localAppIconFilePath = string.Empty;
        if (!string.IsNullOrWhiteSpace(windowsRuntimeExecutableInfo.AppIconSourcePath))
        {
          // copy file local, so it can be used in publishing folder selected
          localAppIconFilePath = Path.Combine(Path.GetDirectoryName(csProjPath), Path.GetFileName(windowsRuntimeExecutableInfo.AppIconSourcePath));
          // If a file with that name already sits beside the project, it is used as is. The path
          // is then cleared so the final clean-up does not delete that pre-existing file. In both
          // cases ApplicationIcon gives only the file name, which is resolved relative to the
          // project folder.
          if (!File.Exists(localAppIconFilePath))
            File.Copy(windowsRuntimeExecutableInfo.AppIconSourcePath, localAppIconFilePath, overwrite: true);
          else
            localAppIconFilePath = string.Empty;
          projXElt.Add(
            new XElement("PropertyGroup",
              new XElement("ApplicationIcon", Path.GetFileName(windowsRuntimeExecutableInfo.AppIconSourcePath))));
        }

        #region XML

        // Every sign target has the condition $(SignCommand) != '', so it does nothing unless
        // SignWre adds SignCommand to the publish command line. The first target signs the
        // compiled assembly in the intermediate folder before it is copied anywhere.
        var addnlFilesInfoFilePath = Path.Combine(startUpFilesPath, "AddnlFilesRuntimeInfo.xml");

        // Create a custom target to sign the output using the sign command
        projXElt.Add(new XElement("Target",
          new XAttribute("Name", "SignOutput"),
          new XAttribute("BeforeTargets", "GetCopyToOutputDirectoryItems"),
          new XAttribute("Condition", "$(SignCommand) != ''"),
          new XElement("ItemGroup",
            new XElement("FileToSign", new XAttribute("Include", "$(IntermediateOutputPath)$(TargetFileName)"))
          ),
          new XElement("Message",
            new XAttribute("Importance", "High"),
            new XAttribute("Text", "Signing %(FileToSign.Identity)")
          ),
          new XElement("Exec",
            new XAttribute("Command", "$(SignCommand) \"%(FileToSign.Identity)\"")
          )
        ));

        // Create a custom target to sign the publish (single file) output
        if (selectContainedOutput || singleFileOutput)
        {
          // Single-file output is signed as one exe in PublishDir after Publish. The folder-output
          // branch signs both the exe and the dll named after TargetName.
          projXElt.Add(new XElement("Target",
              new XAttribute("Name", "SignSingleFileOutput"),
              new XAttribute("AfterTargets", "Publish"),
              new XAttribute("Condition", "$(SignCommand) != ''"),
              new XElement("Message",
                new XAttribute("Importance", "High"),
                new XAttribute("Text", "Signing $(PublishDir)\\$(TargetName).exe")
              ),
              new XElement("Exec",
                new XAttribute("Command", "$(SignCommand) \"$(PublishDir)\\$(TargetName).exe\"")
              )
            )
          );
        }
        else
          projXElt.Add(new XElement("Target",
              new XAttribute("Name", "SignFolderOutput"),
              new XAttribute("AfterTargets", "Publish"),
              new XAttribute("Condition", "$(SignCommand) != ''"),
              new XElement("Message",
                new XAttribute("Importance", "High"),
                new XAttribute("Text", "Signing $(PublishDir)\\$(TargetName)")
              ),
              new XElement("Exec",
                new XAttribute("Command", "$(SignCommand) \"$(PublishDir)\\$(TargetName).exe\"")
              ),
              new XElement("Exec",
                new XAttribute("Command", "$(SignCommand) \"$(PublishDir)\\$(TargetName).dll\"")
              )
            )
          );

        // Create the XML file with the destination paths where addnl files should be provisioned
        if (File.Exists(addnlFilesInfoFilePath))
          File.Delete(addnlFilesInfoFilePath);
        // Round-tripped through XmlDocument only to save it. The file is embedded as a resource
        // and deleted in the clean-up, so it exists only while publishing.
        var xdoc = new XmlDocument();
        xdoc.LoadXml(addnlFilesRuntimeInfo.ToString(SaveOptions.OmitDuplicateNamespaces));
        xdoc.Save(addnlFilesInfoFilePath);

        //add filesinfo to embedded resources
        projXElt.Add(
          new XElement("ItemGroup",
            new XElement("EmbeddedResource",
              new XAttribute("Include", addnlFilesInfoFilePath))));

        #endregion

        #region Project

        // Write out the Runtime Executable Source Code file.
        var runtimeSourceCode = GetRuntimeExecutableSourceCode(windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt, runtimeStartUpFiles, runtimeStartUpFiles + @"." + Path.GetFileName(WreWorkspacePath), apl64ConfigResourceName, runtimeStartUpFiles + @"." + @"AddnlFilesRuntimeInfo.xml");
        // Written beside the .csproj and included by file name only, which resolves relative to
        // the project folder.
        File.WriteAllText(csPath, runtimeSourceCode);
        projXElt.Add(
          new XElement("ItemGroup",
            new XElement("Compile", 
              new XAttribute("Include", Path.GetFileName(csPath)))));

        //write project xml file
        var xDocProject = new XmlDocument();
        xDocProject.LoadXml(projXElt.ToString(SaveOptions.OmitDuplicateNamespaces));
        // The project file must exist before the NuGet step that follows, which edits csProjPath
        // in place and adds the central package management context in the same folder.
        xDocProject.Save(csProjPath);

        #endregion

        #region NuGet Packages

        // When ⎕CSE is excluded, the user's NuGet list is not written into the project. The flag
        // only records that a non-empty list was dropped, so the result message can say so.
        if (IsExcluded(OptionalComponentWre.Cse))
          excludedWreSpecified = !string.IsNullOrWhiteSpace(windowsRuntimeExecutableInfo.NuGetPackages);
        else
          GeneratedProjectWriter.InjectUserPackageReferences(csProjPath, windowsRuntimeExecutableInfo.NuGetPackages);

        // Pin package versions via central package management.
        GeneratedProjectWriter.WriteCentralPackageManagementContext(windowsRuntimeExecutableInfo.RuntimeExePath, _packages);

        #endregion

        #region Publish

        // Delete prior executable load in target directory if any
        File.Delete(Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath, runtimeExecutableFileName));

        //Delete err/msg files
        var errFile = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + @".Errors.log");
        // Logs are named <name>.Errors.log and <name>.Info.log. Both are deleted first so a log
        // from an earlier run is never reported as this run's.
        var msgFile = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
          windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + @".Info.log");
        File.Delete(errFile);
        File.Delete(msgFile);

        // Example for folder output with signing: publish "D:\out\Payroll.csproj"
        // -p:PublishDir="D:\out\Publish";SignCommand="<cmd>". The sign command joins the same -p
        // switch as a second semicolon-separated property.
        var publishParmStr = " publish \"" + csProjPath + "\"";

        if (singleFileOutput)
          publishParmStr = publishParmStr + " -p:PublishDir=\"" + windowsRuntimeExecutableInfo.RuntimeExePath + "\"";
        else
          publishParmStr = publishParmStr + " -p:PublishDir=\"" + publishPath + "\"";

        if (windowsRuntimeExecutableInfo.SignWre)
          publishParmStr = publishParmStr + ";SignCommand=\"" + windowsRuntimeExecutableInfo.SignCommand + "\"";

        var runResult = DotnetCli.Run(publishParmStr);
        // If the run writes nothing to either stream, neither branch below runs: errCode stays 0
        // and errMsg empty.
        var publishHasErrors = false;

        // Any stderr text counts as failure, and stdout is then not saved to a log.
        if (runResult.HasErrorOutput)
        {
          publishHasErrors = true;
          File.WriteAllText(errFile, runResult.StandardError);
          errCode = -1;
          errMsg = @"Errors occured during the publish process" + "\nError log file: " + errFile;
          logFilePath = errFile;
        }
        else if (runResult.StandardOutput.Length > 0)
        {
          // Any case-insensitive occurrence of ERROR anywhere in stdout marks the publish failed
          // and sets errCode -1. WARNING appends " with warnings" to the status word.
          var resultOutput = runResult.StandardOutput;
          File.WriteAllText(msgFile, resultOutput);
          publishHasErrors = publishHasErrors || resultOutput.Contains("ERROR", StringComparison.InvariantCultureIgnoreCase);
          var successMsg = publishHasErrors ? "failed" : "successful";

          if (resultOutput.Contains("WARNING", StringComparison.InvariantCultureIgnoreCase))
            successMsg += " with warnings";

          var msgStringBuilder = new System.Text.StringBuilder();
          msgStringBuilder.AppendLine($"Publish procedure {successMsg}");
          msgStringBuilder.AppendLine($"Publish output log file: {msgFile}");

          if (!publishHasErrors)
          {
            var wreExePath = Path.Combine(windowsRuntimeExecutableInfo.RuntimeExePath,
              windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".exe");
            msgStringBuilder.AppendLine($"APL64 Runtime Executable: {wreExePath}");
          }
          errCode = publishHasErrors ? -1 : 0;
          errMsg = msgStringBuilder.ToString();
          logFilePath = msgFile;
        }

        // The note is appended after the publish message; when that message is empty, the note is
        // all errMsg holds.
        if (excludedWreSpecified)
            errMsg = errMsg + @"⎕CSE is excluded from this WRE, so the NuGet Packages list was ignored - those packages are only used by ⎕CSE LoadNugetPackages." + Environment.NewLine;

        #endregion

        #region Final clean-up

        // Only an icon copied by this run is deleted.
        if (!string.IsNullOrEmpty(localAppIconFilePath))
          File.Delete(localAppIconFilePath);

        File.Delete(csPath);
        File.Delete(pdbPath);

        // These patterns match only top-level files of RuntimeExePath, which for single-file
        // output is also the publish folder. Any .pdb, .xml or .config file there is removed.
        DeleteFilesOfType(windowsRuntimeExecutableInfo, "*.pdb");
        DeleteFilesOfType(windowsRuntimeExecutableInfo, "*.xml");
        DeleteFilesOfType(windowsRuntimeExecutableInfo, "*.config");

        // The Publish folder is not removed here, because for folder output it holds the result.
        File.Delete(csProjPath);
        GeneratedProjectWriter.DeleteCentralPackageManagementContext(windowsRuntimeExecutableInfo.RuntimeExePath);
        File.Delete(addnlFilesInfoFilePath);
        if (Directory.Exists(vsPath))
          Directory.Delete(vsPath, true);
        if (Directory.Exists(binPath))
          Directory.Delete(binPath, true);
        if (Directory.Exists(objPath))
          Directory.Delete(objPath, true);
        if (Directory.Exists(startUpFilesPath))
          Directory.Delete(startUpFilesPath, true);

        #endregion
      }
      catch (Exception ex)
      {
        // logFilePath keeps whatever was set before the exception, which is empty unless the
        // publish had already produced output.
        errCode = -1;
        errMsg = "An unanticipated error occurred during the runtime executable publish process:\n" + ex.Message;
      }
    }

    #endregion

    /// <summary>
    /// Adds one ItemGroup holding a package reference for each base id, with versions resolved by
    /// the catalog.
    /// </summary>
    internal void AddBasePackageReferences(XElement projXElt)
    {
      projXElt.Add(_packages.ReferenceItemGroup(WreBasePackages));
    }

    /// <summary>
    /// Adds one ItemGroup per included component: a Reference with HintPath into the install folder
    /// for each of its assemblies, plus catalog package references for its ids. Excluded components
    /// add nothing, so their assemblies are not referenced at build time.
    /// </summary>
    internal void AddOptionalComponents(XElement projXElt)
    {
      foreach (var component in IncludedOptionalComponents())
      {
        var component_IG = new XElement("ItemGroup",
          component.Assemblies.Select(assembly => new XElement("Reference",
            new XAttribute("Include", assembly.Name),
            new XElement("HintPath", Path.Combine(apl64ExePath, assembly.FileName)))).ToArray());
        component_IG.Add(component.PackageIds.Select(_packages.Reference).ToArray());
        projXElt.Add(component_IG);
      }
    }

    /// <summary>
    /// Top level of RuntimeExePath only. A file that cannot be deleted makes File.Delete throw,
    /// which ends CreateWre through its catch before the rest of the clean-up.
    /// </summary>
    private static void DeleteFilesOfType(IWindowsRuntimeExecutableInfo windowsRuntimeExecutableInfo, string searchPattern)
    {
      foreach (var file in Directory.EnumerateFiles(windowsRuntimeExecutableInfo.RuntimeExePath, searchPattern))
      {
        File.Delete(file);
      }
    }

    /// <summary>
    /// Builds the same Reference-with-HintPath shape that AddOptionalComponents builds inline.
    /// </summary>
    private XElement AssemblyReferenceElement(ComponentAssembly assembly)
      => new XElement("Reference",
        new XAttribute("Include", assembly.Name),
        new XElement("HintPath", Path.Combine(apl64ExePath, assembly.FileName)));

    /// <summary>
    /// A fixed list of (assembly name, dll file) pairs, each referenced from the install folder in
    /// its own ItemGroup, whatever components are excluded.
    /// </summary>
    internal void AddAssemblyReferences(XElement projXElt)
    {
      (string Include, string Dll)[] apl64Assemblies =
      [
        ("APL64R.APL64R", "APL64R.dll"),

        //core assemblies
        ("AlbeTix.AplCmdLineArgs", "AlbeTix.AplCmdLineArgs.dll"),
        ("AlbeTix.Common", "AlbeTix.Common.dll"),
        ("AlbeTix.Core.Interfaces", "AlbeTix.Core.Interfaces.dll"),
        ("AlbeTix.CseOptions", "AlbeTix.CseOptions.dll"),
        ("AlbeTix.ExternalConfiguration", "AlbeTix.ExternalConfiguration.dll"),
        ("AlbeTix.Js", "AlbeTix.Js.dll"),
        ("AlbeTix.LibraryInfo", "AlbeTix.LibraryInfo.dll"),
        ("AlbeTix.Logger", "AlbeTix.Logger.dll"),
        ("AlbeTix.Modularity", "AlbeTix.Modularity.dll"),
        ("AlbeTix.Modularity.WPF", "AlbeTix.Modularity.WPF.dll"),
        ("AlbeTix.Reactive.Common", "AlbeTix.Reactive.Common.dll"),
        ("AlbeTix.SessionConfigOpts", "AlbeTix.SessionConfigOpts.dll"),
        ("AlbeTix.WinRuntime", "AlbeTix.WinRuntime.dll"),
        ("AlbeTix.WinSplash", "AlbeTix.WinSplash.dll"),

        //BrideTo assemblies
        ("BrideTo.Base", "BrideTo.Base.dll"),
        ("BrideTo.Core", "BrideTo.Core.dll"),
        ("BrideTo.Data", "BrideTo.Data.dll"),
        ("BrideTo.Logger.Windows", "BrideTo.Logger.Windows.dll"),
        ("BrideTo.OsInfo.Windows", "BrideTo.OsInfo.Windows.dll"),
      ];

      foreach (var asm in apl64Assemblies)
      {
        var assemblyPath = Path.Combine(apl64ExePath, asm.Dll);
        projXElt.Add(
          new XElement("ItemGroup",
            new XElement("Reference",
              new XAttribute("Include", asm.Include),
              new XElement("HintPath", assemblyPath))));
      }
    }

    /// <summary>
    /// Runs before the build. Unlike the final clean-up, it also removes the Publish folder, and it
    /// leaves RtStartUpFiles for CreateWre to recreate.
    /// </summary>
    private void DeleteRuntimeSourceFiles(string csPath, string pdbPath, string csProjPath, 
      string vsPath, string binPath, string objPath, string publishPath)
    {
      File.Delete(csPath);
      File.Delete(pdbPath);
      File.Delete(csProjPath);
      // The directory of csProjPath is RuntimeExePath, the same folder passed to the context
      // writer later.
      GeneratedProjectWriter.DeleteCentralPackageManagementContext(Path.GetDirectoryName(csProjPath));

      if (Directory.Exists(vsPath))
        Directory.Delete(vsPath, true);
      if (Directory.Exists(binPath))
        Directory.Delete(binPath, true);
      if (Directory.Exists(objPath))
        Directory.Delete(objPath, true);
      if (Directory.Exists(publishPath))
        Directory.Delete(publishPath, true);
    }
    /// <summary>
    /// Returns the complete text of the generated program. ws64, config64 and addnlFiles are
    /// resource names without the namespace, and config64 may be empty. The text is emitted in two
    /// parts with the component registration lines between them, so braces opened in the first part
    /// close in the second and must stay matched when either is edited.
    /// </summary>
    internal string GetRuntimeExecutableSourceCode(string runtimeComponentNameNoExt, string startUpFilesFolderName, string ws64, string config64, string addnlFiles)
    {
      var sb = new System.Text.StringBuilder();
      var newNamespace = runtimeComponentNameNoExt.Trim().Replace(" ", "_");

      #region Imports

      // Types the generated code uses without qualification, such as Type, List and MessageBox,
      // must be covered by these usings.
      sb.AppendLine(
@"using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Windows;");

      #endregion

      #region Exe Code

      // In this interpolated verbatim string, {{ and }} emit single braces and "" emits a quote,
      // while single braces insert values now. {{resourceNameWs64}} and {{e.Message}} therefore
      // become runtime interpolation inside the generated $"" strings. The generated Main
      // upper-cases each argument, so SERNS=true, serns=1 and the long form all match, but only as
      // whole arguments. If the workspace resource is missing, a message box appears and the exit
      // code stays 0.
      sb.AppendLine(
$@"namespace {newNamespace}
{{
 class Program
  {{
    private const string guidString = ""B56559E9-6B39-4652-83CC-EFBF72AF9163"";
    private static Int32 exitCode = 0;
    [STAThread]
    static void Main(string[] args)
    {{
     try
     {{
      var assembly = Assembly.GetEntryAssembly();
      string[] resourceNames = assembly.GetManifestResourceNames();
      var argsUC = new List<String>();
      foreach (var s in args)
      {{
       argsUC.Add(s.ToUpper());
      }}
      var SERNS = false;
      if (argsUC.Contains(""SERNS=1"")||argsUC.Contains(""SERNS=TRUE"")||argsUC.Contains(""SHOWEMBEDDEDRESOURCENAMES=1"")||argsUC.Contains(""SHOWEMBEDDEDRESOURCENAMES=TRUE""))
       SERNS = true;
      {GeneratedSource.ResourceNameLookup("resourceNameWs64", ws64)}
      {GeneratedSource.ResourceNameLookup("resourceApl64Config", config64)}
      {GeneratedSource.ResourceNameLookup("resourceAddnlFilesInfo", addnlFiles)}
      if (String.IsNullOrEmpty(resourceNameWs64))
       System.Windows.MessageBox.Show($""Application failed: Resource, {{resourceNameWs64}}, not accessible"", ""{runtimeComponentNameNoExt}"", MessageBoxButton.OK, MessageBoxImage.Error);
      else
      {{
       using (Stream wsContentStream = assembly.GetManifestResourceStream(resourceNameWs64))
       {{
        using (Stream apl64ConfigStream = {GeneratedSource.ResourceStream("resourceApl64Config")})
        {{
         using (Stream addnlFilesInfoStream = {GeneratedSource.ResourceStream("resourceAddnlFilesInfo")})
         {{
             var excludedComponentsWre = new List<(AlbeTix.Core.Interfaces.OptionalComponentWre, Type)>();");

      // Emits one registration line per catalog component inside the innermost using block. Each
      // line's exclusion flag comes from IsExcluded, which reads the current settings property.
      foreach (var component in OptionalComponentCatalog.All)
        sb.AppendLine(component.RegistrationSourceLine("excludedComponentsWre", IsExcluded(component.Component)));

      // The generated code passes StartApl's return value to Environment.Exit. If an exception is
      // caught and shown instead, exitCode keeps its initial 0.
      sb.AppendLine(
$@"          exitCode = APL64R.APL64R.StartApl(guidString, wsContentStream, apl64ConfigStream, addnlFilesInfoStream, ""{runtimeComponentNameNoExt}"", SERNS, excludedComponentsWre);
         }}
        }}
       }}
      }}
     }}
     catch (Exception e)
     {{
      System.Windows.MessageBox.Show($""Application failed: \n{{e.Message}}"", ""{runtimeComponentNameNoExt}"", MessageBoxButton.OK, MessageBoxImage.Error);
     }}
     Environment.Exit(exitCode);
    }}
   }}
  }}");

      #endregion
      return sb.ToString();
    }

    /// <summary>
    /// Initialised with null! but raised through ?., so an event with no subscribers is harmless.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = null!;
    /// <summary>
    /// Callers in this class pass nameof explicitly; the CallerMemberName default applies only when
    /// the argument is omitted.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
  }
}
