/*
 * Implements the ⎕PROFILE system function: the right argument is split into words, the first word
 * picks an action, and the rest are that action's options. All actions share the profiling state
 * kept on the interpreter, including the live and loaded results, the accumulated time, the GC
 * pause marks and the NoProfile switch. GET and SAVE gather a ProfileItem tree from that state and
 * render it as text, JSON or XML. LOAD replaces it with a tree read from a file and turns live
 * profiling off, and after that ON is refused until CLEAR runs. ON and OFF bracket an interval of
 * GC pause time that OFF adds to a running total.
 */
using AlbeTix.Common.Session;
using BrideTo.Core.Extensions;
using BrideTo.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// The first word of right is the action and the rest are its options. An empty argument,
        /// or an empty first word, reports the current on/off state.
        /// </summary>
        [DevStatus(Q.PROFILE, "CodeBy: Dario", "CodeBy: Corin", "Done")]
        internal static Aval PROFILE(Apl apl, Aval left, Aval right)
        {
            // vars carries the interpreter and the requested on/off state into TxSession and the
            // status helpers.
            ProfileArgs vars = new ProfileArgs { apl = apl };

            // A left argument is refused, so ⎕PROFILE is monadic only.
            if(left!=null)
            {
                throw new ValenceError("");
            }
            // The state is captured before any action runs, so vars.was reports the state as it
            // was on entry to this call, even when ON or OFF later changes vars.noprofile.
            vars.noprofile = vars.apl.NoProfile;
            vars.was = vars.noprofile ? "OFF" : "ON";
            List<string> opts = GetStrings(right);
            if (opts.Count == 0)
            {
                return Ok("IS " + vars.was, ref vars);
            }

            // Actions match case-insensitively and ignore surrounding blanks, so 'clear', ' Clear
            // ' and 'CLEAR' all reach the same case.
            string action = opts[0].Trim().ToUpperInvariant();
            if (action.Length == 0)
            {
                return Ok("IS " + vars.was, ref vars);
            }

            // The action word is dropped, so each case sees only its own options. For example,
            // 'Save pro xml' leaves opts holding pro and xml.
            opts = opts.Skip(1).ToList();

            switch (action)
            {
                case "CLEAR":                    
                    // CLEAR drops both the live and the loaded results and zeroes the time and GC
                    // pause totals, but it leaves the on/off switch as it is.
                    apl.ProfileInit = true;
                    apl.ProfileLoaded = null;
                    apl.ProfileCodes = null;
                    apl.ProfileTime = 0;
                    apl.ProfileGcPauseStart = 0;
                    apl.ProfileGcPauseEnd = 0;
                    apl.ProfileGcPause = 0;
                    // The GC pause baseline restarts only while profiling is on. ON sets it later
                    // when it is still 0.
                    if(!apl.NoProfile) /// If we are running with NoProfile they will never get Gcc reported
                    {
                        apl.ProfileGcPauseStart = System.GC.GetTotalPauseDuration().Ticks;
                    }
                    // vars.noprofile still holds the state read on entry, because CLEAR does not
                    // change it.
                    TxSession(ref vars);
                    return Ok("Profile cleared", ref vars);

                case "GET":
                    // Options may come in any order, and a later word overrides an earlier one of
                    // the same kind. For example, 'Get xml json' returns JSON, and 'Get ops codes'
                    // selects Codes.
                    ProfileFormat getFormat = ProfileFormat.Text; // Default format
                    ProfileSelect getSelect = ProfileSelect.All; // Default select

                    foreach (string opt in opts)
                    {
                        switch (opt.Trim().ToUpperInvariant())
                        {
                            case "XML": getFormat = ProfileFormat.Xml; break;
                            case "JSON": getFormat = ProfileFormat.Json; break;
                            case "TEXT": getFormat = ProfileFormat.Text; break;

                            case "ALL": getSelect = ProfileSelect.All; break;
                            case "CODES":
                            case "CODE": getSelect = ProfileSelect.Codes; break;

                            case "OPS":
                            case "OP": getSelect = ProfileSelect.Ops; break;
                            case "ARGS":
                            case "ARG": getSelect = ProfileSelect.Args; break;

                            // Empty words come from extra spaces and are ignored.
                            case "": break;
                            // Any other word stops GET before anything is gathered, and the
                            // message shows the word trimmed and upper-cased.
                            default: throw new GenericError("⎕PROFILE ERROR: Unrecognized GET option: '" + opt.Trim().ToUpperInvariant() + "'");
                        }
                    }
                    try
                    {
                        // The whole tree is gathered first and only then narrowed by the chosen
                        // selection.
                        ProfileItem getProfile = ProfileItem.GatherChildren(apl).SelectNodes(getSelect);
                        switch (getFormat)
                        {
                            case ProfileFormat.Xml:
                                return Ok(ProfileItem.SerializeToXML(getProfile), ref vars);
                            case ProfileFormat.Json:
                                return Ok(JsonConvert.SerializeObject(getProfile), ref vars);
                            case ProfileFormat.Text:
                                // Text output from GET has its line endings normalised to CR LF.
                                // SAVE writes ToString output without this step.
                                string getText = getProfile.ToString().ReplaceLineEndings("\r\n");
                                return Ok(getText, ref vars);
                            default:
                                throw new SystemError("⎕PROFILE Unrecognized GET option");
                        }
                    }
                    catch (Exception e)
                    {
                        // Interpreter errors pass through unchanged. Other exceptions are wrapped
                        // so the user sees a ⎕PROFILE message.
                        if (e is AplError)
                            throw;
                        throw new GenericError("⎕PROFILE ERROR: GET failed: " + e.Message);
                    }

                case "SAVE":
                    if (opts.Count < 1)
                        throw new ArgumentError("⎕PROFILE SAVE: Filename not specified");

                    // The first word after SAVE is taken as the filename. A blank word here is
                    // treated the same as no filename at all.
                    string saveFilename = opts[0].Trim();
                    if(saveFilename.Length==0)
                        throw new ArgumentError("⎕PROFILE SAVE: Filename not specified");

                    opts = opts.Skip(1).ToList();
                    // None means the format is inferred from the extension. With no extension,
                    // format and extension default to JSON.
                    ProfileFormat saveFormat = ProfileFormat.None; // Default is None which means to inherit from the file extension.

                    bool saveOpen = false; // Open associated application or web browser after save, because we have the open option
                    // Set once a word contains ⍝, and the loop stops after that word has been
                    // parsed, so any words after the comment are never checked.
                    bool comment = false;

                    foreach (string opt in opts)
                    {
                        string work = opt;
                        // The ⍝ character ends the option list, and only the text before it is
                        // parsed.
                        int comix = work.IndexOf('⍝');
                        // For example, 'json⍝note' is parsed as json and ends the options, and a
                        // lone '⍝note' parses as an empty word and also ends them.
                        if (comix >= 0)
                        {
                            comment = true;
                            work = work.Substring(0, comix);
                        }

                        switch (work.Trim().ToUpperInvariant())
                        {
                            case "XML": saveFormat = ProfileFormat.Xml; break;
                            case "JSON": saveFormat = ProfileFormat.Json; break;
                            case "TEXT": saveFormat = ProfileFormat.Text; break;
                            case "OPEN": saveOpen = true; break;
                            case "": break;
                            default: throw new ArgumentError("⎕PROFILE SAVE: Unrecognized option: " + work.Trim().ToUpperInvariant());
                        }
                        if (comment)
                        {
                            break;
                        }
                    }
                    try
                    {
                        ProfileItem saveProfile = ProfileItem.GatherChildren(apl);
                        // The extension is lowercased so that names such as pro.XML match the
                        // cases below.
                        string saveExt = Path.GetExtension(saveFilename).ToLower();
                        // An explicit format supplies the missing extension. For example, pro xml
                        // becomes pro.xml.
                        if (saveExt.Length == 0)
                        {
                            // When neither an extension nor a format is given, no case matches, so
                            // saveExt stays empty and the None switch below supplies .json.
                            switch (saveFormat)
                            {
                                case ProfileFormat.Xml: saveExt = ".xml"; break;
                                case ProfileFormat.Json: saveExt = ".json"; break;
                                case ProfileFormat.Text: saveExt = ".txt"; break;
                            }
                            saveFilename += saveExt;
                        }
                        if (saveFormat == ProfileFormat.None)
                        {
                            // For example, pro.xml with no format option becomes Xml, while
                            // pro.dat with no format option is rejected.
                            switch (saveExt.ToLower())
                            {
                                // Reached only when both the extension and the format are absent.
                                case "":
                                    saveFormat = ProfileFormat.Json;
                                    saveFilename += ".json";
                                    break;
                                case ".json": saveFormat = ProfileFormat.Json; break;
                                case ".xml": saveFormat = ProfileFormat.Xml; break;
                                case ".txt": saveFormat = ProfileFormat.Text; break;
                                default: throw new GenericError("⎕PROFILE ERROR: Unrecognized filename extension");
                            }
                        }
                        // An explicit format that conflicts with an explicit extension is rejected
                        // rather than guessed. For example, pro.txt json is an error.
                        bool mismatch = (saveExt == ".xml" && saveFormat != ProfileFormat.Xml)
                            || (saveExt == ".json" && saveFormat != ProfileFormat.Json)
                            || (saveExt == ".txt" && saveFormat != ProfileFormat.Text);
                        // An unlisted extension never counts as a mismatch. For example, 'pro.dat
                        // xml' skips the extension switch because the format is set, and XML is
                        // then written to pro.dat under that name.
                        if (mismatch)
                        {
                            throw new GenericError("⎕PROFILE ERROR: Filename extension does not match format option");
                        }
                        // Each case below replaces this empty default. A format of None cannot
                        // reach this point, because the block above resolves it.
                        string saveContent = "";
                        switch (saveFormat)
                        {
                            case ProfileFormat.Xml: saveContent = ProfileItem.SerializeToXML(saveProfile); break;
                            case ProfileFormat.Json: saveContent = JsonConvert.SerializeObject(saveProfile); break;
                            case ProfileFormat.Text: saveContent = saveProfile.ToString(); break;
                            default: throw new SystemError("⎕PROFILE unrecognized Save formatOpt ");
                        }
                        // The full path is returned, so the user sees where a relative name was
                        // written.
                        saveFilename = Path.GetFullPath(saveFilename);
                        // WriteAllText replaces any existing file. Failures such as a missing
                        // directory or a denied write are wrapped by the catch below.
                        File.WriteAllText(saveFilename, saveContent);
                        if (saveOpen)
                        {
                            // UseShellExecute lets the operating system open the saved file with
                            // whatever application is associated with its extension.
                            Process openProcess = new Process();
                            openProcess.StartInfo = new ProcessStartInfo { UseShellExecute = true, FileName = saveFilename };
                            openProcess.Start();
                        }
                        // The caller gets the full path, including any extension that was added
                        // above.
                        return Ok(saveFilename, ref vars);
                    }
                    catch (Exception e)
                    {
                        if (e is AplError)
                            throw;
                        // Unlike GET's message, this one carries no action name, only the
                        // underlying exception text.
                        throw new GenericError("⎕PROFILE ERROR: " + e.Message);
                    }

                case "LOAD":
                    if (opts.Count < 1)
                        throw new ArgumentError("⎕PROFILE LOAD: Filename not specified");

                    string loadFilename = opts[0].Trim();
                    if (loadFilename.Length == 0)
                        throw new ArgumentError("⎕PROFILE LOAD: Filename not specified");

                    // LOAD keeps whatever extension is given, because the format is decided from
                    // the file's content rather than from its name.
                    string ext = Path.GetExtension(loadFilename);
                    // A name without an extension is read as .json.
                    if (ext.Length == 0)
                    {
                        loadFilename += ".json";
                    }
                    // The full path is resolved before the option count is checked, so an error
                    // raised here comes before the unknown-option error.
                    loadFilename = Path.GetFullPath(loadFilename); // Convenience to show full path in results


                    // Only a filename is accepted. Any further word raises an error.
                    if (opts.Count > 1)
                        throw new ArgumentError("⎕PROFILE LOAD: Unknown options following filename");

                    string loadfr = null;
                    try
                    {
                        // Leading whitespace is trimmed so that the first-character test below
                        // sees the real start of the data.
                        loadfr = File.ReadAllText(loadFilename).Trim();
                    }
                    catch (Exception e)
                    {
                        // Read failures are always reported through this wrapper, including any
                        // AplError, which the other catch blocks rethrow unchanged.
                        throw new GenericError("⎕PROFILE ERROR: LOAD unable to read file '" + loadFilename + "': " + e.Message);
                    }
                    if (loadfr.Length == 0)
                    {
                        throw new GenericError("⎕PROFILE ERROR: File '" + loadFilename + "' is empty");
                    }
                    // For example, a file that starts with [ or plain text matches neither test
                    // and ends in the error at the end of this case.
                    char lc = loadfr[0];
                    // The format is chosen from the first character: < is read as XML and { as
                    // JSON.
                    if (lc == '<')
                    {
                        try
                        {
                            // ProfileLoaded is replaced only when deserialisation succeeds. A
                            // failure leaves both ProfileLoaded and NoProfile as they were.
                            apl.ProfileLoaded = ProfileItem.DeSerializeFromXML(loadfr);
                        }
                        catch (Exception e)
                        {
                            throw new GenericError("⎕PROFILE ERROR: LOAD could not deserialize file '" + loadFilename + "': " + e.Message);
                        }
                        // Loading turns live profiling off, so new timings don't mix with the
                        // loaded results.
                        apl.NoProfile = true;
                        return Ok("Profile loaded " + loadFilename, ref vars);
                    }
                    if (lc == '{')
                    {
                        try
                        {
                            // Same steps as the XML branch: the loaded tree is stored, profiling
                            // is turned off, and the resolved path is reported.
                            apl.ProfileLoaded = JsonConvert.DeserializeObject<ProfileItem>(loadfr);
                        }
                        catch (Exception e)
                        {
                            throw new GenericError("⎕PROFILE ERROR: LOAD could not deserialize file '" + loadFilename + "': " + e.Message);
                        }
                        apl.NoProfile = true;
                        return Ok("Profile loaded " + loadFilename, ref vars);
                    }
                    throw new GenericError("⎕PROFILE ERROR: LOAD expected data in file '" + loadFilename + "' to begin with '<' or '{'");

                case "ON":
                    // Profiling cannot restart over loaded data until CLEAR has dropped it.
                    if (apl.ProfileLoaded != null)
                    {
                        throw new GenericError("⎕PROFILE ERROR: You must CLEAR loaded profile before it can be enabled");
                    }
                    // The requested state is stored in vars before TxSession is called, so that
                    // call receives the new state rather than the state read on entry.
                    vars.noprofile = false;
                    TxSession(ref vars);
                    // Start the GC Pause timer
                    if (apl.ProfileGcPauseStart == 0)
                    {
                        // The baseline is set only when it is zero, so a repeated ON keeps the
                        // interval already running. OFF and CLEAR reset it to zero.
                        apl.ProfileGcPauseStart = System.GC.GetTotalPauseDuration().Ticks;
                    }
                    return Ok(UserStatus(ref vars), ref vars);

                case "OFF":
                    // As with ON, the requested state goes into vars before TxSession is called.
                    vars.noprofile = true;
                    TxSession(ref vars);
                    // The GC pause measured since ON is added to the running total, and both marks
                    // are zeroed so that the next ON starts a fresh interval.
                    apl.ProfileGcPauseEnd = System.GC.GetTotalPauseDuration().Ticks;
                    // Worked example: ON records a total pause of 100 ticks, and OFF reads 250, so
                    // 150 ticks are added to ProfileGcPause.
                    apl.ProfileGcPause += (apl.ProfileGcPauseEnd - apl.ProfileGcPauseStart);
                    apl.ProfileGcPauseStart = apl.ProfileGcPauseEnd = 0;
                    return Ok(UserStatus(ref vars), ref vars);

                case "HELP":
                case "?":
                    // The help text lists each action and its options, and its examples show how
                    // SAVE derives the extension and the format.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("⎕PROFILE Summary Documentation:");
                    sb.AppendLine("  status   ← ⎕PROFILE 'Clear'");
                    sb.AppendLine("  profile  ← ⎕PROFILE 'Get' getOptions");
                    sb.AppendLine("  helpinfo ← ⎕PROFILE 'Help'");
                    sb.AppendLine("  helpinfo ← ⎕PROFILE '?'");
                    sb.AppendLine("  status   ← ⎕PROFILE 'Load' fileName");
                    sb.AppendLine("  status   ← ⎕PROFILE 'Off'");
                    sb.AppendLine("  status   ← ⎕PROFILE 'On'");
                    sb.AppendLine("  filename ← ⎕PROFILE 'Save' fileName saveOptions");
                    sb.AppendLine("Argument Options:");
                    sb.AppendLine("  getOptions (in any order):  formatOpt filterOpt");
                    sb.AppendLine("  saveOptions (in any order): formatOpt openOpt");
                    sb.AppendLine("  filterOpt (one or none of): All, Codes, Ops, Args");
                    sb.AppendLine("  formatOpt (one or none of): Json, Xml, Text");
                    sb.AppendLine("  openOpt (one or none of):   Open");
                    sb.AppendLine("Default Options:");
                    sb.AppendLine("  Get:  Text All");
                    sb.AppendLine("  Save: Json");
                    sb.AppendLine("You may alternatively use the )PROFILE system command.  Arguments with");
                    sb.AppendLine("embedded spaces (such as file names) must be quoted.  For example:");
                    sb.AppendLine("      )PRO save 'd:\\test\\p r o'  ⍝ Filename with spaces must be quoted");
                    sb.AppendLine("d:\\test\\p r o.json");
                    sb.AppendLine("      )PRO save d:\\test\\pro      ⍝ Implicit .json extension and format");
                    sb.AppendLine("d:\\test\\pro.json");
                    sb.AppendLine("      )PRO save d:\\test\\pro xml  ⍝ Explicit xml format implies .xml extension");
                    sb.AppendLine("d:\\test\\pro.xml");
                    sb.AppendLine("      )PRO save d:\\test\\pro.xml  ⍝ Explicit .xml extension implies xml format");
                    sb.AppendLine("d:\\test\\pro.xml");


                    // Help text uses the same CR LF line endings as GET's text output.
                    return Ok(sb.ToString().ReplaceLineEndings("\r\n"), ref vars);

                default:
                    // The message shows the action trimmed and upper-cased, as it was matched.
                    throw new ArgumentError("⎕PROFILE: Action '" + action + "' not recognized");
            }
        }
    }
}
