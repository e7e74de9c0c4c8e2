// The user settings of this part (where its dialogs, explorers and designer stood, how big they were, the find
// options and the designer's options), which those windows bind to, read and save; written for this project from them.
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms.Properties
{
	/// <summary>
	/// Each public property below is one user-scoped setting, which ApplicationSettingsBase finds
	/// by reflection. Its getter and setter go through the base indexer under the property's own
	/// name (nameof). Renaming a property therefore also renames the stored key, and a value a user
	/// saved under the old name is no longer read back. A change stays in memory until Save is
	/// called on the instance. Each write through the indexer raises the base class's
	/// SettingChanging and PropertyChanged events, which bound windows follow.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// One instance is shared by the whole part and is built when the type is first used.
		/// Synchronized marks it so the base class locks around its indexer reads and writes. It
		/// hands back the same object, which is why the cast back to Settings succeeds.
		/// </summary>
		internal static Settings Default { get; } = (Settings)Synchronized(new Settings());

		/// <summary>Set when the designer runs through the design tools server, where its window starts minimized.</summary>
		internal static bool UseDesignToolsServer { get; set; }

		/// <summary>
		/// Every window location has the default "0, 0". The settings provider converts that text
		/// with the type's converter into Point(0, 0), so a window that never saved its place reads
		/// back the origin. Each getter unboxes with a cast, so a stored value of another type
		/// would throw instead of falling back to the default.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point AutoFilterCustomDialogLocation { get => (Point)this[nameof(AutoFilterCustomDialogLocation)]; set => this[nameof(AutoFilterCustomDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point AutoFilterTop10DialogLocation { get => (Point)this[nameof(AutoFilterTop10DialogLocation)]; set => this[nameof(AutoFilterTop10DialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point ChartExplorerLocation { get => (Point)this[nameof(ChartExplorerLocation)]; set => this[nameof(ChartExplorerLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point DataSeriesDialogLocation { get => (Point)this[nameof(DataSeriesDialogLocation)]; set => this[nameof(DataSeriesDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point FindReplaceDialogLocation { get => (Point)this[nameof(FindReplaceDialogLocation)]; set => this[nameof(FindReplaceDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point GoalSeekDialogLocation { get => (Point)this[nameof(GoalSeekDialogLocation)]; set => this[nameof(GoalSeekDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point PasteSpecialDialogLocation { get => (Point)this[nameof(PasteSpecialDialogLocation)]; set => this[nameof(PasteSpecialDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point PrintPreviewLocation { get => (Point)this[nameof(PrintPreviewLocation)]; set => this[nameof(PrintPreviewLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point RangeExplorerLocation { get => (Point)this[nameof(RangeExplorerLocation)]; set => this[nameof(RangeExplorerLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point StandardWidthDialogLocation { get => (Point)this[nameof(StandardWidthDialogLocation)]; set => this[nameof(StandardWidthDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point UngroupDialogLocation { get => (Point)this[nameof(UngroupDialogLocation)]; set => this[nameof(UngroupDialogLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point WorkbookDesignerLocation { get => (Point)this[nameof(WorkbookDesignerLocation)]; set => this[nameof(WorkbookDesignerLocation)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Point WorkbookExplorerLocation { get => (Point)this[nameof(WorkbookExplorerLocation)]; set => this[nameof(WorkbookExplorerLocation)] = value; }
		/// <summary>
		/// Sizes also default to "0, 0", which converts to Size(0, 0), equal to Size.Empty. An
		/// unsaved size can therefore be told apart through IsEmpty.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size AutoFilterCustomDialogSize { get => (Size)this[nameof(AutoFilterCustomDialogSize)]; set => this[nameof(AutoFilterCustomDialogSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size ChartExplorerSize { get => (Size)this[nameof(ChartExplorerSize)]; set => this[nameof(ChartExplorerSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size FindReplaceDialogSize { get => (Size)this[nameof(FindReplaceDialogSize)]; set => this[nameof(FindReplaceDialogSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size PrintPreviewSize { get => (Size)this[nameof(PrintPreviewSize)]; set => this[nameof(PrintPreviewSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size RangeExplorerSize { get => (Size)this[nameof(RangeExplorerSize)]; set => this[nameof(RangeExplorerSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size WorkbookDesignerSize { get => (Size)this[nameof(WorkbookDesignerSize)]; set => this[nameof(WorkbookDesignerSize)] = value; }
		[UserScopedSetting, DefaultSettingValue("0, 0")] public Size WorkbookExplorerSize { get => (Size)this[nameof(WorkbookExplorerSize)]; set => this[nameof(WorkbookExplorerSize)] = value; }
		/// <summary>
		/// The window-state defaults are written as the enum member's name, and "Normal" converts
		/// to FormWindowState.Normal.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState PrintPreviewWindowState { get => (FormWindowState)this[nameof(PrintPreviewWindowState)]; set => this[nameof(PrintPreviewWindowState)] = value; }
		[UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState WorkbookDesignerWindowState { get => (FormWindowState)this[nameof(WorkbookDesignerWindowState)]; set => this[nameof(WorkbookDesignerWindowState)] = value; }
		[UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState WorkbookWindowWindowState { get => (FormWindowState)this[nameof(WorkbookWindowWindowState)]; set => this[nameof(WorkbookWindowWindowState)] = value; }
		/// <summary>
		/// The three explorers' splitter distances are ints and start at 0 until a window stores
		/// one.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")] public int ChartExplorerSplitterDistance { get => (int)this[nameof(ChartExplorerSplitterDistance)]; set => this[nameof(ChartExplorerSplitterDistance)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int RangeExplorerSplitterDistance { get => (int)this[nameof(RangeExplorerSplitterDistance)]; set => this[nameof(RangeExplorerSplitterDistance)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int WorkbookExplorerSplitterDistance { get => (int)this[nameof(WorkbookExplorerSplitterDistance)]; set => this[nameof(WorkbookExplorerSplitterDistance)] = value; }
		/// <summary>
		/// The three find options are stored as plain ints rather than an enum type, so whoever
		/// reads them casts them to its own option type. Each defaults to 0.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")] public int FindLookIn { get => (int)this[nameof(FindLookIn)]; set => this[nameof(FindLookIn)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int FindSearchOrder { get => (int)this[nameof(FindSearchOrder)]; set => this[nameof(FindSearchOrder)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int FindWithin { get => (int)this[nameof(FindWithin)]; set => this[nameof(FindWithin)] = value; }
		/// <summary>
		/// These counts and limits also default to 0. Nothing here clamps them, so any int a caller
		/// sets, negative included, is stored and read back as given.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")] public int RecentFileListMaxEntries { get => (int)this[nameof(RecentFileListMaxEntries)]; set => this[nameof(RecentFileListMaxEntries)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int SheetsInNewWorkbook { get => (int)this[nameof(SheetsInNewWorkbook)]; set => this[nameof(SheetsInNewWorkbook)] = value; }
		[UserScopedSetting, DefaultSettingValue("0")] public int UndoLimit { get => (int)this[nameof(UndoLimit)]; set => this[nameof(UndoLimit)] = value; }
		/// <summary>
		/// The designer's control type is another plain int with a default of 0, left for its
		/// reader to interpret.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")] public int WorkbookDesignerControlType { get => (int)this[nameof(WorkbookDesignerControlType)]; set => this[nameof(WorkbookDesignerControlType)] = value; }
		/// <summary>
		/// Boolean defaults are written as "False", which converts to false. The three display
		/// flags therefore read false until something sets them.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")] public bool DisplayFormulaStrip { get => (bool)this[nameof(DisplayFormulaStrip)]; set => this[nameof(DisplayFormulaStrip)] = value; }
		[UserScopedSetting, DefaultSettingValue("False")] public bool DisplayStatusStrip { get => (bool)this[nameof(DisplayStatusStrip)]; set => this[nameof(DisplayStatusStrip)] = value; }
		[UserScopedSetting, DefaultSettingValue("False")] public bool DisplayToolStripStandard { get => (bool)this[nameof(DisplayToolStripStandard)]; set => this[nameof(DisplayToolStripStandard)] = value; }
		/// <summary>
		/// Both find-matching flags read false until the find dialog stores a choice.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")] public bool FindCaseSensitive { get => (bool)this[nameof(FindCaseSensitive)]; set => this[nameof(FindCaseSensitive)] = value; }
		[UserScopedSetting, DefaultSettingValue("False")] public bool FindWholeCells { get => (bool)this[nameof(FindWholeCells)]; set => this[nameof(FindWholeCells)] = value; }
		/// <summary>
		/// The default for both font settings is the literal word "Default", not a font name or a
		/// number. The size is kept as a string, so that word is never parsed as a number here.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("Default")] public string DefaultFontName { get => (string)this[nameof(DefaultFontName)]; set => this[nameof(DefaultFontName)] = value; }
		[UserScopedSetting, DefaultSettingValue("Default")] public string DefaultFontSize { get => (string)this[nameof(DefaultFontSize)]; set => this[nameof(DefaultFontSize)] = value; }
		/// <summary>
		/// None of the settings from here to the end has a DefaultSettingValue, so their first read
		/// depends on the settings provider rather than on a default written in this file.
		/// </summary>
		[UserScopedSetting] public string AltStartupPath { get => (string)this[nameof(AltStartupPath)]; set => this[nameof(AltStartupPath)] = value; }
		/// <summary>
		/// Each explorer keeps its tree view's state as a single string, one setting per explorer.
		/// </summary>
		[UserScopedSetting] public string ChartExplorerTreeViewState { get => (string)this[nameof(ChartExplorerTreeViewState)]; set => this[nameof(ChartExplorerTreeViewState)] = value; }
		[UserScopedSetting] public string RangeExplorerTreeViewState { get => (string)this[nameof(RangeExplorerTreeViewState)]; set => this[nameof(RangeExplorerTreeViewState)] = value; }
		[UserScopedSetting] public string WorkbookExplorerTreeViewState { get => (string)this[nameof(WorkbookExplorerTreeViewState)]; set => this[nameof(WorkbookExplorerTreeViewState)] = value; }
		/// <summary>
		/// The find and replace histories are StringCollection values. The getter hands back the
		/// stored collection itself, so edits made to it stay in memory. Because they bypass the
		/// indexer setter, those edits raise no PropertyChanged.
		/// </summary>
		[UserScopedSetting] public StringCollection FindList { get => (StringCollection)this[nameof(FindList)]; set => this[nameof(FindList)] = value; }
		[UserScopedSetting] public StringCollection ReplaceList { get => (StringCollection)this[nameof(ReplaceList)]; set => this[nameof(ReplaceList)] = value; }
		/// <summary>
		/// The recent file list sits beside RecentFileListMaxEntries above, but nothing in this
		/// class trims one to fit the other.
		/// </summary>
		[UserScopedSetting] public StringCollection RecentFileList { get => (StringCollection)this[nameof(RecentFileList)]; set => this[nameof(RecentFileList)] = value; }
		/// <summary>
		/// The designer's forms are kept as another string collection, read and written like the
		/// lists above.
		/// </summary>
		[UserScopedSetting] public StringCollection WorkbookDesignerForms { get => (StringCollection)this[nameof(WorkbookDesignerForms)]; set => this[nameof(WorkbookDesignerForms)] = value; }
	}
}
