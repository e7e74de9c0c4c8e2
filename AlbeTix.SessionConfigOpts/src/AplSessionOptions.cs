/*
 * Holds a large set of session, editor, history, pane, tooltip and documentation settings as one
 * observable object, and moves that object to and from XML. Each option pairs a private field,
 * whose initializer gives its default, with a public property whose setter stores the value and
 * then raises PropertyChanged with the property's name. GetAplSessionOptions and
 * SetAplSessionOptions connect a parent XElement with the static SerializeToXML and
 * DeSerializeFromXML pair, which pass the whole instance to Tools. The nested
 * RecentObjectNameInfo, DebugPaneInfo, SiPaneInfo and SystemHighlightTopic classes follow the same
 * field, property and event pattern, each with its own serialization pair. Only the ViewScale and
 * ViewScaleEntireGUI setters change the value they receive, clamping it between their min and max
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using BrideTo.Data;
using AlbeTix.EnumLib;
using AlbeTix.XMLTools;
using AlbeTix.AplKeyboardTools;

namespace AlbeTix.SessionConfigOpts {
    /// <summary>
    /// The root settings object. Every public property setter notifies through OnPropertyChanged,
    /// and the static helpers at the end turn the whole instance into XML text and back through
    /// Tools.
    /// </summary>
    public class AplSessionOptions : INotifyPropertyChanged {
        /// <summary>
        /// The body is empty. Field initializers run before it, so a new instance already holds the
        /// defaults, for example SessHistFmt Classic, ViewScale 100 and
        /// MaxNoAplExecStmtsInSessionHistory 5000.
        /// </summary>
        public AplSessionOptions() {
        }

        /// <summary>
        /// Starts as a fresh object, so readers get a non-null value unless null is later assigned
        /// through the setter, which does no check.
        /// </summary>
        private AplOutputBuffering _aplOutputBuffering = new AplOutputBuffering();

        public AplOutputBuffering aplOutputBuffering {
            get => _aplOutputBuffering;
            // Like every setter in this class, this one raises the event on each assignment, even
            // when the new value equals the old one, so handlers must tolerate repeated
            // notifications.
            set {
                _aplOutputBuffering = value;
                OnPropertyChanged(nameof(aplOutputBuffering));
            }
        }

        /// <summary>
        /// Has no initializer, so it starts false.
        /// </summary>
        private bool _ExitLocationIsDefaultDesktop;

        public bool ExitLocationIsDefaultDesktop {
            get => _ExitLocationIsDefaultDesktop;
            set {
                _ExitLocationIsDefaultDesktop = value;
                OnPropertyChanged(nameof(ExitLocationIsDefaultDesktop));
            }
        }

        /// <summary>
        /// Returns the first direct child of xEltMain named AplSessionOptions, deserialized. When
        /// no such child exists it returns the aplSessionOptions argument itself, not a copy, so
        /// the caller's fallback object becomes the result. A null xEltMain throws
        /// NullReferenceException at the Element call.
        /// </summary>
        public static AplSessionOptions GetAplSessionOptions(XElement xEltMain, AplSessionOptions aplSessionOptions) {
            var xElt = xEltMain.Element("AplSessionOptions");
            // ToString writes the found element and all its descendants back out as XML text, and
            // DeSerializeFromXML builds a new object from that text. No value from the fallback
            // argument is merged into this new object.
            return xElt == null ? aplSessionOptions : DeSerializeFromXML(xElt.ToString());
        }

        /// <summary>
        /// Serializes arg to text, parses that text into an element and appends it as the last
        /// child of xEltRoot, then returns that same xEltRoot so calls can be chained. Calling it
        /// twice on one root appends two elements, and GetAplSessionOptions then reads only the
        /// first.
        /// </summary>
        public static XElement SetAplSessionOptions(XElement xEltRoot, AplSessionOptions arg) {
            // PreserveWhitespace keeps the whitespace text nodes that the serializer wrote instead
            // of dropping them. XElement.Parse throws XmlException if the serialized string is not
            // well-formed XML.
            var xElt = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);
            return xEltRoot;
        }
        /// <summary>
        /// APL385 is the zero value, which is what _FontForAplEditing holds when nothing is
        /// assigned.
        /// </summary>
        public enum FontsForAplEditing {
            APL385,
            APL386,
            DejaVuSansMNerdFont,
            APL64Font,
            APL387
        }

        /// <summary>
        /// Maps each font choice to a font family name string. DejaVuSansMNerdFont has no entry, so
        /// the indexer throws KeyNotFoundException for it and TryGetValue returns false; code
        /// reading this map must handle that member on its own. Because this is a static field, one
        /// dictionary is shared by every instance.
        /// </summary>
        public static Dictionary<FontsForAplEditing, string> DictFontsForAplEditing = new Dictionary<FontsForAplEditing, string> {
            [FontsForAplEditing.APL385] = "APL385 Unicode",
            [FontsForAplEditing.APL386] = "APL386 Unicode",
            [FontsForAplEditing.APL64Font] = "APL64Font",
            [FontsForAplEditing.APL387] = "APL387 Unicode"
        };

        /// <summary>
        /// Has no initializer, so the default font is APL385, the enum's zero value.
        /// </summary>
        private FontsForAplEditing _FontForAplEditing;

        public FontsForAplEditing FontForAplEditing {
            get => _FontForAplEditing;
            set {
                _FontForAplEditing = value;
                OnPropertyChanged(nameof(FontForAplEditing));
            }
        }

        /// <summary>
        /// Starts false, like the other booleans in this class that have no initializer.
        /// </summary>
        private bool _EnableVirtualSpaceInTextEditor;

        public bool EnableVirtualSpaceInTextEditor {
            get => _EnableVirtualSpaceInTextEditor;
            set {
                _EnableVirtualSpaceInTextEditor = value;
                OnPropertyChanged(nameof(EnableVirtualSpaceInTextEditor));
            }
        }

        private bool _AllowScrollBelowText;

        public bool AllowScrollBelowText {
            get => _AllowScrollBelowText;
            set {
                _AllowScrollBelowText = value;
                OnPropertyChanged(nameof(AllowScrollBelowText));
            }
        }
        /// <summary>
        /// Sequential is the zero value, but the backing field below is explicitly set to Classic,
        /// so a new instance starts in Classic format.
        /// </summary>
        public enum SessHistFmts {
            Sequential,
            Grouped,
            Separated,
            Classic
        }

        /// <summary>
        /// Holds a caption for all four history formats, each the same text as its member name, so
        /// every SessHistFmts value can be looked up without a missing key.
        /// </summary>
        public static Dictionary<SessHistFmts, string> DictSessHistFmtsWithCaptions = new Dictionary<SessHistFmts, string>
        {
            [SessHistFmts.Sequential] = "Sequential",
            [SessHistFmts.Grouped] = "Grouped",
            [SessHistFmts.Separated] = "Separated",
            [SessHistFmts.Classic] = "Classic"
        };

        /// <summary>
        /// The explicit initializer keeps the default at Classic rather than at the enum's zero
        /// value, Sequential.
        /// </summary>
        private SessHistFmts _SessHistFmt = SessHistFmts.Classic;

        public SessHistFmts SessHistFmt {
            get => _SessHistFmt;
            set {
                _SessHistFmt = value;
                OnPropertyChanged(nameof(SessHistFmt));
            }
        }

        /// <summary>
        /// Defaults to true. The setter stores any value with no dependence on SessHistFmt or
        /// ClassicHistoryIsEditable.
        /// </summary>
        private bool _EditableClassicHistoryHideCommandLine = true;
        public bool EditableClassicHistoryHideCommandLine {
            get => _EditableClassicHistoryHideCommandLine;
            set {
                _EditableClassicHistoryHideCommandLine = value;
                OnPropertyChanged(nameof(EditableClassicHistoryHideCommandLine));
            }
        }

        /// <summary>
        /// Defaults to 5000. The setter accepts any int, including zero or negative values, with no
        /// range check.
        /// </summary>
        private int _MaxNoAplExecStmtsInSessionHistory = 5000;

        public int MaxNoAplExecStmtsInSessionHistory {
            get => _MaxNoAplExecStmtsInSessionHistory;
            set {
                _MaxNoAplExecStmtsInSessionHistory = value;
                OnPropertyChanged(nameof(MaxNoAplExecStmtsInSessionHistory));
            }
        }

        /// <summary>
        /// Has no initializer, so it holds the zero value of that enum until something assigns it.
        /// </summary>
        private AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts _AplStmtsEditStateOpt;

        public AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts AplStmtsEditStateOpt {
            get => _AplStmtsEditStateOpt;
            set {
                _AplStmtsEditStateOpt = value;
                OnPropertyChanged(nameof(AplStmtsEditStateOpt));
            }
        }

        /// <summary>
        /// The backing field name differs from the property name SequentialMaxHeightAplMultiStmt.
        /// The event reports the property name, because bindings listen for that name.
        /// </summary>
        private int _SequentialMaxHeightAplMultiLineStmt = 100;

        public int SequentialMaxHeightAplMultiStmt {
            get => _SequentialMaxHeightAplMultiLineStmt;
            set {
                _SequentialMaxHeightAplMultiLineStmt = value;
                OnPropertyChanged(nameof(SequentialMaxHeightAplMultiStmt));
            }
        }

        /// <summary>
        /// This height, the Grouped one and the Sequential one each default to 100 and are stored
        /// separately, one per history format, with no range check.
        /// </summary>
        private int _SeparatedMaxHeightAplMultiLineExecStmt = 100;

        public int SeparatedMaxHeightAplMultiLineExecStmt {
            get => _SeparatedMaxHeightAplMultiLineExecStmt;
            set {
                _SeparatedMaxHeightAplMultiLineExecStmt = value;
                OnPropertyChanged(nameof(SeparatedMaxHeightAplMultiLineExecStmt));
            }
        }

        private int _GroupedMaxHeightAplMultiLineExecStmt = 100;

        public int GroupedMaxHeightAplMultiLineExecStmt {
            get => _GroupedMaxHeightAplMultiLineExecStmt;
            set {
                _GroupedMaxHeightAplMultiLineExecStmt = value;
                OnPropertyChanged(nameof(GroupedMaxHeightAplMultiLineExecStmt));
            }
        }

        /// <summary>
        /// Defaults to 100 and is stored independently of the three per-format heights above.
        /// </summary>
        private int _MasterDetailMaxHeight = 100;

        public int MasterDetailMaxHeight {
            get => _MasterDetailMaxHeight;
            set {
                _MasterDetailMaxHeight = value;
                OnPropertyChanged(nameof(MasterDetailMaxHeight));
            }
        }
        /// <summary>
        /// Starts false because it has no initializer.
        /// </summary>
        private bool _MasterDetailRowDetailsSwitchPosVScrollAnRowHeaders;
        public bool MasterDetailRowDetailsSwitchPosVScrollAnRowHeaders {
            get => _MasterDetailRowDetailsSwitchPosVScrollAnRowHeaders;
            set {
                _MasterDetailRowDetailsSwitchPosVScrollAnRowHeaders = value;
                OnPropertyChanged(nameof(MasterDetailRowDetailsSwitchPosVScrollAnRowHeaders));
            }
        }

        /// <summary>
        /// Defaults to true. This class stores it and does not read it anywhere.
        /// </summary>
        private bool _DocumentStyleExecuteEntireMultiRowSessionHistoryStatement = true;

        public bool DocumentStyleExecuteEntireMultiRowSessionHistoryStatement {
            get => _DocumentStyleExecuteEntireMultiRowSessionHistoryStatement;
            set {
                _DocumentStyleExecuteEntireMultiRowSessionHistoryStatement = value;
                OnPropertyChanged(nameof(DocumentStyleExecuteEntireMultiRowSessionHistoryStatement));
            }
        }

        /// <summary>
        /// Statement numbers and reverse-colour current numbers both default to true and are stored
        /// independently; turning one off does not change the other.
        /// </summary>
        private bool _DisplayStmtNumsInSession = true;
        public bool DisplayStmtNumsInSession {
            get => _DisplayStmtNumsInSession;
            set {
                _DisplayStmtNumsInSession = value;
                OnPropertyChanged(nameof(DisplayStmtNumsInSession));
            }
        }

        private bool _DisplayReverseColorCurStmtNumsInSession = true;
        public bool DisplayReverseColorCurStmtNumsInSession {
            get => _DisplayReverseColorCurStmtNumsInSession;
            set {
                _DisplayReverseColorCurStmtNumsInSession = value;
                OnPropertyChanged(nameof(DisplayReverseColorCurStmtNumsInSession));
            }
        }

        /// <summary>
        /// Starts at 100, which lies inside the default bounds of 25 and 500. The initializer
        /// bypasses the setter, so this starting value is not clamped.
        /// </summary>
        private double _ViewScale = 100;

        public double ViewScale {
            get => _ViewScale;
            set {
                // Math.Min first caps the value at the maximum, then Math.Max raises it to the
                // minimum. With the defaults, 600 becomes Min(500,600)=500 and stays 500; 10
                // becomes 10 and then 25; 150 stays 150. If the minimum exceeds the maximum, the
                // minimum wins: with min 300 and max 200, 250 becomes 200 and then 300.
                _ViewScale = Math.Max(ViewScaleMin, Math.Min(ViewScaleMax, value));
                OnPropertyChanged(nameof(ViewScale));
            }
        }

        /// <summary>
        /// Changing a bound does not re-clamp the ViewScale already stored. A stored 400 stays 400
        /// after ViewScaleMax is set to 300, until ViewScale is assigned again. If the bounds are
        /// assigned after ViewScale, the earlier value was checked against the old bounds.
        /// </summary>
        private double _ViewScaleMin = 25;

        public double ViewScaleMin {
            get => _ViewScaleMin;
            set {
                _ViewScaleMin = value;
                OnPropertyChanged(nameof(ViewScaleMin));
            }
        }

        /// <summary>
        /// Stored as given. Nothing keeps it at or above ViewScaleMin; see the clamp order above
        /// for what happens if it falls below.
        /// </summary>
        private double _ViewScaleMax = 500;

        public double ViewScaleMax {
            get => _ViewScaleMax;
            set {
                _ViewScaleMax = value;
                OnPropertyChanged(nameof(ViewScaleMax));
            }
        }

        /// <summary>
        /// Starts at 100 without passing through the clamp, within the default 25 to 500 range.
        /// </summary>
        private double _ViewScaleEntireGUI = 100;

        public double ViewScaleEntireGUI {
            get => _ViewScaleEntireGUI;
            set {
                // Works the same way as the ViewScale clamp, but against its own bounds. The
                // minimum is read through the property and the maximum through the field; both
                // return the same stored value, so the result is the same. For example, 1000 gives
                // 500 and 0 gives 25.
                _ViewScaleEntireGUI = Math.Max(ViewScaleEntireGUIMin, Math.Min(_ViewScaleEntireGUIMax, value));
                OnPropertyChanged(nameof(ViewScaleEntireGUI));
            }
        }

        /// <summary>
        /// These bounds are separate from ViewScaleMin and ViewScaleMax, so the two scales can have
        /// different ranges. Changing them does not re-clamp the value already stored.
        /// </summary>
        private double _ViewScaleEntireGUIMin = 25;

        public double ViewScaleEntireGUIMin {
            get => _ViewScaleEntireGUIMin;
            set {
                _ViewScaleEntireGUIMin = value;
                OnPropertyChanged(nameof(ViewScaleEntireGUIMin));
            }
        }

        private double _ViewScaleEntireGUIMax = 500;

        public double ViewScaleEntireGUIMax {
            get => _ViewScaleEntireGUIMax;
            set {
                _ViewScaleEntireGUIMax = value;
                OnPropertyChanged(nameof(ViewScaleEntireGUIMax));
            }
        }

        /// <summary>
        /// Confirm-exit and save-on-exit both default to true and are independent flags.
        /// </summary>
        private bool _ConfirmExit = true;

        public bool ConfirmExit {
            get => _ConfirmExit;
            set {
                _ConfirmExit = value;
                OnPropertyChanged(nameof(ConfirmExit));
            }
        }

        private bool _SaveSettingsOnExit = true;

        public bool SaveSettingsOnExit {
            get => _SaveSettingsOnExit;
            set {
                _SaveSettingsOnExit = value;
                OnPropertyChanged(nameof(SaveSettingsOnExit));
            }
        }

        /// <summary>
        /// Starts false because it has no initializer.
        /// </summary>
        private bool _AplVirtualKeyboard;

        public bool AplVirtualKeyboard {
            get => _AplVirtualKeyboard;
            set {
                _AplVirtualKeyboard = value;
                OnPropertyChanged(nameof(AplVirtualKeyboard));
            }
        }

        /// <summary>
        /// A double that defaults to 200. Unlike the view scales, it has no clamp.
        /// </summary>
        private double _SessionCommandLineMaxHeight = 200;

        public double SessionCommandLineMaxHeight {
            get => _SessionCommandLineMaxHeight;
            set {
                _SessionCommandLineMaxHeight = value;
                OnPropertyChanged(nameof(SessionCommandLineMaxHeight));
            }
        }

        /// <summary>
        /// Status bar, standard toolbar and debug toolbar visibility each default to true and are
        /// stored separately.
        /// </summary>
        private bool _ShowStatusBar = true;

        public bool ShowStatusBar {
            get => _ShowStatusBar;
            set {
                _ShowStatusBar = value;
                OnPropertyChanged(nameof(ShowStatusBar));
            }
        }

        private bool _ShowStandardToolBar = true;

        public bool ShowStandardToolBar {
            get => _ShowStandardToolBar;
            set {
                _ShowStandardToolBar = value;
                OnPropertyChanged(nameof(ShowStandardToolBar));
            }
        }

        private bool _ShowDebugToolBar = true;

        public bool ShowDebugToolBar {
            get => _ShowDebugToolBar;
            set {
                _ShowDebugToolBar = value;
                OnPropertyChanged(nameof(ShowDebugToolBar));
            }
        }

        /// <summary>
        /// Starts false, with no initializer.
        /// </summary>
        private bool _GoogleHelpSearchUseGoogleChromeBrowser;

        public bool GoogleHelpSearchUseGoogleChromeBrowser {
            get => _GoogleHelpSearchUseGoogleChromeBrowser;
            set {
                _GoogleHelpSearchUseGoogleChromeBrowser = value;
                OnPropertyChanged(nameof(GoogleHelpSearchUseGoogleChromeBrowser));
            }
        }

        /// <summary>
        /// The Open object selector keeps its own function, variable, pinned, match-type, case and
        /// text settings; the Fetch selector further down has a parallel set stored in separate
        /// fields.
        /// </summary>
        private bool _OpenObjectSelectorFunctions = true;

        public bool OpenObjectSelectorFunctions {
            get => _OpenObjectSelectorFunctions;
            set {
                _OpenObjectSelectorFunctions = value;
                OnPropertyChanged(nameof(OpenObjectSelectorFunctions));
            }
        }

        private bool _OpenObjectSelectorVariables = true;

        public bool OpenObjectSelectorVariables {
            get => _OpenObjectSelectorVariables;
            set {
                _OpenObjectSelectorVariables = value;
                OnPropertyChanged(nameof(OpenObjectSelectorVariables));
            }
        }

        private bool _OpenObjectSelectorIsPinned;

        public bool OpenObjectSelectorIsPinned {
            get => _OpenObjectSelectorIsPinned;
            set {
                _OpenObjectSelectorIsPinned = value;
                OnPropertyChanged(nameof(OpenObjectSelectorIsPinned));
            }
        }

        /// <summary>
        /// Exact is the zero value, but both selectors initialize their match type to Contains
        /// explicitly.
        /// </summary>
        public enum ObjectSelectorMatchTypes {
            Exact,
            Contains,
            BeginsWith
        }

        /// <summary>
        /// Explicitly starts at Contains rather than at the enum's zero value, Exact.
        /// </summary>
        private ObjectSelectorMatchTypes _OpenObjectMatchType = ObjectSelectorMatchTypes.Contains;

        public ObjectSelectorMatchTypes OpenObjectMatchType {
            get => _OpenObjectMatchType;
            set {
                _OpenObjectMatchType = value;
                OnPropertyChanged(nameof(OpenObjectMatchType));
            }
        }

        /// <summary>
        /// Starts false, so matching starts out not case-sensitive by default, if the flag means
        /// what its name says.
        /// </summary>
        private bool _OpenObjectSelectorMatchCase;
        public bool OpenObjectSelectorMatchCase {
            get => _OpenObjectSelectorMatchCase;
            set {
                _OpenObjectSelectorMatchCase = value;
                OnPropertyChanged(nameof(OpenObjectSelectorMatchCase));
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so readers can call string members on it
        /// until someone assigns null, which the setter allows.
        /// </summary>
        private string _OpenObjectSelectorInputTextToMatch = "";

        public string OpenObjectSelectorInputTextToMatch {
            get => _OpenObjectSelectorInputTextToMatch;
            set {
                _OpenObjectSelectorInputTextToMatch = value;
                OnPropertyChanged(nameof(OpenObjectSelectorInputTextToMatch));
            }
        }

        /// <summary>
        /// Also starts empty rather than null. The setter accepts any string, including null.
        /// </summary>
        private string _OpenObjectSelectorPriorObjectNameToMatch = "";

        public string OpenObjectSelectorPriorObjectNameToMatch {
            get => _OpenObjectSelectorPriorObjectNameToMatch;
            set {
                _OpenObjectSelectorPriorObjectNameToMatch = value;
                OnPropertyChanged(nameof(OpenObjectSelectorPriorObjectNameToMatch));
            }
        }

        /// <summary>
        /// Starts the Fetch selector's group of settings, which mirrors the Open selector's. Its
        /// fields are separate, so changing one selector never changes the other.
        /// </summary>
        private bool _FetchObjectSelectorFunctions = true;

        public bool FetchObjectSelectorFunctions {
            get => _FetchObjectSelectorFunctions;
            set {
                _FetchObjectSelectorFunctions = value;
                OnPropertyChanged(nameof(FetchObjectSelectorFunctions));
            }
        }

        private bool _FetchObjectSelectorVariables = true;

        public bool FetchObjectSelectorVariables {
            get => _FetchObjectSelectorVariables;
            set {
                _FetchObjectSelectorVariables = value;
                OnPropertyChanged(nameof(FetchObjectSelectorVariables));
            }
        }

        private bool _FetchObjectSelectorIsPinned;

        public bool FetchObjectSelectorIsPinned {
            get => _FetchObjectSelectorIsPinned;
            set {
                _FetchObjectSelectorIsPinned = value;
                OnPropertyChanged(nameof(FetchObjectSelectorIsPinned));
            }
        }

        /// <summary>
        /// Starts at Contains, matching the Open selector's default but stored separately.
        /// </summary>
        private ObjectSelectorMatchTypes _FetchObjectMatchType = ObjectSelectorMatchTypes.Contains;


        public ObjectSelectorMatchTypes FetchObjectMatchType {
            get => _FetchObjectMatchType;
            set {
                _FetchObjectMatchType = value;
                OnPropertyChanged(nameof(FetchObjectMatchType));
            }
        }

        private bool _FetchObjectSelectorMatchCase;

        public bool FetchObjectSelectorMatchCase {
            get => _FetchObjectSelectorMatchCase;
            set {
                _FetchObjectSelectorMatchCase = value;
                OnPropertyChanged(nameof(FetchObjectSelectorMatchCase));
            }
        }

        /// <summary>
        /// Starts empty rather than null, like its Open selector counterpart.
        /// </summary>
        private string _FetchObjectSelectorInputTextToMatch = "";

        public string FetchObjectSelectorInputTextToMatch {
            get => _FetchObjectSelectorInputTextToMatch;
            set {
                _FetchObjectSelectorInputTextToMatch = value;
                OnPropertyChanged(nameof(FetchObjectSelectorInputTextToMatch));
            }
        }

        /// <summary>
        /// Starts empty. The setter stores null or any other string without checking.
        /// </summary>
        private string _FetchObjectSelectorPriorObjectNameToMatch = "";
        public string FetchObjectSelectorPriorObjectNameToMatch {
            get => _FetchObjectSelectorPriorObjectNameToMatch;
            set {
                _FetchObjectSelectorPriorObjectNameToMatch = value;
                OnPropertyChanged(nameof(FetchObjectSelectorPriorObjectNameToMatch));
            }
        }

        /// <summary>
        /// Both pane percentages default to 50. Nothing here keeps either one between 0 and 100, or
        /// keeps the two related to each other.
        /// </summary>
        private double _DebugPaneHeightPct = 50;

        public double DebugPaneHeightPct {
            get => _DebugPaneHeightPct;
            set {
                _DebugPaneHeightPct = value;
                OnPropertyChanged(nameof(DebugPaneHeightPct));
            }
        }

        private double _EditorsPaneHeightPct = 50;

        public double EditorsPaneHeightPct {
            get => _EditorsPaneHeightPct;
            set {
                _EditorsPaneHeightPct = value;
                OnPropertyChanged(nameof(EditorsPaneHeightPct));
            }
        }

        /// <summary>
        /// Both shrink flags default to true and are stored separately.
        /// </summary>
        private bool _ShrinkDebugAreaWhenDebugAndSiPanesAreFloated = true;

        public bool ShrinkDebugAreaWhenDebugAndSiPanesAreFloated {
            get => _ShrinkDebugAreaWhenDebugAndSiPanesAreFloated;
            set {
                _ShrinkDebugAreaWhenDebugAndSiPanesAreFloated = value;
                OnPropertyChanged(nameof(ShrinkDebugAreaWhenDebugAndSiPanesAreFloated));
            }
        }

        private bool _ShrinkEditorAreaWhenAllEditorsAreFloated = true;

        public bool ShrinkEditorAreaWhenAllEditorsAreFloated {
            get => _ShrinkEditorAreaWhenAllEditorsAreFloated;
            set {
                _ShrinkEditorAreaWhenAllEditorsAreFloated = value;
                OnPropertyChanged(nameof(ShrinkEditorAreaWhenAllEditorsAreFloated));
            }
        }

        /// <summary>
        /// None is the zero value, but the backing field is explicitly set to All, so tooltips
        /// start fully enabled.
        /// </summary>
        public enum ToolTipsDisplayOptions {
            None,
            All,
            Toolbars,
            ToolBarsAndMenus
        }
        /// <summary>
        /// Has a caption for all four members. The keys are written in a different order from the
        /// enum declaration, but lookups go by key, so that order has no effect on them.
        /// </summary>
        public static Dictionary<ToolTipsDisplayOptions, string> DictToolTipsDisplayOptions = new Dictionary<ToolTipsDisplayOptions, string> {
            [ToolTipsDisplayOptions.All] = "All ToolTips",
            [ToolTipsDisplayOptions.None] = "No ToolTips",
            [ToolTipsDisplayOptions.Toolbars] = "ToolBar ToolTips",
            [ToolTipsDisplayOptions.ToolBarsAndMenus] = "ToolBar and Menu ToolTips"
        };

        /// <summary>
        /// Explicit initializer to All rather than the enum's zero value, None.
        /// </summary>
        private ToolTipsDisplayOptions _ToolTipsDisplayOption = ToolTipsDisplayOptions.All;
        public ToolTipsDisplayOptions ToolTipsDisplayOption {
            get => _ToolTipsDisplayOption;
            set {
                _ToolTipsDisplayOption = value;
                OnPropertyChanged(nameof(ToolTipsDisplayOption));
            }
        }

        /// <summary>
        /// Defaults to 5000. Any int is stored, including zero or negative values.
        /// </summary>
        private int _ToolTipDuration = 5000;

        public int ToolTipDuration {
            get => _ToolTipDuration;
            set {
                _ToolTipDuration = value;
                OnPropertyChanged(nameof(ToolTipDuration));
            }
        }

        /// <summary>
        /// Defaults to 400, with no range check and no relation to ToolTipDuration.
        /// </summary>
        private int _ToolTipInitialShowDelay = 400;

        public int ToolTipInitialShowDelay {
            get => _ToolTipInitialShowDelay;
            set {
                _ToolTipInitialShowDelay = value;
                OnPropertyChanged(nameof(ToolTipInitialShowDelay));
            }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool _AplStmtsHistorySelectLastStmt = true;

        public bool AplStmtsHistorySelectLastStmt {
            get => _AplStmtsHistorySelectLastStmt;
            set {
                _AplStmtsHistorySelectLastStmt = value;
                OnPropertyChanged(nameof(AplStmtsHistorySelectLastStmt));
            }
        }

        /// <summary>
        /// Clipboard is the zero value. The backing field below is explicitly set to History.
        /// </summary>
        public enum APlStmtsHistoryCopyTargets {
            Clipboard,
            History,
            CommandLine,
            UTF8File
        }
        /// <summary>
        /// Explicitly History rather than the enum's zero value, Clipboard.
        /// </summary>
        private APlStmtsHistoryCopyTargets _AplStmtsHistoryCopyTarget = APlStmtsHistoryCopyTargets.History;

        public APlStmtsHistoryCopyTargets AplStmtsHistoryCopyTarget {
            get => _AplStmtsHistoryCopyTarget;
            set {
                _AplStmtsHistoryCopyTarget = value;
                OnPropertyChanged(nameof(AplStmtsHistoryCopyTarget));
            }
        }

        /// <summary>
        /// ExecStmts is both the zero value and the explicit default below.
        /// </summary>
        public enum AplStmtsHistoryTypesToList {
            ExecStmts,
            ResultStmts,
            AllStmts,
            HistExecStmts
        }
        private AplStmtsHistoryTypesToList _AplStmtsHistoryStmtTypeToList = AplStmtsHistoryTypesToList.ExecStmts;

        public AplStmtsHistoryTypesToList AplStmtsHistoryStmtTypeToList {
            get => _AplStmtsHistoryStmtTypeToList;
            set {
                _AplStmtsHistoryStmtTypeToList = value;
                OnPropertyChanged(nameof(AplStmtsHistoryStmtTypeToList));
            }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool _AplStmtsHistoryConsiderImportedStmts = true;

        public bool AplStmtsHistoryConsiderImportedStmts {
            get => _AplStmtsHistoryConsiderImportedStmts;
            set {
                _AplStmtsHistoryConsiderImportedStmts = value;
                OnPropertyChanged(nameof(AplStmtsHistoryConsiderImportedStmts));
            }
        }

        /// <summary>
        /// Starts false. Its spelling is used as it stands in the property below, so the event name
        /// matches it exactly.
        /// </summary>
        private bool _AplStmtsHistoryIsPinned;

        public bool AplStmtsHistoryIsPinned {
            get => _AplStmtsHistoryIsPinned;
            set {
                _AplStmtsHistoryIsPinned = value;
                OnPropertyChanged(nameof(AplStmtsHistoryIsPinned));
            }
        }

        private bool _AplSmtmtsHistoryInclBlankStmts;

        public bool AplSmtmtsHistoryInclBlankStmts {
            get => _AplSmtmtsHistoryInclBlankStmts;
            set {
                _AplSmtmtsHistoryInclBlankStmts = value;
                OnPropertyChanged(nameof(AplSmtmtsHistoryInclBlankStmts));
            }
        }

        /// <summary>
        /// A retention count with a default of 10. Setting it does not shorten
        /// RecentWorkspaceNames; nothing in this class trims that list or RecentObjectNames to
        /// these counts.
        /// </summary>
        private int _NumberOfRecentWorkspaceNamesToRetain = 10;

        public int NumberOfRecentWorkspaceNamesToRetain {
            get => _NumberOfRecentWorkspaceNamesToRetain;
            set {
                _NumberOfRecentWorkspaceNamesToRetain = value;
                OnPropertyChanged(nameof(NumberOfRecentWorkspaceNamesToRetain));
            }
        }

        /// <summary>
        /// Starts as an empty list. Adding or removing items in place raises no PropertyChanged,
        /// because List&lt;T&gt; has no change notification; only assigning a new list through the
        /// setter does.
        /// </summary>
        private List<string> _RecentWorkspaceNames = new List<string>();
        
        public List<string> RecentWorkspaceNames {
            get => _RecentWorkspaceNames;
            set {
                _RecentWorkspaceNames = value;
                OnPropertyChanged(nameof(RecentWorkspaceNames));
            }
        }

        /// <summary>
        /// Defaults to 10 and, like the workspace count, is only stored.
        /// </summary>
        private int _NumberOfRecentObjectNamesToRetain = 10;

        public int NumberOfRecentObjectNamesToRetain {
            get => _NumberOfRecentObjectNamesToRetain;
            set {
                _NumberOfRecentObjectNamesToRetain = value;
                OnPropertyChanged(nameof(NumberOfRecentObjectNamesToRetain));
            }
        }

        /// <summary>
        /// One record per recently opened object: its name, whether it is a function, whether its
        /// editor was active, floating window position and size, and whether it was maximized. It
        /// raises its own PropertyChanged, separate from the outer class's event.
        /// </summary>
        public class RecentObjectNameInfo : INotifyPropertyChanged {
            private string _ObjectName;
            private bool _IsObjectAFunction;
            private bool _IsEditorActive;
            private bool _IsObjectEditorFloating;
            private double _FloatingTop;
            private double _FloatingLeft;
            private double _FloatingHeight;
            private double _FloatingWidth;
            private bool _IsMaximized;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills in the calling member's name when no argument is given. The
            /// setters here pass nameof anyway, which yields the same string.
            /// </summary>
            protected void OnPropertyChanged([CallerMemberName] string name = "") {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
            /// <summary>
            /// Leaves ObjectName null, all flags false and all geometry zero.
            /// </summary>
            public RecentObjectNameInfo() {
            }

            /// <summary>
            /// __IsEditorActive comes before __IsObjectAFunction, the reverse of the field order,
            /// so positional callers must follow the parameter list. The optional parameters
            /// describe a docked, non-maximized editor with zero geometry. Fields are assigned
            /// directly, so construction raises no PropertyChanged.
            /// </summary>
            public RecentObjectNameInfo(string __ObjectName, bool __IsEditorActive, bool __IsObjectAFunction, bool __IsObjectEditorFloating = false,
                                        double __FloatingTop = 0, double __FloatingLeft = 0, double __FloatingHeight = 0, double __FloatingWidth = 0,
                                        bool __IsMaximzed = false) {
                _ObjectName = __ObjectName;
                _IsEditorActive = __IsEditorActive;
                _IsObjectAFunction = __IsObjectAFunction;
                _IsObjectEditorFloating = __IsObjectEditorFloating;
                _FloatingTop = __FloatingTop;
                _FloatingLeft = __FloatingLeft;
                _FloatingHeight = __FloatingHeight;
                _FloatingWidth = __FloatingWidth;
                _IsMaximized = __IsMaximzed;
            }

            public string ObjectName {
                get => _ObjectName;
                set {
                    _ObjectName = value;
                    OnPropertyChanged(nameof(ObjectName));
                }
            }

            public bool IsObjectAFunction {
                get => _IsObjectAFunction;
                set {
                    _IsObjectAFunction = value;
                    OnPropertyChanged(nameof(IsObjectAFunction));
                }
            }

            public bool IsEditorActive {
                get => _IsEditorActive;
                set {
                    _IsEditorActive = value;
                    OnPropertyChanged(nameof(IsEditorActive));
                }
            }

            public bool IsObjectEditorFloating {
                get => _IsObjectEditorFloating;
                set {
                    _IsObjectEditorFloating = value;
                    OnPropertyChanged(nameof(IsObjectEditorFloating));
                }
            }

            public double FloatingTop {
                get => _FloatingTop;
                set {
                    _FloatingTop = value;
                    OnPropertyChanged(nameof(FloatingTop));
                }
            }

            public double FloatingLeft {
                get => _FloatingLeft;
                set {
                    _FloatingLeft = value;
                    OnPropertyChanged(nameof(FloatingLeft));
                }
            }

            public double FloatingHeight {
                get => _FloatingHeight;
                set {
                    _FloatingHeight = value;
                    OnPropertyChanged(nameof(FloatingHeight));
                }
            }

            public double FloatingWidth {
                get => _FloatingWidth;
                set {
                    _FloatingWidth = value;
                    OnPropertyChanged(nameof(FloatingWidth));
                }
            }

            public bool IsMaximized {
                get => _IsMaximized;
                set {
                    _IsMaximized = value;
                    OnPropertyChanged(nameof(IsMaximized));
                }
            }

            /// <summary>
            /// Hands the record to Tools, following the same pattern as the outer class's pair.
            /// </summary>
            public static string SerializeToXML(RecentObjectNameInfo aso) {
                return Tools.SerializeToXML(aso);
            }

            /// <summary>
            /// The counterpart to SerializeToXML: it builds a new record from XML text through
            /// Tools.
            /// </summary>
            public static RecentObjectNameInfo DeSerializeFromXML(string s) {
                return Tools.DeSerializeFromXML<RecentObjectNameInfo>(s);
            }
        }

        /// <summary>
        /// Starts as an empty, non-null list, so GetSpecificRecentObjectNameInfo can enumerate it
        /// before anything is loaded.
        /// </summary>
        private List<RecentObjectNameInfo> _RecentObjectNames = new List<RecentObjectNameInfo>();

        /// <summary>
        /// TakeWhile counts the entries that come before the first match, and that count is the
        /// match's index whenever it is less than the list length. Example: for names [A, B, C],
        /// searching B counts 1 and returns element 1; searching D counts 3, which is not less than
        /// 3, so the method returns null.
        /// </summary>
        public RecentObjectNameInfo GetSpecificRecentObjectNameInfo(string objectName) {
            // string.Equals here is ordinal and case-sensitive, so "abc" does not match "ABC". An
            // entry with a null ObjectName before the match throws NullReferenceException; passing
            // a null objectName never matches a non-null name.
            var ii = RecentObjectNames.TakeWhile(t => !t.ObjectName.Equals(objectName)).Count();
            // With duplicate names, the first entry wins. An empty list counts 0, which is not
            // less than 0, so the method returns null, and callers must check for null.
            return ii < RecentObjectNames.Count() ? RecentObjectNames[ii] : null;
        }

        /// <summary>
        /// Replacing the whole list raises the event. Edits inside the list do not.
        /// </summary>
        public List<RecentObjectNameInfo> RecentObjectNames {
            get => _RecentObjectNames;
            set {
                _RecentObjectNames = value;
                OnPropertyChanged(nameof(RecentObjectNames));
            }
        }

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _InsertIntoSessionCommandLine;

        public bool InsertIntoSessionCommandLine {
            get => _InsertIntoSessionCommandLine;
            set {
                _InsertIntoSessionCommandLine = value;
                OnPropertyChanged(nameof(InsertIntoSessionCommandLine));
            }
        }

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _XloadRecentWorkspace;

        public bool XloadRecentWorkspace {
            get => _XloadRecentWorkspace;
            set {
                _XloadRecentWorkspace = value;
                OnPropertyChanged(nameof(XloadRecentWorkspace));
            }
        }

        private bool _SuppressSiMarginInfo;
        public bool SuppressSiMarginInfo {
            get => _SuppressSiMarginInfo;
            set {
                _SuppressSiMarginInfo = value;
                OnPropertyChanged(nameof(SuppressSiMarginInfo));
            }
        }

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _SetPwBasedOnWindowWidth;
        public bool SetPwBasedOnWindowWidth {
            get => _SetPwBasedOnWindowWidth;
            set {
                _SetPwBasedOnWindowWidth = value;
                OnPropertyChanged(nameof(SetPwBasedOnWindowWidth));
            }
        }

        /// <summary>
        /// Defaults to true and is independent of SaveSettingsOnExit.
        /// </summary>
        private bool _SaveLibrariesOnExit = true;

        public bool SaveLibrariesOnExit {
            get => _SaveLibrariesOnExit;
            set {
                _SaveLibrariesOnExit = value;
                OnPropertyChanged(nameof(SaveLibrariesOnExit));
            }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool _CopyCutUnselectedCurrentText = true;

        public bool CopyCutUnselectedCurrentText {
            get => _CopyCutUnselectedCurrentText;
            set {
                _CopyCutUnselectedCurrentText = value;
                OnPropertyChanged(nameof(CopyCutUnselectedCurrentText));
            }
        }

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _RetainPrefixedSpacesWhenInsertingAplStmtIntoCmdLine;

        public bool RetainPrefixedSpacesWhenInsertingAplStmtIntoCmdLine {
            get => _RetainPrefixedSpacesWhenInsertingAplStmtIntoCmdLine;
            set {
                _RetainPrefixedSpacesWhenInsertingAplStmtIntoCmdLine = value;
                OnPropertyChanged(nameof(RetainPrefixedSpacesWhenInsertingAplStmtIntoCmdLine));
            }
        }

        /// <summary>
        /// Minimum width and height each default to 200 and are stored without checks.
        /// </summary>
        private double _WinStateMinWidth = 200;

        public double WinStateMinWidth {
            get => _WinStateMinWidth;
            set {
                _WinStateMinWidth = value;
                OnPropertyChanged(nameof(WinStateMinWidth));
            }
        }

        private double _WinStateMinHeight = 200;

        public double WinStateMinHeight {
            get => _WinStateMinHeight;
            set {
                _WinStateMinHeight = value;
                OnPropertyChanged(nameof(WinStateMinHeight));
            }
        }

        /// <summary>
        /// Starts empty rather than null, like the other documentation strings.
        /// </summary>
        private string _LocalDocumentationPath = "";

        public string LocalDocumentationPath {
            get => _LocalDocumentationPath;
            set {
                _LocalDocumentationPath = value;
                OnPropertyChanged(nameof(LocalDocumentationPath));
            }
        }

        private string _DocumentationViewerApplication = "";

        public string DocumentationViewerApplication {
            get => _DocumentationViewerApplication;
            set {
                _DocumentationViewerApplication = value;
                OnPropertyChanged(nameof(DocumentationViewerApplication));
            }
        }

        private string _LocalDocumentationBrowserPrefix = "file:///";
        public string LocalDocumentationBrowserPrefix {
            get => _LocalDocumentationBrowserPrefix;
            set {
                _LocalDocumentationBrowserPrefix = value;
                OnPropertyChanged(nameof(LocalDocumentationBrowserPrefix));
            }
        }

        /// <summary>
        /// Any int is stored; nothing keeps it inside the 0 to 65535 TCP port range.
        /// </summary>
        private int _LocalDocumentationPortNumber = 64275;

        public int LocalDocumentationPortNumber {
            get => _LocalDocumentationPortNumber;
            set {
                _LocalDocumentationPortNumber = value;
                OnPropertyChanged(nameof(LocalDocumentationPortNumber));
            }
        }
        /// <summary>
        /// Defaults to 5, with no range check.
        /// </summary>
        private int _DocumentationAccessTimeout = 5;

        public int DocumentationAccessTimeout {
            get => _DocumentationAccessTimeout;
            set {
                _DocumentationAccessTimeout = value;
                OnPropertyChanged(nameof(DocumentationAccessTimeout));
            }
        }

        /// <summary>
        /// Starts at zero because it has no initializer.
        /// </summary>
        private int _WsLoadCopyFileFilterIndex;

        public int WsLoadCopyFileFilterIndex {
            get => _WsLoadCopyFileFilterIndex;
            set {
                _WsLoadCopyFileFilterIndex = value;
                OnPropertyChanged(nameof(WsLoadCopyFileFilterIndex));
            }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool _UseSelectedTextOnEnterInHistory = true;

        public bool UseSelectedTextOnEnterInHistory {
            get => _UseSelectedTextOnEnterInHistory;
            set {
                _UseSelectedTextOnEnterInHistory = value;
                OnPropertyChanged(nameof(UseSelectedTextOnEnterInHistory));
            }
        }
        /// <summary>
        /// The Grouped and Separated scroll flags each default to true and are stored separately.
        /// </summary>
        private bool _GroupedHistoryScrollToLastResultStmt = true;
        public bool GroupedHistoryScrollToLastResultStmt {
            get => _GroupedHistoryScrollToLastResultStmt;
            set {
                _GroupedHistoryScrollToLastResultStmt = value;
                OnPropertyChanged(nameof(GroupedHistoryScrollToLastResultStmt));
            }
        }
        private bool _SeparatedHistoryScrollToLastResultStmt = true;
        public bool SeparatedHistoryScrollToLastResultStmt {
            get => _SeparatedHistoryScrollToLastResultStmt;
            set {
                _SeparatedHistoryScrollToLastResultStmt = value;
                OnPropertyChanged(nameof(SeparatedHistoryScrollToLastResultStmt));
            }
        }

        /// <summary>
        /// Editable, syntax-colour and focus flags for Classic history each default to true. They
        /// are stored independently; clearing ClassicHistoryIsEditable does not clear the other
        /// two.
        /// </summary>
        private bool _ClassicHistoryIsEditable = true;

        public bool ClassicHistoryIsEditable {
            get => _ClassicHistoryIsEditable;
            set {
                _ClassicHistoryIsEditable = value;
                OnPropertyChanged(nameof(ClassicHistoryIsEditable));
            }
        }

        private bool _ClassicHistorySyntaxColorWhenEditable = true;

        public bool ClassicHistorySyntaxColorWhenEditable {
            get => _ClassicHistorySyntaxColorWhenEditable;
            set {
                _ClassicHistorySyntaxColorWhenEditable = value;
                OnPropertyChanged(nameof(ClassicHistorySyntaxColorWhenEditable));
            }
        }

        private bool _ClassicHistoryFocusWhenEditable = true;
        public bool ClassicHistoryFocusWhenEditable {
            get => _ClassicHistoryFocusWhenEditable;
            set {
                _ClassicHistoryFocusWhenEditable = value;
                OnPropertyChanged(nameof(ClassicHistoryFocusWhenEditable));
            }
        }


        /// <summary>
        /// Explicitly false, the same value a bool field would get with no initializer.
        /// </summary>
        private bool _EditableClassicHistoryExcludeCommandLineFromCtrlPlusTabOptions = false;
        public bool EditableClassicHistoryExcludeCommandLineFromCtrlPlusTabOptions {
            get => _EditableClassicHistoryExcludeCommandLineFromCtrlPlusTabOptions;
            set {
                _EditableClassicHistoryExcludeCommandLineFromCtrlPlusTabOptions = value;
                OnPropertyChanged(nameof(EditableClassicHistoryExcludeCommandLineFromCtrlPlusTabOptions));
            }
        }

        /// <summary>
        /// Separated and Grouped document-style flags each default to true.
        /// </summary>
        private bool _SeparatedHistoryResultsInDocumentStyle = true;

        public bool SeparatedHistoryResultsInDocumentStyle {
            get => _SeparatedHistoryResultsInDocumentStyle;
            set {
                _SeparatedHistoryResultsInDocumentStyle = value;
                OnPropertyChanged(nameof(SeparatedHistoryResultsInDocumentStyle));
            }
        }

        private bool _GroupedHistoryResultsInDocumentStyle = true;

        public bool GroupedHistoryResultsInDocumentStyle {
            get => _GroupedHistoryResultsInDocumentStyle;
            set {
                _GroupedHistoryResultsInDocumentStyle = value;
                OnPropertyChanged(nameof(GroupedHistoryResultsInDocumentStyle));
            }
        }

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _DisplayPendingAplExecStmts;

        public bool DisplayPendingAplExecStmts {
            get => _DisplayPendingAplExecStmts;
            set {
                _DisplayPendingAplExecStmts = value;
                OnPropertyChanged(nameof(DisplayPendingAplExecStmts));
            }
        }

        /// <summary>
        /// Defaults to true. The threshold value below is stored separately and is not checked
        /// against this flag.
        /// </summary>
        private bool _LargeOutputThresholdApplies = true;

        public bool LargeOutputThresholdApplies {
            get => _LargeOutputThresholdApplies;
            set {
                _LargeOutputThresholdApplies = value;
                OnPropertyChanged(nameof(LargeOutputThresholdApplies));
            }
        }

        /// <summary>
        /// A double that defaults to 5. The setter accepts any value, including zero or negative.
        /// </summary>
        private double _LargeOutputThreshold = 5;

        public double LargeOutputThreshold {
            get => _LargeOutputThreshold;
            set {
                _LargeOutputThreshold = value;
                OnPropertyChanged(nameof(LargeOutputThreshold));
            }
        }

        /// <summary>
        /// Defaults to true. ShowDebugger below starts false; the two are stored separately and
        /// this class does not link them.
        /// </summary>
        private bool _AutoShowHideDebugger = true;

        public bool AutoShowHideDebugger {
            get => _AutoShowHideDebugger;
            set {
                _AutoShowHideDebugger = value;
                OnPropertyChanged(nameof(AutoShowHideDebugger));
            }
        }
        
        private bool _ShowDebugger;

        public bool ShowDebugger {
            get => _ShowDebugger;
            set {
                _ShowDebugger = value;
                OnPropertyChanged(nameof(ShowDebugger));
            }
        }

        /// <summary>
        /// Has no initializer, so it holds its type's default until assigned.
        /// </summary>
        private KbdDefn.KeyboardDefinitions _CurrentKeyboardDefinition;

        public KbdDefn.KeyboardDefinitions CurrentKeyboardDefinition {
            get => _CurrentKeyboardDefinition;
            set {
                _CurrentKeyboardDefinition = value;
                OnPropertyChanged(nameof(CurrentKeyboardDefinition));
            }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool _EditableHistoryKeyDownAtBottomToCmdLine =  true;

        public bool EditableHistoryKeyDownAtBottomToCmdLine {
            get => _EditableHistoryKeyDownAtBottomToCmdLine;
            set {
                _EditableHistoryKeyDownAtBottomToCmdLine = value;
                OnPropertyChanged(nameof(EditableHistoryKeyDownAtBottomToCmdLine));
            }
        }

        /// <summary>
        /// Saved floating state for the debug pane: floating flag, position, size and maximized
        /// flag. It has the same members as SiPaneInfo but is a separate type with its own
        /// serialization pair.
        /// </summary>
        public class DebugPaneInfo : INotifyPropertyChanged {
            private bool _IsFloating;
            private double _FloatingTop;
            private double _FloatingLeft;
            private double _FloatingHeight;
            private double _FloatingWidth;
            private bool _IsMaximized;

            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged([CallerMemberName] string name = "") {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }

            /// <summary>
            /// Leaves the pane not floating, with zero geometry and not maximized.
            /// </summary>
            public DebugPaneInfo() {

            }

            public bool IsFloating {
                get => _IsFloating;
                set {
                    _IsFloating = value;
                    OnPropertyChanged(nameof(IsFloating));
                }
            }

            public double FloatingTop {
                get => _FloatingTop;
                set {
                    _FloatingTop = value;
                    OnPropertyChanged(nameof(FloatingTop));
                }
            }

            public double FloatingLeft {
                get => _FloatingLeft;
                set {
                    _FloatingLeft = value;
                    OnPropertyChanged(nameof(FloatingLeft));
                }
            }

            public double FloatingHeight {
                get => _FloatingHeight;
                set {
                    _FloatingHeight = value;
                    OnPropertyChanged(nameof(FloatingHeight));
                }
            }

            public double FloatingWidth {
                get => _FloatingWidth;
                set {
                    _FloatingWidth = value;
                    OnPropertyChanged(nameof(FloatingWidth));
                }
            }

            public bool IsMaximized {
                get => _IsMaximized;
                set {
                    _IsMaximized = value;
                    OnPropertyChanged(nameof(IsMaximized));
                }
            }

            /// <summary>
            /// Hands the pane state to Tools for serialization.
            /// </summary>
            public static string SerializeToXML(DebugPaneInfo aso) {
                return Tools.SerializeToXML(aso);
            }

            public static DebugPaneInfo DeSerializeFromXML(string s) {
                return Tools.DeSerializeFromXML<DebugPaneInfo>(s);
            }
        }

        /// <summary>
        /// Saved floating state for the Si pane, with the same members and behaviour as
        /// DebugPaneInfo, kept as a separate type.
        /// </summary>
        public class SiPaneInfo : INotifyPropertyChanged {
            private bool _IsFloating;
            private double _FloatingTop;
            private double _FloatingLeft;
            private double _FloatingHeight;
            private double _FloatingWidth;
            private bool _IsMaximized;

            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged([CallerMemberName] string name = "") {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }

            /// <summary>
            /// Leaves all flags false and all geometry zero.
            /// </summary>
            public SiPaneInfo() {

            }

            public bool IsFloating {
                get => _IsFloating;
                set {
                    _IsFloating = value;
                    OnPropertyChanged(nameof(IsFloating));
                }
            }

            public double FloatingTop {
                get => _FloatingTop;
                set {
                    _FloatingTop = value;
                    OnPropertyChanged(nameof(FloatingTop));
                }
            }

            public double FloatingLeft {
                get => _FloatingLeft;
                set {
                    _FloatingLeft = value;
                    OnPropertyChanged(nameof(FloatingLeft));
                }
            }

            public double FloatingHeight {
                get => _FloatingHeight;
                set {
                    _FloatingHeight = value;
                    OnPropertyChanged(nameof(FloatingHeight));
                }
            }

            public double FloatingWidth {
                get => _FloatingWidth;
                set {
                    _FloatingWidth = value;
                    OnPropertyChanged(nameof(FloatingWidth));
                }
            }

            public bool IsMaximized {
                get => _IsMaximized;
                set {
                    _IsMaximized = value;
                    OnPropertyChanged(nameof(IsMaximized));
                }
            }

            /// <summary>
            /// Hands the pane state to Tools, like the other nested types do.
            /// </summary>
            public static string SerializeToXML(SiPaneInfo aso) {
                return Tools.SerializeToXML(aso);
            }

            public static SiPaneInfo DeSerializeFromXML(string s) {
                return Tools.DeSerializeFromXML<SiPaneInfo>(s);
            }
        }

        /// <summary>
        /// Both saved-pane objects start non-null, so their properties can be read right away.
        /// Their setters accept null without a check.
        /// </summary>
        private DebugPaneInfo _DebugPaneInfoSaved = new DebugPaneInfo();

        public DebugPaneInfo DebugPaneInfoSaved {
            get => _DebugPaneInfoSaved;
            set {
                _DebugPaneInfoSaved = value;
                OnPropertyChanged(nameof(DebugPaneInfoSaved));
            }
        }

        private SiPaneInfo _SiPaneInfoSaved = new SiPaneInfo();

        public SiPaneInfo SiPaneInfoSaved {
            get => _SiPaneInfoSaved;
            set {
                _SiPaneInfoSaved = value;
                OnPropertyChanged(nameof(SiPaneInfoSaved));
            }
        }

        /// <summary>
        /// Describes one highlight entry by number, description, file name, date and a new flag.
        /// The outer class holds no collection of these; it stores only the related view date and
        /// alert flags.
        /// </summary>
        public class SystemHighlightTopic : INotifyPropertyChanged {
            public SystemHighlightTopic() {
            }

            private int _SystemHighlightNumber;

            public int SystemHighlightNumber {
                get => _SystemHighlightNumber;
                set {
                    _SystemHighlightNumber = value;
                    OnPropertyChanged(nameof(SystemHighlightNumber));
                }
            }

            /// <summary>
            /// The description and the file name both start as empty strings rather than null.
            /// </summary>
            private string _SystemHighlightDesc = "";

            public string SystemHighlightDesc {
                get => _SystemHighlightDesc;
                set {
                    _SystemHighlightDesc = value;
                    OnPropertyChanged(nameof(SystemHighlightDesc));
                }
            }

            private string _SystemHighlightFileName = "";

            public string SystemHighlightFileName {
                get => _SystemHighlightFileName;
                set {
                    _SystemHighlightFileName = value;
                    OnPropertyChanged(nameof(SystemHighlightFileName));
                }
            }

            /// <summary>
            /// DateTime.MinValue stands for no date. Every other DateTime compares greater than it.
            /// </summary>
            private DateTime _SystemHighlightDate = DateTime.MinValue;

            public DateTime SystemHighlightDate {
                get => _SystemHighlightDate;
                set {
                    _SystemHighlightDate = value;
                    OnPropertyChanged(nameof(SystemHighlightDate));
                }
            }

            /// <summary>
            /// Starts false.
            /// </summary>
            private bool _SystemHighlightIsNew;

            public bool SystemHighlightIsNew {
                get => _SystemHighlightIsNew;
                set {
                    _SystemHighlightIsNew = value;
                    OnPropertyChanged(nameof(SystemHighlightIsNew));
                }
            }

            /// <summary>
            /// Hands one topic to Tools for serialization.
            /// </summary>
            public static string SerializeToXML(SystemHighlightTopic wp) {
                return Tools.SerializeToXML(wp);
            }

            /// <summary>
            /// Builds a new topic from XML text through Tools.
            /// </summary>
            public static SystemHighlightTopic DeSerializeFromXML(string s) {
                return Tools.DeSerializeFromXML<SystemHighlightTopic>(s);
            }

            /// <summary>
            /// This event belongs to the topic. It is raised only by this class's own setters.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged([CallerMemberName] string name = "") {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so any highlight date later than MinValue compares as later
        /// than the most recent view.
        /// </summary>
        private DateTime _MostRecentSystemHighLightsView = DateTime.MinValue;

        public DateTime MostRecentSystemHighLightsView {
            get => _MostRecentSystemHighLightsView;
            set {
                _MostRecentSystemHighLightsView = value;
                OnPropertyChanged(nameof(MostRecentSystemHighLightsView));
            }
        }
        /// <summary>
        /// The alert flag and the start-up flag each default to true and are stored separately.
        /// </summary>
        private bool _ShowNewSystemHighlightAlert = true;

        public bool ShowNewSystemHighlightAlert {
            get => _ShowNewSystemHighlightAlert;
            set {
                _ShowNewSystemHighlightAlert = value;
                OnPropertyChanged(nameof(ShowNewSystemHighlightAlert));
            }
        }
        private bool _ShowNewSystemHighlightAtStartUp = true;

        public bool ShowNewSystemHighlightAtStartUp {
            get => _ShowNewSystemHighlightAtStartUp;
            set {
                _ShowNewSystemHighlightAtStartUp = value;
                OnPropertyChanged(nameof(ShowNewSystemHighlightAtStartUp));
            }
        }
        /// <summary>
        /// The outer class's event, raised by every setter above through OnPropertyChanged. The
        /// null-conditional Invoke does nothing when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "") {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Passes the whole instance to Tools. SetAplSessionOptions then parses the returned string
        /// as XML, so it must be well-formed.
        /// </summary>
        public static string SerializeToXML(AplSessionOptions aso) {
            return Tools.SerializeToXML(aso);
        }

        /// <summary>
        /// GetAplSessionOptions passes in the text of the stored element. The result is whatever
        /// Tools returns for the AplSessionOptions type.
        /// </summary>
        public static AplSessionOptions DeSerializeFromXML(string s) {
            return Tools.DeSerializeFromXML<AplSessionOptions>(s);
        }
    }
}
