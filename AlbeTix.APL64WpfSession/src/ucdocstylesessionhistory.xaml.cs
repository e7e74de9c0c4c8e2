/*
 * Hosts an AvalonEdit editor that shows the APL session history as a document, colors each line
 * from syntax nodes and, while history is editable, keeps the main window's per-line list
 * APLStmtESH aligned with the document's lines. Dependency properties bring in colors, options,
 * border, width and collections. Some property-changed callbacks write straight into the editor or
 * the control's width; others re-enter the CLR setter so it raises a matching custom event. The
 * Loaded handler configures the editor once, installs a colorizer that calls back into
 * SyntaxHighlightAplExpr and ToggleErrorFlag, and on every load rewires handlers, zoom and the
 * mini find/replace panel. Callers set AplStmtESHChange before changing the document;
 * Document_Changed uses that mode to edit APLStmtESH, pads or trims the list to the line count and
 * resets the mode to None.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using AlbeTix.APL64WpfSession;
using AlbeTix.AplKeyboardTools;
using AlbeTix.CodeCompareUtils;
using AlbeTix.Common;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.SyntaxHighlighting;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfDialogs;
using AlbeTix.WreTools;
using AlbeTix.XMLTools;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.WpfVisualTreeTools;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for ucDocStyleSessionHistory.xaml
    /// </summary>
    public partial class UCDocStyleSessionHistory : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Colorizer created on the first Loaded; SyntaxHighlightAplExpr paints every span through
        /// its ChangeLinePart, so coloring depends on this field being set before the editor
        /// renders lines.
        /// </summary>
        private AplDocumentColorizerTransformer AplDocColorizerTransformer;
        /// <summary>
        /// The default is a fresh AplColorSet, so APLColorSet is never null unless a caller assigns
        /// null.
        /// </summary>
        public static readonly DependencyProperty APLColorSetProperty = DependencyProperty.Register
            (nameof(APLColorSet), typeof(AplColorSet), typeof(UCDocStyleSessionHistory),
                new PropertyMetadata(new AplColorSet()));


        /// <summary>
        /// Setting this from code also repaints the editor background and selection colors. WPF
        /// bindings and XAML call SetValue directly and skip this setter, so for bound values the
        /// same repaint comes only from the Loaded handler.
        /// </summary>
        public AplColorSet APLColorSet
        {
            get
            {
                return (AplColorSet)GetValue(APLColorSetProperty);
            }
            set
            {
                SetValue(APLColorSetProperty, value);

                // With ColorInSession the set's own session-log specs are used; otherwise the
                // matching specs come from its no-color set. Selection brush and selection
                // foreground both come from the one AplSessionLogSelectionText spec, background
                // and foreground parts respectively.
                if (APLColorSet.ColorInSession)
                {
                    APLTextEditor.Background =
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogBackground)
                            .ColorBackground;
                    APLTextEditor.TextArea.SelectionBrush = 
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                            .ColorBackground;
                    APLTextEditor.TextArea.SelectionForeground = 
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                            .ColorForeground;
                }
                else
                {
                    APLTextEditor.Background =
                        APLColorSet.GetAPLNoColorColorSet()
                            .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogBackground)
                            .ColorBackground;
                    APLTextEditor.TextArea.SelectionBrush =
                        APLColorSet.GetAPLNoColorColorSet()
                            .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                            .ColorBackground;
                    APLTextEditor.TextArea.SelectionForeground =
                        APLColorSet.GetAPLNoColorColorSet()
                            .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                            .ColorForeground;
                }


            }
        }

        /// <summary>
        /// Per-line syntax nodes used for coloring when history is not editable; entry i belongs to
        /// document line i+1, and its SynNodesLineOffset is subtracted from node positions when
        /// painting.
        /// </summary>
        public static readonly DependencyProperty APLLineSynNodesCollProperty = DependencyProperty.Register
            (nameof(APLLineSynNodesColl), typeof(ObservableCollection<AplLineSynNodes>), typeof(UCDocStyleSessionHistory),
                new PropertyMetadata(new ObservableCollection<AplLineSynNodes>(), OnAPLLineSynNodesCollChanged));

        public ObservableCollection<AplLineSynNodes> APLLineSynNodesColl
        {
            get
            {
                return (ObservableCollection<AplLineSynNodes>)GetValue(APLLineSynNodesCollProperty);
            }
            set
            {
                // Property value is stored first so that handlers of APLLineSynNodesCollChanged
                // read the new collection.
                SetValue(APLLineSynNodesCollProperty, value);

                if (APLLineSynNodesCollChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLLineSynNodesColl));
                    APLLineSynNodesCollChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Routes changes made by bindings through the CLR setter so APLLineSynNodesCollChanged
        /// fires. The setter's SetValue then passes the value already stored, which WPF treats as
        /// no change, so this callback does not run a second time.
        /// </summary>
        private static void OnAPLLineSynNodesCollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.APLLineSynNodesColl = (ObservableCollection<AplLineSynNodes>)e.NewValue;
            }
        }

        public delegate void APLLineSynNodesCollChangedEH(object source, PropertyChangedEventArgs e);

        public event APLLineSynNodesCollChangedEH APLLineSynNodesCollChanged;

        /// <summary>
        /// Session options read throughout: editability of the classic history, virtual space,
        /// scroll-below-text, session history format, view scale and coloring while editable.
        /// </summary>
        public static readonly DependencyProperty aplSessionOptionsProperty = DependencyProperty.Register
            (nameof(aplSessionOptions), typeof(AplSessionOptions), typeof(UCDocStyleSessionHistory), new FrameworkPropertyMetadata(new AplSessionOptions()));

        public AplSessionOptions aplSessionOptions
        {
            get
            {
                return (AplSessionOptions)GetValue(aplSessionOptionsProperty);
            }
            set
            {
                SetValue(aplSessionOptionsProperty, value);
                // Setting from code also passes the new options to ToolTipBehavior for this
                // control; a binding that calls SetValue directly skips this step.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        /// <summary>
        /// Supplies NumberOfSpacesInTab for indentation and the two double-click options read in
        /// APLTextEditor_OnPreviewMouseDoubleClick.
        /// </summary>
        public static readonly DependencyProperty aplEditorOptionsProperty = DependencyProperty.Register
            (nameof(aplEditorOptions), typeof(AplEditorOptions), typeof(UCDocStyleSessionHistory), new PropertyMetadata(new AplEditorOptions()));

        public AplEditorOptions aplEditorOptions
        {
            get
            {
                return (AplEditorOptions)GetValue(aplEditorOptionsProperty);
            }
            set
            {
                SetValue(aplEditorOptionsProperty, value);
            }
        }

        /// <summary>
        /// Handed to the mini find/replace panel in UpdateUcMiniFindRepl, which points its
        /// FindTextEditor at this control's editor.
        /// </summary>
        public static readonly DependencyProperty aplFindOptionsProperty = DependencyProperty.Register
            (nameof(aplFindOptions), typeof(AplFindOptions), typeof(UCDocStyleSessionHistory), new PropertyMetadata(new AplFindOptions()));

        public AplFindOptions aplFindOptions
        {
            get
            {
                return (AplFindOptions)GetValue(aplFindOptionsProperty);
            }
            set
            {
                SetValue(aplFindOptionsProperty, value);
            }
        }

        /// <summary>
        /// Border brush for the inner editor; the callback copies each new value onto
        /// APLTextEditor.BorderBrush.
        /// </summary>
        public static readonly DependencyProperty APLBorderBrushProperty = DependencyProperty.Register
            (nameof(APLBorderBrush), typeof(Brush), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(Brushes.White, OnAPLBorderBrushChanged));

        public Brush APLBorderBrush
        {
            get
            {
                return (Brush)GetValue(APLBorderBrushProperty);
            }
            set
            {
                SetValue(APLBorderBrushProperty, value);

                if (APLBorderBrushChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLBorderBrush));
                    APLBorderBrushChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Casts the sender and copies the new brush onto the editor, so the brush reaches the
        /// editor whether it came from a binding or from the setter.
        /// </summary>
        private static void OnAPLBorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.APLTextEditor.BorderBrush = (Brush)e.NewValue;
            }
        }

        public delegate void APLBorderBrushChangedEH(object source, PropertyChangedEventArgs e);

        public event APLBorderBrushChangedEH APLBorderBrushChanged;

        /// <summary>
        /// Border thickness for the inner editor, zero on all sides by default; the callback copies
        /// each value onto APLTextEditor.BorderThickness.
        /// </summary>
        public static readonly DependencyProperty APLBorderThicknessProperty = DependencyProperty.Register
            (nameof(APLBorderThickness), typeof(Thickness), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 0), OnAPLBorderThicknessChanged));

        public Thickness APLBorderThickness
        {
            get
            {
                return (Thickness)GetValue(APLBorderThicknessProperty);
            }
            set
            {
                SetValue(APLBorderThicknessProperty, value);

                if (APLBorderThicknessChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLBorderThickness));
                    APLBorderThicknessChanged(this, ea);
                }
            }
        }

        private static void OnAPLBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.APLTextEditor.BorderThickness = (Thickness)e.NewValue;
            }
        }

        public delegate void APLBorderThicknessChangedEH(object source, PropertyChangedEventArgs e);

        public event APLBorderThicknessChangedEH APLBorderThicknessChanged;

        /// <summary>
        /// Width value that the callback copies onto the control's own Width, starting at 100.
        /// </summary>
        public static readonly DependencyProperty APLWidthProperty = DependencyProperty.Register
            (nameof(APLWidth), typeof(double), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(100.0, OnAPLWidthChanged));

        public double APLWidth
        {
            get
            {
                return (double)GetValue(APLWidthProperty);
            }
            set
            {
                SetValue(APLWidthProperty, value);

                if (APLWidthChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLWidth));
                    APLWidthChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Applies the new value to the UserControl's Width, not to the editor, so the editor
        /// follows whatever the layout gives it.
        /// </summary>
        private static void OnAPLWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.Width = (double)e.NewValue;
            }
        }

        public delegate void APLWidthChangedEH(object source, PropertyChangedEventArgs e);

        public event APLWidthChangedEH APLWidthChanged;

        /// <summary>
        /// Statement collection exposed to bindings; it starts null, and the same re-entry as
        /// OnAPLLineSynNodesCollChanged raises APLStmtCollChanged.
        /// </summary>
        public static readonly DependencyProperty APLStmtCollProperty = DependencyProperty.Register
            (nameof(APLStmtColl), typeof(ObservableCollection<AplStmt>), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(null, OnAPLStmtCollChanged));

        public ObservableCollection<AplStmt> APLStmtColl
        {
            get
            {
                return (ObservableCollection<AplStmt>)GetValue(APLStmtCollProperty);
            }
            set
            {
                SetValue(APLStmtCollProperty, value);

                if (APLStmtCollChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLStmtColl));
                    APLStmtCollChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Re-enters the setter with the stored value so APLStmtCollChanged fires for
        /// binding-driven changes as well.
        /// </summary>
        private static void OnAPLStmtCollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.APLStmtColl = (ObservableCollection<AplStmt>)e.NewValue;
            }
        }

        public delegate void APLStmtCollChangedEH(object source, PropertyChangedEventArgs e);

        public event APLStmtCollChangedEH APLStmtCollChanged;

        /// <summary>
        /// Background brush whose callback overwrites APLTextEditor.Background; the APLColorSet
        /// setter and Loaded also write that brush, so whichever runs last decides the visible
        /// background.
        /// </summary>
        public static readonly DependencyProperty APLBackgroundBrushProperty = DependencyProperty.Register
            (nameof(APLBackgroundBrush), typeof(Brush), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(Brushes.White, OnAPLBackgroundBrushChanged));

        public Brush APLBackgroundBrush
        {
            get
            {
                return (Brush)GetValue(APLBackgroundBrushProperty);
            }
            set
            {
                SetValue(APLBackgroundBrushProperty, value);

                if (APLBackgroundBrushChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLBackgroundBrush));
                    APLBackgroundBrushChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Copies the new brush onto the editor's Background.
        /// </summary>
        private static void OnAPLBackgroundBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            ucs.APLTextEditor.Background = (Brush)e.NewValue;
        }

        public delegate void APLBackgroundBrushChangedEH(object source, PropertyChangedEventArgs e);

        public event APLBackgroundBrushChangedEH APLBackgroundBrushChanged;

        /// <summary>
        /// Foreground brush, white by default, copied onto APLTextEditor.Foreground by its
        /// callback.
        /// </summary>
        public static readonly DependencyProperty APLForegroundBrushProperty = DependencyProperty.Register
            (nameof(APLForegroundBrush), typeof(Brush), typeof(UCDocStyleSessionHistory),
                new FrameworkPropertyMetadata(Brushes.White, OnAPLForegroundBrushChanged));

        public Brush APLForegroundBrush
        {
            get
            {
                return (Brush)GetValue(APLForegroundBrushProperty);
            }
            set
            {
                SetValue(APLForegroundBrushProperty, value);

                if (APLForegroundBrushChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLForegroundBrush));
                    APLForegroundBrushChanged(this, ea);
                }
            }
        }

        private static void OnAPLForegroundBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            ucs.APLTextEditor.Foreground = (Brush)e.NewValue;
        }

        public delegate void APLForegroundBrushChangedEH(object source, PropertyChangedEventArgs e);

        public event APLForegroundBrushChangedEH APLForegroundBrushChanged;

        /// <summary>
        /// Bridge to the interpreter; APLTextEditor_PreviewMouseHover calls its ValueTip to build
        /// the hover popup text, so that path needs this property set.
        /// </summary>
        public static readonly DependencyProperty APLISessToAplProperty = DependencyProperty.Register
            (nameof(APLISessToApl), typeof(ISessToApl), typeof(UCDocStyleSessionHistory),
                new PropertyMetadata(null, OnAPLISessToAplChanged));

        public ISessToApl APLISessToApl
        {
            get
            {
                return (ISessToApl)GetValue(APLISessToAplProperty);
            }
            set
            {
                SetValue(APLISessToAplProperty, value);

                if (APLISessToAplChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(APLISessToApl));
                    APLISessToAplChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Same re-entry pattern as the other collection callbacks, here so APLISessToAplChanged
        /// fires for bound values.
        /// </summary>
        private static void OnAPLISessToAplChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.APLISessToApl = (ISessToApl)e.NewValue;
            }
        }

        public delegate void APLISessToAplChangedEH(object source, PropertyChangedEventArgs e);

        public event APLISessToAplChangedEH APLISessToAplChanged;

        /// <summary>
        /// Mirrors into AvalonEdit's CutCopyWholeLine: when true, copy or cut with no selection
        /// acts on the caret's whole line.
        /// </summary>
        public static readonly DependencyProperty CopyCutUnselectedCurrentTextProperty = DependencyProperty.Register
            (nameof(CopyCutUnselectedCurrentText), typeof(bool), typeof(UCDocStyleSessionHistory),
                new PropertyMetadata(false, OnCopyCutUnselectedCurrentTextChanged));

        public bool CopyCutUnselectedCurrentText
        {
            get
            {
                return (bool)GetValue(CopyCutUnselectedCurrentTextProperty);
            }
            set
            {
                SetValue(CopyCutUnselectedCurrentTextProperty, value);

                if (CopyCutUnselectedCurrentTextChanged != null)
                {
                    PropertyChangedEventArgs ea = new PropertyChangedEventArgs(nameof(CopyCutUnselectedCurrentText));
                    CopyCutUnselectedCurrentTextChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Re-enters the setter to raise the change event, then pushes the value into the editor
        /// options, because Loaded only copies it once on the first load.
        /// </summary>
        private static void OnCopyCutUnselectedCurrentTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory ucs = (UCDocStyleSessionHistory)d;
            if (ucs != null)
            {
                ucs.CopyCutUnselectedCurrentText = (bool)e.NewValue;
                ucs.APLTextEditor.Options.CutCopyWholeLine = ucs.CopyCutUnselectedCurrentText;
            }
        }

        public delegate void CopyCutUnselectedCurrentTextChangedEH(object source, PropertyChangedEventArgs e);

        public event CopyCutUnselectedCurrentTextChangedEH CopyCutUnselectedCurrentTextChanged;

        /// <summary>
        /// Statement index written into the last APLStmtESH entry when a document change arrives in
        /// ImportSessionLog mode; every Loaded resets it to 0.
        /// </summary>
        public int ImportSessionLogAplStmtCollIndex { get; set; }

        /// <summary>
        /// Each value selects how Document_Changed rewrites APLStmtESH for the next document
        /// change; None applies generic bookkeeping for ordinary user edits.
        /// </summary>
        public enum AplStmtESHChangeType
        {
            None,
            AddESH,
            Init,
            InsPrevLine,
            InsCurLine,
            InitWith2,
            InitWithAplStmtColl,
            SetCurLineAplStmtIndicatorToAplStmtPrevIndicator,
            ForceExecutedMarginGlyph,
            ExecStmtAddESH,
            UseAplStmtColl,
            InitCurLineAplStmtIndicator,
            InitPrevLineAplStmtIndicatorInsCurLine,
            ImportSessionLog
        };

        /// <summary>
        /// Mode consumed by the next Document_Changed. When history is editable it is reset to None
        /// after one change, so a caller sets it just before each document edit that needs special
        /// handling.
        /// </summary>
        public AplStmtESHChangeType AplStmtESHChange { get; set; }

        public bool ForceExecutedMarginGlyph;

        /// <summary>
        /// Guards the one-time editor setup in the Loaded handler; Loaded can fire again when the
        /// control is re-added to the visual tree.
        /// </summary>
        private bool loadedHasRun = false;

        public UCDocStyleSessionHistory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Editor setup runs on the first Loaded event only, while the code after the if runs on
        /// every Loaded, including the first.
        /// </summary>
        private void ucDocStyleSessionHistory_Loaded(object sender, RoutedEventArgs e)
        {
            if (!loadedHasRun)
            {
                loadedHasRun = true;
                // XAML bindings inside the layout grid resolve against this control's own
                // properties.
                this.gridLayoutRoot.DataContext = this;

                // The sender is this control, so the cast only fails if the handler is attached to
                // another element.
                UCDocStyleSessionHistory control = sender as UCDocStyleSessionHistory;
                if (control != null)
                {
                    // IME input and automatic hyperlinks are turned off so APL text is shown and
                    // entered as typed.
                    APLTextEditor.Options.EnableImeSupport = false;
                    APLTextEditor.Options.EnableEmailHyperlinks = false;
                    APLTextEditor.Options.EnableHyperlinks = false;
                    APLTextEditor.Options.CutCopyWholeLine = CopyCutUnselectedCurrentText;

                    // Drag-and-drop of text is allowed only when the classic history is editable.
                    APLTextEditor.Options.EnableTextDragDrop = aplSessionOptions.ClassicHistoryIsEditable;

                    APLTextEditor.Options.ConvertTabsToSpaces = false;
                    APLTextEditor.Options.IndentationSize = aplEditorOptions.NumberOfSpacesInTab;
                    APLTextEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                    // Scrolling past the last line is offered only for editable history and then
                    // follows AllowScrollBelowText; read-only history never scrolls below the
                    // text.
                    APLTextEditor.Options.AllowScrollBelowDocument = aplSessionOptions.ClassicHistoryIsEditable
                        ? aplSessionOptions.AllowScrollBelowText
                        : false;

                    // These option listeners are attached inside the first-run block so they are
                    // not duplicated on reloads; they stay on the options objects present at the
                    // first load.
                    aplSessionOptions.PropertyChanged +=
                        delegate (Object o, PropertyChangedEventArgs args)
                        {
                            if (args.PropertyName == "EnableVirtualSpaceInTextEditor")
                                APLTextEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                            if (args.PropertyName == "AllowScrollBelowText")
                                APLTextEditor.Options.AllowScrollBelowDocument = aplSessionOptions.ClassicHistoryIsEditable
                                    ? aplSessionOptions.AllowScrollBelowText
                                    : false;
                        };

                    aplEditorOptions.PropertyChanged +=
                        delegate (Object o, PropertyChangedEventArgs args)
                        {
                            if (args.PropertyName == "ClassicHistoryIsEditable")
                            {
                                APLTextEditor.Options.EnableTextDragDrop = aplSessionOptions.ClassicHistoryIsEditable;
                                APLTextEditor.Options.ConvertTabsToSpaces = aplSessionOptions.ClassicHistoryIsEditable;
                            }

                            // Keeps the editor's indentation width in step with the tab size
                            // option.
                            if (args.PropertyName == "NumberOfSpacesInTab")
                                APLTextEditor.Options.IndentationSize = aplEditorOptions.NumberOfSpacesInTab;
                        };

                    // Same color choice as the APLColorSet setter, needed because a bound
                    // APLColorSet never passes through that setter.
                    if (APLColorSet.ColorInSession)
                    {
                        APLTextEditor.Background =
                            APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogBackground)
                                .ColorBackground;
                        APLTextEditor.TextArea.SelectionBrush =
                            APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                                .ColorBackground;
                        APLTextEditor.TextArea.SelectionForeground =
                            APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                                .ColorForeground;
                    }
                    else
                    {
                        APLTextEditor.Background =
                            APLColorSet.GetAPLNoColorColorSet()
                                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogBackground)
                                .ColorBackground;
                        APLTextEditor.TextArea.SelectionBrush =
                            APLColorSet.GetAPLNoColorColorSet()
                                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                                .ColorBackground;
                        APLTextEditor.TextArea.SelectionForeground =
                            APLColorSet.GetAPLNoColorColorSet()
                                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AplSessionLogSelectionText)
                                .ColorForeground;
                    }
                    // A zero-width pen removes the visible outline around selections.
                    APLTextEditor.TextArea.SelectionBorder = new Pen(Brushes.White, 0.0);

                    // Clearing first leaves the colorizer as the only line transformer, so no
                    // other highlighting competes with it.
                    APLTextEditor.TextArea.TextView.LineTransformers.Clear();
                    // The colorizer calls SyntaxHighlightAplExpr per line to paint spans and
                    // ToggleErrorFlag to set or clear a statement's error mark.
                    AplDocColorizerTransformer = new AplDocumentColorizerTransformer(SyntaxHighlightAplExpr,
                        ToggleErrorFlag, APLTextEditor.TextArea);
                    APLTextEditor.TextArea.TextView.LineTransformers.Add(AplDocColorizerTransformer);

                    // Sequential history format makes the first document change append an entry;
                    // any other format uses the generic None bookkeeping.
                    if (this.aplSessionOptions != null && this.aplSessionOptions.SessHistFmt == AplSessionOptions.SessHistFmts.Sequential)
                        AplStmtESHChange = AplStmtESHChangeType.AddESH;
                    else
                        AplStmtESHChange = AplStmtESHChangeType.None;

                    // The append and the clear below each raise Document_Changed, so APLStmtESH is
                    // created and sized to the empty document before any real content arrives; the
                    // first change consumes the mode chosen above and resets it to None.
                    APLTextEditor.Document.Changed += new EventHandler<DocumentChangeEventArgs>(Document_Changed);
                    APLTextEditor.AppendText(Environment.NewLine);
                    APLTextEditor.TextArea.Document.Text = string.Empty;
                    
                }

            }

            // Reapplied on every load so a changed option takes effect when the control is shown
            // again.
            APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber =
                aplSessionOptions.DisplayReverseColorCurStmtNumsInSession;

            // Refreshes the mini find/replace panel with the current main window, colors and
            // options.
            UpdateUcMiniFindRepl();

            // Editable history gets an unlimited undo stack; read-only history gets none, and
            // existing entries are cleared so nothing can be undone into the log.
            APLTextEditor.Document.UndoStack.SizeLimit = (aplSessionOptions.ClassicHistoryIsEditable) ? int.MaxValue : 0;
            if (!aplSessionOptions.ClassicHistoryIsEditable)
                APLTextEditor.Document.UndoStack.ClearAll();

            // Loaded runs on every reload, so each handler is removed before it is added with +=,
            // keeping it attached only once.
            APLTextEditor.TextArea.GotKeyboardFocus -= TextArea_GotKeyboardFocus;
            APLTextEditor.TextArea.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextArea_GotKeyboardFocus);

            // Together with the += in the first-run block this leaves exactly one subscription:
            // the -= removes that one and the += adds it back.
            APLTextEditor.Document.Changed -= Document_Changed;
            APLTextEditor.Document.Changed += new EventHandler<DocumentChangeEventArgs>(Document_Changed);

            // Session log import starts counting statements again from 0 after each load.
            ImportSessionLogAplStmtCollIndex = 0;

            //Bind transform to textEditor
            Binding transformBinding = new Binding()
            {
                Path = new PropertyPath("ViewScale"),
                Source = aplSessionOptions,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new MultiplicativeConverter(),
                ConverterParameter = (double)(1 / 100.0)

            };

            // The 0.01 start values are replaced as soon as the binding below supplies a value
            // derived from ViewScale.
            ScaleTransform scaleTransform = new ScaleTransform();
            scaleTransform.ScaleX = (double)(1 / 100.0);
            scaleTransform.ScaleY = (double)(1 / 100.0);

            // One two-way binding drives both axes so zoom stays uniform, and zoom changes made
            // here flow back into the options.
            BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, transformBinding);
            BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, transformBinding);

            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(scaleTransform);

            // Scaling is applied through LayoutTransform on the text area, so the layout is
            // remeasured at the zoomed size.
            APLTextEditor.TextArea.LayoutTransform = transformGroup;

           
            // Wheel events go to the main window, which handles zoom and scrolling for all session
            // views.
            this.PreviewMouseWheel -= UCDocStyleSessionHistory_PreviewMouseWheel;
            this.PreviewMouseWheel += new MouseWheelEventHandler(UCDocStyleSessionHistory_PreviewMouseWheel);

            // Caret moves are forwarded to the main window on each change.
            APLTextEditor.TextArea.Caret.PositionChanged -= Caret_PositionChanged;
            APLTextEditor.TextArea.Caret.PositionChanged += new EventHandler(Caret_PositionChanged);

            // Registers the Shift+F10 command binding at class level, so it applies to every
            // instance of this control.
            BindCommands();
        }

        #region StepToNextLine Command

        /// <summary>
        /// Shift+F10 routed command that forwards to the main window's step-to-next-line action.
        /// </summary>
        public static RoutedCommand StepToNextLineCommand
        {
            get { return _stepToNextLineCommand; }
        }

        private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing main window makes the call a no-op through the null-conditional.
            try
            {
                MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
                mainWindow?.ExecuteStepToNextLineCommand();
            }
            catch (Exception e1)
            {
                // Any failure is rethrown as a new exception whose message names the shortcut and
                // carries the inner message.
                throw new Exception("Step to Next Line - Shift+F10 failed: \r\n" + e1.Message + " ");
            }
        }

        #endregion StepToNextLine Command
        /// <summary>
        /// Only StepToNextLineCommand is registered here.
        /// </summary>
        private void BindCommands()
        {
            CommandManager.RegisterClassCommandBinding(typeof(UCDocStyleSessionHistory), new CommandBinding(StepToNextLineCommand, StepToNextLineCommand_Executed, StepToNextLineCommand_CanExecute));
        }

        /// <summary>
        /// Keeps APLStmtESH, the main window's per-line list, in step with the document when
        /// history is editable: entry i describes document line i+1, and an AplStmtIndicator of -1
        /// means the line is not tied to any statement in AplStmtColl. The switch applies the mode
        /// chosen by the caller, then the list is padded or trimmed to the line count and the mode
        /// returns to None. Read-only history leaves the list untouched.
        /// </summary>
        public void Document_Changed(object sender, DocumentChangeEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow == null)
                return;

            // In read-only history neither APLStmtESH nor the mode changes here.
            if (aplSessionOptions.ClassicHistoryIsEditable)
            {
                TextDocument td = (TextDocument)sender;
                // The line holding the change's start offset; every case indexes APLStmtESH with
                // its number minus one.
                DocumentLine offsetChangeLine = (td.GetLineByOffset(e.Offset));

                bool isDebugLine = false;
                // Captures the debug mark before the list is edited so the None case can put it
                // back on the line where the change began.
                if (mainWindow.adim.APLStmtESH != null && mainWindow.adim.APLStmtESH.Count > (offsetChangeLine.LineNumber - 1) &&
                    mainWindow.adim.AplStmtColl.Count > 0)
                {
                    isDebugLine = mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtDF.HasFlag(BrideTo.Core.DebugFlags.AplStmtDebugMark);
                }

                // Line at the end of the inserted text; UseAplStmtColl uses the difference to
                // count the new lines.
                DocumentLine offsetChangeLineEnd = (td.GetLineByOffset(e.Offset + e.InsertionLength));

                int numberOfRemovedLines = 0;
                int numberOfInsertedLines = 0;
                switch (AplStmtESHChange)
                {
                    // Generic user edit: the start line loses its statement link, and entries are
                    // removed or inserted to match the number of line breaks removed or inserted.
                    case AplStmtESHChangeType.None:
                        {
                            if (e.RemovalLength > 0)
                            {
                                // Clearing the whole document resets the list to a single blank
                                // entry for the one remaining empty line.
                                if (td.TextLength == 0)
                                {
                                    mainWindow.adim.APLStmtESH = new List<AplStmtESH>() { new AplStmtESH(-1, 0, -1, null, 0) };
                                }
                                else
                                {
                                    if (mainWindow.adim.APLStmtESH != null && mainWindow.adim.APLStmtESH.Count >
                                        (offsetChangeLine.LineNumber - 1))
                                    {
                                        // Edited text no longer matches its statement, so the
                                        // start line is unlinked.
                                        mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtIndicator = -1;

                                        // Counts removed line breaks from the length difference.
                                        // For example, removed text "ab" + NewLine + "cd" +
                                        // NewLine with a two-character NewLine is 8 long, 4
                                        // without breaks, so (8 - 4) / 2 = 2 lines removed.
                                        numberOfRemovedLines = (e.RemovalLength -
                                                                e.RemovedText.Text.Replace(Environment.NewLine, "").Length)
                                                                / Environment.NewLine.Length;
                                        // Each RemoveAt at the same index drops the entry after
                                        // the start line, which is the entry of a line merged into
                                        // it.
                                        for (int i = 0; i < numberOfRemovedLines; i++)
                                        {
                                            mainWindow.adim.APLStmtESH.RemoveAt(offsetChangeLine.LineNumber);
                                        }
                                    }
                                }
                            }

                            if (e.InsertionLength > 0)
                            {
                                if (mainWindow.adim.APLStmtESH != null && mainWindow.adim.APLStmtESH.Count >
                                    (offsetChangeLine.LineNumber - 1))
                                {
                                    mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtIndicator = -1;

                                    // Same count for inserted line breaks; each one produces one
                                    // new document line.
                                    numberOfInsertedLines = (e.InsertionLength -
                                                             e.InsertedText.Text.Replace(Environment.NewLine, "").Length)
                                                            / Environment.NewLine.Length;

                                    // New blank entries go at the start line's index, pushing the
                                    // old entry down; its debug mark is cleared first so the mark
                                    // does not travel down with it.
                                    for (int i = 0; i < numberOfInsertedLines; i++)
                                    {
                                        if (mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtDF.HasFlag(BrideTo.Core.DebugFlags.AplStmtDebugMark))
                                        {
                                            mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtDF &=
                                                ~(DebugFlags.AplStmtDebugMark);
                                        }
                                        mainWindow.adim.APLStmtESH.Insert(offsetChangeLine.LineNumber - 1,
                                            new AplStmtESH(-1, 0, -1, null, 0));
                                    }
                                }
                            }

                            // Restores the captured debug mark on the entry that now sits at the
                            // start line.
                            if (isDebugLine)
                            {
                                mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtDF |= DebugFlags.AplStmtDebugMark;
                            }

                            break;
                        }
                    // Resets the list to two blank entries; the padding step below then fits it to
                    // the real line count.
                    case AplStmtESHChangeType.InitWith2:
                        {
                            mainWindow.adim.APLStmtESH = new List<AplStmtESH>()
                                { new AplStmtESH(-1, 0, -1, null, 0), new AplStmtESH(-1, 0, -1, null, 0) };

                            break;
                        }
                    // Resets the list to a single blank entry before padding.
                    case AplStmtESHChangeType.Init:
                        {
                            mainWindow.adim.APLStmtESH = new List<AplStmtESH>() { new AplStmtESH(-1, 0, -1, null, 0) };

                            break;
                        }
                    // Rebuilds the whole list from the main window's statement collection.
                    case AplStmtESHChangeType.InitWithAplStmtColl:
                        {
                            mainWindow.adim.APLStmtESH = mainWindow.GetListAplStmtCollIndexForAplStmtESH();
                            break;
                        }
                    // Unlinks only the start line from its statement.
                    case AplStmtESHChangeType.InitCurLineAplStmtIndicator:
                        {
                            if (mainWindow.adim?.APLStmtESH.Count > offsetChangeLine.LineNumber - 1)
                            {
                                mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtIndicator = -1;
                            }
                            break;
                        }
                    case AplStmtESHChangeType.AddESH:
                        {
                            // On the first Loaded the list does not exist yet; the padding below creates it.
                            mainWindow.adim.APLStmtESH?.Add(new AplStmtESH(-1, 0, -1, null, 0));
                            break;
                        }
                    // Links the last entry to the newest statement in AplStmtColl, both current
                    // and previous indicators, then appends a blank entry for the line after it.
                    case AplStmtESHChangeType.ForceExecutedMarginGlyph:
                        {
                            if (mainWindow.adim?.APLStmtESH.Count > 0)
                            {
                                mainWindow.adim.APLStmtESH[mainWindow.adim.APLStmtESH.Count - 1].AplStmtIndicator =
                                    mainWindow.aplStmts.AplStmtColl.Count - 1;
                                mainWindow.adim.APLStmtESH[mainWindow.adim.APLStmtESH.Count - 1].AplStmtPrevIndicator =
                                    mainWindow.aplStmts.AplStmtColl.Count - 1;
                            }

                            mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));

                            break;
                        }
                    case AplStmtESHChangeType.InsCurLine:
                        {
                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber)
                            {
                                mainWindow.adim.APLStmtESH.Insert(offsetChangeLine.LineNumber,
                                    new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            break;
                        }
                    // Inserts a blank entry in front of the start line's entry, so the new entry
                    // describes the start line and the old one moves down.
                    case AplStmtESHChangeType.InsPrevLine:
                        {
                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber - 1)
                            {
                                mainWindow.adim.APLStmtESH.Insert(Math.Max(0, offsetChangeLine.LineNumber - 1),
                                    new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            break;
                        }
                    // Restores the start line's link from its saved previous indicator.
                    case AplStmtESHChangeType.SetCurLineAplStmtIndicatorToAplStmtPrevIndicator:
                        {
                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber - 1)
                            {
                                mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtIndicator =
                                    mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1].AplStmtPrevIndicator;
                            }

                            break;
                        }
                    // Overwrites the last entry, not the start line's entry, with a link to
                    // ImportSessionLogAplStmtCollIndex in both indicators.
                    case AplStmtESHChangeType.ImportSessionLog:
                        {
                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber - 1)
                            {
                                mainWindow.adim.APLStmtESH[mainWindow.adim.APLStmtESH.Count - 1] =
                                    new AplStmtESH(ImportSessionLogAplStmtCollIndex, 0, ImportSessionLogAplStmtCollIndex, null, 0);
                            }

                            break;
                        }
                    // Unlinks the start line and inserts a blank entry after it, each only when
                    // its index exists.
                    case AplStmtESHChangeType.InitPrevLineAplStmtIndicatorInsCurLine:
                        {
                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber - 1)
                            {
                                mainWindow.adim.APLStmtESH[Math.Max(0, offsetChangeLine.LineNumber - 1)].AplStmtIndicator = -1;
                            }

                            if (mainWindow.adim.APLStmtESH.Count > offsetChangeLine.LineNumber)
                            {
                                mainWindow.adim.APLStmtESH.Insert(offsetChangeLine.LineNumber,
                                    new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            break;
                        }
                    // Adds entries for the newest statement, one per row. Example: AplStmtColl
                    // holds 10 statements and the last has 3 rows: entries (9,0), (9,1), (9,2) are
                    // built, the first replaces the list's last entry and the other two are
                    // appended.
                    case AplStmtESHChangeType.ExecStmtAddESH:
                        {
                            // The first row replaces the last entry, so at least one entry must
                            // exist.
                            if (mainWindow.adim.APLStmtESH.Count == 0)
                            {
                                mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            ObservableCollection<AplStmt> coll = mainWindow.aplStmts.AplStmtColl;
                            // Row count of the newest statement decides how many entries it gets.
                            int numberOfLines = (int)coll[coll.Count - 1].NumberOfRowsInAplStmt;
                            for (int i = 0; i < numberOfLines; i++)
                            {
                                AplStmtESH aplStmtESH = new AplStmtESH(mainWindow.aplStmts.AplStmtColl.Count - 1,
                                    i, mainWindow.aplStmts.AplStmtColl.Count - 1, null, 0);
                                if (i == 0)
                                {
                                    mainWindow.adim.APLStmtESH[mainWindow.adim.APLStmtESH.Count - 1] = aplStmtESH;
                                }
                                else
                                {
                                    mainWindow.adim.APLStmtESH.Add(aplStmtESH);
                                }
                            }

                            //if last array elem is a new line, add a new APLStmtESR element
                            //NOTE: this is used when executing a statement with a trailing new line (from Debugger - OnStmtAddedCallback())
                            if (e.InsertionLength >= Environment.NewLine.Length && Environment.NewLine ==
                                e.InsertedText.Text.Substring(Math.Max(0, e.InsertionLength - 1 - Environment.NewLine.Length),
                                    Environment.NewLine.Length))
                            {
                                mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            break;
                        }
                    // Links the inserted lines to the newest statements. When the change stays on
                    // one line, that line is tied to the last statement.
                    case AplStmtESHChangeType.UseAplStmtColl:
                        {
                            // A first entry must exist before the start line's entry can be
                            // replaced.
                            if (mainWindow.adim.APLStmtESH.Count == 0)
                            {
                                mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));
                            }

                            int deltaAPLLines = (int)(offsetChangeLineEnd.LineNumber - offsetChangeLine.LineNumber);

                            if (deltaAPLLines == 0)
                            {
                                mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1] = new AplStmtESH(mainWindow.aplStmts.AplStmtColl.Count - 1, 0, mainWindow.aplStmts.AplStmtColl.Count - 1, null, 0);
                            }
                            else
                            {
                                for (int i = 0; i < deltaAPLLines; i++)
                                {
                                    AplStmtESH aplStmtESH = new AplStmtESH(mainWindow.aplStmts.AplStmtColl.Count - (deltaAPLLines-i), 0, mainWindow.aplStmts.AplStmtColl.Count - (deltaAPLLines-i), null, 0);
                                    if (i == 0)
                                    {
                                        mainWindow.adim.APLStmtESH[offsetChangeLine.LineNumber - 1] = aplStmtESH;
                                    }
                                    else
                                    {
                                        mainWindow.adim.APLStmtESH.Add(aplStmtESH);
                                    }
                                }

                                //if last array elem is a new line, add a new APLStmtESR element
                                //NOTE: this is used when executing a statement with a trailing new line (from Debugger - OnStmtAddedCallback())
                                if (e.InsertedText.GetText(e.InsertionLength - Environment.NewLine.Length,Environment.NewLine.Length) == Environment.NewLine)
                                {
                                    // A trailing line break leaves an empty last line, which gets
                                    // its own blank entry.
                                    mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));
                                }
                            }

                            break;
                        }
                }

                // Any case that left the list null, such as AddESH before the list exists, gets
                // one blank entry here.
                if (mainWindow.adim.APLStmtESH == null)
                    mainWindow.adim.APLStmtESH = new List<AplStmtESH>() { new AplStmtESH(-1, 0, -1, null, 0) };
                // Fits the list to the document. Example: 7 entries for 5 lines drops the last 2;
                // 3 entries for 5 lines appends 2 blank ones.
                if (mainWindow.adim.APLStmtESH.Count > td.LineCount)
                {
                    int surplusCount = mainWindow.adim.APLStmtESH.Count - td.LineCount;
                    for (int i = 0; i < surplusCount; i++)
                    {
                        mainWindow.adim.APLStmtESH.RemoveAt(mainWindow.adim.APLStmtESH.Count - 1);
                    }
                }
                else
                {
                    int missingCount = td.LineCount - mainWindow.adim.APLStmtESH.Count;
                    for (int i = 0; i < missingCount; i++)
                    {
                        mainWindow.adim.APLStmtESH.Add(new AplStmtESH(-1, 0, -1, null, 0));
                    }
                }

                // The mode covers one change only; later edits fall back to generic bookkeeping
                // unless a caller sets it again.
                AplStmtESHChange = AplStmtESHChangeType.None;
            }
        }

        /// <summary>
        /// Forwards caret moves to the main window, which keeps its own caret-dependent state.
        /// </summary>
        private void Caret_PositionChanged(object sender, EventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow != null)
                mainWindow.Caret_PositionChanged(sender, e);
        }

        private void UCDocStyleSessionHistory_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Records this editor's text area as the most recently focused one, so main-window actions
        /// can target it.
        /// </summary>
        private void TextArea_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.UpdateMostRecentKbdFocusedTextArea(sender as TextArea);
        }

        /// <summary>
        /// Colorizer callback for one document line: linenumber is 1-based, and the offset and
        /// endoffset bounds with the line text come from the colorizer. It picks syntax nodes for
        /// the line and paints each node's span with the color for its type. When ColorInSession is
        /// off nothing is painted.
        /// </summary>
        public void SyntaxHighlightAplExpr(int linenumber, int offset, int endoffset, string text)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow == null)
                return;

            if (APLColorSet.ColorInSession)
            {
                try
                {
                    // Node positions are shifted right by secondOffset, and a leading block
                    // comment gets that shift added back; both are reset when the line is parsed
                    // directly.
                    int secondOffset = 6;
                    bool isBlockComment = true;
                    AplColorSpec colorspec = new AplColorSpec();

                    // Syntax colors apply to read-only history always, and to editable history
                    // only when ClassicHistorySyntaxColorWhenEditable is on; otherwise the else
                    // branch paints the whole line in one plain color.
                    if ((aplSessionOptions.ClassicHistoryIsEditable && aplSessionOptions.ClassicHistorySyntaxColorWhenEditable) || !aplSessionOptions.ClassicHistoryIsEditable)
                    {
                        SynNodes synNodes = null;
                        int SynNodesLineOffset = 0;

                        // Read-only history takes prepared nodes from APLLineSynNodesColl by line;
                        // lines past its end are left unpainted.
                        if (!aplSessionOptions.ClassicHistoryIsEditable)
                        {
                            if (0 <= (linenumber - 1) && APLLineSynNodesColl.Count > (linenumber - 1))
                            {
                                synNodes = APLLineSynNodesColl[linenumber - 1].SynNodesLine;
                                SynNodesLineOffset = APLLineSynNodesColl[linenumber - 1].SynNodesLineOffset;
                            }
                        }
                        else
                        {
                            // Editable history uses APLStmtESH: a line linked to a statement takes
                            // that statement's partitioned nodes for its row,
                            // AplStmtMultiLineIndex.
                            if (0 <= (linenumber - 1) && mainWindow.adim.APLStmtESH != null && mainWindow.adim.APLStmtESH.Count > (linenumber - 1))
                            {
                                if (mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtIndicator != -1 &&
                                    mainWindow.aplStmts.AplStmtColl.Count > mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtIndicator)
                                {
                                    isBlockComment = true;
                                    secondOffset = 6;
                                    synNodes = mainWindow.aplStmts.AplStmtColl[mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtIndicator].AplSynNodesPartitioned[mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtMultiLineIndex].SynNodesLine;
                                    SynNodesLineOffset = mainWindow.aplStmts.AplStmtColl[mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtIndicator].AplSynNodesPartitioned[mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtMultiLineIndex].SynNodesLineOffset;
                                }
                                else    //parse without RightSep as a block syn
                                {
                                    // An unlinked line is parsed on the spot as a statement,
                                    // without the position shift, and the nodes are stored on its
                                    // APLStmtESH entry.
                                    isBlockComment = false;
                                    secondOffset = 0;

                                    ISynContext synContext = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this)?.synContext;
                                    if (synContext != null)
                                    {
                                        synNodes = synContext.Parse(text, false, 0, SynType.Statement);

                                        SynNodesLineOffset = 0;

                                        mainWindow.adim.APLStmtESH[linenumber - 1].AplStmtLineSynNodes = synNodes;
                                    }
                                }
                            }
                        }

                        // A null node list, for example when no parser is available, leaves the
                        // line unpainted.
                        if (synNodes != null)
                        {
                            foreach (SynNode sn in (List<SynNode>)synNodes)
                            {
                                SynType type = sn.Type;

                                //clg and variable are considered comments
                                if (type == SynType.ClgVar)
                                {
                                    // A ClgVar node switches off the shift and the block-comment
                                    // widening for itself and every following node on the line.
                                    secondOffset = 0;
                                    isBlockComment = false;
                                }

                                // Nodes flagged with an error take the error color instead of
                                // their own type's color.
                                if (sn.HasError)
                                    type = SynType.Error;

                                // Converts a node position to a document offset. Example: line
                                // offset 100, secondOffset 6, node Position 10, SynNodesLineOffset
                                // 0 gives 116.
                                int pos = sn.Position + offset + secondOffset - SynNodesLineOffset;
                                int len = sn.Length;

                                // Only the first node can be treated as a block comment; the flag
                                // is cleared after it.
                                if (isBlockComment)
                                {
                                    isBlockComment = false;

                                    //this should be a block comment occupying the entire line
                                    if (type == SynType.Comment)
                                    {
                                        // A leading comment is widened back to the line start:
                                        // position 116 with length 4 becomes 110 with length 10.
                                        pos -= secondOffset;
                                        len += secondOffset;
                                    }
                                }

                                // LeftAssign nodes are not painted and keep the editor's default
                                // colors.
                                if (sn.Type != SynType.LeftAssign)
                                {
                                    colorspec =
                                        APLColorSet.GetAplColorSpecFromSynType(type);

                                    AplDocColorizerTransformer.ChangeLinePart(
                                        pos, // startOffset
                                        pos + len, // endOffset
                                        colorspec.ColorForeground,
                                        colorspec.ColorBackground
                                    );
                                }
                            }
                        }
                    }
                    else
                    {
                        // Editable history without syntax coloring paints the whole line with the
                        // no-color set's QFn spec.
                        colorspec = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromSynType(SynType.QFn);

                        AplDocColorizerTransformer.ChangeLinePart(
                            offset, // startOffset
                            endoffset, // endOffset
                            colorspec.ColorForeground,
                            colorspec.ColorBackground
                        );
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Colorizer callback that sets or clears the error mark on statement lineNumber - 1 in
        /// AplStmtColl; the index comes from the statement collection, not from APLStmtESH, and
        /// numbers past the collection's end are ignored.
        /// </summary>
        private void ToggleErrorFlag(int lineNumber, bool error)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow == null)
                return;

            if (mainWindow.aplStmts.AplStmtColl != null && lineNumber <= mainWindow.aplStmts.AplStmtColl.Count)
            {
                if (error)
                {
                    mainWindow.aplStmts.AplStmtColl[lineNumber - 1].DebugImageFlags |= DebugFlags.AplStmtErrorMark;
                }
                else
                {
                    mainWindow.aplStmts.AplStmtColl[lineNumber - 1].DebugImageFlags &= ~DebugFlags.AplStmtErrorMark;
                }
            }
        }

        /// <summary>
        /// Gives APL user tool shortcuts first claim on a key. In editable history Ctrl+Space and
        /// Ctrl with the OemQuestion key insert a space or the APL comment symbol, and the same
        /// keys with Alt delete it. Any key closes an open value tip.
        /// </summary>
        private void ucDocStyleSessionHistory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow != null)
            {
                //Execute APL User Tool?
                e.Handled = mainWindow.ExecuteAplUserToolUponShortCut(sender, e);
                // A key consumed by a user tool gets no further handling here.
                if (e.Handled)
                {
                    return;
                }

                if (aplSessionOptions.ClassicHistoryIsEditable)
                {
                    // Shift must be up; with Alt the string is deleted instead of inserted, and
                    // Handled follows the helper's result.
                    if (e.Key == Key.Space && (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0 && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == 0)
                    {
                        TextEditor te = e.Source as TextEditor;
                        if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != 0)
                            e.Handled = AvalonEditTools.DeleteStringFromTextEditor(ref te, " ", true, true, true, true);
                        else
                            e.Handled = AvalonEditTools.InsertStringIntoTextEditor(ref te, " ", true, true, true, true, false);
                    }
                    else if (e.Key == Key.OemQuestion && (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0 && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == 0)
                    {
                        // Same pattern as the space case, with the APL comment symbol.
                        TextEditor te = e.Source as TextEditor;
                        if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != 0)
                            e.Handled = AvalonEditTools.DeleteStringFromTextEditor(ref te, "⍝", true, true, true, true);
                        else
                            e.Handled = AvalonEditTools.InsertStringIntoTextEditor(ref te, "⍝", true, true, true, true, false);
                    }
                }
            }

            // Escape only closes the tip and is consumed; other keys close it and still reach the
            // editor.
            if (popupValueTip.IsOpen)
            {
                popupValueTip.IsOpen = false;
                if (e.Key == Key.Escape)
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Shows a value tip for the text under the mouse. The handler removes itself so a single
        /// hover shows at most one tip; APLTextEditor_PreviewMouseHoverStopped closes the tip and
        /// reattaches it.
        /// </summary>
        private void APLTextEditor_PreviewMouseHover(object sender, MouseEventArgs e)
        {
            APLTextEditor.PreviewMouseHover -= APLTextEditor_PreviewMouseHover;
            TextEditor te = e.Source as TextEditor;
            if (te != null)
            {
                TextView myTextView = e.OriginalSource as TextView;
                if (myTextView != null)
                {
                    // Adding the scroll offset turns the mouse point into document coordinates,
                    // which the line lookups expect.
                    Point pos = Mouse.GetPosition(myTextView) + myTextView.ScrollOffset;
                    double yPos = pos.Y;
                    DocumentLine line = myTextView.GetDocumentLineByVisualTop(yPos);
                    string lineTxt = te.Document.GetText(line);
                    if (!string.IsNullOrWhiteSpace(lineTxt))
                    {
                        VisualLine visualLine = myTextView.GetVisualLineFromVisualTop(yPos);
                        
                        if (visualLine != null)
                        {
                            var visualPos = visualLine.GetTextViewPositionFloor(pos, true);

                            var pushTextViewPosition = visualLine.GetTextViewPosition(pos, true);

                            int visCol = visualPos.VisualColumn;
                            // The tip is asked for only when the pointer's visual column lies
                            // within the line's text, not past its end.
                            if (visCol <= lineTxt.Length - 1)
                            {
                                int selInstance = 0;
                                // Uses the main window's selected SI level when there is one, else
                                // level 0.
                                MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
                                if (mainWindow != null)
                                    selInstance = mainWindow.SelectedSILevel;
                                // ValueTip takes the line text, the column under the mouse and the
                                // SI level; a null result means no tip.
                                string valueTxtOut = APLISessToApl.ValueTip(lineTxt, visCol, selInstance, 1000);

                                if (valueTxtOut != null)
                                {
                                    // The result must contain at least one CRLF; the popup shows
                                    // the parts before and after the first one on its two lines.
                                    string[] lines = valueTxtOut.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                    runValueTipLine0.Text = lines[0];
                                    runValueTipLine1.Text = lines[1];

                                    popupValueTip.PlacementTarget = this;
                                    popupValueTip.IsOpen = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the tip and reattaches the hover handler removed in
        /// APLTextEditor_PreviewMouseHover.
        /// </summary>
        private void APLTextEditor_PreviewMouseHoverStopped(object sender, MouseEventArgs e)
        {
            popupValueTip.IsOpen = false;
            APLTextEditor.PreviewMouseHover += APLTextEditor_PreviewMouseHover;
        }

        /// <summary>
        /// Moves the caret to the clicked point on right-button release, so context actions apply
        /// there; Handled follows MoveCaretToMousePosition's result.
        /// </summary>
        private void APLTextEditor_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextEditor te = sender as TextEditor;
            if (te != null)
            {
                e.Handled = MainWindow.MoveCaretToMousePosition(te);
            }
        }

        /// <summary>
        /// Each mouse button opens the object named at the caret only if its own option is on; the
        /// event is handled only when the open returns true, and a missing main window leaves it
        /// unhandled.
        /// </summary>
        private void APLTextEditor_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret)
                e.Handled = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(this.APLTextEditor.TextArea) == true;
            if (e.ChangedButton == MouseButton.Right && aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret)
                e.Handled = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(this.APLTextEditor.TextArea) == true;
        }

        //OnPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is given.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Hands the mini find/replace panel everything it needs to work on this editor under the
        /// key "History". Called on every Loaded and whenever keyboard focus enters while the panel
        /// is visible, so the panel always targets the current window and options.
        /// </summary>
        private void UpdateUcMiniFindRepl()
        {
            ucMiniFindRepl_DocStyleHist.mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            ucMiniFindRepl_DocStyleHist.ProductName = MainWindow.ProductName;
            ucMiniFindRepl_DocStyleHist.APLColorSet = APLColorSet;
            ucMiniFindRepl_DocStyleHist.aplSessionOptions = aplSessionOptions;
            ucMiniFindRepl_DocStyleHist.userControlSource = this;
            ucMiniFindRepl_DocStyleHist.TextEditorKVP =
                new KeyValuePair<TextEditor, string>(APLTextEditor, "History");
            ucMiniFindRepl_DocStyleHist.aplFindOptions = aplFindOptions;
            // The find options object is pointed at this editor, so it retargets each time this
            // control refreshes the panel.
            ucMiniFindRepl_DocStyleHist.aplFindOptions.FindTextEditor =
                ucMiniFindRepl_DocStyleHist.TextEditorKVP;

            // Read-only history hides and collapses the replace section, matching
            // UCReplaceCommand_CanExecute.
            if (!aplSessionOptions.ClassicHistoryIsEditable)
            {
                ucMiniFindRepl_DocStyleHist.expanderReplace.IsExpanded = false;
                ucMiniFindRepl_DocStyleHist.expanderReplace.Visibility = Visibility.Collapsed;
            }
            else
            {
                ucMiniFindRepl_DocStyleHist.expanderReplace.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Refreshes the panel only when focus arrives inside this control and the panel is
        /// visible, not when focus leaves.
        /// </summary>
        private void ucDocStyleSessionHistory_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UCDocStyleSessionHistory temp = sender as UCDocStyleSessionHistory;
            if (temp != null && temp.IsKeyboardFocusWithin && ucMiniFindRepl_DocStyleHist.Visibility == Visibility.Visible)
            {
                UpdateUcMiniFindRepl();
            }
        }

        #region UCFind Command

        /// <summary>
        /// Ctrl+F: opens find in the first UcMiniFindRepl found below this control in the visual
        /// tree.
        /// </summary>
        public static RoutedCommand UCFindCommand
        {
            get { return _ucFindCommand; }
        }

        private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The panel is searched in the visual tree at run time; nothing happens if none is
            // found.
            UcMiniFindRepl ucMiniFindRepl = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(this);
            if (ucMiniFindRepl != null)
                ucMiniFindRepl.FindCmd(null, false);
        }

        #endregion UCFind Command

        #region UCReplace Command

        public static RoutedCommand UCReplaceCommand
        {
            get { return _ucReplaceCommand; }
        }

        /// <summary>
        /// Replace is offered only while the classic history is editable.
        /// </summary>
        private void UCReplaceCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = aplSessionOptions.ClassicHistoryIsEditable;
        }

        // Output Execute code to execute
        private void UCReplaceCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UcMiniFindRepl ucMiniFindRepl = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(this);
            if (ucMiniFindRepl != null)
                ucMiniFindRepl.ReplaceCmd(null);
        }

        #endregion UCReplace Command

        #region UCFindNext Command

        /// <summary>
        /// F3: next match through the named panel.
        /// </summary>
        public static RoutedCommand UCFindNextCommand
        {
            get { return _ucFindNextCommand; }
        }

        private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ucMiniFindRepl_DocStyleHist.FindNextCmd(null);
        }

        #endregion UCFindNext Command

        #region UCFindPrevious Command

        /// <summary>
        /// Shift+F3: previous match through the named panel.
        /// </summary>
        public static RoutedCommand UCFindPreviousCommand
        {
            get { return _ucFindPreviousCommand; }
        }

        private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ucMiniFindRepl_DocStyleHist.FindPrevCmd();
        }

        #endregion UCFindPrevious Command

        #region UCFindTokenUnderCursor Command

        /// <summary>
        /// Ctrl+F3: finds the next occurrence of the token under the caret.
        /// </summary>
        public static RoutedCommand UCFindTokenUnderCursorCommand
        {
            get { return _ucFindTokenUnderCursorCommand; }
        }

        private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow != null)
            {
                // The panel gets the main window's apl before the token search; true searches
                // forward and false, in the prior-token command, backward.
                ucMiniFindRepl_DocStyleHist.apl = mainWindow.apl;
                ucMiniFindRepl_DocStyleHist.FindNextTokenCmd(true);
            }
        }

        #endregion UCFindTokenUnderCursor Command

        #region UCFindTokenPriorUnderCursor Command

        /// <summary>
        /// Ctrl+Shift+F3: finds the previous occurrence of the token under the caret.
        /// </summary>
        public static RoutedCommand UCFindPriorTokenUnderCursorCommand
        {
            get { return _ucFindPriorTokenUnderCursorCommand; }
        }

        private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // Output Execute code to execute
        private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow != null)
            {
                ucMiniFindRepl_DocStyleHist.apl = mainWindow.apl;
                ucMiniFindRepl_DocStyleHist.FindNextTokenCmd(false);
            }
        }

        #endregion UCFindTokenPriorUnderCursor Command

        #region StepToNextLine Command

        /// <summary>
        /// Backing fields for the routed commands, each carrying its default key gesture:
        /// Shift+F10, Ctrl+F, Ctrl+H, F3, Shift+F3, Ctrl+F3 and Ctrl+Shift+F3.
        /// </summary>
        private static RoutedCommand _stepToNextLineCommand = new RoutedCommand("StepToNextLineCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.F10, ModifierKeys.Shift) }));

        #endregion StepToNextLine Command

        #region UCFind Command

        private static RoutedCommand _ucFindCommand = new RoutedCommand("UCFindCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.F, ModifierKeys.Control) }));

        #endregion UCFind Command

        #region UCReplace Command

        /// <summary>
        /// The replace command's internal name is spelled "UCRreplaceCommand"; code that looks
        /// commands up by name must use that exact string.
        /// </summary>
        private static RoutedCommand _ucReplaceCommand = new RoutedCommand("UCRreplaceCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.H, ModifierKeys.Control) }));

        #endregion UCReplace Command

        #region UCFindNext Command

        private static RoutedCommand _ucFindNextCommand = new RoutedCommand("UCFindNextCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.F3) }));

        #endregion UCFindNext Command

        #region UCFindPrevious Command

        private static RoutedCommand _ucFindPreviousCommand = new RoutedCommand("UCFindPreviousCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.F3, ModifierKeys.Shift) }));

        #endregion UCFindPrevious Command

        #region UCFindTokenUnderCursor Command

        private static RoutedCommand _ucFindTokenUnderCursorCommand = new RoutedCommand("UCFindTokenUnderCursorCommand", typeof(UCDocStyleSessionHistory),
            inputGestures: new InputGestureCollection(
                new KeyGesture[] { new KeyGesture(Key.F3, ModifierKeys.Control) }));

        #endregion UCFindTokenUnderCursor Command

        #region UCFindPriorTokenUnderCursor Command

        private static RoutedCommand _ucFindPriorTokenUnderCursorCommand =
            new RoutedCommand("UCFindPriorTokenUnderCursorCommand", typeof(UCDocStyleSessionHistory),
                inputGestures: new InputGestureCollection(
                    new KeyGesture[] { new KeyGesture(Key.F3, ModifierKeys.Control | ModifierKeys.Shift) }));

        #endregion UCFindPriorTokenUnderCursor Command
    }
}
