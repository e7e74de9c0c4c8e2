/*
 * Keeps a cross-platform component description for the current workspace, loads and saves it as
 * XML, and publishes it as a build of a generated C# wrapper class. The host-facing methods
 * CpcNew, CpcLoad, CpcSave and CpcCreate each turn their outcome into a two-element Aval holding a
 * status code (0 or -1, or CreateCpc's code) and a message, so exceptions do not escape them.
 * CreateCpc runs in a fixed order: clear old products, write the csproj with its package, assembly
 * and embedded-resource items, write the generated source, run `dotnet build`, copy out the
 * outputs, then delete the working files. The optional-component selection in `_selection` is
 * re-synchronized into ExcludedItems every time the description object is replaced, and both the
 * package and assembly lists read that exclusion state.
 */
using AlbeTix.Common;
using AlbeTix.Common.Packaging;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using BrideTo.Data;
using AlbeTix.XMLTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace AlbeTix.CpcTools
{
    [RegisterAs(lifespan: Lifespan.PerWorkspace)]
    public class CpcObject : ICpcObject, INotifyPropertyChanged
    {
        /// <summary>
        /// C# member text pasted verbatim into the generated class between its constructor and
        /// Dispose, so it must be set before CreateCpc and must compile inside that class.
        /// </summary>
        public String PublicFunctionDefinitions { get; set; }
        /// <summary>
        /// Referenced by every generated project whatever the optional selection is. It is also
        /// scanned for keys of StandInFiles; for example "zlib.net-mutliplatform" is listed here,
        /// so "zlib.net.dll" is always packed.
        /// </summary>
        private static readonly string[] CpcBasePackages = new string[] {
            "Microsoft.CodeAnalysis.CSharp",
            "Microsoft.Extensions.Logging",
            "Microsoft.Extensions.Logging.Console",
            "Microsoft.Extensions.Logging.Debug",
            "Microsoft.Extensions.Logging.EventLog",
            "Microsoft.Extensions.Logging.EventSource",
            "Newtonsoft.Json",
            "NLog.Extensions.Logging",
            "System.IO.Ports",
            "System.Configuration.ConfigurationManager",
            "System.Management",
            "System.Reactive",
            "zlib.net-mutliplatform",
            "Autofac",
            "MathNet.Numerics",
            "Microsoft.AspNetCore.Hosting",
            "Microsoft.AspNetCore.Server.Kestrel",
            "Microsoft.Extensions.Hosting",
            "pythonnet",
            "Jint"
        };
        /// <summary>
        /// The stand-ins of the packages that no registry serves, by package id: AlbeTix.Common's Directory.Packages.props drops
        /// those references, and the stand-ins come into the output beside the assemblies that use them.
        /// </summary>
        private static readonly Dictionary<string, string> StandInFiles = new()
        {
            ["zlib.net-mutliplatform"] = "zlib.net.dll",
            ["R.NET"] = "RDotNet.dll",
            ["SpreadsheetGear"] = "SpreadsheetGear.dll",
        };
        /// <summary>
        /// Turns package ids into PackageReference item groups, and is passed to
        /// GeneratedProjectWriter to write the central package context beside the csproj.
        /// </summary>
        private readonly PackageCatalog _packages = PackageCatalog.Default;
        /// <summary>
        /// Set to the host's base directory; every assembly reference in the generated csproj gets
        /// its HintPath under this folder.
        /// </summary>
        public string apl64ExePath;

        /// <summary>
        /// Holds the positive choices of optional components; ExcludedItems on the description is
        /// derived from it and is not edited directly.
        /// </summary>
        private readonly OptionalComponentSelection _selection = new OptionalComponentSelection();


        /// <summary>
        /// Path of the workspace file that gets embedded in the component; its file name also
        /// supplies the component name when CpcNameSameAsWs is set.
        /// </summary>
        private string _CpcWorkspacePath = String.Empty;
        public string CpcWorkspacePath
        {
            get { return _CpcWorkspacePath; }
            set
            {
                _CpcWorkspacePath = value;
                OnPropertyChanged();
            }
        }
        private ICrossPlatformComponentInfo _crossPlatformComponentInfo;
        /// <summary>
        /// Replaced by the constructor, CpcNew and CpcLoad; each replacement is followed by
        /// AdjustExcludedComponents so exclusions match the new object.
        /// </summary>
        public ICrossPlatformComponentInfo crossPlatformComponentInfo
        {
            get { return _crossPlatformComponentInfo; }
            set
            {
                _crossPlatformComponentInfo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Serialized snapshot taken by SetPriorCpcInfoXml; CheckForCpcInfoEdit compares the
        /// current serialization against it.
        /// </summary>
        private String priorCpcInfoXml = String.Empty;
        /// <summary>
        /// Starts with an empty description and synchronizes its exclusions, so IsExcluded and
        /// IncludedOptionalComponents work before any load.
        /// </summary>
        public CpcObject()
        {
            apl64ExePath = AppDomain.CurrentDomain.BaseDirectory;
            //^ APL64 Installation Path
            crossPlatformComponentInfo = new CrossPlatformComponentInfo();
            AdjustExcludedComponents();
        }

        /// <summary>
        /// Re-derive the exclusions in <see cref="crossPlatformComponentInfo"/>.<c>ExcludedItems</c> from the independent
        /// positive selections. ExcludedItems is never edited directly - it is rebuilt from the selections so it can not
        /// drift out of sync.
        /// </summary>
        private void AdjustExcludedComponents()
        {
            _selection.Synchronize(crossPlatformComponentInfo.ExcludedItems);
        }

        /// <summary>Whether an optional component is currently excluded from the CPC build.</summary>
        private bool IsExcluded(OptionalComponentWre component) =>
            _selection.IsExcluded(crossPlatformComponentInfo.ExcludedItems, component);

        /// <summary>The optional components that will currently be packaged into the CPC, in catalog order.</summary>
        private IEnumerable<OptionalComponentDescriptor> IncludedOptionalComponents() =>
            _selection.Included(crossPlatformComponentInfo.ExcludedItems);

        /// <summary>
        /// Discards the current description and returns status 0 with a confirmation text, or -1
        /// with the exception message.
        /// </summary>
        public BrideTo.Data.Aval CpcNew()
        {
            try
            {
                crossPlatformComponentInfo = new CrossPlatformComponentInfo();
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(0);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars("New Cpc Info successful", true);
                AdjustExcludedComponents();
                return res;
            }
            catch (Exception e)
            {
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(-1);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars(e.Message, true);
                return res;
            }
        }

        /// <summary>
        /// The file must hold XML that CrossPlatformComponentInfo.DeSerializeFromXML accepts; read
        /// or parse failures come back as -1 with the exception message.
        /// </summary>
        public BrideTo.Data.Aval CpcLoad(String cpciFilename)
        {
            try
            {
                var cpciXml = File.ReadAllText(cpciFilename);
                crossPlatformComponentInfo = CrossPlatformComponentInfo.DeSerializeFromXML(cpciXml);
                // The "same as" options are applied before exclusions are re-synchronized, so the
                // synchronization sees the adjusted object.
                crossPlatformComponentInfo.ApplySameAsOptionsAfterLoad();
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(0);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars("Load Cpc Info successful from: " + cpciFilename, true);
                AdjustExcludedComponents();
                return res;
            }
            catch (Exception e)
            {
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(-1);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars(e.Message, true);
                return res;
            }
        }

        /// <summary>
        /// Returns the status Aval together with the log path CreateCpc reports, which stays empty
        /// when no log was written.
        /// </summary>
        public (BrideTo.Data.Aval status, string message) CpcCreate()
        {
            int errCode = 0;
            String errMsg = String.Empty;
            String logFilePath = String.Empty;
            try
            {
                var cpcFileName = crossPlatformComponentInfo.CpcNameNoExt + ".dll";
                // CreateCpc catches its own exceptions and reports them through errCode and
                // errMsg, so this method's catch handles only failures outside it, such as a null
                // description at the line above.
                CreateCpc(crossPlatformComponentInfo, out errCode, out errMsg, out logFilePath);
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(errCode);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars("Create CPC result: " + errMsg, true);
                return (res, logFilePath);
            }
            catch (Exception e)
            {
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(-1);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars(e.Message, true);
                return (res, logFilePath);
            }
        }

        /// <summary>
        /// Serializes through a cast to the concrete CrossPlatformComponentInfo; any other
        /// implementation raises InvalidCastException, which comes back as -1.
        /// </summary>
        public BrideTo.Data.Aval CpcSave(String wrteiFilename)
        {
            try
            {
                var cpciXml = CrossPlatformComponentInfo.SerializeToXML((CrossPlatformComponentInfo)crossPlatformComponentInfo);
                File.WriteAllText(wrteiFilename, cpciXml);
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(0);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars("Save Cpc Info successful to: " + wrteiFilename, true);
                return res;
            }
            catch (Exception e)
            {
                var res = new BrideTo.Data.Aval(BrideTo.Data.DT.Aval, 2);
                res.AvalValues[0] = new BrideTo.Data.Aval(-1);
                res.AvalValues[1] = BrideTo.Data.Aval.MakeChars(e.Message, true);
                return res;
            }
        }

        public void SetPriorCpcInfoXml()
        {
            priorCpcInfoXml = CrossPlatformComponentInfo.SerializeToXML((CrossPlatformComponentInfo)crossPlatformComponentInfo);
        }

        /// <summary>
        /// Returns true when the current serialization equals the snapshot, ignoring case, that is
        /// when nothing has changed since SetPriorCpcInfoXml.
        /// </summary>
        public bool CheckForCpcInfoEdit()
        {
            var xml = CrossPlatformComponentInfo.SerializeToXML((CrossPlatformComponentInfo)crossPlatformComponentInfo);
            return (priorCpcInfoXml.Equals(xml, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Publishes the given description into its CpcPath folder and reports the outcome through
        /// the out values instead of throwing. The method updates CpcNameNoExt and PackageId on the
        /// object passed in, while DeleteRuntimeSourceFiles, IsExcluded and
        /// GetRuntimeExecutableSourceCode read the crossPlatformComponentInfo property.
        /// </summary>
        public void CreateCpc(ICrossPlatformComponentInfo crossPlatformComponentInfo, out int errCode, out String errMsg, out String logFilePath)
        {
            errCode = 0;
            errMsg = String.Empty;
            logFilePath = String.Empty;
            // Set when ⎕CSE is excluded yet a NuGet package list was entered, so a note can be
            // added to the final message.
            var neutralizeInjectedReferences = false;
            try
            {
                // The workspace file name gives the component name, for example a workspace
                // "C:\ws\Payroll.ws64" gives "Payroll".
                if (crossPlatformComponentInfo.CpcNameSameAsWs)
                {
                    crossPlatformComponentInfo.CpcNameNoExt = Path.GetFileNameWithoutExtension(CpcWorkspacePath);
                }
                if (crossPlatformComponentInfo.PackageIdFromCompanyNameAndComponentName)
                {
                    // Spaces are turned into underscores after trimming, for example company "
                    // Example Co " and name "My Comp" give "Example_Co.My_Comp".
                    crossPlatformComponentInfo.PackageId = $"{crossPlatformComponentInfo.CompanyName.Trim().Replace(" ", "_")}.{crossPlatformComponentInfo.CpcNameNoExt.Trim().Replace(" ", "_")}";
                }
                var cpcFileName = $"{crossPlatformComponentInfo.CpcNameNoExt}.dll";
                var csPath = Path.Combine(crossPlatformComponentInfo.CpcPath, $"{crossPlatformComponentInfo.CpcNameNoExt}.cs");
                var pdbPath = Path.Combine(crossPlatformComponentInfo.CpcPath, $"{crossPlatformComponentInfo.CpcNameNoExt}.pdb");
                var vsPath = Path.Combine(crossPlatformComponentInfo.CpcPath, ".vs");
                var binPath = Path.Combine(crossPlatformComponentInfo.CpcPath, "bin");
                var objPath = Path.Combine(crossPlatformComponentInfo.CpcPath, "obj");
                var csProjPath = Path.Combine(crossPlatformComponentInfo.CpcPath, $"{crossPlatformComponentInfo.CpcNameNoExt}.csproj");

                // Clears products of an earlier run first, including any *.md and *.txt in
                // CpcPath, so the readme and license copies below, which do not overwrite, do not
                // hit a leftover file of those types.
                DeleteRuntimeSourceFiles(csPath, pdbPath, csProjPath, vsPath, binPath, objPath);

                // Configuration Release and Platform x64 decide the bin/x64/Release output folder
                // read after the build, and GeneratePackageOnBuild makes the build also produce
                // the .nupkg copied out later.
                var projXElt = new XElement("Project",
                            new XAttribute("Sdk", "Microsoft.NET.Sdk"),
                            new XAttribute("ToolsVersion", "Current"),
                            new XElement("PropertyGroup",
                            new XElement("Configuration", "Release"),
                            new XElement("Platform", "x64"),
                            new XElement("TargetFramework", "net10.0"),
                            new XElement("GenerateDocumentationFile", "true"),
                            new XElement("GeneratePackageOnBuild", "true"),
                            new XElement("IncludeBuildOutput", "true"),
                            new XElement("IgnoreVersionUpdate", "True"),
                            new XElement("OutputType", "Library")));
                // Each optional metadata value gets its own PropertyGroup and is left out when
                // null or empty.
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.FileDescription))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("AssemblyTitle", crossPlatformComponentInfo.FileDescription)));
                }
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.ProductName))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("Product", crossPlatformComponentInfo.ProductName)));
                }
                projXElt.Add(new XElement("PropertyGroup", new XElement("Copyright", $"{crossPlatformComponentInfo.Copyright} - Portions © BrideTo, LLC & AlbeTix, LLC")));
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.FileVersion))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("FileVersion", crossPlatformComponentInfo.FileVersion)));
                }
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.AppDescription))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("Description", crossPlatformComponentInfo.AppDescription)));
                }
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.AssemblyVersion))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("AssemblyVersion", crossPlatformComponentInfo.AssemblyVersion)));
                }
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.NeutralLanguage))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("NeutralLanguage", crossPlatformComponentInfo.NeutralLanguage)));
                }
                if (!String.IsNullOrEmpty(crossPlatformComponentInfo.Description))
                {
                    projXElt.Add(new XElement("PropertyGroup", new XElement("Description", crossPlatformComponentInfo.Description)));
                }
                // The one Version value is used for both the assembly version and the package
                // version.
                projXElt.Add(new XElement("PropertyGroup", new XElement("Version", crossPlatformComponentInfo.Version)));
                projXElt.Add(new XElement("PropertyGroup", new XElement("PackageVersion", crossPlatformComponentInfo.Version)));
                projXElt.Add(new XElement("PropertyGroup", new XElement("Company", crossPlatformComponentInfo.CompanyName)));
                projXElt.Add(new XElement("PropertyGroup", new XElement("Authors", crossPlatformComponentInfo.CompanyName)));
                projXElt.Add(new XElement("PropertyGroup", new XElement("PackageId", crossPlatformComponentInfo.PackageId)));

                // The readme is copied next to the csproj and packed at the package root; the
                // File.Copy throws if a file of that name already exists in CpcPath.
                if (!string.IsNullOrEmpty(crossPlatformComponentInfo.CpcReadMeFilePath) && File.Exists(crossPlatformComponentInfo.CpcReadMeFilePath))
                {
                    var cpcReadmeFileNoPath = Path.GetFileName(crossPlatformComponentInfo.CpcReadMeFilePath);
                    File.Copy(crossPlatformComponentInfo.CpcReadMeFilePath, Path.Combine(crossPlatformComponentInfo.CpcPath, cpcReadmeFileNoPath));
                    projXElt.Add(new XElement("PropertyGroup", new XElement("PackageReadmeFile", $"{cpcReadmeFileNoPath}")));
                    projXElt.Add(new XElement("ItemGroup", new XElement("None", new XAttribute("Include", $@"{cpcReadmeFileNoPath ?? ""}"), new XAttribute("Pack", "true"), new XAttribute("PackagePath", @"\"))));
                }
                if (!string.IsNullOrEmpty(crossPlatformComponentInfo.CpcLicenseFilePath) && File.Exists(crossPlatformComponentInfo.CpcLicenseFilePath))
                {
                    var cpcLicenseFileNoPath = Path.GetFileName(crossPlatformComponentInfo.CpcLicenseFilePath);
                    File.Copy(crossPlatformComponentInfo.CpcLicenseFilePath, Path.Combine(crossPlatformComponentInfo.CpcPath, cpcLicenseFileNoPath));
                    projXElt.Add(new XElement("PropertyGroup", new XElement("PackageLicenseFile", $"{cpcLicenseFileNoPath}")));
                    projXElt.Add(new XElement("ItemGroup", new XElement("None", new XAttribute("Include", $@"{cpcLicenseFileNoPath ?? ""}"), new XAttribute("Pack", "true"), new XAttribute("PackagePath", @""))));
                }

                // Package references come first, then assembly references; both lists depend on
                // the current optional-component exclusions.
                AddPackageReferences(projXElt);
                AddAssemblyReferences(projXElt);

                // The start-up files folder is rebuilt empty on each run, so it holds only the
                // files embedded by this build.
                var startUpFilesFolderName = "RtStartUpFiles";
                var startUpFilesFolderPath = Path.Combine(crossPlatformComponentInfo.CpcPath, startUpFilesFolderName);
                if (Directory.Exists(startUpFilesFolderPath))
                {
                    Directory.Delete(startUpFilesFolderPath, true);
                }
                Directory.CreateDirectory(startUpFilesFolderPath);

                // Used as the root element name of the runtime info XML and as the prefix of each
                // ResourceName. XElement rejects invalid XML names, so a name such as "1App"
                // throws and ends in the catch below.
                string cpcName = crossPlatformComponentInfo.CpcNameNoExt.Trim().Replace(" ", "_");
                XElement addnlFilesInfo = new XElement(cpcName, "Application-specific Files Information");
                String ws64TargetPath = String.Empty;
                // The workspace is copied with overwrite into the start-up folder and embedded;
                // the generated constructor finds it through the "RtStartUpFiles.<workspace file>"
                // suffix.
                ws64TargetPath = Path.Combine(startUpFilesFolderPath, Path.GetFileName(CpcWorkspacePath));
                File.Copy(CpcWorkspacePath, ws64TargetPath, true);
                projXElt.Add(new XElement("ItemGroup", new XElement("EmbeddedResource", new XAttribute("Include", ws64TargetPath))));

                // Stays empty when no config file is included; it is handed to the generated
                // source as the resource to look up.
                var config64RuntimeResourceName = "";
                if (crossPlatformComponentInfo.IncludeAPL64XmlFile && !string.IsNullOrEmpty(crossPlatformComponentInfo.APL64ConfigFilePath))
                {
                    ws64TargetPath = Path.Combine(startUpFilesFolderPath, Path.GetFileName(crossPlatformComponentInfo.APL64ConfigFilePath));
                    File.Copy(crossPlatformComponentInfo.APL64ConfigFilePath, ws64TargetPath, true);
                    projXElt.Add(new XElement("ItemGroup", new XElement("EmbeddedResource", new XAttribute("Include", ws64TargetPath))));
                    config64RuntimeResourceName = $"{startUpFilesFolderName}.{Path.GetFileName(crossPlatformComponentInfo.APL64ConfigFilePath)}";
                }
                // Entries with an empty source path are skipped. Each file or zipped folder is
                // stored under a fresh GUID name, for example 12345678-9abc-... becomes
                // 12345678_9ABC_..., so two sources with the same file name never collide.
                foreach (var addnlFile in crossPlatformComponentInfo.AddnlAppFiles)
                {
                    if (!string.IsNullOrEmpty(addnlFile.AddnAppFileSrcPath))
                    {
                        if (addnlFile.IsFolder)
                        {
                            string folderNameToBeZipped = addnlFile.AddnAppFileSrcPath;
                            var zipFileName = Guid.NewGuid().ToString().ToUpper().Replace("-", "_") + ".zip";
                            // includeBaseDirectory is true, so a source folder "Assets" is stored
                            // as entries under "Assets/", and the generated extraction recreates
                            // that folder inside the target path.
                            System.IO.Compression.ZipFile.CreateFromDirectory(folderNameToBeZipped, Path.Combine(startUpFilesFolderPath, zipFileName), CompressionLevel.SmallestSize, true);
                            projXElt.Add(new XElement("ItemGroup", new XElement("EmbeddedResource", new XAttribute("Include", Path.Combine(startUpFilesFolderPath, zipFileName)))));
                            // ResourceName must equal the manifest name the build gives the
                            // embedded file, because the generated MaterializeAdditionalFiles
                            // opens it by that exact name.
                            addnlFilesInfo.Add(new XElement("AddnFile", new XElement("ResourceName", $"{cpcName}.RtStartUpFiles.{zipFileName}"), new XElement("BaseTargetPath", addnlFile.RuntimeBaseTargetPath), new XElement("TargetPathSuffix", addnlFile.AddnAppFileTargetPath), new XElement("Overwrite", addnlFile.AddnAppFileOverwrite ? "true" : "false"), new XElement("IsFolder", addnlFile.IsFolder ? "true" : "false")));
                        }
                        else
                        {
                            var resourceName = Guid.NewGuid().ToString().ToUpper().Replace("-", "_") + ".addnlFile";
                            ws64TargetPath = Path.Combine(startUpFilesFolderPath, Path.GetFileName(resourceName));
                            File.Copy(addnlFile.AddnAppFileSrcPath, ws64TargetPath, true);
                            projXElt.Add(new XElement("ItemGroup", new XElement("EmbeddedResource", new XAttribute("Include", ws64TargetPath))));
                            addnlFilesInfo.Add(new XElement("AddnFile", new XElement("ResourceName", $"{cpcName}.RtStartUpFiles.{Path.GetFileName(resourceName)}"), new XElement("BaseTargetPath", $@"{addnlFile.RuntimeBaseTargetPath}"), new XElement("TargetPathSuffix", $@"{addnlFile.AddnAppFileTargetPath ?? ""}"), new XElement("Overwrite", addnlFile.AddnAppFileOverwrite ? "true" : "false"), new XElement("IsFolder", addnlFile.IsFolder ? "true" : "false")));
                        }
                    }
                }

                // This XML lists every additional file entry; the generated code finds it by the
                // "RtStartUpFiles.AddnlFilesRuntimeInfo.xml" suffix and reads one AddnFile element
                // per entry.
                var addnlFilesInfoLocalFileName = Path.Combine(startUpFilesFolderPath, "AddnlFilesRuntimeInfo.xml");
                File.Delete(addnlFilesInfoLocalFileName);
                var xDoc = new XmlDocument();
                xDoc.LoadXml(addnlFilesInfo.ToString(SaveOptions.OmitDuplicateNamespaces));
                xDoc.Save(addnlFilesInfoLocalFileName);
                projXElt.Add(new XElement("ItemGroup", new XElement("EmbeddedResource", new XAttribute("Include", addnlFilesInfoLocalFileName))));

                // The csproj must be on disk before InjectUserPackageReferences, which edits the
                // saved file.
                var xDocCsproj = new XmlDocument();
                xDocCsproj.LoadXml(projXElt.ToString(SaveOptions.OmitDuplicateNamespaces));
                xDocCsproj.Save(csProjPath);
                // With ⎕CSE excluded the user's package list is not injected, because those
                // packages serve only ⎕CSE LoadNugetPackages.
                if (IsExcluded(OptionalComponentWre.Cse))
                {
                    neutralizeInjectedReferences = !string.IsNullOrWhiteSpace(crossPlatformComponentInfo.NuGetPackages);
                }
                else
                {
                    GeneratedProjectWriter.InjectUserPackageReferences(csProjPath, crossPlatformComponentInfo.NuGetPackages);
                }
                GeneratedProjectWriter.WriteCentralPackageManagementContext(crossPlatformComponentInfo.CpcPath, _packages);

                // The resource names passed here are suffixes, prefixed with the start-up folder
                // name, that the generated code matches against the manifest names of the built
                // assembly.
                var sourceCode = GetRuntimeExecutableSourceCode(crossPlatformComponentInfo.CpcNameNoExt, startUpFilesFolderName, $"{startUpFilesFolderName}.{Path.GetFileName(CpcWorkspacePath)}", config64RuntimeResourceName, $"{startUpFilesFolderName}.AddnlFilesRuntimeInfo.xml");
                File.WriteAllText(csPath, sourceCode);

                // Old outputs and logs are removed first, so a log or dll left behind cannot be
                // taken for this run's result.
                File.Delete(Path.Combine(crossPlatformComponentInfo.CpcPath, cpcFileName));

                var errorLogFilePath = Path.Combine(crossPlatformComponentInfo.CpcPath, crossPlatformComponentInfo.CpcNameNoExt + ".Errors.log");
                var startUpLogFilePath = Path.Combine(crossPlatformComponentInfo.CpcPath, crossPlatformComponentInfo.CpcNameNoExt + ".Info.log");
                File.Delete(errorLogFilePath);
                File.Delete(startUpLogFilePath);

                // A build, not a publish; with GeneratePackageOnBuild it also packs the .nupkg.
                var publish = DotnetCli.Run($"build \"{csProjPath}\" ");
                bool hasErrors = false;
                // Any text on standard error counts as failure; it is saved to the error log and
                // that log becomes the reported path.
                if (publish.HasErrorOutput)
                {
                    hasErrors = true;
                    File.WriteAllText(errorLogFilePath, publish.StandardError);
                    errCode = -1;
                    errMsg = "Errors occurred during the publish process\nError log file: " + errorLogFilePath;
                    logFilePath = errorLogFilePath;
                }
                else
                {
                    // With no error output and empty standard output, errCode stays 0 and errMsg
                    // and logFilePath stay empty. The error check needs " 0 Error" with a leading
                    // space, so a summary of "10 Error(s)" does not pass as success.
                    if (publish.StandardOutput.Length > 0)
                    {
                        // Output log....
                        var outputLog = publish.StandardOutput;
                        File.WriteAllText(startUpLogFilePath, outputLog);

                        // See if the publish was successful
                        hasErrors = hasErrors || !outputLog.Contains(" 0 Error", StringComparison.InvariantCultureIgnoreCase);
                        string resultMsg = (hasErrors) ? "failed" : "successful";
                        // See if there were warnings...
                        if (!outputLog.Contains("0 WARNING", StringComparison.InvariantCultureIgnoreCase))
                        {
                            resultMsg = resultMsg + " with warnings";
                        }
                        var msgStringBuilder = new StringBuilder();
                        msgStringBuilder.AppendLine($"Publish procedure {resultMsg}");
                        msgStringBuilder.AppendLine($"Publish output log file: {startUpLogFilePath}");
                        // The dll path is reported only when the build summary showed no errors.
                        if (!hasErrors)
                        {
                            var publishFileName = Path.Combine(crossPlatformComponentInfo.CpcPath, crossPlatformComponentInfo.CpcNameNoExt + ".dll");
                            msgStringBuilder.AppendLine("APL64 Cross-platform Component: " + publishFileName);
                        }
                        errCode = (hasErrors) ? -1 : 0;
                        errMsg = msgStringBuilder.ToString();
                        logFilePath = startUpLogFilePath;
                    }
                }

                // The note is appended after the build message, so it shows whether the build
                // succeeded or failed.
                if (neutralizeInjectedReferences)
                {
                    errMsg += "⎕CSE is excluded from this CPC, so the NuGet Packages list was ignored - those packages are only used by ⎕CSE LoadNugetPackages." + Environment.NewLine;
                }

                // The path matches the Release, x64 and target-framework settings written into the
                // csproj.
                var sourcePath = System.IO.Path.Join(crossPlatformComponentInfo.CpcPath, "bin/x64/Release/net10.0/", cpcFileName);
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, System.IO.Path.Join(crossPlatformComponentInfo.CpcPath, cpcFileName), true);
                }
                // GetFiles throws if the build never created bin/x64/Release, and then the catch
                // below replaces the build message with its own.
                foreach (var file in Directory.GetFiles(System.IO.Path.Join(crossPlatformComponentInfo.CpcPath, "bin/x64/Release/"), "*.nupkg"))
                {
                    var fi = new FileInfo(file);
                    File.Copy(file, System.IO.Path.Join(crossPlatformComponentInfo.CpcPath, fi.Name), true);
                }

                File.Delete(csPath);
                File.Delete(pdbPath);

                // These sweeps cover only files directly in CpcPath. The *.dll sweep removes every
                // dll there, including the one copied in above, so the .nupkg files copied out are
                // what remains of the build.
                DeleteFilesOfType(crossPlatformComponentInfo, "*.pdb");
                DeleteFilesOfType(crossPlatformComponentInfo, "*.xml");
                DeleteFilesOfType(crossPlatformComponentInfo, "*.config");
                DeleteFilesOfType(crossPlatformComponentInfo, "*.md");
                DeleteFilesOfType(crossPlatformComponentInfo, "*.txt");
                DeleteFilesOfType(crossPlatformComponentInfo, "*.dll");
                File.Delete(csProjPath);
                GeneratedProjectWriter.DeleteCentralPackageManagementContext(crossPlatformComponentInfo.CpcPath);
                File.Delete(addnlFilesInfoLocalFileName);

                // Folders are removed quietly, so a locked folder leaves files behind without
                // changing the result.
                TryDeleteDirectory(vsPath);
                TryDeleteDirectory(binPath);
                TryDeleteDirectory(objPath);
                TryDeleteDirectory(startUpFilesFolderPath);
            }
            catch (Exception e)
            {
                // errMsg is replaced, while logFilePath keeps whatever the build step had already
                // set.
                errCode = -1;
                errMsg = "An unanticipated error occurred during the cross platform component publish process:\n" + e.Message;
            }
        }

        /// <summary>
        /// Deletes matching files in the top level of CpcPath only; subfolders are not searched.
        /// </summary>
        private void DeleteFilesOfType(ICrossPlatformComponentInfo windowsRuntimeExecutableInfo, string searchPattern)
        {
            foreach (var fileToDelete in Directory.EnumerateFiles(windowsRuntimeExecutableInfo.CpcPath, searchPattern))
            {
                File.Delete(fileToDelete);
            }
        }

        internal void AddPackageReferences(XElement projXElt)
        {
            // Hand-picked packages the generated source relies on become PackageReferences,
            // resolved centrally through Directory.Packages.props. The set depends on the optional
            // features selected; the products of the other excludable components are inert here.
            projXElt.Add(_packages.ReferenceItemGroup(CpcBasePackages));
            // Each included optional component adds the package ids its catalog descriptor lists;
            // excluded components add none.
            foreach (var descriptor in IncludedOptionalComponents())
            {
                projXElt.Add(_packages.ReferenceItemGroup(descriptor.PackageIds));
            }
        }

        /// <summary>
        /// Adds a Reference with a HintPath under apl64ExePath for each fixed and included optional
        /// assembly, then a target that packs those same files, with the mapped package files, into
        /// the package.
        /// </summary>
        internal void AddAssemblyReferences(XElement projXElt)
        {
            // dev machine info
            List<(String, String)> nameFileNames = new List<(string, string)>()
            {
                ("AlbeTix.Common", "AlbeTix.Common.dll"),
                ("AlbeTix.Core.Interfaces","AlbeTix.Core.Interfaces.dll"),
                ( "AlbeTix.CpcTools", "AlbeTix.CpcTools.dll"),
                ("AlbeTix.CseOptions", "AlbeTix.CseOptions.dll"),
                ("AlbeTix.WreTools", "AlbeTix.WreTools.dll"),
                ("AlbeTix.ExternalConfiguration", "AlbeTix.ExternalConfiguration.dll"),
                ("AlbeTix.Js", "AlbeTix.Js.dll"),
                ( "AlbeTix.LibraryInfo", "AlbeTix.LibraryInfo.dll"),
                ("AlbeTix.Logger", "AlbeTix.Logger.dll"),
                ("AlbeTix.Modularity", "AlbeTix.Modularity.dll"),
                ("AlbeTix.ObsvCollExtns", "AlbeTix.ObsvCollExtns.dll"),
                ("AlbeTix.XMLTools", "AlbeTix.XMLTools.dll"),
                ("AlbeTix.XL", "AlbeTix.XL.dll"),   // EngineFactory loads it whether or not ⎕XL is excluded
                ("BrideTo.Base", "BrideTo.Base.dll"),
                ("BrideTo.Core", "BrideTo.Core.dll"),
                ("BrideTo.Data", "BrideTo.Data.dll"),
                ("BrideTo.Files", "BrideTo.Files.dll"),
                ("APL64.ClassLibraryServices", "APL64.ClassLibraryServices.dll")
            };
            // Assemblies of included optional components are added to the fixed list.
            foreach (var descriptor in IncludedOptionalComponents())
            {
                foreach (var assembly in descriptor.Assemblies)
                {
                    nameFileNames.Add((assembly.Name, assembly.FileName));
                }
            }
            // Distinct compares the (name, file) pairs as values, so an assembly listed twice,
            // such as by two descriptors, is referenced once.
            nameFileNames = nameFileNames.Distinct().ToList();
            foreach (var (Item1, Item2) in nameFileNames)
            {
                var filePath = Path.Combine(apl64ExePath, Item2);
                projXElt.Add(new XElement("ItemGroup", new XElement("Reference", new XAttribute("Include", Item1), new XElement("HintPath", filePath))));
            }
            projXElt.Add(new XElement("PropertyGroup", new XElement("TargetsForTfmSpecificBuildOutput",
                                                      "$(TargetsForTfmSpecificBuildOutput);CopyProjectReferencesToPackage")));
            // The pack list is built from the same nameFileNames, so any assembly referenced above
            // is also placed in lib/net10.0 of the package, with the stand-ins of the referenced packages.
            var packedFiles = nameFileNames.Select(n => n.Item2).ToList();
            // Adds the mapped file of each referenced package id found in StandInFiles, for
            // example "zlib.net-mutliplatform" adds "zlib.net.dll"; "R.NET" and "SpreadsheetGear"
            // count only when an included descriptor lists them.
            packedFiles.AddRange(CpcBasePackages.Concat(IncludedOptionalComponents().SelectMany(d => d.PackageIds))
                .Where(StandInFiles.ContainsKey).Select(id => StandInFiles[id]));
            var tfmFiles = new List<XElement>(packedFiles.Count);
            foreach (var fileName in packedFiles)
            {
                // Each file is taken from the build output folder and placed in the package's lib
                // folder for the target framework.
                tfmFiles.Add(new XElement("TfmSpecificPackageFile",
                    new XAttribute("Include", "$(OutputPath)\\" + fileName),
                    new XElement("PackagePath", "lib/net10.0")));
            }
            // The target name must match the one added to TargetsForTfmSpecificBuildOutput above,
            // or the pack step never runs it.
            projXElt.Add(new XElement("Target", new XAttribute("Name", "CopyProjectReferencesToPackage"),
                new XElement("ItemGroup", tfmFiles.ToArray())));
            /*
             * CopyProjectReferencesToPackage target - copies the project references to the package dir anyway as transitive dependencies
            */
        }

        /// <summary>
        /// The csproj, source and pdb paths come from the caller, but the *.md and *.txt sweep uses
        /// the CpcPath of the crossPlatformComponentInfo property.
        /// </summary>
        private void DeleteRuntimeSourceFiles(string csPath,
                                       string pdbPath,
                                       string csProjPath,
                                       string vsPath,
                                       string binPath,
                                       string objPath)
        {
            File.Delete(csPath);
            File.Delete(pdbPath);
            File.Delete(csProjPath);
            // The central package context is in the csproj's folder, so it is found from that
            // path.
            GeneratedProjectWriter.DeleteCentralPackageManagementContext(Path.GetDirectoryName(csProjPath));
            TryDeleteDirectory(vsPath);
            TryDeleteDirectory(binPath);
            TryDeleteDirectory(objPath);
            DeleteFilesOfType(crossPlatformComponentInfo, "*.md");
            DeleteFilesOfType(crossPlatformComponentInfo, "*.txt");
        }

        /// <summary>
        /// Skips missing folders and swallows delete errors, so cleanup never makes the caller
        /// fail.
        /// </summary>
        private static void TryDeleteDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            try
            {
                Directory.Delete(path, true);
            }
            catch
            {
                // Build products are regenerated, so a locked obj/bin folder must not fail publishing.
            }
        }

        /// <summary>
        /// Builds the text of the generated class: a constructor that creates the engine from the
        /// embedded workspace and config, the PublicFunctionDefinitions text, Dispose, and two
        /// MaterializeAdditionalFiles overloads. The ws64, config64 and addnlFiles values are
        /// resource-name suffixes; the class name comes from crossPlatformComponentInfo.ClassName.
        /// </summary>
        internal String GetRuntimeExecutableSourceCode(String runtimeComponentNameNoExt, String startUpFilesFolderName, String ws64, String config64, String addnlFiles)
        {
            StringBuilder sb = new StringBuilder();
            // The namespace is the trimmed name with spaces turned into underscores, the same form
            // CreateCpc uses for cpcName.
            var cpcNameSpace = runtimeComponentNameNoExt.Trim().Replace(" ", "_");
            var cpcClassName = crossPlatformComponentInfo.ClassName;

            sb.AppendLine("using System;");
            sb.AppendLine("using System.IO;");
            sb.AppendLine("using System.IO.Compression;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Xml;");
            sb.AppendLine("using System.Xml.Linq;");
            sb.AppendLine("using System.Reflection;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using BrideTo.Data;");
            sb.AppendLine($"namespace {cpcNameSpace}");
            sb.AppendLine("{");
            sb.AppendLine($"/// <summary>{cpcClassName}</summary>");
            sb.AppendLine($"public class {cpcClassName} : IDisposable");
            sb.AppendLine("  {");
            // The engine field is created in the constructor and released by Dispose; the
            // generated public functions are expected to use it.
            sb.AppendLine("private AplEngine _a_p_l_e_n_g_i_n_e_;");
            sb.AppendLine($"    /// <summary>{cpcClassName} Constructor</summary>");
            sb.AppendLine($"    public {cpcClassName}()");
            sb.AppendLine("    {");
            sb.AppendLine("     try");
            sb.AppendLine("     {");
            sb.AppendLine("      var assembly = this.GetType().Assembly;");
            sb.AppendLine("      var resourceNames = assembly.GetManifestResourceNames();");
            sb.AppendLine("      " + GeneratedSource.ResourceNameLookup("resourceNameWs64", ws64));
            sb.AppendLine("      " + GeneratedSource.ResourceNameLookup("resourceApl64Config", config64));
            sb.AppendLine("      var engineFactory =  new APL64.ClassLibraryServices.EngineFactory();");
            // The optional components to package are the ones the catalog lists and the selection above did not exclude.
            sb.AppendLine("      var optionalComponentsCpc = new List<(AlbeTix.Core.Interfaces.OptionalComponentWre, Type)>();");
            // Every catalog component gets a registration line, each carrying its own excluded
            // flag, unlike the package and assembly lists, which take only included components.
            foreach (var descriptor in OptionalComponentCatalog.All)
            {
                sb.AppendLine("    " + descriptor.RegistrationSourceLine("optionalComponentsCpc", IsExcluded(descriptor.Component)));
            }
            // The config stream is disposed after CreateAplEngine returns; the workspace stream is
            // passed straight in and not wrapped in a using here.
            sb.AppendLine($"      using (Stream apl64ConfigStream = {GeneratedSource.ResourceStream("resourceApl64Config")})");
            sb.AppendLine("      {");
            sb.AppendLine($"       _a_p_l_e_n_g_i_n_e_ = engineFactory.CreateAplEngine(assembly.GetManifestResourceStream(resourceNameWs64), apl64ConfigStream, \"{cpcClassName}\", optionalComponentsCpc);");
            sb.AppendLine("      }");
            sb.AppendLine("     }");
            sb.AppendLine("     catch ");
            sb.AppendLine("     {");
            sb.AppendLine("      throw;");
            sb.AppendLine("     }");
            sb.AppendLine("    }");
            // Inserted as written; null gives an empty line.
            sb.AppendLine($"{PublicFunctionDefinitions}");
            sb.AppendLine("/// <summary> Use Dispose() after all operations are completed</summary>");
            sb.AppendLine("public void Dispose()");
            sb.AppendLine("{");
            sb.AppendLine("_a_p_l_e_n_g_i_n_e_?.Dispose();");
            sb.AppendLine("}");

            sb.AppendLine("/// <summary>bool MaterializeAdditionalFiles()</summary>");
            sb.AppendLine("/// <param name=\"materializedFiles\"> out string[]</param>");
            sb.AppendLine("/// <param name=\"errMsg\">out string</param>");
            sb.AppendLine("/// <returns>bool indicating success or failure</returns>");
            // Short form that discards the resource-name and info-XML outputs and materializes
            // every embedded entry.
            sb.AppendLine("public bool MaterializeAdditionalFiles(out string[] materializedFiles, out string errMsg)");
            sb.AppendLine("{");
            sb.AppendLine(" return MaterializeAdditionalFiles(out materializedFiles, out errMsg, out _, out _);");
            sb.AppendLine("}");

            sb.AppendLine("/// <summary>bool MaterializeAdditionalFiles()</summary>");
            sb.AppendLine("/// <param name=\"materializedFiles\">out string[]</param>");
            sb.AppendLine("/// <param name=\"errMsg\">out string</param>");
            sb.AppendLine("/// <param name=\"resourceNames\">out string[]</param>");
            sb.AppendLine("/// <param name=\"addnlFilesInfoXml\">out string</param>");
            sb.AppendLine("/// <param name=\"selectedFiles\">List&lt;string&gt;</param>");
            sb.AppendLine("/// <returns>bool indicating success or failure</returns>");
            // With selectedFiles null all entries are written; otherwise only entries whose
            // ResourceName is in the list. Any exception makes it return false with the message,
            // and materializedFiles lists the files written before that point.
            sb.AppendLine("public bool MaterializeAdditionalFiles(out string[] materializedFiles, out string errMsg, out string[] resourceNames, out string addnlFilesInfoXml, List<string> selectedFiles = null)");
            sb.AppendLine("{");
            sb.AppendLine("    var @res = true;");
            sb.AppendLine("    errMsg = String.Empty;");
            sb.AppendLine("    //^ Default to successful");
            sb.AppendLine("    materializedFiles = new string[] { };");
            sb.AppendLine("    resourceNames = new string[] { };");
            sb.AppendLine("    addnlFilesInfoXml = String.Empty;");
            sb.AppendLine("    var materializedFilesList = new List<string>();");
            sb.AppendLine("    try");
            sb.AppendLine("    {");
            sb.AppendLine("        var assembly = Assembly.GetExecutingAssembly();");
            sb.AppendLine("        resourceNames = assembly.GetManifestResourceNames();");
            // The info resource is matched by its name suffix, ignoring case; a component with no
            // such resource is reported as a success with nothing written.
            sb.AppendLine($"       var resourceAddnlFilesInfo = resourceNames.Where(e => e.EndsWith(\"{addnlFiles}\", StringComparison.InvariantCultureIgnoreCase)).DefaultIfEmpty(null).First();");
            sb.AppendLine("        using (Stream addnlFilesInfoStream = (resourceAddnlFilesInfo == null) ? null : assembly.GetManifestResourceStream(resourceAddnlFilesInfo))");
            sb.AppendLine("        {");
            sb.AppendLine("            if (addnlFilesInfoStream == null)");
            sb.AppendLine("            {");
            sb.AppendLine("                @res = true;");
            sb.AppendLine("                errMsg = \"MaterializeAdditionalFiles: Succeeded: No 'additional' files were embedded in the CPC\";");
            sb.AppendLine("            }");
            sb.AppendLine("            else");
            sb.AppendLine("            {");
            sb.AppendLine("                var xE = XElement.Load(addnlFilesInfoStream, LoadOptions.PreserveWhitespace);");
            sb.AppendLine("                addnlFilesInfoXml = new XmlDocument().ReadNode(xE.CreateReader()).OuterXml;");
            sb.AppendLine("                var xElts = xE.Descendants(\"AddnFile\");");
            // RuntimePath targets combine with this base directory, and ExecutablePath targets
            // with the folder of the first command-line argument.
            sb.AppendLine("                var runtimePath = AppDomain.CurrentDomain.BaseDirectory;");
            sb.AppendLine("                //^ Location where CPC .dll file is running");
            // Process.GetCurrentProcess().MainModule.FileName - not cross-platform and can fail.
            sb.AppendLine("                var exePath = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs().First());");
            sb.AppendLine("                //^ Location of installed CPC .dll file");
            // An empty executable folder fails the whole call before any entry is processed.
            sb.AppendLine("                if (String.IsNullOrWhiteSpace(exePath))");
            sb.AppendLine("                {");
            sb.AppendLine("                   errMsg=\"MaterializeAdditionalFiles failed: ExePath is empty\";");
            sb.AppendLine("                   @res = false;");
            sb.AppendLine("                }");
            sb.AppendLine("                else");
            sb.AppendLine("                {");
            sb.AppendLine("                    foreach (var xElt in xElts)");
            sb.AppendLine("                    {");
            sb.AppendLine("                        var resourceName = xElt.Element(\"ResourceName\").Value;");
            sb.AppendLine("                        if (selectedFiles == null || selectedFiles.Contains(resourceName))");
            sb.AppendLine("                        {");
            sb.AppendLine("                            var baseTargetPath = xElt.Element(\"BaseTargetPath\").Value;");
            sb.AppendLine("                            var targetPathSuffix = xElt.Element(\"TargetPathSuffix\").Value;");
            sb.AppendLine("                            var overWrite = xElt.Element(\"Overwrite\").Value.ToUpper() == \"TRUE\";");
            sb.AppendLine("                            var isFolder = xElt.Element(\"IsFolder\").Value.ToUpper() == \"TRUE\";");
            sb.AppendLine("                            String targetPath;");
            // The target is base folder plus suffix; for example RuntimePath with suffix
            // "data\a.csv" gives "<base dir>\data\a.csv". CustomPath and any unknown base use the
            // suffix alone, and a rooted suffix also overrides the base because Path.Combine
            // returns it unchanged.
            sb.AppendLine("                            switch (baseTargetPath)");
            sb.AppendLine("                            {");
            sb.AppendLine("                                case \"ExecutablePath\":");
            sb.AppendLine("                                    targetPath = System.IO.Path.Combine(exePath, targetPathSuffix);");
            sb.AppendLine("                                    break;");
            sb.AppendLine("                                case \"RuntimePath\":");
            sb.AppendLine("                                    targetPath = System.IO.Path.Combine(runtimePath, targetPathSuffix);");
            sb.AppendLine("                                    break;");
            sb.AppendLine("                                case \"CustomPath\":");
            sb.AppendLine("                                default:");
            sb.AppendLine("                                    targetPath = targetPathSuffix;");
            sb.AppendLine("                                    break;");
            sb.AppendLine("                            }");
            // An existing target is kept unless the entry's Overwrite is true.
            sb.AppendLine("                            if (overWrite || !File.Exists(targetPath))");
            sb.AppendLine("                            {");
            sb.AppendLine("                                using (var resourceStream = assembly.GetManifestResourceStream(resourceName))");
            sb.AppendLine("                                {");
            // Creates the parent folder; for a folder entry ExtractToDirectory then creates the
            // target itself and overwrites files already there.
            sb.AppendLine("                                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));");
            sb.AppendLine(" \t\t\t\t\t               if (isFolder)");
            sb.AppendLine("                                    {");
            sb.AppendLine("                                       ZipFile.ExtractToDirectory(resourceStream, targetPath, true);");
            sb.AppendLine("                                    }");
            sb.AppendLine("                                    else");
            sb.AppendLine("                                    {");
            // A file target is deleted and created again, so a longer old file leaves no trailing
            // bytes.
            sb.AppendLine("                                      if (File.Exists(targetPath))");
            sb.AppendLine("                                        File.Delete(targetPath);");
            sb.AppendLine("                                      using (var fileStream = File.Create(targetPath))");
            sb.AppendLine("                                      {");
            sb.AppendLine("                                        resourceStream.Seek(0, SeekOrigin.Begin);");
            sb.AppendLine("                                        resourceStream.CopyTo(fileStream);");
            // Only single files are added to the list; extracted folders are not reported in
            // materializedFiles.
            sb.AppendLine("                                        materializedFilesList.Add(targetPath);");
            sb.AppendLine("                                      }");
            sb.AppendLine("                                    }");
            sb.AppendLine("                                }");
            sb.AppendLine("                            }");
            sb.AppendLine("                        }");
            sb.AppendLine("                    }");
            sb.AppendLine("                }");
            sb.AppendLine("                }");
            sb.AppendLine("        }");
            sb.AppendLine("    }");
            sb.AppendLine("    catch (Exception @eMAF)");
            sb.AppendLine("    {");
            sb.AppendLine("        @res = false;");
            sb.AppendLine("        errMsg = $\"MaterializeAdditionalFiles failed: {@eMAF.Message}\";");
            sb.AppendLine("    }");
            sb.AppendLine("    materializedFiles = materializedFilesList.ToArray();");
            sb.AppendLine("    return @res;");
            sb.AppendLine("}");

            // These two braces close the generated class and its namespace.
            sb.AppendLine("   }");
            sb.AppendLine("  }");
            return sb.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the setter's property name, such as "CpcWorkspacePath"; the
        /// setters raise the event even when the value is unchanged.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
