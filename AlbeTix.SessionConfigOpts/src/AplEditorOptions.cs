using AlbeTix.XMLTools;
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.SessionConfigOpts
{
	// This class is a list of options for each editor.  The options 
	// are saved and restored from an XML file.
	public class AplEditorOptions : INotifyPropertyChanged
	{
		public enum AutoHiddenTabLocations
		{
			Left,
			Top,
			Right,
			Bottom
		}

		public enum EditorPaneLayouts
		{
			TileHorizontal,
			TileVertical,
			Cascade,
			Float
		}

		public enum EdssSaveValueOrFormulaOpts
		{
			SaveValue,
			SaveFormula
		}

		public enum VarEdRowNumsIndexOriginOpts
		{
			CurrentQuadIO,
			One,
			Zero
		}

		private bool _VarEdAlignCellValues;
		private bool _EdssColumnHeaderStyleIsR1C1;
		/// <summary>
		/// Unlike the other enum fields, which default to their first member, this one starts at
		/// Zero, not at CurrentQuadIO.
		/// </summary>
		private VarEdRowNumsIndexOriginOpts _VarEdRowNumsIndexOriginOpt = VarEdRowNumsIndexOriginOpts.Zero;
		private EdssSaveValueOrFormulaOpts _EdssSaveValueOrFormula;
		private bool _MaximizeEditorsPaneForNewEditor;

		private bool _CaretAtEndOfHeaderForNewFunction = true;

		private bool _DownArrowLastLineAddLineInFunctionEditor;

		private bool _DisplayRowNumsInFunctionEditor = true; // Display row numbers in the function editor.  This defaults to 'true' here.

		private bool _DisplayReverseColorCurRowNumsInFunctionEditor = true; // Reverse color the current row number in the function editor.  This defaults to 'true' here.

		private bool _DisplayRowNumsInVariableEditor = true; // Display row numbers in the variable editor.  This defaults to 'true' here.

		private bool _DisplayReverseColorCurRowNumsInVariableEditor = true; // Reverse color the current row number in the variable editor.  This defaults to 'true' here.

		private bool _DisplayToolBarInFunctionEditor = true;

		private bool _DisplayToolBarInVariableEditor = true;
		private bool _ExpandTabsInVariableEditor = true; // If the ExpandTabs feature is desired in a variable editor.  This defaults to 'true' here.

		private bool _ExpandTabsInExecutableEditors = true; // If the ExpandTabs feature is desired in a function editor.  This defaults to 'true' here.

		private int _NumberOfSpacesInTab = 4; // The number of spaces in a tab, if tabs are expanded to spaces in the responsible editor.  This defaults to 4 here.

		private bool _SuppressValueTips;
		private bool _MouseDoubleClickLeftOpensObjectNamedAtCaret;

		private bool _PromptBeforeCreatingDuplicateEditSession = true;

		private SessionEditTypes _DefaultEditSessionType = SessionEditTypes.EditableFunction;

		private double _EditorPaneTabWidth = 120;

		private double _NewEditorAutoHideMinWidth = 400;

		private double _NewEditorAutoHideMinHeight = 400;
		private EditorPaneLayouts _EditorPaneLayout = EditorPaneLayouts.Cascade;
		/// <summary>
		/// Left unset, this starts at Left, the first member of AutoHiddenTabLocations.
		/// </summary>
		private AutoHiddenTabLocations _AutoHiddenTabLocation;
		/// <summary>
		/// This count is held as a double, so bound controls and the stored XML may carry a
		/// fractional value.
		/// </summary>
		private double _MaxNoAutoHiddenOrTiledEditors = 5;

		private bool _MouseDoubleClickRightOpensObjectNamedAtCaret = true;

		private bool _DuplicateFunctionEditorsAreReadyOnly = true;

		private bool _PreventDuplicateEditors = true; // Prevent the creation of duplicate session editors?

		// ------------------------------------------------------------------------
		// Indent a new line to match the indentation of the prior line.
		// ------------------------------------------------------------------------
		private bool _IndentNewLineBasedOnPriorLineIndentInFnEd = true;

		// ------------------------------------------------------------------------
		// Move the caret back after pressing the backspace key for a new line
		// based on the number of spaces in a tab.  This allows a TAB-less caret position
		// for subsequent characters typed.
		// ------------------------------------------------------------------------
		private bool _BackspaceBasedOnSpacesInTabInFnEdForNewLine = true;

		private bool _OpenNonModalObjectEditorInPriorLocationIfPossible = true; // When the user chooses to edit an object and that object has an editor
																				// currently on the desktop, that object's editor gets set to the foreground.
																				// In this circumstance, we 'may' want to open the newly selected editor at
																				// the same location of the prior open editor.

		private bool _FnEdSortLocals;

		/// <summary>
		/// The field's spelling differs from the property FnEdWhiteSpaceLocals; XmlSerializer
		/// writes the public property name, so the stored element is "FnEdWhiteSpaceLocals".
		/// </summary>
		private bool _FnEDWhiteSpaceLocals;
		private bool _IndentNewLineBasedOnPriorLineIndentInVarEd;

		private double _EditorDataGridMinColWidth = 25;
		private bool _IsFnEdCompareHorizontalFmt = true;

		/// <summary>
		/// The built-in idioms are rebuilt by this initializer on every construction and are never
		/// written out, because Apl64IdiomsColl has no setter and carries [XmlIgnore]; changing
		/// this list changes what every user sees after the next start.
		/// </summary>
		private ObservableCollection<AplIdiom> _Apl64IdiomsColl = new ObservableCollection<AplIdiom>()
		{
			new AplIdiom {IdiomCategory ="Math Information", IdiomDescription ="SUM", IdiomText = "+/⍺ " },
			new AplIdiom {IdiomCategory ="Math Information", IdiomDescription ="ROUND TO NEAREST", IdiomText = "⌊0.5+⍺ " },
			new AplIdiom {IdiomCategory ="Variable Information", IdiomDescription ="IS EMPTY", IdiomText = "0∊⍴⍺ " },
			new AplIdiom {IdiomCategory ="Variable Information", IdiomDescription ="RANK", IdiomText = " ⍴⍴⍺ " },
			new AplIdiom {IdiomCategory ="Subsets", IdiomDescription ="Boolean Subset", IdiomText = "⍺/⍳⍴"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="CONTINUE", IdiomText = "\n:CONTINUE ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="ANDIF", IdiomText = "\n:ANDIF ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="DEBUG", IdiomText = "\n:DEBUG ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="DEF/ENDDEF", IdiomText = "\n:DEF ⍺\n\n:ENDDEF\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="FOR/ENDFOR", IdiomText = "\n:FOR ⍺\n\n:ENDFOR\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="FOR/IN/ENDFOR", IdiomText = "\n:FOR ⍺ :IN\n\n:ENDFOR\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="IF/ENDIF", IdiomText = "\n:IF ⍺\n\n:ENDIF\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="IF/ELSE/ENDIF", IdiomText = "\n:IF ⍺\n\n:ELSE\n\n:ENDIF\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="ITEST/ELSE/ENDIF", IdiomText = "\n:IFTEST ⍺\n\n:ELSE\n\n:ENDIF\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="GOTO", IdiomText = "\n:GOTO ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="LEAVE", IdiomText = "\n:LEAVE ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="ORIF", IdiomText = "\n:ORIF ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="REPEAT/ENDREPEAT", IdiomText = "\n:REPEAT ⍺\n:ENDREPEAT\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="REPEAT/UNTIL", IdiomText = "\n:REPEAT\n\n ⍺\n\n:UNTIL\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="RES", IdiomText = "\n:RES ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="RETURN", IdiomText = "\n:RETURN ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="SELECT", IdiomText = "\n:SELECT ⍺\n :CASE\n\n:ENDSELECT\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="TRACE", IdiomText = "\n:TRACE ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="TRY/CATCHALL/ENDTRYSELECT", IdiomText = "\n:TRY \n⍺\n :CATCHALL\n\n:ENDTRY\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="VERIFY", IdiomText = "\n:VERIFY ⍺\n\n"},
			new AplIdiom {IdiomCategory ="Control Statement", IdiomDescription ="WHILE/UNTIL", IdiomText = "\n:WHILE ⍺\n\n:UNTIL\n\n"},
		};


		/// <summary>
		/// The user's idioms are the only idiom list that is serialized; a stored empty list yields
		/// an empty collection, and a replaced collection raises a change for the whole property
		/// rather than for its items.
		/// </summary>
		private ObservableCollection<AplIdiom> _UserIdiomsColl = new ObservableCollection<AplIdiom>();

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor; all defaults come from the
		/// field initializers above.
		/// </summary>
		public AplEditorOptions()
		{
		}

		public static AlbeTix.SessionConfigOpts.AplEditorOptions GetAplEditorOptions(System.Xml.Linq.XElement xEltMain, AlbeTix.SessionConfigOpts.AplEditorOptions aplEditorOptions)
		{
			AlbeTix.SessionConfigOpts.AplEditorOptions returnValue;

			// Only the first child element named "AplEditorOptions" is read; when it is absent,
			// the caller's own instance is returned unchanged, so the caller's defaults stay in
			// effect for a settings file written before this section existed.
			System.Xml.Linq.XElement xEltAplEditorOptions = xEltMain.Element("AplEditorOptions");
			if (xEltAplEditorOptions is null)
			{
				returnValue = aplEditorOptions;
			}
			else
			{
				// A stored section replaces the caller's instance with a fresh one, so any
				// handlers bound to the old object's PropertyChanged no longer see changes;
				// callers that bind views must rebind to the returned object.
				returnValue = DeSerializeFromXML(xEltAplEditorOptions.ToString());
			}

			return returnValue;
		}

		public static System.Xml.Linq.XElement SetAplEditorOptions(System.Xml.Linq.XElement xEltRoot, AplEditorOptions arg)
		{
			// Whitespace is preserved on parse so the serialized layout is kept when the element
			// is added to the root document.
			System.Xml.Linq.XElement xEltAplEditorOptions = System.Xml.Linq.XElement.Parse(SerializeToXML(arg), System.Xml.Linq.LoadOptions.PreserveWhitespace);
			// Add appends without removing an earlier "AplEditorOptions" child, so calling this
			// twice on the same root leaves two sections, and GetAplEditorOptions reads only the
			// first of them.
			xEltRoot.Add(xEltAplEditorOptions);
			return xEltRoot;
		}




		// If true, the cell values in the variable editor are aligned.
		public bool VarEdAlignCellValues
		{
			get
			{
				return _VarEdAlignCellValues;
			}

			set
			{
				_VarEdAlignCellValues = value;
				OnPropertyChanged(nameof(VarEdAlignCellValues));
			}
		}

		// If true, the column headers are displayed in an "R1C1" format.
		public bool EdssColumnHeaderStyleIsR1C1
		{
			get
			{
				return _EdssColumnHeaderStyleIsR1C1;
			}

			set
			{
				_EdssColumnHeaderStyleIsR1C1 = value;
				OnPropertyChanged(nameof(EdssColumnHeaderStyleIsR1C1));
			}
		}

		// Using binding on a 'ComboBox' named 'VarEdRowNumsIndexOriginOptSelect'
		// to allow only three items in this enumeration. These items are:
		//   - Current ⎕IO
		//   - One
		//   - Zero
		public VarEdRowNumsIndexOriginOpts VarEdRowNumsIndexOriginOpt
		{
			get
			{
				return _VarEdRowNumsIndexOriginOpt;
			}

			set
			{
				_VarEdRowNumsIndexOriginOpt = value;
				OnPropertyChanged(nameof(VarEdRowNumsIndexOriginOpt));
			}
		}

		// Using binding on a 'ComboBox' named 'EdssSaveValueOrFormulaSelect'
		// to allow only two items in this enumeration. These two items are:
		//   - Save Value
		//   - Save Formula
		//
		// If Save Formula is selected, after applying changes in the variable editor,
		// the formula of that cell will be saved and displayed.
		// 
		// If Save Value is selected, the value of that cell will be saved.
		public EdssSaveValueOrFormulaOpts EdssSaveValueOrFormula
		{
			get
			{
				return _EdssSaveValueOrFormula;
			}

			set
			{
				_EdssSaveValueOrFormula = value;
				OnPropertyChanged(nameof(EdssSaveValueOrFormula));
			}
		}

		// When a new editor is created, should the editors pane be maximized?
		public bool MaximizeEditorsPaneForNewEditor
		{
			get
			{
				return _MaximizeEditorsPaneForNewEditor;
			}

			set
			{
				_MaximizeEditorsPaneForNewEditor = value;
				OnPropertyChanged(nameof(MaximizeEditorsPaneForNewEditor));
			}
		}

		// The position of the caret after creating a new function: if true, the caret
		// is positioned at the end of the header line.  This defaults to 'true' here.
		public bool CaretAtEndOfHeaderForNewFunction
		{
			get
			{
				return _CaretAtEndOfHeaderForNewFunction;
			}

			set
			{
				_CaretAtEndOfHeaderForNewFunction = value;
				OnPropertyChanged(nameof(CaretAtEndOfHeaderForNewFunction));
			}
		}

		// If true, we will display the row numbers in the Function Editor.
		// This defaults to 'true' here.
		public bool DisplayRowNumsInFunctionEditor
		{
			get
			{
				return _DisplayRowNumsInFunctionEditor;
			}

			set
			{
				_DisplayRowNumsInFunctionEditor = value;
				OnPropertyChanged(nameof(DisplayRowNumsInFunctionEditor));
			}
		}

		// When the caret is moved in the function editor by using the
		// [PageDown], [PageUp], [UpArrow], or [DownArrow] keys, should we show in
		// reverse color the row number that contains the text at the caret?
		// This defaults to 'true' here.
		public bool DisplayReverseColorCurRowNumsInFunctionEditor
		{
			get
			{
				return _DisplayReverseColorCurRowNumsInFunctionEditor;
			}

			set
			{
				_DisplayReverseColorCurRowNumsInFunctionEditor = value;
				OnPropertyChanged(nameof(DisplayReverseColorCurRowNumsInFunctionEditor));
			}
		}

		// If true, we will display the row numbers in the Variable Editor.
		// This defaults to 'true' here.
		public bool DisplayRowNumsInVariableEditor
		{
			get
			{
				return _DisplayRowNumsInVariableEditor;
			}

			set
			{
				_DisplayRowNumsInVariableEditor = value;
				OnPropertyChanged(nameof(DisplayRowNumsInVariableEditor));
			}
		}

		// When the caret is moved in the variable editor by using the [PageDown],
		// [PageUp], [UpArrow], or [DownArrow] keys, should we show in reverse color
		// the row number that contains the text at the caret?
		// This defaults to 'true' here.
		public bool DisplayReverseColorCurRowNumsInVariableEditor
		{
			get
			{
				return _DisplayReverseColorCurRowNumsInVariableEditor;
			}

			set
			{
				_DisplayReverseColorCurRowNumsInVariableEditor = value;
				OnPropertyChanged(nameof(DisplayReverseColorCurRowNumsInVariableEditor));
			}
		}

		// True to display the ToolBar in Function Editors (as opposed to displaying
		// the ToolBar commands in the context menu).  This defaults to 'true' here.
		public bool DisplayToolBarInFunctionEditor
		{
			get
			{
				return _DisplayToolBarInFunctionEditor;
			}

			set
			{
				_DisplayToolBarInFunctionEditor = value;
				OnPropertyChanged(nameof(DisplayToolBarInFunctionEditor));
			}
		}

		// Whether to display the Tool Bar -- the row of commands above the Variable Editor --
		// as a 'Tool Bar' (persistently above the window) or as a 'Context Menu' (appears only
		// when right clicked)
		public bool DisplayToolBarInVariableEditor
		{
			get
			{
				return _DisplayToolBarInVariableEditor;
			}

			set
			{
				_DisplayToolBarInVariableEditor = value;
				OnPropertyChanged(nameof(DisplayToolBarInVariableEditor));
			}
		}

		// If true, in the variable editor, expand tabs to spaces based on
		// the number of spaces in a tab.
		public bool ExpandTabsInVariableEditor
		{
			get
			{
				return _ExpandTabsInVariableEditor;
			}

			set
			{
				_ExpandTabsInVariableEditor = value;
				OnPropertyChanged(nameof(ExpandTabsInVariableEditor));
			}
		}

		// If true, in the function editor, expand tabs to spaces based on
		// the number of spaces in a tab.
		public bool ExpandTabsInExecutableEditors
		{
			get
			{
				return _ExpandTabsInExecutableEditors;
			}

			set
			{
				_ExpandTabsInExecutableEditors = value;
				OnPropertyChanged(nameof(ExpandTabsInExecutableEditors));
			}
		}

		// The number of spaces in a tab. If 'ExpandTabsInExecutableEditors'
		// is true, or if 'ExpandTabsInVariableEditor' is true, expand a tab into
		// this number of spaces in the responsible editor.
		public int NumberOfSpacesInTab
		{
			get
			{
				return _NumberOfSpacesInTab;
			}

			// No range is enforced here; zero or a negative count is stored and saved as given.
			set
			{
				_NumberOfSpacesInTab = value;
				OnPropertyChanged(nameof(NumberOfSpacesInTab));
			}
		}

		// If there is already an editor opened for an object, should we prompt before
		// opening the same object again?
		public bool PromptBeforeCreatingDuplicateEditSession
		{
			get
			{
				return _PromptBeforeCreatingDuplicateEditSession;
			}

			set
			{
				_PromptBeforeCreatingDuplicateEditSession = value;
				OnPropertyChanged(nameof(PromptBeforeCreatingDuplicateEditSession));
			}
		}

		// 'SessionEditTypes' is an enumeration contained in BrideTo.Data.
		// The type of editor session to open by default.
		public SessionEditTypes DefaultEditSessionType
		{
			get
			{
				return _DefaultEditSessionType;
			}

			set
			{
				_DefaultEditSessionType = value;
				OnPropertyChanged(nameof(DefaultEditSessionType));
			}
		}

		// Default width for the tabbed editors.
		public double EditorPaneTabWidth
		{
			get
			{
				return _EditorPaneTabWidth;
			}

			set
			{
				_EditorPaneTabWidth = value;
				OnPropertyChanged(nameof(EditorPaneTabWidth));
			}
		}

		// If down arrow is pressed on the last line of a function editor,
		// should we 'append' a blank line at the end of the function?
		public bool DownArrowLastLineAddLineInFunctionEditor
		{
			get
			{
				return _DownArrowLastLineAddLineInFunctionEditor;
			}

			set
			{
				_DownArrowLastLineAddLineInFunctionEditor = value;
				OnPropertyChanged(nameof(DownArrowLastLineAddLineInFunctionEditor));
			}
		}

		// The 'AutoHideMinWidth' of a new editor when it is hidden.
		public double NewEditorAutoHideMinWidth
		{
			get
			{
				return _NewEditorAutoHideMinWidth;
			}

			set
			{
				_NewEditorAutoHideMinWidth = value;
				OnPropertyChanged(nameof(NewEditorAutoHideMinWidth));
			}
		}

		public double NewEditorAutoHideMinHeight
		{
			get
			{
				return _NewEditorAutoHideMinHeight;
			}

			set
			{
				_NewEditorAutoHideMinHeight = value;
				OnPropertyChanged(nameof(NewEditorAutoHideMinHeight));
			}
		}

		// What window layout mode should the editors be in?
		public EditorPaneLayouts EditorPaneLayout
		{
			get
			{
				return _EditorPaneLayout;
			}

			set
			{
				_EditorPaneLayout = value;
				OnPropertyChanged(nameof(EditorPaneLayout));
			}
		}


		// The location of the tabs when an editor is hidden.
		public AutoHiddenTabLocations AutoHiddenTabLocation
		{
			get
			{
				return _AutoHiddenTabLocation;
			}

			set
			{
				_AutoHiddenTabLocation = value;
				OnPropertyChanged(nameof(AutoHiddenTabLocation));
			}
		}


		// The maximum number of session editors which can be opened
		// if anything but 'Float' mode is used to display the new editor.
		public double MaxNoAutoHiddenOrTiledEditors
		{
			get
			{
				return _MaxNoAutoHiddenOrTiledEditors;
			}

			set
			{
				_MaxNoAutoHiddenOrTiledEditors = value;
				OnPropertyChanged(nameof(MaxNoAutoHiddenOrTiledEditors));
			}
		}


		// Suppress ValueTips?  These are little tags with value info 'inline' within
		// an editor.
		public bool SuppressValueTips
		{
			get
			{
				return _SuppressValueTips;
			}

			set
			{
				_SuppressValueTips = value;
				OnPropertyChanged(nameof(SuppressValueTips));
			}
		}


		// Should a double click of the left mouse button open the object named at the caret?
		public bool MouseDoubleClickLeftOpensObjectNamedAtCaret
		{
			get
			{
				return _MouseDoubleClickLeftOpensObjectNamedAtCaret;
			}

			set
			{
				_MouseDoubleClickLeftOpensObjectNamedAtCaret = value;
				OnPropertyChanged(nameof(MouseDoubleClickLeftOpensObjectNamedAtCaret));
			}
		}


		// Should a double click of the right mouse button open the object named at the caret?
		public bool MouseDoubleClickRightOpensObjectNamedAtCaret
		{
			get
			{
				return _MouseDoubleClickRightOpensObjectNamedAtCaret;
			}

			set
			{
				_MouseDoubleClickRightOpensObjectNamedAtCaret = value;
				OnPropertyChanged(nameof(MouseDoubleClickRightOpensObjectNamedAtCaret));
			}
		}


		// Are duplicate function editors displayed read-only?
		public bool DuplicateFunctionEditorsAreReadyOnly
		{
			get
			{
				return _DuplicateFunctionEditorsAreReadyOnly;
			}

			set
			{
				_DuplicateFunctionEditorsAreReadyOnly = value;
				OnPropertyChanged(nameof(DuplicateFunctionEditorsAreReadyOnly));
			}
		}

		// Prevent the creation of duplicate session editors?
		public bool PreventDuplicateEditors
		{
			get
			{
				return _PreventDuplicateEditors;
			}

			set
			{
				_PreventDuplicateEditors = value;
				OnPropertyChanged(nameof(PreventDuplicateEditors));
			}
		}

		public bool IndentNewLineBasedOnPriorLineIndentInFnEd
		{
			get
			{
				return _IndentNewLineBasedOnPriorLineIndentInFnEd;
			}

			set
			{
				_IndentNewLineBasedOnPriorLineIndentInFnEd = value;
				OnPropertyChanged(nameof(IndentNewLineBasedOnPriorLineIndentInFnEd));
			}
		}

		public bool BackspaceBasedOnSpacesInTabInFnEdForNewLine
		{
			get
			{
				return _BackspaceBasedOnSpacesInTabInFnEdForNewLine;
			}

			set
			{
				_BackspaceBasedOnSpacesInTabInFnEdForNewLine = value;
				OnPropertyChanged(nameof(BackspaceBasedOnSpacesInTabInFnEdForNewLine));
			}
		}

		// Sort the list of local names in the function editor?
		public bool FnEdSortLocals
		{
			get
			{
				return _FnEdSortLocals;
			}

			set
			{
				_FnEdSortLocals = value;
				OnPropertyChanged(nameof(FnEdSortLocals));
			}
		}

		public bool FnEdWhiteSpaceLocals
		{
			get
			{
				return _FnEDWhiteSpaceLocals;
			}

			set
			{
				_FnEDWhiteSpaceLocals = value;
				OnPropertyChanged(nameof(FnEdWhiteSpaceLocals));
			}
		}

		public bool IndentNewLineBasedOnPriorLineIndentInVarEd
		{
			get
			{
				return _IndentNewLineBasedOnPriorLineIndentInVarEd;
			}

			set
			{
				_IndentNewLineBasedOnPriorLineIndentInVarEd = value;
				OnPropertyChanged(nameof(IndentNewLineBasedOnPriorLineIndentInVarEd));
			}
		}

		// When the user chooses to edit an object and that object has an editor
		// currently on the desktop, that object's editor gets set to the foreground.
		// In this circumstance, we 'may' want to open the newly selected editor at
		// the same location of the open editor.
		public bool OpenNonModalObjectEditorInPriorLocationIfPossible
		{
			get
			{
				return _OpenNonModalObjectEditorInPriorLocationIfPossible;
			}

			set
			{
				_OpenNonModalObjectEditorInPriorLocationIfPossible = value;
				OnPropertyChanged(nameof(OpenNonModalObjectEditorInPriorLocationIfPossible));
			}
		}

		// The minimum column width of the editor data grids.
		public double EditorDataGridMinColWidth
		{
			get
			{
				return _EditorDataGridMinColWidth;
			}

			set
			{
				_EditorDataGridMinColWidth = value;
				OnPropertyChanged(nameof(EditorDataGridMinColWidth));
			}
		}

		// Whether or not we want the columns of a function editor's compare
		// to be displayed horizontally or vertically.
		// This value defaults to 'true' here (horizontally). 
		public bool IsFnEdCompareHorizontalFmt
		{
			get
			{
				return _IsFnEdCompareHorizontalFmt;
			}

			set
			{
				_IsFnEdCompareHorizontalFmt = value;
				OnPropertyChanged(nameof(IsFnEdCompareHorizontalFmt));
			}
		}


		// A collection containing information about an APL idiom: (i) Description;
		// (ii) Glyph/character string/code itself which is the APL idiom.
		// These values are displayed in the 'Options' editor as a collection.  The
		// Collection options cannot be changed.
		[XmlIgnore]
		public ObservableCollection<AplIdiom> Apl64IdiomsColl
		{
			get
			{
				return _Apl64IdiomsColl;
			}
		}

		// A collection containing information about an APL idiom: (i) Description;
		// (ii) Glyph/character string/code itself which is the APL idiom.
		// These values are displayed in the 'Options' editor as a collection.  The
		// Collection options can be changed by the user.
		public ObservableCollection<AplIdiom> UserIdiomsColl
		{
			get
			{
				return _UserIdiomsColl;
			}

			// Setting this replaces the collection object itself, so views bound to the old
			// collection's CollectionChanged must rebind, which the PropertyChanged raised here
			// allows.
			set
			{
				_UserIdiomsColl = value;
				OnPropertyChanged(nameof(UserIdiomsColl));
			}
		}

		/// <summary>
		/// These captions feed the option selectors; each dictionary must hold one key for each
		/// enum member offered, or that member has no caption.
		/// </summary>
		public static Dictionary<VarEdRowNumsIndexOriginOpts, string> DictVarEdRowNumsIndexOriginOpts = new Dictionary<VarEdRowNumsIndexOriginOpts, string>()
		{
			{VarEdRowNumsIndexOriginOpts.CurrentQuadIO, "Current ⎕IO"},
			{VarEdRowNumsIndexOriginOpts.One, "One" },
			{VarEdRowNumsIndexOriginOpts.Zero, "Zero"}
		};

		/// <summary>
		/// Only the two editable session types are offered as the default; any other
		/// SessionEditTypes value has no caption here.
		/// </summary>
		public static Dictionary<SessionEditTypes, string> DictDefaultEditSessionTypesWithCaptions = new Dictionary<SessionEditTypes, string>()
		{
			{SessionEditTypes.EditableVariable, "Variable"},
			{SessionEditTypes.EditableFunction, "Function"}
		};

		public static Dictionary<EditorPaneLayouts, string> DictEditorPaneLayoutsWithCaptions = new Dictionary<EditorPaneLayouts, string>()
		{
			{EditorPaneLayouts.Cascade, "Editors Cascaded"},
			{EditorPaneLayouts.TileHorizontal, "Editors Tiled Horizontally"},
			{EditorPaneLayouts.TileVertical, "Editors Tiled Vertically"},
			{EditorPaneLayouts.Float, "Editors Floated"}
		};

		public static Dictionary<AutoHiddenTabLocations, string> DictAutoHiddenTabLocationsWithCaptions = new Dictionary<AutoHiddenTabLocations, string>()
		{
			{AutoHiddenTabLocations.Left, "Left"},
			{AutoHiddenTabLocations.Top, "Top"},
			{AutoHiddenTabLocations.Right, "Right"},
			{AutoHiddenTabLocations.Bottom, "Bottom" }
		};

		/// <summary>
		/// One snippet shown in the options editor. Its public properties are serialized with it
		/// inside UserIdiomsColl, and each setter raises PropertyChanged so edits in a grid reach
		/// bound views.
		/// </summary>
		public class AplIdiom : INotifyPropertyChanged
		{
			public enum IdiomSources
			{
				APL64,
				USER
			}

			private IdiomSources _IdiomSource;

			private string _IdiomDescription = "";

			private string _IdiomCategory = "";

			private string _IdiomText = "";

			/// <summary>
			/// XmlSerializer requires this public parameterless constructor; the string fields
			/// start empty rather than null.
			/// </summary>
			public AplIdiom()
			{
			}

			public IdiomSources IdiomSource
			{
				get
				{
					return _IdiomSource;
				}

				set
				{
					_IdiomSource = value;
					OnPropertyChanged(nameof(IdiomSource));
				}
			}

			public string IdiomDescription
			{
				get
				{
					return _IdiomDescription;
				}

				set
				{
					_IdiomDescription = value;
					OnPropertyChanged(nameof(IdiomDescription));
				}
			}

			public string IdiomCategory
			{
				get
				{
					return _IdiomCategory;
				}

				set
				{
					_IdiomCategory = value;
					OnPropertyChanged(nameof(IdiomCategory));
				}
			}

			public string IdiomText
			{
				get
				{
					return _IdiomText;
				}

				set
				{
					_IdiomText = value;
					OnPropertyChanged(nameof(IdiomText));
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;
			protected void OnPropertyChanged([CallerMemberName] string name = "")
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			}

			public static string SerializeToXML(AplIdiom aso)
			{
				return Tools.SerializeToXML<AplIdiom>(aso);
			}

			public static AplIdiom DeSerializeFromXML(string s)
			{
				return Tools.DeSerializeFromXML<AplIdiom>(s);
			}
		}


		/// <summary>
		/// The event is raised with the name passed by each setter; a null handler list is skipped
		/// by the conditional invoke.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// This writes only the public read-write properties, so the built-in idioms and the
		/// caption dictionaries are never stored.
		/// </summary>
		public static string SerializeToXML(AplEditorOptions aso)
		{
			return Tools.SerializeToXML<AplEditorOptions>(aso);
		}

		/// <summary>
		/// A malformed or mismatched string is handled by Tools.DeSerializeFromXML, and this method
		/// adds no handling of its own.
		/// </summary>
		public static AplEditorOptions DeSerializeFromXML(string s)
		{
			return Tools.DeSerializeFromXML<AplEditorOptions>(s);
		}
	}
}
