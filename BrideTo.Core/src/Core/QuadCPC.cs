#region modules needing attention

#endregion

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using System.Linq;
using AlbeTix.Core.Interfaces.Tools;

using static BrideTo.Core.Q;

using AlbeTix.CpcTools;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Implements ⎕CPC. The left argument names the action and the right argument carries that
        /// action's data. The component settings live in apl.cpcObject and persist between calls.
        /// </summary>
        [DevStatus
        (
            Q.CPC,
            "CodeBy: Alex",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CPC(Apl apl, Aval avLeft, Aval avRight)
        {
            // The runtime edition rejects ⎕CPC before any argument is examined, so even a missing
            // left argument yields this error there.
            if (apl.IsRunTime) throw new DomainError("⎕CPC: ⎕CPC is not available in the APL64 runtime version.");

            if (avLeft == null)
            {
                throw new ValenceError("⎕CPC: Left argument required.");
            }

            string actionName;

            // The action name may be a simple character scalar or vector, or a scalar string item.
            // Higher ranks are rejected.
            switch (avLeft.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (avLeft.Rank > 1) throw new RankError("");
                    actionName = avLeft.GetString();
                    break;

                case DT.String:
                    if (avLeft.Rank > 0) throw new RankError("");
                    actionName = avLeft.StringValues[0];
                    break;

                default:
                    throw new DomainError("⎕CPC: Left Argument");
            }

            // The workspace path is refreshed on every call, so each action sees the current
            // workspace name without trailing blanks.
            apl.cpcObject.CpcWorkspacePath = apl.WsName.TrimEnd();
            Aval av;

            switch (actionName.ToUpper())
            {
                case "NEW":
                    av = apl.cpcObject.CpcNew();
                    // CpcNew may replace or reset the object's fields, so the workspace path is
                    // set again after it runs.
                    apl.cpcObject.CpcWorkspacePath = apl.WsName.TrimEnd();
                    return av;

                case "LOAD":
                    string cpcFile = avRight.GetString();
                    return apl.cpcObject.CpcLoad(cpcFile);

                // CREATE returns a two-item nested result, with -1 and a message on failure.
                // Validation runs in a fixed order: part 1, then the uncommitted-edit check, then
                // part 2. The first failure stops the action.
                case "CREATE":
                    av = new Aval(DT.Aval, 2);
                    string cpcRetMsg;
                    var cpcTup = apl.ValidateCpcInfoPart1(apl.cpcObject);
                    cpcRetMsg = cpcTup.cpcRetMsg;
                    // Validation can hand back a changed component object, so it is stored back on
                    // apl even when validation fails.
                    apl.cpcObject = cpcTup.cpcObject;
                    if (cpcRetMsg.Length > 0) // Validaton failed with Error Messages
                    {
                        av.AvalValues[0] = new Aval(-1); // Error Code
                        av.AvalValues[1] =  // Error Message
                            Aval.MakeChars(cpcRetMsg);
                        return av;
                    }

                    // test for editable functions
                    List<DceasInfo> dceasInfoList = apl.GetDceasInfoList();
                    // Any entry in this list blocks creation, so functions with pending edits must
                    // be committed first.
                    if (dceasInfoList.Count > 0)
                    {
                        av.AvalValues[0] = new Aval(-1); // Error Code
                        av.AvalValues[1] =  // Error Message
                            Aval.MakeChars("Workspace contains functions with uncommitted editing history.");
                        return av;
                    }

                    cpcTup = apl.ValidateCpcInfoPart2(apl.cpcObject);
                    cpcRetMsg = cpcTup.cpcRetMsg;
                    apl.cpcObject = cpcTup.cpcObject;
                    if (cpcRetMsg.Length > 0) // Validaton failed with Error Messages
                    {
                        av.AvalValues[0] = new Aval(-1); // Error Code
                        av.AvalValues[1] =  // Error Message
                            Aval.MakeChars(cpcRetMsg);
                        return av;
                    }

                    var cpcResult = apl.cpcObject.CpcCreate();
                    // The message from CpcCreate is not used. Only the result value reaches the
                    // caller.
                    av = cpcResult.status;
                    string message = cpcResult.message;
                    av.IpDemote();
                    return av;

                case "SAVE":
                    string savePath = avRight.GetString();
                    return apl.cpcObject.CpcSave(savePath);

                // Right arg should be nested vector

                case "PROPVALUE":
                    // Rarely if ever is this needed to create or save a cpc file.
                    if (avRight.Rank > 1) throw new RankError("");

                    // Extract the property name and new value from the right argument

                    // Is either a vector Nested:[propName, propNewValue] or matrix  
                    int verb = DR(apl, null, avRight).GetInt();
                    // Either of these ⎕DR codes marks the right argument as a nested name/value
                    // pair. A 2-item vector with code 0164 counts as one as well. Anything else is
                    // treated as a bare property name, which is a read-only query.
                    bool mat = (verb == 326 || verb == 807) && avRight.Nelm > 1;
                    if (verb == 0164 && avRight.Shape.Length == 1 && avRight.Shape[0] == 2)
                        mat = true;

                    // verb is 326 is a matrix nested matrix, Is it, therefor, a Nested Matrix?
                    // (One nested char vector per row.)
                    string propName;
                    // With a pair, item 0 is the name and item 1 is the new value. Names are
                    // trimmed and compared in upper case, so lookup ignores case.
                    if (mat) // Split and take 1st part
                        propName = avRight.Pick(0).GetString().Trim().ToUpperInvariant();
                    else // Just take the string
                        propName = avRight.GetString().Trim().ToUpperInvariant();

                    // Every property follows one pattern: capture the old value, assign the new
                    // one only when a pair was given, then return the old value. A set call
                    // therefore reports what was replaced.
                    switch (propName)
                    {
                        // There are the same items from the Comp Info UI
                        case "ADDNLAPPFILES": // the various Additional App Files
                            // The current list is captured before any assignment, so a set returns
                            // the previous files.
                            Aval av1 = GetAddnlAppFiles(apl, apl.cpcObject.crossPlatformComponentInfo.AddnlAppFiles);

                            if (mat) // set the Additional App Files.
                                apl.cpcObject.crossPlatformComponentInfo.AddnlAppFiles = CpcSetAddnlAppFiles(apl, avRight.Pick(1));

                            return av1; // return them neatly

                        case "TGTFOLDER":
                            string apaCpcPath = apl.cpcObject.crossPlatformComponentInfo.CpcPath;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CpcPath =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(apaCpcPath); // Just return the existing value

                        case "COMPNAME":
                            string cpcNameNoExt = apl.cpcObject.crossPlatformComponentInfo.CpcNameNoExt;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CpcNameNoExt =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(cpcNameNoExt); // Just return the existing value

                        case "COMPNAMESAMEASWSNAME":
                            bool cpcNameSameAsWs = apl.cpcObject.crossPlatformComponentInfo.CpcNameSameAsWs;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CpcNameSameAsWs =
                                    avRight.Pick(1).GetBool();

                            return new Aval(cpcNameSameAsWs); // Just return the existing value

                        case "COMPCLASSNAME":
                            string className = apl.cpcObject.crossPlatformComponentInfo.ClassName;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.ClassName =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(className); // Just return the existing value

                        case "CONFIGFILE":
                            string apl64RuntimeConfigFile = apl.cpcObject.crossPlatformComponentInfo.APL64ConfigFilePath;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.APL64ConfigFilePath =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(apl64RuntimeConfigFile); // Just return the existing value

                        case "INCLCONFIGFILE":
                            bool getAddpl64RuntimeConfigFile = apl.cpcObject.crossPlatformComponentInfo.IncludeAPL64XmlFile;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.IncludeAPL64XmlFile =
                                    avRight.Pick(1).GetBool();

                            return new Aval(getAddpl64RuntimeConfigFile); // Just return the existing value

                        case "FILEDESC":
                            string fileDescription = apl.cpcObject.crossPlatformComponentInfo.FileDescription;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.FileDescription =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(fileDescription); // Just return the existing value

                        case "PRODNAME":
                            string productName = apl.cpcObject.crossPlatformComponentInfo.ProductName;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.ProductName =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(productName); // Just return the existing value

                        case "COPYRIGHT":
                            string copyright = apl.cpcObject.crossPlatformComponentInfo.Copyright;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.Copyright =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(copyright); // Just return the existing value

                        case "FILEVERSION":
                            string fileVersion = apl.cpcObject.crossPlatformComponentInfo.FileVersion;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.FileVersion =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(fileVersion); // Just return the existing value

                        case "VERSION":
                            string version = apl.cpcObject.crossPlatformComponentInfo.Version;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.Version =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(version); // Just return the existing value
                        case "VERSIONSAMEASFILEVERSION":
                            bool versionSameAsFileVersion = apl.cpcObject.crossPlatformComponentInfo.VersionSameAsFileVersion;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.VersionSameAsFileVersion =
                                    avRight.Pick(1).GetBool();

                            return new Aval(versionSameAsFileVersion); // Just return the existing value

                        case "CONAME":
                            string coName = apl.cpcObject.crossPlatformComponentInfo.CompanyName;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CompanyName =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(coName); // Just return the existing value

                        case "APPDESC":
                            string appDescription = apl.cpcObject.crossPlatformComponentInfo.AppDescription;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.AppDescription =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(appDescription); // Just return the existing value

                        case "ASMVER":
                            string asmVersion = apl.cpcObject.crossPlatformComponentInfo.AssemblyVersion;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.AssemblyVersion =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(asmVersion); // Just return the existing value

                        case "ASMVERSAMEASFILEVER":
                            bool asmVersionSameAsFileVersion = apl.cpcObject.crossPlatformComponentInfo.AssemblyVersionSameAsFileVersion;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.AssemblyVersionSameAsFileVersion =
                                    avRight.Pick(1).GetBool();
                            return new Aval(asmVersionSameAsFileVersion); // Just return the existing value

                        case "NEUTLANG":
                            string neutralLanguage = apl.cpcObject.crossPlatformComponentInfo.NeutralLanguage;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.NeutralLanguage =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(neutralLanguage); // Just return the existing value

                        case "DESC":
                            string description = apl.cpcObject.crossPlatformComponentInfo.Description;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.Description =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(description); // Just return the existing value

                        case "DESCSAMEASFILEDESC":
                            bool asmDescSameAsFileDesc = apl.cpcObject.crossPlatformComponentInfo.AssemblyDescriptionSameAsFileDescription;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.AssemblyDescriptionSameAsFileDescription =
                                    avRight.Pick(1).GetBool();
                            return new Aval(asmDescSameAsFileDesc); // Just return the existing value

                        case "APPICONFILE":
                            string appIconSourcePath = apl.cpcObject.crossPlatformComponentInfo.AppIconSourcePath;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.AppIconSourcePath =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(appIconSourcePath); // Just return the existing value

                        case "NUGETPKGGUID":
                            string nugetPkgGuid = apl.cpcObject.crossPlatformComponentInfo.NugetPkgGuid;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.NugetPkgGuid =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(nugetPkgGuid); // Just return the existing value

                        case "NUGETPKGID":
                            string pkgId = apl.cpcObject.crossPlatformComponentInfo.PackageId;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.PackageId =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(pkgId); // Just return the existing value

                        // The '>' is part of the property name, so callers must pass this exact
                        // text.
                        case "USECONAME>CNAME":
                            bool pkgIdFromCoNameAndCpcName = apl.cpcObject.crossPlatformComponentInfo.PackageIdFromCompanyNameAndComponentName;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.PackageIdFromCompanyNameAndComponentName =
                                    avRight.Pick(1).GetBool();

                            return new Aval(pkgIdFromCoNameAndCpcName); // Just return the existing value

                        case "LICFILEPATH":
                            string licenseFilePath = apl.cpcObject.crossPlatformComponentInfo.CpcLicenseFilePath;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CpcLicenseFilePath =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(licenseFilePath); // Just return the existing value

                        case "READMEFILEPATH":
                            string readMeFilePath = apl.cpcObject.crossPlatformComponentInfo.CpcReadMeFilePath;
                            if (mat) // need to use a new value
                                apl.cpcObject.crossPlatformComponentInfo.CpcReadMeFilePath =
                                    avRight.Pick(1).GetString();

                            return Aval.MakeChars(readMeFilePath); // Just return the existing value
                        default:
                            // Unknown property names fail after the right argument has been parsed
                            // but before any setting changes.
                            throw new DomainError($"⎕CPC: Action {actionName}: Property Name: {propName} not recognized");
                    }

                default:
                    throw new DomainError("⎕CPC: Action " + actionName + " unknown");
            }
        }

        /// <summary>
        /// Builds an n×5 nested matrix, one row per entry in collection order. An empty collection
        /// gives a 0×5 result. The column layout must stay in step with CpcSetAddnlAppFiles.
        /// </summary>
        private static Aval GetAddnlAppFiles(Apl apl, ObservableCollection<AddnlAppFile> addnlAppFiles)
        {
            // The addnlAppFiles is an observable collection if AddnlAppFile. 

            // Return an Aval Nested Matrix, one row per AddnlAppFile member
            // Columns:
            // 0 - File or folder
            // 1 - IsFolder
            // 2 - Relative Target Base Path:
            // 3 - Subfolder
            // 4 - Overwrite

            if (addnlAppFiles.Count == 0) return Aval.MakeEmpty([0, 5], Aval.MakeChars("")); // an empty list holds its prototype, an empty path
            Aval av = new(DT.Aval, [addnlAppFiles.Count, 5]);

            for (int i = 0; i < addnlAppFiles.Count; i++)
            {
                AddnlAppFile addnlAppFile = addnlAppFiles[i];

                // Row-major ravel index: item (i,c) sits at 5*i+c. For example, row 2, column 3 is
                // at 13.
                av.UnPick(5 * i + 0, Aval.MakeChars(addnlAppFile.AddnAppFileSrcPath));
                av.UnPick(5 * i + 1, new Aval(addnlAppFile.IsFolder));
                // The enum name is written as text so it can be read back by the name match in
                // CpcSetAddnlAppFiles.
                av.UnPick(5 * i + 2, Aval.MakeChars(addnlAppFile.RuntimeBaseTargetPath.ToString()));
                av.UnPick(5 * i + 3, Aval.MakeChars(addnlAppFile.AddnAppFileTargetPath));
                av.UnPick(5 * i + 4, new Aval(addnlAppFile.AddnAppFileOverwrite));

            }
            // Demotion may store the result in a simpler type when its items allow it.
            av.IpDemote();
            return av;
        }

        /// <summary>
        /// Inverse of GetAddnlAppFiles. It requires a rank-2 matrix with exactly 5 columns, and a
        /// 0-row matrix gives an empty collection.
        /// </summary>
        private static ObservableCollection<AddnlAppFile> CpcSetAddnlAppFiles(Apl apl, Aval aval)
        {
            if (aval.Rank != 2) throw new RankError("");
            if (aval.Shape[1] != 5) throw new LengthError("");
            var addnlAppFiles = new ObservableCollection<AddnlAppFile>();
            if (aval.Shape[0] == 0) return addnlAppFiles; // No rows, return empty collection

            // The matrix is split into rows so each row's five items can be picked by column
            // index.
            Aval splitAval = SPLIT(apl, null, aval);
            for (int i = 0; i < splitAval.Length; i++)
            {
                Aval rowAval = splitAval.Pick(i);
                AddnlAppFile addnlAppFile = new();
                addnlAppFile.AddnAppFileSrcPath = rowAval.Pick(0).GetString();
                addnlAppFile.IsFolder = rowAval.Pick(1).GetBool();
                // Only the two enum names are accepted, with case and surrounding blanks ignored.
                // Any other value aborts the whole assignment, and none of the rows are applied.
                switch (rowAval.Pick(2).GetString().Trim().ToUpperInvariant())
                {
                    case "EXECUTABLEPATH":
                        addnlAppFile.RuntimeBaseTargetPath = AddnlAppFile.RuntimeBaseTargetPaths.ExecutablePath;
                        break;
                    case "CUSTOMPATH":
                        addnlAppFile.RuntimeBaseTargetPath = AddnlAppFile.RuntimeBaseTargetPaths.CustomPath;
                        break;
                    default:
                        throw new DomainError("⎕CPC: Base Target Path: " + rowAval.Pick(2).GetString() + " not recognized");
                }
                addnlAppFile.AddnAppFileTargetPath = rowAval.Pick(3).GetString();
                addnlAppFile.AddnAppFileOverwrite = rowAval.Pick(4).GetBool();
                addnlAppFiles.Add(addnlAppFile);
            }
            return addnlAppFiles;
        }
    }
}
