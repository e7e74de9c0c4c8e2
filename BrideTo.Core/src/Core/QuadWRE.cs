/*
 * Dispatches a textual action from the left argument to the object held in apl.wreObject, which
 * creates, loads, saves and runs runtime executables and holds their build settings. NEW, LOAD and
 * SAVE pass straight to that object. CREATE runs two validation passes, with a check for
 * uncommitted editing history between them, before building. RUN unpacks a three-item vector.
 * PROPVALUE reads a build setting and, when given a (name, value) pair, replaces it, always
 * returning the value it held before. GetWreOutputType turns a typed output-type name into the
 * enum value stored for the WREOUTTYPE property.
 */
using System;
using System.CodeDom;
using System.Data.Common;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using BrideTo.Data;
using AlbeTix.WreTools;
using BrideTo.Files;
using RDotNet;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// The left argument selects the action and the right argument is read differently for each
        /// action. The runtime check comes before the valence check, so under a runtime even a
        /// dyadic call fails with DomainError.
        /// </summary>
        [DevStatus(Q.WRE,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null,
            null, null,
            15)]
        internal static Aval WRE(Apl apl, Aval avLeft, Aval avRight)
        {
            // Building runtime executables is unavailable from inside a runtime itself.
            if (apl.IsRunTime)
                throw new DomainError("⎕WRE: ⎕WRE is not available in the APL64 runtime version.");

            // This check runs before the workspace path is stored, so a monadic call leaves
            // wreObject unchanged.
            if (avLeft == null)
                throw new ValenceError("⎕WRE: Left argument required.");

            // action keeps the text exactly as given. Only the switch below upper-cases it, so
            // error messages echo the user's original spelling.
            string action;
            switch (avLeft.Type)
            {
                // A string left argument must be a scalar holding one string.
                case DT.String:
                    if (avLeft.Rank > 0)
                        throw new RankError("");
                    action = avLeft.StringValues[0];
                    break;
                case DT.Char:
                case DT.Zc:
                    // A character scalar or vector is accepted, while a matrix of action names is
                    // rejected.
                    if (avLeft.Rank > 1)
                        throw new RankError("");
                    action = avLeft.GetString();
                    break;
                // Numeric and nested left arguments have no action name to read.
                default:
                    throw new DomainError("⎕WRE: Left Argument");
            }

            // Every action sees the current workspace name, with trailing blanks removed.
            apl.wreObject.WreWorkspacePath = apl.WsName.TrimEnd();

            // Z is the result only for NEW and CREATE. The other actions return the call's result
            // directly.
            Aval Z;
            // Shared by LOAD and SAVE, which both take a file name from the right argument.
            string fileNameEx;
            
            // Action names are case-insensitive.
            switch (action.ToUpper())
            {
                case "NEW":
                    // The right argument is not read for NEW.
                    Z = apl.wreObject.WreNew();
                    // After NEW, the workspace name and the stored path are both set to the
                    // trimmed name.
                    apl.wreObject.WreWorkspacePath = apl.WsName = apl.WsName.TrimEnd();
                    return Z;

                // The file name is passed on as given, and any failure to find or read it is left
                // to WreLoad.
                case "LOAD":
                    // Loads .wre file with file name or with full pathname.
                    fileNameEx = avRight.GetString();
                    return apl.wreObject.WreLoad(fileNameEx);
                
                // In the failure result, the first item -1 marks failure and the second holds the
                // text. On success, Z is replaced by the build result instead.
                case "CREATE":                    
                    // Failures return a pair of -1 and a message, instead of raising an error.
                    Z = new Aval(DT.Aval,2);
                    
                    // An empty message means the validation pass found nothing to report.
                    string message;
                    (message,apl.wreObject) = apl.ValidateWreInfoPart1(apl.wreObject);
                    
                    // The first validation pass failed, and the build is not attempted.
                    if (message.Length > 0)
                    {
                        Z.AvalValues[0] = new Aval(-1);
                        Z.AvalValues[1] = Aval.MakeChars(message, true);
                        return Z;
                    }
                    
                    // The workspace cannot be built while any function has unsaved editing
                    // history.
                    var defFuns = apl.GetDceasInfoList();
                    // Any entry in the list is enough to stop the build, and the second validation
                    // pass is then never run.
                    if(defFuns.Count > 0)
                    {
                        Z.AvalValues[0] = new Aval(-1);
                        Z.AvalValues[1] = Aval.MakeChars("Workspace contains functions with uncommitted editing history.", true);
                        return Z;
                    }

                    (message, apl.wreObject) = apl.ValidateWreInfoPart2(apl.wreObject);
                    // The second validation pass runs only after the first pass and the
                    // editing-history check succeed. Its failures use the same (-1, message) form.
                    if (message.Length > 0)
                    {
                        Z.AvalValues[0] = new Aval(-1);
                        Z.AvalValues[1] = Aval.MakeChars(message, true);
                        return Z;
                    }

                    (var AV, var sb) = apl.wreObject.WreCreate();
                    
                    // The failure pair allocated above is not returned on this path.
                    Z = AV;
                    // The result is demoted in place to the smallest fitting type.
                    Z.IpDemote();
                    return Z;
                
                // The right argument must be a nested vector of exactly three items. Each shape
                // check raises its own error class, so a simple vector gives DomainError, a matrix
                // RankError and a two-item vector LengthError.
                case "RUN":
                    // Right argument: 3-element vector.
                    if(avRight.Type != DT.Aval)
                        throw new DomainError("⎕WRE: Right argument");
                    if(avRight.Rank != 1)
                        throw new RankError("⎕WRE: Right argument");
                    if(avRight.Shape[0] != 3)
                        throw new LengthError("⎕WRE: Right argument");
                    // RUN requires a 3-item vector of start address, integer argument value and
                    // message text.
                    string startAddress = avRight.AvalValues[0].GetString();
                    // The second item is read as one integer with GetInt, so it is a single value
                    // rather than a list of arguments.
                    int commandLineArgs = avRight.AvalValues[1].GetInt();
                    string errorMessage = avRight.AvalValues[2].GetString();
                    // The three items are passed in the same order as they were unpacked.
                    return apl.wreObject.WreRun(startAddress, commandLineArgs, errorMessage);
                
                case "SAVE":   
                    // Saves to .wre file off of workspace.
                    fileNameEx = avRight.GetString();
                    // As with LOAD, the path is passed unchanged and any error is left to WreSave.
                    return apl.wreObject.WreSave(fileNameEx);

                // ⎕WRE property name value ⍝ set a property value
                case "PROPVALUE":
                    // A scalar or vector is accepted, so either a bare name or a two-item pair can
                    // be given.
                    if(avRight.Rank > 1) throw new RankError("");
                    
                    // ⎕DR of the right argument decides whether it holds a property name alone or
                    // a (name, value) pair.
                    var i = DR(apl, null, avRight).GetInt();
                    
                    // A nested right argument, or a 2-item mixed right argument, is read as a
                    // (name, value) pair, and any other form as the name alone.
                    bool anotherArgForPV = (i == 326 || i == 807) && avRight.Nelm > 1;
                    // This case needs a rank-1 shape of exactly 2, while for the two codes above
                    // any element count over one is enough.
                    if (i == 164 && avRight.Shape.Length == 1 && avRight.Shape[0] == 2)
                        anotherArgForPV = true;

                    // value holds the property name trimmed and upper-cased, so " exeName " and
                    // "EXENAME" select the same case.
                    string value;

                    // In pair form the name is item 0 and the new setting is item 1, which each
                    // case reads with Pick(1).
                    if (anotherArgForPV)
                        value = avRight.Pick(0).GetString().Trim().ToUpperInvariant();
                    else
                        value = avRight.GetString().Trim().ToUpperInvariant();
                    
                    // Despite their names, getStrVal and setStrVal both hold the setting read
                    // before any change. That previous value is what the string cases return.
                    string getStrVal, setStrVal;

                    // test holds the previous value of a Boolean property, read before item 1 can
                    // overwrite it.
                    bool test;    
                    
                    // Each property returns its previous value. A new value is stored only when a
                    // pair was given.
                    switch (value)
                    {
                        case "ADDNLAPPFILES":
                                // The current list is converted for return before the setter runs,
                                // so the caller gets the list as it was before the change.
                                var aplAddnlAppFiles = GetAddnlAppFiles(apl, apl.wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles);

                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles = WreSetAddnlAppFiles(apl, avRight.Pick(1));

                                return aplAddnlAppFiles;
                        
                        case "TGTFOLDER": 
                            // For example, ⎕WRE pair ('TGTFOLDER' 'C:\out') returns the old folder
                            // and then stores 'C:\out'. The bare name only returns the old folder.
                            getStrVal = apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExePath;
                            
                            if(anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExePath = avRight.Pick(1).GetString();
                            
                            return Aval.MakeChars(getStrVal, true);
                        
                        case "EXENAME":
                                getStrVal = apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(getStrVal, true);
                            
                        case "EXENAMESAMEASWSNAME":                            
                                test = apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameSameAsWs;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameSameAsWs = avRight.Pick(1).GetBool();
                                
                                return new Aval(test);
                            
                        case "DIGISIGNCMD":                        
                                // Each string case repeats one pattern: read the setting, store
                                // Pick(1).GetString() only in pair form, and return the old text
                                // as a character vector.
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.SignCommand;
                                
                                if(anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.SignCommand = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                        
                        case "SIGNWRE":
                                test = apl.wreObject.windowsRuntimeExecutableInfo.SignWre;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.SignWre = avRight.Pick(1).GetBool();

                                return new Aval(test);
                            
                        case "WREOUTTYPE":
                                // The enum value is converted to its APL form first, so the old
                                // output type is returned even when a new one is stored.
                                var aplWreOutputType = SetAplWreOutputType(apl.wreObject.windowsRuntimeExecutableInfo.WreOutputType);
                                
                                if(anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.WreOutputType = GetWreOutputType(avRight.Pick(1));
                                
                                return aplWreOutputType;
                            
                        case "APL64CONFIGFILE":
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.APL64ConfigFilePath;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.APL64ConfigFilePath = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "INCLAPL64CONFIGFILE":
                            test = apl.wreObject.windowsRuntimeExecutableInfo.IncludeAPL64XmlFile;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.IncludeAPL64XmlFile = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "BRIDETO32ADFCONFIGFILE":
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32AdfFilePath;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32AdfFilePath = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "INCLAPLNOW32ADFCONFIGFILE":
                                // The property name contains a different prefix from the path
                                // property above it, yet it toggles IncludeBrideTo32Adf. The case
                                // label must be typed exactly as written.
                                test = apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Adf;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Adf = avRight.Pick(1).GetBool();

                                return new Aval(test);
                            
                        case "BRIDETO32INICONFIGFILE":
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath = avRight.Pick(1).GetString();                            
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "INCLAPLNOW32INICONFIGFILE":
                            test = apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Ini;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Ini = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "BRIDETO32MANIFESTFILE":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "INCLAPLNOW32MANIFESTFILE":
                            test = apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Manifest;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.IncludeBrideTo32Manifest = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "FILEDESC":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.FileDescription;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.FileDescription = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "PRODNAME":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.ProductName;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.ProductName = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "COPYRIGHT":
                            setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.Copyright;
                                
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.Copyright = avRight.Pick(1).GetString();
                            
                            return Aval.MakeChars(setStrVal, true);
                            
                        case "FILEVERSION":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.FileVersion;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.FileVersion = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "VERSION":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.Version;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.Version = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "VERSIONSAMEASFILEVERSION":
                            // Only the flag is stored. Nothing here copies FileVersion into
                            // Version.
                            test = apl.wreObject.windowsRuntimeExecutableInfo.VersionSameAsFileVersion;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.VersionSameAsFileVersion = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "CONAME":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.CompanyName;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.CompanyName = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "APPDESC":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.AppDescription;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.AppDescription = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "APPDESCSAMEASFILEVERSION":
                            // This name reads AssemblyApplicationDescriptionSameAsFileDescription,
                            // even though the label mentions the file version.
                            test = apl.wreObject.windowsRuntimeExecutableInfo.AssemblyApplicationDescriptionSameAsFileDescription;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.AssemblyApplicationDescriptionSameAsFileDescription = avRight.Pick(1).GetBool();

                            return new Aval(test);
                        
                        case "ASMVER":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.AssemblyVersion;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.AssemblyVersion = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "ASMVERSAMEASFILEVERSION":
                            test = apl.wreObject.windowsRuntimeExecutableInfo.AssemblyVersionSameAsFileVersion;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.AssemblyVersionSameAsFileVersion = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "NEUTLANG":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.NeutralLanguage;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.NeutralLanguage = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "DESC":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.Description;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.Description = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);
                            
                        case "DESCSAMEASFILEDESC":
                            test = apl.wreObject.windowsRuntimeExecutableInfo.AssemblyDescriptionSameAsFileDescription;
                            
                            if (anotherArgForPV)
                                apl.wreObject.windowsRuntimeExecutableInfo.AssemblyDescriptionSameAsFileDescription = avRight.Pick(1).GetBool();

                            return new Aval(test);
                            
                        case "APPICONFILE":                            
                                setStrVal = apl.wreObject.windowsRuntimeExecutableInfo.AppIconSourcePath;
                                
                                if (anotherArgForPV)
                                    apl.wreObject.windowsRuntimeExecutableInfo.AppIconSourcePath = avRight.Pick(1).GetString();
                                
                                return Aval.MakeChars(setStrVal, true);

                        // The message shows the action as typed and the normalised property name.
                        default:
                            throw new DomainError($"⎕WRE: Action {action}: Property Name: {value} not recognized");
                    }

                // Reached for any action name other than the six handled above, matched
                // case-insensitively.
                default:
                    throw new DomainError("⎕WRE: Action " + action + " unknown");
            }
        }

        /// <summary>
        /// Converts a user name for the output type into the enum. Spacing and case are ignored.
        /// </summary>
        private static AlbeTix.Core.Interfaces.WreOutputTypes GetWreOutputType(Aval aplWreOutputType)
        {
            // The argument is read as text. Any type GetString cannot read fails there, before the
            // name lookup.
            string wreOutputType = aplWreOutputType.GetString();

            // Blanks at either end and case are ignored. For example, " FolderNoNet " becomes
            // "FOLDERNONET" and maps to FolderWithoutNetRuntime.
            switch (wreOutputType.Trim().ToUpperInvariant())
            {
                case "SELFCONTAINED":
                    return AlbeTix.Core.Interfaces.WreOutputTypes.SelfContainedWithAllDependencies;
                case "FOLDERNONET":
                    return AlbeTix.Core.Interfaces.WreOutputTypes.FolderWithoutNetRuntime;
                case "SINGLEFILENONET":
                    return AlbeTix.Core.Interfaces.WreOutputTypes.SingleFileWithoutNetRuntime;
                // Only these three spellings are accepted, and the message echoes the name as
                // given, before trimming.
                default:
                    throw new DomainError(
                        $"⎕WRE:PropValue Action: WRE Output Type {wreOutputType} not recognized");
            }
        }
    }
}
