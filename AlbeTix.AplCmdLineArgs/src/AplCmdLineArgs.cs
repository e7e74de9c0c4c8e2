/*
 * Builds the option objects for one APL64 session from defaults, an optional embedded XML stream,
 * an XML configuration file and command-line switches, and can write those objects back out as an
 * indented XML file. ConfigureAplInstance drives startup by scanning the arguments several times.
 * It first looks for the 64-bit config source and path, then resets every option object and loads
 * the stream and the file. It then applies session switches that override the loaded values, and
 * finally reads the 32-bit .ini source and bracketed entries for the 32-bit runtime. VerifyVersion
 * records each loaded file's format version, and UpdateAPL64ConfigurationVersion later migrates
 * older formats from that recorded value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Principal;

using AlbeTix.AplKeyboardTools;
using AlbeTix.Autosave;
using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.CseOptions;
using AlbeTix.LibraryInfo;
using AlbeTix.MaintWinState;
using AlbeTix.ObsvCollExtns;
using AlbeTix.SessionConfigOpts;
using AlbeTix.SpecialFolderTools;
 
namespace AlbeTix.AplCmdLineArgs
{
    /// <summary>
    /// Reads command-line switches and the XML settings into the option objects for one session,
    /// and collects switches to pass on to the 32-bit runtime in BrideTo32CmdLineArgs. Errors come
    /// back as message text, never as exceptions from the loaders; an empty message means success.
    /// </summary>
    public class AplCmdLineArgs
    {
        /// <summary>
        /// Taken from the first element of Environment.GetCommandLineArgs, not from the
        /// executablePath parameter; SetApl64ConfigPath derives the default config file name from
        /// it.
        /// </summary>
        public string ExeName = string.Empty;
        /// <summary>
        /// Set from an A64CP/APL64CONFIGPATH switch or a positional .xml argument.
        /// SetApl64ConfigPath replaces it when it is empty or names no existing file.
        /// </summary>
        public string Apl64ConfigPath = string.Empty;

        /// <summary>
        /// Starts true, is reset to true on each ConfigureAplInstance call, and the
        /// PRODUCTACTIVATION switch also sets it to true.
        /// </summary>
        public bool ProductActivation { get; private set; } = true;

        /// <summary>
        /// Holds the isRunTime argument of the most recent ConfigureAplInstance call.
        /// </summary>
        private bool IsRunTime = false;

        /// <summary>
        /// The collection of color sets; APLColorSet is picked from it with GetCurrentAplColorSet
        /// each time it is loaded or rebuilt.
        /// </summary>
        public AplColorSets APLColorSets;
        public AplColorSet APLColorSet;

        /// <summary>
        /// These field initializers are replaced by fresh instances in ConfigureAplInstance, so
        /// they only matter if members are read before that call.
        /// </summary>
        public AplSessionOptions aplSessionOptions = new AplSessionOptions();
        public AplSessionLogOptions aplSessionLogOptions;

        public AplEditorOptions aplEditorOptions;

        public AplFindOptions aplFindOptions = new AplFindOptions();
        public AplDebugEventStopsOptions aplDebugEventStopsOptions;

        public AplPrintOptions aplPrintOptions;

        public WinStates winStates;

        public CseInstanceOptions cseInstanceOptions;
        public CseObjectOptions cseObjectOptions;

        public AplLibraries aplLibraries = new AplLibraries();

        /// <summary>
        /// Resolved from the service locator and cast to the concrete AplSysState. The command-line
        /// handlers cast it further to PortableAplSysState, so the registered service must be of
        /// that type.
        /// </summary>
        public AplSysState aplSysState = (AplSysState)ServiceLocator.Instance.Resolve<IAplSysState>();

        public AplUserTools aplUserTools = new AplUserTools();

        public HostErrorMappings hostErrorMappings = new HostErrorMappings();

        public EditorAutosaveOptions editorAutosaveOptions = new EditorAutosaveOptions();

        public ToolBarTraysInfoForAPL64 toolBarTraysInfoForAPL64 = new ToolBarTraysInfoForAPL64();

        /// <summary>
        /// Written as FileFormatVersion into every saved file and used as the upper bound when a
        /// loaded file's version is checked.
        /// </summary>
        private string APL64XmlConfigFileExpectedVersion = "2.0.0.0"; // If changes are made, then update "UpdateAPL64ConfigurationVersion()" function below to handle initialization of the new config file element(s)
        /// <summary>
        /// Holds the format version of the last XML read by VerifyVersion, or the expected version
        /// when nothing was read. UpdateAPL64ConfigurationVersion reads it to choose a migration.
        /// </summary>
        private string APL64XmlConfigFileCurrentVersion = string.Empty;

        /// <summary>
        /// Collects " [SECTION]KEY=VALUE" entries for the 32-bit runtime. ConfigureAplInstance
        /// appends to it without clearing it first.
        /// </summary>
        public StringBuilder BrideTo32CmdLineArgs = new StringBuilder();
        /// <summary>
        /// "F" means bracketed APL32 switches are forwarded; "N" means a fresh generated .ini name
        /// is used and nothing is forwarded.
        /// </summary>
        string Apl32ConfigSrcs = "F";

        /// <summary>
        /// Emitted as the xmlns:xsd and xmlns:xsi declarations on the root element by
        /// CreateOrUpdateApl64ConfigFile.
        /// </summary>
        public static XNamespace xsd = XNamespace.Get("http://www.w3.org/2001/XMLSchema");
        public static XNamespace xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

        /// <summary>
        /// Function <c>ConfigureAplInstance</c> Copy command line options from cmdArgs parameter to private variables.
        /// </summary>
        public void ConfigureAplInstance(string executablePath, out string errMsg, bool isRunTime = false, Stream apl64ConfigStream = null)
        {
            // Empty on return means every step succeeded. Any loader error returns at once,
            // leaving later steps undone.
            errMsg = String.Empty;

            var apl64ConfigSrcs = "F";
            Apl32ConfigSrcs = "F";

            string executableFolder = System.IO.Path.GetDirectoryName(executablePath);
            string executableFileName = System.IO.Path.GetFileNameWithoutExtension(executablePath);

            ProductActivation = true;
            IsRunTime = isRunTime;

            // Element 0 is the program name, so every scan loop below starts at index 1.
            string[] cmdArgs = System.Environment.GetCommandLineArgs();
            ExeName = cmdArgs[0];

            string argName;
            string argValue;

            ///////////////////////////////////////////
            //  See if neither, either, or both of   //
            //  the ConfigPath dir and Config file   //
            //  ARE SPECIFIED.                       //
            ///////////////////////////////////////////
            for (int i = 1; i < cmdArgs.Count(); i++)
            {
                // An argument without "=" is positional. Only a .xml extension means something in
                // this pass; any other positional argument is ignored here.
                if (!(cmdArgs[i].Contains("=")))
                {
                    // The extension check ignores case, so "Session.XML" is taken as the config
                    // path.
                    if (System.IO.Path.GetExtension(cmdArgs[i]).ToUpper() == ".XML")
                    {
                        argName = "APL64CONFIGPATH"; argValue = cmdArgs[i];
                    }
                    else
                    {
                        argName = "NOTFOUND"; argValue = cmdArgs[i];
                    }
                }
                else
                {
                    // The name comes back upper-cased and trimmed. Names this pass does not know
                    // fall through the switch and are handled, or ignored, by the later passes.
                    var t = ParseCmdLineArg(cmdArgs[i], false); argName = t.Item1; argValue = t.Item2;
                }

                switch (argName)
                {
                    // Only N or NONE turns off loading from the stream and the file; any other
                    // value, even an unknown one, means "F".
                    case "APL64CONFIGSRCS":
                    case "A64CS":
                        switch (argValue.ToUpper())
                        {
                            case "NONE":
                            case "N":
                                {
                                    apl64ConfigSrcs = "N";

                                    break;
                                }
                            case "FILECONFIG":
                            case "F":
                                {
                                    apl64ConfigSrcs = "F";

                                    break;
                                }
                            default:
                                {
                                    apl64ConfigSrcs = "F";

                                    break;
                                }
                        }
                        break;
                    case "APL64CONFIGPATH":
                    case "A64CP":
                        Apl64ConfigPath = argValue;
                        break;
                    case "PRODUCTACTIVATION":
                        ProductActivation = true;
                        break;
                }
            }

            // Every option object is rebuilt with defaults here. This happens after the first
            // scan, so only the config path and source survive into the loaders, and no values
            // from a previous call carry over.
            winStates = new WinStates();
            aplSessionOptions = new AplSessionOptions();
            aplFindOptions = new AplFindOptions();
            aplSessionLogOptions = new AplSessionLogOptions();
            aplEditorOptions = new AplEditorOptions();
            aplDebugEventStopsOptions = new AplDebugEventStopsOptions();

            cseObjectOptions = new CseObjectOptions();
            cseInstanceOptions = new CseInstanceOptions();

            // Starts with a single default color set, so APLColorSet has something to select even
            // when no configuration is loaded.
            APLColorSets = new AplColorSets
            {
                ColorSetColl = new ObservableCollection<AplColorSet>() { new AplColorSet { ColorSpecColl = AplColorSet.GetDefaultColorSpecColl() } }
            };
            APLColorSet = AplColorSets.GetCurrentAplColorSet(APLColorSets);

            // Uses the keyboard definition from the default session options; the loaders assign it
            // again when session options are read.
            KbdDefn.CurrentKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;

            aplLibraries = new AplLibraries();

            aplPrintOptions = new AplPrintOptions();

            // Resolved again so SetApl64ConfigPath reads UserPath from the currently registered
            // system state.
            aplSysState = (AplSysState)ServiceLocator.Instance.Resolve<IAplSysState>();

            aplUserTools = new AplUserTools();

            hostErrorMappings = new HostErrorMappings();

            editorAutosaveOptions = new EditorAutosaveOptions();

            toolBarTraysInfoForAPL64 = new ToolBarTraysInfoForAPL64();

            // Must run after aplSysState is resolved, because the fallback path is built from its
            // UserPath.
            SetApl64ConfigPath(ExeName, ref Apl64ConfigPath);

            ///////////////////////////////////////////////////////////////////
            //  Not sure about the use of "APL64XmlConfigFileCurrentVersion".
            ///////////////////////////////////////////////////////////////////
            APL64XmlConfigFileCurrentVersion = APL64XmlConfigFileExpectedVersion;

            // With "N", the file and the session switches in the next scan are all skipped. The
            // 32-bit scan below still runs.
            if (apl64ConfigSrcs == "F")
            {
                ///////////////////////////////////////////
                //  See if neither, either, or both of   //
                //  the ConfigPath dir and Config file   //
                //  ARE SPECIFIED.                       //
                ///////////////////////////////////////////

                if (apl64ConfigStream != null)
                {
                    //////////////////////////////////////
                    //  APL64 exe embedded configuration.
                    //////////////////////////////////////

                    errMsg = GetAPL64StreamedConfig(apl64ConfigStream);

                    // On a stream error the method returns at once: the file, the session switches
                    // and the 32-bit entries are not applied.
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        return;
                    }
                }

                // Runs after the stream pass, so each loader gets the object as it stands after
                // the stream was applied. A missing file is not an error; the defaults and stream
                // values stay in place.
                errMsg = GetAPL64FiledConfig(Apl64ConfigPath);        //  Always use file and cmd line options to set aplSessionOptions and Library info.

                // This is also where a file with a newer FileFormatVersion than the expected one
                // stops startup, through the message from VerifyVersion.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    return;
                }

                // This scan runs after the file is loaded, so session switches override values
                // from the file. Positional .w3 and .ws64 arguments name a workspace to load.
                for (int i = 1; i < cmdArgs.Count(); i++)
                {
                    if (!(cmdArgs[i].Contains("=")))
                    {
                        // Compares the last three characters ignoring case. The whole argument,
                        // extension included, is kept as the workspace name.
                        if (cmdArgs[i].Length > 3 && ".W3" == cmdArgs[i].Substring(-3 + cmdArgs[i].Length).ToUpper())
                        {
                            argName = "WSTOLOAD"; argValue = cmdArgs[i];
                        }
                        else if (cmdArgs[i].Length > 5 && ".WS64" == cmdArgs[i].Substring(-5 + cmdArgs[i].Length).ToUpper())
                        {
                            // The .ws64 extension is removed: "Demo.ws64" becomes "Demo".
                            argName = "WSTOLOAD"; argValue = cmdArgs[i]; argValue = argValue.Substring(0, -5 + argValue.Length);
                        }
                        else
                        {
                            argName = "NOTFOUND"; argValue = cmdArgs[i];
                        }
                    }
                    else
                    {
                        var t = ParseCmdLineArg(cmdArgs[i], false); argName = t.Item1; argValue = t.Item2;
                    }

                    // Names not listed here, including the 64-bit and 32-bit config switches, are
                    // ignored in this pass.
                    switch (argName)
                    {
                        #region actline option keywords
                        case "ACTIVATIONLICENSEID":
                        case "ALI":
                            // A value that does not parse leaves aid at 0, so "ALI=abc" stores 0
                            // as the license id.
                            int aid = 0; int.TryParse(argValue, out aid); ((PortableAplSysState)aplSysState).ActivationLicenseId = aid;
                            break;
                        case "ACTIVATIONLICENSEPASSWORD":
                        case "ALP":
                            ((PortableAplSysState)aplSysState).ActivationLicensePassword = argValue;
                            break;
                        case "ACTIVATIONPROXYSERVERUSERNAME":
                        case "APSUN":
                            ((PortableAplSysState)aplSysState).ActivationProxyServerUserName = argValue;
                            break;
                        case "ACTIVATIONPROXYSERVERUSERPASSWORD":
                        case "APSUP":
                            ((PortableAplSysState)aplSysState).ActivationProxyServerUserPassword = argValue;
                            break;
                        case "ACTIVATIONPROXYSERVERURL":
                        case "APSU":
                            ((PortableAplSysState)aplSysState).ActivationProxyServerUrl = argValue;
                            break;
                        case "ACTIVATIONWEBPROXYTYPE":
                        case "AWPT":
                            ((PortableAplSysState)aplSysState).ActivationWebProxyType = argValue;
                            break;
                        #endregion actline option keywords

                        #region HTL option keywords
                        case "HTLLISTENURL":
                        case "HTLU":
                            ((PortableAplSysState)aplSysState).HtlListenUrl = argValue;
                            break;
                        case "HTLCLIENTID":
                        case "HTLCID":
                            ((PortableAplSysState)aplSysState).HtlClientId = argValue;
                            break;
                        #endregion HTL option keywords

                        #region Splash option keywords
                        case "SPLASHIMAGEPATH":
                        case "SIP":
                            ((PortableAplSysState)aplSysState).SplashImagePath = argValue;
                            break;
                        case "SPLASHIMAGECENTER":
                        case "SIC":
                            ((PortableAplSysState)aplSysState).SplashImageCenter = GetBoolFromCmdLineArg(argValue, true);
                            break;
                        case "SPLASHIMAGETOP":
                        case "SIT":
                            ((PortableAplSysState)aplSysState).SplashImageTop = GetBoolFromCmdLineArg(argValue, true);
                            break;
                        #endregion Splash option keywords

                        #region Run Time Application-only keywords
                        case "WSTOLOAD":
                        case "WSTL":
                            ((PortableAplSysState)aplSysState).WsToLoad = argValue;
                            break;
                        #endregion Run Time Application-only keywords

                        #region sysstate keywords
                        case "USER":
                        case "U":

                            // A value that does not parse leaves UserNo as it was after loading
                            // the configuration.
                            int userNo = 1; if (!int.TryParse(argValue, out userNo)) { break; }
                            ((PortableAplSysState)aplSysState).UserNo = userNo;
                            break;

                        case "UCMDFILE":
                        case "UCF":
                            ((PortableAplSysState)aplSysState).Ucmdfile = argValue;
                            break;

                        case "UCMDINIT":
                        case "UCI":
                            ((PortableAplSysState)aplSysState).UcmdInitialize = GetBoolFromCmdLineArg(argValue, false);
                            break;

                        #region "Component file" settings
                        case "CHECKCOMPONENTFILE":
                        case "CCF":
                            ((PortableAplSysState)aplSysState).CheckComponentFile = GetBoolFromCmdLineArg(argValue, true);
                            break;

                        case "COMPFILECOMMITSYNC":
                        case "CFCS":
                            int comp = 0;
                            if (!int.TryParse(argValue, out comp)) { break; }
                            // Only 0, 1 and 2 are accepted; "CFCS=3" or "CFCS=x" leaves the loaded
                            // setting unchanged.
                            if (comp != 0 && comp != 1 && comp != 2) { break; }
                            ((PortableAplSysState)aplSysState).ComponentFileCommitSync = (ComponentFileCommitSyncOpts)comp;
                            break;
                        #endregion "Component file" settings

                        case "NAVIGATEDIRS":
                        case "NAVD":
                            ((PortableAplSysState)aplSysState).NavigateDirs = GetBoolFromCmdLineArg(argValue, false);
                            break;

                        case "EMITLONGDATEFORMAT":
                        case "ELDF":
                            ((PortableAplSysState)aplSysState).EmitLongDateFormat = GetBoolFromCmdLineArg(argValue, false);
                            break;

                        case "PATHCASE":
                        case "PC":
                            ((PortableAplSysState)aplSysState).PathCase = GetBoolFromCmdLineArg(argValue, false);
                            break;
                        #endregion sysstate keywords
                    }
                }

                // Uses the version recorded by the last successful VerifyVersion call. When both a
                // stream and a file were read, that is the file's version; when neither was, it is
                // the expected version.
                errMsg = UpdateAPL64ConfigurationVersion();

                if (!string.IsNullOrEmpty(errMsg))
                {
                    return;
                }

                // When neither the file nor a UCF switch gave a user-command file, it defaults to
                // UCMDS under UserPath.
                if (string.IsNullOrEmpty(((PortableAplSysState)aplSysState).Ucmdfile))
                {
                    ((PortableAplSysState)aplSysState).Ucmdfile = System.IO.Path.Combine(((PortableAplSysState)aplSysState).UserPath, @"UCMDS");
                }
            }

            // This scan runs for both 64-bit source settings. A positional argument ending in
            // .INI, in any case, is taken as the 32-bit config path.
            for (int i = 1; i < cmdArgs.Count(); i++)
            {
                if (!(cmdArgs[i].Contains("=")))
                {
                    if (cmdArgs[i].ToUpper().EndsWith(".INI"))
                    {
                        argName = "APL32CONFIGPATH"; argValue = cmdArgs[i];
                    }
                    else
                    {
                        argName = "NOTFOUND"; argValue = cmdArgs[i];
                    }
                }
                else
                {
                    var t = ParseCmdLineArg(cmdArgs[i], false); argName = t.Item1; argValue = t.Item2;
                }

                switch (argName)
                {
                    case "APL32CONFIGSRCS":
                    case "A32CS":
                        // As on the 64-bit side, only N or NONE selects "N"; anything else means
                        // "F".
                        switch (argValue.ToUpper())
                        {
                            case "NONE":
                            case "N":
                                {
                                    Apl32ConfigSrcs = "N";

                                    break;
                                }
                            case "FILECONFIG":
                            case "F":
                                {
                                    Apl32ConfigSrcs = "F";

                                    break;
                                }
                            default:
                                {
                                    Apl32ConfigSrcs = "F";

                                    break;
                                }
                        }
                        break;
                    case "APL32CONFIGPATH":
                    case "A32CP":
                        ((PortableAplSysState)aplSysState).Apl32ConfigPath = argValue;
                        break;
                }
            }

            // With "N", any A32CP value is replaced by a new relative name such as
            // "BrideTo32-<guid>.ini", different on each call, and no bracketed entries are
            // collected.
            if (Apl32ConfigSrcs == "N")
            {
                ((PortableAplSysState)aplSysState).Apl32ConfigPath = @"BrideTo32-" + System.Guid.NewGuid() + @".ini";
            }
            else if (Apl32ConfigSrcs == "F")
            {
                // Positional arguments have no "=", so ParseCmdLineArg returns empty names for
                // them and the name test skips them.
                for (int i = 1; i < cmdArgs.Count(); i++)
                {
                    var t = ParseCmdLineArg(cmdArgs[i], false); argName = t.Item1; argValue = t.Item2;

                    // Only APL32 or A32 switches carry 32-bit entries. For example,
                    // "A32=[Config]Font=X" yields the value "[Config]Font=X".
                    if (argName != "APL32" && argName != "A32") { continue; }

                    if (!argValue.StartsWith("[")) { continue; }

                    // The value is split again at its first "=": "[Config]Font=X" gives the
                    // upper-cased name "[CONFIG]FONT" and the value "X".
                    var v = ParseCmdLineArg(argValue, false);

                    // An entry with no second "=" or an empty value, such as "A32=[Config]Font",
                    // is skipped.
                    if (string.IsNullOrEmpty(v.Item1) || string.IsNullOrEmpty(v.Item2)) { continue; }

                    // The first "]" separates the section from the key; in "[CONFIG]FONT" it is at
                    // index 7.
                    int fbi = v.Item1.IndexOf("]");

                    if (fbi == -1) { continue; }

                    // Takes the text before "]" ("[CONFIG") and then drops the leading "[", giving
                    // the section "CONFIG".
                    string A32Section = v.Item1.Substring(0, fbi) + string.Empty;

                    A32Section = A32Section.Substring(1).ToUpperInvariant();

                    // Section, key and value are each wrapped in double quotes when they contain a
                    // space, so each entry stays one token in the forwarded argument text.
                    if (A32Section.Contains(" ") == true)
                    {
                        A32Section = "\"" + A32Section + "\"";
                    }
                    // Substring(fbi) still starts with "]" ("]FONT"), which the next line removes,
                    // giving the key "FONT".
                    string A32Key = v.Item1.Substring(fbi) + string.Empty;
                    A32Key = A32Key.Substring(1).ToUpperInvariant();
                    if (A32Key.Contains(" ") == true)
                    {
                        A32Key = "\"" + A32Key + "\"";
                    }

                    string A32Val = v.Item2 + string.Empty;

                    if (A32Val.Contains(" ") == true)
                    {
                        A32Val = "\"" + A32Val + "\"";
                    }

                    // The example above produces " [CONFIG]FONT=X"; each entry starts with a space
                    // so entries can be appended one after another.
                    BrideTo32CmdLineArgs.Append($" [{A32Section}]{A32Key}={A32Val}");
                }
            }
        }

        /// <summary>
        /// Falls back to "&lt;UserPath&gt;\&lt;exe name&gt;.xml" when no path was given or the
        /// given file does not exist; for an exe named "APL64.exe" that is
        /// "&lt;UserPath&gt;\APL64.xml".
        /// </summary>
        public void SetApl64ConfigPath(string exeName, ref string apl64ConfigPath)
        {
            if (string.IsNullOrEmpty(apl64ConfigPath) || (!File.Exists(apl64ConfigPath)))
            {
                apl64ConfigPath = System.IO.Path.Combine(((PortableAplSysState)aplSysState).UserPath, System.IO.Path.GetFileNameWithoutExtension(exeName) + ".xml");
            }
        }

        /// <summary>
        /// Trims and upper-cases the value, so " true ", "TRUE" and "1" all give true. Blank or
        /// unrecognised text such as "yes" returns defaultResult.
        /// </summary>
        private bool GetBoolFromCmdLineArg(string sv, bool defaultResult)
        {
            sv = sv.Trim();

            if (string.IsNullOrWhiteSpace(sv))
            {
                return defaultResult;
            }
            else
            {
                sv = sv.ToUpper();

                if (sv == "TRUE" || sv == "1")
                {
                    return true;
                }
                else if (sv == "FALSE" || sv == "0")
                {
                    return false;
                }
                else
                {
                    return defaultResult;
                }
            }
        }

        /// <summary>
        /// Writes the objects passed as parameters, which shadow the instance fields of the same
        /// names. The root element always carries the expected FileFormatVersion. The sections are
        /// added in a fixed order by each type's static writer, and any exception is returned as
        /// its message instead of being thrown.
        /// </summary>
        public string CreateOrUpdateApl64ConfigFile(
            string targetPath
            , WinStates winStates
            , AplSessionOptions aplSessionOptions
            , AplEditorOptions aplEditorOptions
            , AplSessionLogOptions aplSessionLogOptions
            , AplColorSets APLColorSets
            , AplFindOptions aplFindOptions
            , AplDebugEventStopsOptions aplDebugEventStopsOptions
            , CseObjectOptions cseObjectOptions
            , CseInstanceOptions cseInstanceOptions
            , AplLibraries aplLibraries
            , AplPrintOptions aplPrintOptions
            , AplSysState aplSysState
            , AplUserTools aplUserTools
            , HostErrorMappings hostErrorMappings
            , EditorAutosaveOptions editorAutosaveOptions
            , ToolBarTraysInfoForAPL64 toolBarTraysInfoForAPL64 
        )
        {
            var res = string.Empty;

            try
            {
                SpecialFolderTools.Tools.CheckFilePath(targetPath, true, null);

                // The root has no namespace of its own; the xsd and xsi prefixes are only declared
                // on it.
                var x = new XElement("APL64Config"
                , new XAttribute(XNamespace.Xmlns + "xsd", xsd.NamespaceName)
                , new XAttribute(XNamespace.Xmlns + "xsi", xsi.NamespaceName)
                , new XAttribute("FileFormatVersion", APL64XmlConfigFileExpectedVersion));

                // Each writer returns the element it was given with its section added, and the
                // result is passed on to the next writer.
                x = WinStates.WriteWinStates(x, winStates);
                x = AplSessionOptions.SetAplSessionOptions(x, aplSessionOptions);
                x = AplEditorOptions.SetAplEditorOptions(x, aplEditorOptions);
                x = AplSessionLogOptions.SetAplSessionLogOptions(x, aplSessionLogOptions);
                x = AplColorSets.SetAplColorSets(x, APLColorSets);
                x = AplFindOptions.SetAplFindOptions(x, aplFindOptions);
                x = AplDebugEventStopsOptions.SetAplDebugEventStopsOptions(x, aplDebugEventStopsOptions);
                x = CseObjectOptions.SetCseObjectOptions(x, cseObjectOptions);
                x = CseInstanceOptions.SetCseInstanceOptions(x, cseInstanceOptions);
                x = AplLibraries.SetAplLibraries(x, aplLibraries);
                x = AplPrintOptions.SetAplPrintOptions(x, aplPrintOptions);
                x = AplSysState.SetAplSysState(x, aplSysState);
                x = AplUserTools.SetAplUserTools(x, aplUserTools);
                x = HostErrorMappings.SetHostErrorMappings(x, hostErrorMappings);
                x = EditorAutosaveOptions.SetEditorAutosaveOptions(x, editorAutosaveOptions);
                x = ToolBarTraysInfoForAPL64.SetToolBarTraysInfoForAPL64(x, toolBarTraysInfoForAPL64);

                // Saving with OmitDuplicateNamespaces and loading back drops namespace
                // declarations that repeat an ancestor's before PrettyXml formats the tree.
                using (var memStream = new MemoryStream())
                {
                    ////////////////////////////
                    //  Save to memory stream
                    ////////////////////////////
                    x.Save(memStream, SaveOptions.OmitDuplicateNamespaces);

                    memStream.Position = 0;

                    x = XElement.Load(memStream, LoadOptions.PreserveWhitespace);

                    string xml = PrettyXml(x);

                    ////////////////////////////////
                    //  Save memory stream to file
                    ////////////////////////////////
                    File.WriteAllText(targetPath, xml);
                }
            }
            catch (Exception e)
            {
                res = e.Message;
            }

            return res;
        }

        /// <summary>
        /// Returns the XML as text with no declaration, indented, and with each attribute on its
        /// own line.
        /// </summary>
        public string PrettyXml(XElement xElt)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true,
                NewLineOnAttributes = true,
            };
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                xElt.Save(writer);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Splits at the first "=", so "A64CP = C:\cfg.xml" gives ("A64CP", "C:\cfg.xml"), and
        /// anything after a later "=" stays in the value. With caseArgName false the name is
        /// upper-cased and the value keeps its case. Text with no "=" returns two empty strings.
        /// </summary>
        private Tuple<string, string> ParseCmdLineArg(string cmdLineArg, bool caseArgName = true)
        {
            var returnTuple = new Tuple<string, string>(string.Empty, string.Empty);

            int i = cmdLineArg.IndexOf("=");

            if (i != -1)
            {
                string s = string.Empty;

                s = (cmdLineArg.Substring(0, i)).Trim(); if (!caseArgName) { s = s.ToUpper(); }
                string v = (cmdLineArg.Substring(i + 1)).Trim();

                returnTuple = new Tuple<string, string>(s, v);
            }

            return returnTuple;
        }

        /// <summary>
        /// Returns an error only for a version that is not above the expected one and has no case
        /// below.
        /// </summary>
        private string UpdateAPL64ConfigurationVersion()
        {
            /////////////////////////////////////////
            //  Update the config file if necessary
            /////////////////////////////////////////
            var c = new Version(APL64XmlConfigFileCurrentVersion);
            var e = new Version(APL64XmlConfigFileExpectedVersion);
            var comp = c.CompareTo(e);

            // Versions above the expected one never reach here, because VerifyVersion rejects them
            // when the file is read.
            if (comp <= 0)
            {
                StringBuilder sb = new StringBuilder();

                var x = APL64XmlConfigFileCurrentVersion.Trim();

                switch (x)
                {
                    case "0.0.0.0":
                        // Files without a FileFormatVersion attribute have their window states
                        // without a description dropped and their color sets replaced by the
                        // single default set.
                        winStates.WinStateColl = winStates.WinStateColl.Where(elt => !string.IsNullOrEmpty(elt.WinStateDesc)).ToObservableCollection(); ;
                        APLColorSets = new AplColorSets
                        {
                            ColorSetColl = new ObservableCollection<AplColorSet>() { new AplColorSet { ColorSpecColl = AplColorSet.GetDefaultColorSpecColl() } }
                        };
                        APLColorSet = AplColorSets.GetCurrentAplColorSet(APLColorSets);
                        break;
                    case "1.0.0.0":
                        break;
                    case "2.0.0.0":
                        break;
                    default:
                        return string.Format("APL64 Xml-format configuration current version {0} not recognized", APL64XmlConfigFileCurrentVersion);
                }

                // After a successful migration the recorded version equals the expected one, so
                // calling this again has no further effect.
                APL64XmlConfigFileCurrentVersion = APL64XmlConfigFileExpectedVersion;
            }

            return String.Empty;
        }

        /// <summary>
        /// Compares the root name without a namespace and records the file's format version for
        /// UpdateAPL64ConfigurationVersion. A malformed version string makes the Version
        /// constructor throw, and the loaders' catch blocks turn that into their error text.
        /// </summary>
        private string VerifyVersion(XElement xEltMain)
        {
            if (xEltMain.Name != "APL64Config")
            {
                return "Apl64Config xml-root element not found in APL64 xml-format configuration";
            }

            if (xEltMain.Attributes().Any(att => att.Name == "FileFormatVersion") == false)
            {
                APL64XmlConfigFileCurrentVersion = "0.0.0.0";  //  Original xml config file.
            }
            else
            {
                var fileFormatVersionAtt = xEltMain.Attributes().FirstOrDefault(att => att.Name == "FileFormatVersion").Value;

                APL64XmlConfigFileCurrentVersion = fileFormatVersionAtt;
            }

            var c = new Version(APL64XmlConfigFileCurrentVersion);
            var e = new Version(APL64XmlConfigFileExpectedVersion);
            var comp = c.CompareTo(e);

            // Only a newer format is refused here; older ones are accepted and migrated later.
            if (comp > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine(string.Format("Current APL64 xml-format configuration version {0} is after the required version {1}.", APL64XmlConfigFileCurrentVersion, APL64XmlConfigFileExpectedVersion));
                sb.AppendLine();
                sb.AppendLine("Update to a more recent version of APL64, or delete the existing xml-format configuration file to use the default configuration with the existing version of APL64.");
                sb.AppendLine();
                // The message names the Apl64ConfigPath field, also when the content came from a
                // stream.
                sb.AppendLine("Xml-format configuration file location: " + Apl64ConfigPath);

                return sb.ToString();
            }

            return String.Empty;
        }

        /// <summary>
        /// Applies every section of the embedded configuration in a fixed order, with no
        /// per-section flags. Unlike the file loader, it does not register the loaded system state
        /// with the service locator.
        /// </summary>
        private string GetAPL64StreamedConfig(Stream apl64ConfigStream)
        {
            if (apl64ConfigStream is not null)
            {
                try
                {
                    // An empty or malformed stream throws here; the catch below returns that as a
                    // message.
                    var xEltMain = XElement.Load(apl64ConfigStream, LoadOptions.PreserveWhitespace);

                    var verifyErrMsg = VerifyVersion(xEltMain);

                    if (!string.IsNullOrEmpty(verifyErrMsg))
                    {
                        return verifyErrMsg;
                    }

                    winStates = WinStates.ReadWinStates(xEltMain, winStates);
                    aplSessionOptions = AplSessionOptions.GetAplSessionOptions(xEltMain, aplSessionOptions);
                    aplFindOptions = AplFindOptions.GetAplFindOptions(xEltMain, aplFindOptions);
                    aplSessionLogOptions = AplSessionLogOptions.GetAplSessionLogOptions(xEltMain, aplSessionLogOptions);
                    aplEditorOptions = AplEditorOptions.GetAplEditorOptions(xEltMain, aplEditorOptions);
                    aplDebugEventStopsOptions = AplDebugEventStopsOptions.GetAplDebugEventStopsOptions(xEltMain, aplDebugEventStopsOptions);
                    cseObjectOptions = CseObjectOptions.GetCseObjectOptions(xEltMain, cseObjectOptions);
                    cseInstanceOptions = CseInstanceOptions.GetCseInstanceOptions(xEltMain, cseInstanceOptions);
                    APLColorSets = AplColorSets.GetAplColorSets(xEltMain, APLColorSets);
                    // The current color set is chosen again after the color sets are replaced, so
                    // APLColorSet belongs to the loaded collection.
                    APLColorSet = AplColorSets.GetCurrentAplColorSet(APLColorSets);
                    // The static keyboard definition follows the session options just loaded from
                    // the stream.
                    KbdDefn.CurrentKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;
                    aplLibraries = AplLibraries.GetAplLibraries(xEltMain, aplLibraries);
                    aplPrintOptions = AplPrintOptions.GetAplPrintOptions(xEltMain, aplPrintOptions);
                    aplSysState = AplSysState.GetAplSysState(xEltMain, aplSysState);
                    aplUserTools = AplUserTools.GetAplUserTools(xEltMain, aplUserTools);
                    hostErrorMappings = HostErrorMappings.GetHostErrorMappings(xEltMain, hostErrorMappings);
                    editorAutosaveOptions = EditorAutosaveOptions.GetEditorAutosaveOptions(xEltMain, editorAutosaveOptions);
                    toolBarTraysInfoForAPL64 = ToolBarTraysInfoForAPL64.GetToolBarTraysInfoForAPL64(xEltMain, toolBarTraysInfoForAPL64);
                }
                catch (Exception e)
                {
                    // The exception message is placed between the heading and the note that the
                    // source was a stream.
                    var sb2 = new StringBuilder();

                    sb2.AppendLine("APL64 configuration invalid: ");
                    sb2.Append($"\n{e.Message}");
                    sb2.Append("based on information from: Stream");

                    return sb2.ToString();
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Reads only the sections whose import flag is true and leaves the others as they are. A
        /// file that does not exist is not an error and returns an empty string.
        /// </summary>
        public string GetAPL64FiledConfig(
            string apl64ConfigPath, bool apl64DefSettings = false
            , bool importWinStates = true
            , bool importAplSessionOptions = true
            , bool importAplFindOptions = true
            , bool importAplSessionLogOptions = true
            , bool importAplEditorOptions = true
            , bool importAplDebugEventStopsOptions = true
            , bool importCseObjectOptions = true
            , bool importCseInstanceOptions = true
            , bool importAPLColorSets = true
            , bool importAplLibraries = true
            , bool importAplPrintOptions = true
            , bool importAplSysState = true
            , bool importAplUserTools = true
            , bool importHostErrorMappings = true
            , bool importEditorAutosaveOptions = true
            , bool importToolbarTraysInfoForAPL64 = true
        )
        {

            // File.Exists returns false for a null or empty path, so no load is attempted then.
            if (File.Exists(apl64ConfigPath))
            {
                try
                {
                    // A load, version or section error inside this try is returned as a message
                    // naming the file instead of being thrown.
                    var xEltMain = XElement.Load(apl64ConfigPath, LoadOptions.PreserveWhitespace);

                    var verifyErrMsg = VerifyVersion(xEltMain);

                    if (!string.IsNullOrEmpty(verifyErrMsg))
                    {
                        return verifyErrMsg;
                    }

                    if (importWinStates)
                    {
                        winStates = WinStates.ReadWinStates(xEltMain, winStates);
                    }

                    if (importAplSessionOptions)
                    {
                        aplSessionOptions = AplSessionOptions.GetAplSessionOptions(xEltMain, aplSessionOptions);
                        // The static keyboard definition changes only when session options are
                        // imported.
                        KbdDefn.CurrentKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;
                    }

                    if (importAplFindOptions)
                    {
                        aplFindOptions = AplFindOptions.GetAplFindOptions(xEltMain, aplFindOptions);
                    }

                    if (importAplSessionLogOptions)
                    {
                        aplSessionLogOptions = AplSessionLogOptions.GetAplSessionLogOptions(xEltMain, aplSessionLogOptions);
                    }

                    if (importAplEditorOptions)
                    {
                        aplEditorOptions = AplEditorOptions.GetAplEditorOptions(xEltMain, aplEditorOptions);
                    }
                    
                    if (importAplDebugEventStopsOptions)
                    {

                        aplDebugEventStopsOptions = AplDebugEventStopsOptions.GetAplDebugEventStopsOptions(xEltMain, aplDebugEventStopsOptions);
                    }
                    
                    if (importCseObjectOptions)
                    {
                        cseObjectOptions = CseObjectOptions.GetCseObjectOptions(xEltMain, cseObjectOptions);
                    }
                    
                    if (importCseInstanceOptions)
                    {
                        cseInstanceOptions = CseInstanceOptions.GetCseInstanceOptions(xEltMain, cseInstanceOptions);
                    }
                    
                    if (importAPLColorSets)
                    {
                        APLColorSets = AplColorSets.GetAplColorSets(xEltMain, APLColorSets);
                        // The current color set is chosen again only when the color sets were
                        // replaced.
                        APLColorSet = AplColorSets.GetCurrentAplColorSet(APLColorSets);
                    }

                    if (importAplLibraries)
                    {
                        aplLibraries = AplLibraries.GetAplLibraries(xEltMain, aplLibraries);
                    }

                    if (importAplPrintOptions)
                    {
                        aplPrintOptions = AplPrintOptions.GetAplPrintOptions(xEltMain, aplPrintOptions);
                    }

                    if (importAplSysState)
                    {
                        aplSysState = AplSysState.GetAplSysState(xEltMain, aplSysState);

                        // Registers the loaded system state, so later resolves of IAplSysState,
                        // such as the one in ConfigureAplInstance, return this object.
                        ServiceLocator.Instance.Register<IAplSysState>(aplSysState);
                    }

                    if (importAplUserTools)
                    {
                        aplUserTools = AplUserTools.GetAplUserTools(xEltMain, aplUserTools);
                    }

                    if (importHostErrorMappings)
                    {
                        hostErrorMappings = HostErrorMappings.GetHostErrorMappings(xEltMain, hostErrorMappings);
                    }

                    if (importEditorAutosaveOptions)
                    {
                        editorAutosaveOptions = EditorAutosaveOptions.GetEditorAutosaveOptions(xEltMain, editorAutosaveOptions);
                    }

                    if (importToolbarTraysInfoForAPL64)
                    {
                        toolBarTraysInfoForAPL64 = ToolBarTraysInfoForAPL64.GetToolBarTraysInfoForAPL64(xEltMain, toolBarTraysInfoForAPL64);
                    }
                }
                catch (Exception e)
                {
                    // Sections imported before the failure keep their new values; the message
                    // gives the path and the exception text on separate lines.
                    return ("Apl64ConfigPath file invalid\n" + apl64ConfigPath + "\n" + e.Message);
                }
            }

            return string.Empty;
        }
    }
}
