/*
 * Hosts an AvalonEdit editor as the APL session command line and connects it to the syntax parser,
 * the interpreter link and the main window. Each text change reparses the whole text through
 * APLSynContext, splits the nodes by line into APLSynNodesPartitioned, and turns folding and
 * keyword navigation on or off depending on whether an End node is present. The colorizer
 * installed by the Loaded handler then calls SyntaxHighlightAplExpr for each visual line to paint
 * tokens from those partitions. Dependency properties carry options, colours, border and width
 * into the editor, and most of their CLR setters also raise a matching event. The preview key
 * handler maps keys to APL glyphs, while routed commands with chord and function-key gestures
 * handle outlining, control-structure navigation, glyph matching, find/replace and debugger
 * stepping, most of them forwarded to the main window.
 */
namespace AlbeTix.APL64WpfSession;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using BrideTo.Core;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Rendering;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDialogs;
using AlbeTix.AplKeyboardTools;
using AlbeTix.MultiKeyGesture;
using AlbeTix.WpfVisualTreeTools;

public partial class UCAeSessionCommandLine : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// InitializeComponent builds the XAML tree, including textEditorAPL, spLayoutRoot, the
    /// value-tip popup and the find bar. The editor's options, colours, colorizer and command
    /// bindings are set later, in the Loaded handler, so none of them are in place when the
    /// constructor returns.
    /// </summary>
    public UCAeSessionCommandLine()
    {
        InitializeComponent();
    }

    #region INotifyPropertyChanged

    /// <summary>
    /// Holds one entry per command-line line, rebuilt by TextEditorAPL_OnTextChanged and read by
    /// SyntaxHighlightAplExpr at index linenumber - 1. It is null when the text is empty or when no
    /// parse result was available, and the highlighter treats null as nothing to colour.
    /// </summary>
    private ObservableCollection<AplLineSynNodes> _APLSynNodesPartitioned;
    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the same list is assigned
    /// again, because it does not compare the old and new values.
    /// </summary>
    public ObservableCollection<AplLineSynNodes> APLSynNodesPartitioned
    {
        get => _APLSynNodesPartitioned;
        set
        {
            _APLSynNodesPartitioned = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Wraps the XAML-generated textEditorAPL field. Assigning here replaces that field, so later
    /// work by the border, background and option callbacks and by every command handler goes to the
    /// new editor.
    /// </summary>
    public TextEditor APLTextEditor
    {
        get => textEditorAPL;
        set
        {
            textEditorAPL = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Has no backing field and reads and writes the editor document directly. Setting it changes
    /// the document, so TextEditorAPL_OnTextChanged reparses the new text unless its one-shot
    /// suppress flag is set at that moment.
    /// </summary>
    public string APLText
    {
        get => APLTextEditor.Text;
        set
        {
            APLTextEditor.Text = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Holds debug-image bits. ToggleErrorFlag is the only code here that changes it, and it sets
    /// or clears MainWindowHadError while leaving every other bit as it was. Each assignment raises
    /// PropertyChanged, even if the flags did not change.
    /// </summary>
    private BrideTo.Core.DebugFlags _APLDebugImageFlags;
    public BrideTo.Core.DebugFlags APLDebugImageFlags
    {
        get => _APLDebugImageFlags;
        set
        {
            _APLDebugImageFlags = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Created in the Loaded handler and added as the text view's single line transformer.
    /// SyntaxHighlightAplExpr paints through its ChangeLinePart, so highlighting needs this to be
    /// set first. The Loaded handler installs it before it clears the initial text for that reason.
    /// </summary>
    private AplDocumentColorizerTransformer _AplDocColorizerTransformer;
    public AplDocumentColorizerTransformer AplDocColorizerTransformer
    {
        get => _AplDocColorizerTransformer;
        set
        {
            _AplDocColorizerTransformer = value;
            this.OnPropertyChanged();
        }
    }

    public BrideTo.Core.SynLines FnSynLines { get; set; }

    /// <summary>
    /// This field is null whenever the last parse held no End node or the text was empty, and
    /// HasRegion reads it to enable the outlining commands. In this class,
    /// TextEditorAPL_OnTextChanged is the only code that installs or uninstalls it.
    /// </summary>
    public FoldingManager foldingManager;
    /// <summary>
    /// In this class this is created and cleared together with foldingManager, so UpdateOutlining
    /// can use both without extra checks once HasRegion is true.
    /// </summary>
    public AplFoldingStrategy foldingStrategy;

    #endregion

    #region Attached Properties

    /// <summary>
    /// The default AplSessionOptions instance in the metadata is shared by every instance that has
    /// no value set.
    /// </summary>
    public static readonly DependencyProperty aplSessionOptionsProperty =
        DependencyProperty.Register("aplSessionOptions",
            typeof(AplSessionOptions), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(new AplSessionOptions()));

    /// <summary>
    /// Tooltip behaviour is attached only through this CLR setter. Values applied by a binding or
    /// style bypass it.
    /// </summary>
    public AplSessionOptions aplSessionOptions
    {
        get => (AplSessionOptions)this.GetValue(aplSessionOptionsProperty);
        set
        {
            this.SetValue(aplSessionOptionsProperty, value);
            // Initialize the tooltip behavior the once we get the aplSessionOptions.
            ToolTipBehavior.SetToolTipBehavior(this, value);
        }
    }

    /// <summary>
    /// As with the session options, the default AplEditorOptions instance in the metadata is shared
    /// by every control that has no local value. The preview key handler reads the tab settings
    /// here, and the double-click handler reads its two open-object switches.
    /// </summary>
    public static readonly DependencyProperty aplEditorOptionsProperty =
        DependencyProperty.Register("aplEditorOptions",
            typeof(AplEditorOptions), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(new AplEditorOptions()));

    public AplEditorOptions aplEditorOptions
    {
        get => (AplEditorOptions)this.GetValue(aplEditorOptionsProperty);
        set => this.SetValue(aplEditorOptionsProperty, value);
    }

    /// <summary>
    /// UpdateUcMiniFindRepl gives this same instance to the find bar and writes its FindTextEditor.
    /// The object is therefore changed and not only read. Any control that shares the default
    /// instance also shares the editor it points at.
    /// </summary>
    public static readonly DependencyProperty aplFindOptionsProperty =
        DependencyProperty.Register("aplFindOptions",
            typeof(AplFindOptions), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(new AplFindOptions()));

    public AplFindOptions aplFindOptions
    {
        get => (AplFindOptions)this.GetValue(aplFindOptionsProperty);
        set => this.SetValue(aplFindOptionsProperty, value);
    }

    /// <summary>
    /// Registered without a change callback, so the palette colours reach the editor only through
    /// the CLR setter below and through the Loaded handler. A value that arrives by binding or
    /// style is stored, but neither path applies it.
    /// </summary>
    public static readonly DependencyProperty APLColorSetProperty =
        DependencyProperty.Register("APLColorSet",
            typeof(AplColorSet), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(new AplColorSet()));

    /// <summary>
    /// Applies the editor background and selection colours from either the colour set or its
    /// no-colour variant. The same logic runs in OnLoaded for the initial value.
    /// </summary>
    public AplColorSet APLColorSet
    {
        get => (AplColorSet)this.GetValue(APLColorSetProperty);
        set
        {
            this.SetValue(APLColorSetProperty, value);
            // ColorInCommandLine chooses the palette: the set itself when true, or the set from
            // GetAPLNoColorColorSet when false. In both cases the selection brush takes the
            // selection spec's background and the selected text takes the same spec's foreground,
            // so both come from one entry.
            if (APLColorSet.ColorInCommandLine)
            {
                textEditorAPL.Background = APLColorSet
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.BackgroundColor)
                    .ColorBackground;
                textEditorAPL.TextArea.SelectionBrush = APLColorSet
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor)
                    .ColorBackground;
                textEditorAPL.TextArea.SelectionForeground = APLColorSet
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor)
                    .ColorForeground;
            }
            else
            {
                textEditorAPL.Background = APLColorSet.GetAPLNoColorColorSet()
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.BackgroundColor)
                    .ColorBackground;
                textEditorAPL.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet()
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor)
                    .ColorBackground;
                textEditorAPL.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet()
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor)
                    .ColorForeground;
            }
        }
    }

    /// <summary>
    /// Defaults to null. Until a context is assigned, text changes produce no parse nodes, no
    /// partitions, no folding and no keyword navigation, because TextEditorAPL_OnTextChanged checks
    /// this value before each of those steps.
    /// </summary>
    public static readonly DependencyProperty APLSynContextProperty =
        DependencyProperty.Register("APLSynContext",
            typeof(SynContext), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(null, OnAPLSynContextChanged));

    public SynContext APLSynContext
    {
        get => (SynContext)this.GetValue(APLSynContextProperty);
        set
        {
            this.SetValue(APLSynContextProperty, value);
            APLSynContextChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLSynContext)));
        }
    }

    /// <summary>
    /// Re-enters through the CLR setter so that APLSynContextChanged also fires for values set by
    /// binding. SetValue with the same value does not raise this callback again.
    /// </summary>
    private static void OnAPLSynContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.APLSynContext = (SynContext)e.NewValue;
        }
    }

    /// <summary>
    /// The CLR setter raises this event, and the change callback calls that setter. A direct
    /// assignment therefore raises it twice: once from the nested setter call inside the callback,
    /// where SetValue with the same value does not recurse further, and once when the outer setter
    /// resumes.
    /// </summary>
    public event APLSynContextChangedEH APLSynContextChanged;

    /// <summary>
    /// Defaults to a white brush. The callback copies each effective change to the editor's
    /// BorderBrush, including changes that come from a binding. APLBorderBrushChanged, however, is
    /// raised only by the CLR setter.
    /// </summary>
    public static readonly DependencyProperty APLBorderBrushProperty =
        DependencyProperty.Register("APLBorderBrush",
            typeof(Brush), typeof(UCAeSessionCommandLine),
            new FrameworkPropertyMetadata(Brushes.White, OnAPLBorderBrushChanged));

    public Brush APLBorderBrush
    {
        get => (Brush)this.GetValue(APLBorderBrushProperty);
        set
        {
            this.SetValue(APLBorderBrushProperty, value);
            APLBorderBrushChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLBorderBrush)));
        }
    }

    /// <summary>
    /// This writes to the hosted editor's border, not to the control's own Border properties, so
    /// the visible edge belongs to the text editor.
    /// </summary>
    private static void OnAPLBorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.APLTextEditor.BorderBrush = (Brush)e.NewValue;
        }
    }

    public event APLBorderBrushChangedEH APLBorderBrushChanged;

    /// <summary>
    /// Defaults to zero on every side, so the editor shows no border until a thickness is set. The
    /// callback copies each change to the editor's BorderThickness, as the brush callback does for
    /// the colour.
    /// </summary>
    public static readonly DependencyProperty APLBorderThicknessProperty =
        DependencyProperty.Register("APLBorderThickness",
            typeof(Thickness), typeof(UCAeSessionCommandLine),
            new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 0), OnAPLBorderThicknessChanged));

    public Thickness APLBorderThickness
    {
        get => (Thickness)this.GetValue(APLBorderThicknessProperty);
        set
        {
            this.SetValue(APLBorderThicknessProperty, value);
            APLBorderThicknessChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLBorderThickness)));
        }
    }

    private static void OnAPLBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.APLTextEditor.BorderThickness = (Thickness)e.NewValue;
        }
    }

    public event APLBorderThicknessChangedEH APLBorderThicknessChanged;

    /// <summary>
    /// Defaults to 100. The callback writes the value to the control's own Width, not to the
    /// editor's, so layout sizes the whole control, find bar included, from this value.
    /// </summary>
    public static readonly DependencyProperty APLWidthProperty =
        DependencyProperty.Register("APLWidth",
            typeof(double), typeof(UCAeSessionCommandLine),
            new FrameworkPropertyMetadata(100.0, OnAPLWidthChanged));

    public double APLWidth
    {
        get => (double)this.GetValue(APLWidthProperty);
        set
        {
            this.SetValue(APLWidthProperty, value);
            // trigger the change in the width property
            APLWidthChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLWidth)));
        }
    }

    private static void OnAPLWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.Width = (double)e.NewValue;
        }
    }

    public event APLWidthChangedEH APLWidthChanged;

    /// <summary>
    /// Defaults to white. Both this callback and the APLColorSet paths write
    /// textEditorAPL.Background, so the last one to run wins. For example, the Loaded handler
    /// replaces a background set here earlier with the palette background.
    /// </summary>
    public static readonly DependencyProperty APLBackgroundBrushProperty =
        DependencyProperty.Register("APLackGroundBrush",
            typeof(Brush), typeof(UCAeSessionCommandLine),
            new FrameworkPropertyMetadata(Brushes.White, OnAPLBackgroundBrushChanged));

    public Brush APLBackgroundBrush
    {
        get => (Brush)this.GetValue(APLBackgroundBrushProperty);
        set
        {
            this.SetValue(APLBackgroundBrushProperty, value);
            this.APLBackgroundBrushChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLBackgroundBrush)));
        }
    }

    /// <summary>
    /// Unlike the other callbacks, this one casts d without a type test. The property is registered
    /// with this control as its owner type.
    /// </summary>
    private static void OnAPLBackgroundBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((UCAeSessionCommandLine)d).APLTextEditor.Background = (Brush)e.NewValue;
    }

    public event APLBackgroundBrushChangedEH APLBackgroundBrushChanged;

    /// <summary>
    /// Holds the link to the interpreter. BreakCommand_Executed and the value-tip handler call
    /// members on it directly, so it must be assigned before a break key or a hover can reach those
    /// handlers.
    /// </summary>
    public static readonly DependencyProperty APLISessToAplProperty =
        DependencyProperty.Register("APLISessToApl",
            typeof(ISessToApl), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(null, OnAPLISessToAplChanged));

    public ISessToApl APLISessToApl
    {
        get => (ISessToApl)this.GetValue(APLISessToAplProperty);
        set
        {
            this.SetValue(APLISessToAplProperty, value);
            APLISessToAplChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(APLISessToApl)));
        }
    }

    private static void OnAPLISessToAplChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.APLISessToApl = (ISessToApl)e.NewValue;
        }
    }

    /// <summary>
    /// Raised the same way as APLSynContextChanged. The change callback re-enters the CLR setter,
    /// so a direct assignment raises it from both the nested and the outer setter call.
    /// </summary>
    public event APLISessToAplChangedEH APLISessToAplChanged;

    /// <summary>
    /// Defaults to false. The Loaded handler copies the current value into the editor's
    /// CutCopyWholeLine once, and later changes go through the callback below.
    /// </summary>
    public static readonly DependencyProperty CopyCutUnselectedCurrentTextProperty =
        DependencyProperty.Register("CopyCutUnselectedCurrentText",
            typeof(bool), typeof(UCAeSessionCommandLine),
            new PropertyMetadata(false, OnCopyCutUnselectedCurrentTextChanged));

    /// <summary>
    /// The change callback applies CutCopyWholeLine whether or not anyone subscribes to the event.
    /// </summary>
    public bool CopyCutUnselectedCurrentText
    {
        get => (bool)this.GetValue(CopyCutUnselectedCurrentTextProperty);
        set
        {
            this.SetValue(CopyCutUnselectedCurrentTextProperty, value);
            if (CopyCutUnselectedCurrentTextChanged != null)
            {
                CopyCutUnselectedCurrentTextChanged(this,
                    new PropertyChangedEventArgs(nameof(CopyCutUnselectedCurrentText)));
                APLTextEditor.Options.CutCopyWholeLine = value;
            }
        }
    }

    /// <summary>
    /// Routes the change through the CLR setter so that the event fires, then applies the editor
    /// option.
    /// </summary>
    private static void OnCopyCutUnselectedCurrentTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UCAeSessionCommandLine uc)
        {
            uc.CopyCutUnselectedCurrentText = (bool)e.NewValue;
            uc.APLTextEditor.Options.CutCopyWholeLine = uc.CopyCutUnselectedCurrentText;
        }
    }

    public event CopyCutUnselectedCurrentTextChangedEH CopyCutUnselectedCurrentTextChanged;

    /// <summary>
    /// Every per-property event uses this (source, PropertyChangedEventArgs) shape. The args carry
    /// the CLR property name taken from nameof in each setter.
    /// </summary>
    public delegate void APLBackgroundBrushChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void APLBorderBrushChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void APLBorderThicknessChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void APLISessToAplChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void APLSynContextChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void APLWidthChangedEH(object source, PropertyChangedEventArgs e);
    public delegate void CopyCutUnselectedCurrentTextChangedEH(object source, PropertyChangedEventArgs e);

    #endregion

    #region SyntaxHighlighting

    /// <summary>
    /// Colours one visual line from the parse nodes of the matching partition. linenumber is
    /// 1-based. offset is the document offset where the line starts. Node positions are relative to
    /// the whole parse, so the partition's SynNodesLineOffset is subtracted. For example, a node at
    /// position 12 with length 3, in a partition starting at 10, on a line at document offset 40,
    /// is painted over 42..45. Lines beyond the partition count are left uncoloured.
    /// </summary>
    public void SyntaxHighlightAplExpr(int linenumber, int offset, int endoffset, string text)
    {
        try
        {
            // This starts as a default spec and is replaced from the palette for each node before
            // it is read. With colouring off it is never read.
            var fgcolor = new AplColorSpec();
            if ((APLSynNodesPartitioned != null) && (APLSynNodesPartitioned.Count > 0) &&
                (APLSynNodesPartitioned.Count >= linenumber))
            {
                var lineOffset = APLSynNodesPartitioned[linenumber - 1].SynNodesLineOffset;
                foreach (var synnode in APLSynNodesPartitioned[linenumber - 1].SynNodesLine)
                {
                    var evalType = synnode.Type;
                    // With colouring on, an error flag overrides the node's own type, so the whole
                    // token takes the error colour.
                    if (APLColorSet.ColorInCommandLine && synnode.IsFlagged && synnode.Flags.HasFlag(SynFlags.Error))
                    {
                        evalType = SynType.Error;
                    }

                    // Comment nodes are skipped here and keep the editor's default rendering.
                    if (evalType == SynType.Comment) continue;

                    // With colouring off no ChangeLinePart call is made, so every token keeps the
                    // editor's default foreground. The error override above is skipped for the
                    // same reason.
                    if (APLColorSet.ColorInCommandLine)
                    {
                        // The spec is looked up by the evaluated type rather than by synnode.Type,
                        // so an error-flagged node takes the error colours instead of its own.
                        fgcolor = APLColorSet.GetAplColorSpecFromSynType(evalType);
                        try
                        {
                            AplDocColorizerTransformer.ChangeLinePart(synnode.Position + offset - lineOffset,
                                synnode.Position + offset + synnode.Length - lineOffset,
                                fgcolor.ColorForeground, fgcolor.ColorBackground);
                        }
                        catch (Exception ex2)
                        {
                            // The failure is reported later, at ContextIdle, because this runs
                            // inside the colorizer's line-transform pass. A message box there
                            // would re-enter rendering. One bad node does not stop the remaining
                            // nodes from being coloured.
                            _ = Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                            {
                                MessageBox.Show("UCAeSessionCommandLine.SyntaxHighlightAplExpr failed:\r\n" +
                                                $"{ex2.Message}\r\n" +
                                                $"synNode:\r\n{synnode}");
                            }));
                        }
                    }
                }
            }
        }
        catch (Exception ex1)
        {
            // Covers failures outside the per-node try, such as reading the partition list. The
            // message is deferred to ContextIdle, as in the inner handler, but the loop has
            // stopped, so the rest of that line stays uncoloured.
            _ = Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                    new Action(() =>
                    {
                        MessageBox.Show("UCAeSessionCommandLine.SyntaxHighlightAplExpr failed:\r\n" +
                                        $"{ex1.Message}");
                    }));
        }
    }

    #endregion

    #region ToggleErrorFlag

    /// <summary>
    /// Only line 1 (or a smaller number) affects the main-window error flag; errors on later lines
    /// are ignored.
    /// </summary>
    public void ToggleErrorFlag(int lineNumber, bool error)
    {
        if (lineNumber <= 1)
        {
            // The bitwise OR and AND-NOT change only MainWindowHadError. Each assignment goes
            // through the APLDebugImageFlags setter and so raises PropertyChanged.
            if (error)
            {
                APLDebugImageFlags |= DebugFlags.MainWindowHadError;
            }
            else
            {
                APLDebugImageFlags &= ~DebugFlags.MainWindowHadError;
            }
        }
    }

    #endregion

    #region EventHandlers

    /// <summary>
    /// Configures the editor once it is in the tree. Colours and the colorizer must be in place
    /// before the first text change, so that the initial parse has a transformer to draw into.
    /// </summary>
    private void ucAeSessionCommandLine_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not UCAeSessionCommandLine ucaescl) return;

        // Configure the text editor tool
        this.APLTextEditor.Options.EnableImeSupport = false;
        // Hyperlink and e-mail detection are off, so URLs typed on the command line stay ordinary
        // text, and only the APL colorizer styles them.
        this.APLTextEditor.Options.EnableEmailHyperlinks = false;
        this.APLTextEditor.Options.EnableHyperlinks = false;
        // This copies the dependency-property value once at load. Later changes reach the editor
        // through OnCopyCutUnselectedCurrentTextChanged.
        this.APLTextEditor.Options.CutCopyWholeLine = this.CopyCutUnselectedCurrentText;
        this.APLTextEditor.Options.EnableTextDragDrop = true;
        // Tab characters stay in the document as they are. The Tab branch of the preview key
        // handler decides whether to expand, using aplEditorOptions rather than this editor
        // option.
        this.APLTextEditor.Options.ConvertTabsToSpaces = false;
        // Virtual space follows the session option both now and on later changes. This relies on
        // the options instance present at load time.
        this.APLTextEditor.Options.EnableVirtualSpace = this.aplSessionOptions.EnableVirtualSpaceInTextEditor;

        this.aplSessionOptions.PropertyChanged += (o, args) =>
        {
            // Only EnableVirtualSpaceInTextEditor is acted on, and other option changes pass
            // through this handler unused. The value is re-read from aplSessionOptions each time
            // rather than taken from the event args.
            if (args.PropertyName == nameof(AplSessionOptions.EnableVirtualSpaceInTextEditor))
            {
                this.APLTextEditor.Options.EnableVirtualSpace =
                    this.aplSessionOptions.EnableVirtualSpaceInTextEditor;
            }
        };

        // This suppresses exactly one TextChanged. AppendText below raises it and the handler only
        // clears the flag. The following assignment of an empty string is then handled normally,
        // clearing the partitions and uninstalling any folding.
        TextEditorAPL_OnTextChanged_Disabled = true;
        // A zero-width pen draws selections with no visible outline, so only the selection brush
        // set below shows.
        textEditorAPL.TextArea.SelectionBorder = new Pen(Brushes.White, 0.0d);
        if (APLColorSet.ColorInCommandLine)
        {
            textEditorAPL.Background = APLColorSet
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.BackgroundColor).ColorBackground;
            textEditorAPL.TextArea.SelectionBrush = APLColorSet
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor).ColorBackground;
            textEditorAPL.TextArea.SelectionForeground = APLColorSet
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor).ColorForeground;
        }
        else
        {
            textEditorAPL.Background = APLColorSet.GetAPLNoColorColorSet()
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.BackgroundColor).ColorBackground;
            textEditorAPL.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet()
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor).ColorBackground;
            textEditorAPL.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet()
                .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionColor).ColorForeground;
        }

        // Clears first so that exactly one APL colorizer is attached, even if Loaded runs again.
        textEditorAPL.TextArea.TextView.LineTransformers.Clear();
        // The transformer is handed SyntaxHighlightAplExpr and ToggleErrorFlag as callbacks, so
        // both run inside the text view's line-transform pass. That is why their errors are
        // reported through the dispatcher instead of directly.
        this.AplDocColorizerTransformer = new AplDocumentColorizerTransformer(this.SyntaxHighlightAplExpr,
            this.ToggleErrorFlag, textEditorAPL.TextArea);
        textEditorAPL.TextArea.TextView.LineTransformers.Add(this.AplDocColorizerTransformer);

        // Appending a newline and then clearing the text sends an empty document through
        // TextEditorAPL_OnTextChanged with the flag already consumed. The control starts from the
        // same state as a user clearing the line.
        this.textEditorAPL.AppendText(Environment.NewLine);
        this.textEditorAPL.TextArea.Document.Text = string.Empty;
        TextEditorAPL_OnTextChanged_Disabled = false;
        // Bindings declared inside spLayoutRoot resolve against this control, so they can reach
        // its options and colour properties by name.
        spLayoutRoot.DataContext = this;
        // The find bar is pointed at this editor now. It is pointed again whenever focus re-enters
        // while the bar is visible.
        UpdateUcMiniFindRepl();

        // Every time the text area gains focus, it is reported to the main window through
        // TextArea_GotKeyboardFocus.
        textEditorAPL.TextArea.GotKeyboardFocus +=
            new KeyboardFocusChangedEventHandler(TextArea_GotKeyboardFocus);

        // This replaces entries already in the text area's CommandBindings and registers the
        // class-wide debugger bindings. The editor's own bindings exist by the time Loaded runs.
        this.BindCommands();

        // ViewScale is a percentage. The converter multiplies it by 0.01, so 125 gives a scale of
        // 1.25. The 0.01 initial values are replaced as soon as the binding applies.
        var scaleBinding = new Binding()
        {
            Path = new PropertyPath(nameof(AplSessionOptions.ViewScale)),
            Source = this.aplSessionOptions ?? null,
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Converter = new MultiplicativeConverter(),
            ConverterParameter = .01
        };
        var scaleTransform = new ScaleTransform { ScaleX = .01, ScaleY = .01 };
        // One binding object drives both axes, so the horizontal and vertical scale always come
        // from the same ViewScale value and zoom stays uniform.
        BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, scaleBinding);
        BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, scaleBinding);
        var transformGroup = new TransformGroup();
        transformGroup.Children.Add(scaleTransform);
        // A LayoutTransform rather than a RenderTransform, so that layout and scrolling follow the
        // zoom.
        textEditorAPL.TextArea.LayoutTransform = transformGroup;
        spLayoutRoot.DataContext = this;

        // Wheel events anywhere over the control are forwarded to the main window before the
        // editor sees them.
        this.PreviewMouseWheel += UCAeSessionCommandLine_PreviewMouseWheel;

        // Drops the setup edits so that undo cannot bring back the blank line used during
        // initialisation.
        textEditorAPL.Document.UndoStack.ClearAll();
        textEditorAPL.TextArea.Caret.PositionChanged += Caret_PositionChanged;
    }

    /// <summary>
    /// Caret moves are forwarded so that the main window can update its caret-dependent state.
    /// </summary>
    private void Caret_PositionChanged(object sender, EventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.Caret_PositionChanged(sender, e);
    }

    /// <summary>
    /// This forwards the preview wheel event with its original sender and args. If the control is
    /// not inside a main window, GetMainWindow yields null and nothing happens.
    /// </summary>
    private void UCAeSessionCommandLine_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
    }

    /// <summary>
    /// The first group replaces AvalonEdit's own text-area bindings so that the Ctrl+M chords reach
    /// this control's handlers. The second group registers class-wide bindings for the debugger and
    /// stack-level keys, which forward to the main window.
    /// </summary>
    public void BindCommands()
    {
        // The AvalonEdit command serves only as the lookup key, matched by name. The control's
        // command and handlers are what end up in that slot.
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructureBottomKeywordCurrentCommand,
            UCAeSessionCommandLine.ControlStructureBottomKeywordCurrentCommand,
            this.ControlStructureBottomKeywordCurrentCommand_Executed,
            this.ControlStructureBottomKeywordCurrentCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningExpandAllRegionCmd,
            UCAeSessionCommandLine.OutliningExpandAllRegionCommand,
            this.OutliningExpandAllRegionCommand_Executed,
            this.OutliningExpandAllRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningCollapseAllRegionCmd,
            UCAeSessionCommandLine.OutliningCollapseAllRegionCommand,
            this.OutliningCollapseAllRegionCommand_Executed,
            this.OutliningCollapseAllRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningExpandAllRegionCmd,
            UCAeSessionCommandLine.OutliningExpandAllRegionCommand,
            this.OutliningExpandAllRegionCommand_Executed,
            this.OutliningExpandAllRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructureUpToPreviousCmd,
            UCAeSessionCommandLine.ControlStructureUpToPreviousCommand,
            this.ControlStructureUpToPreviousCommand_Executed,
            this.ControlStructureUpToPreviousCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructurePreviousKeywordCurrentCmd,
            UCAeSessionCommandLine.ControlStructurePreviousKeywordCurrentCommand,
            this.ControlStructurePreviousKeywordCurrentCommand_Executed,
            this.ControlStructurePreviousKeywordCurrentCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructureNextKeywordCurrentCmd,
            UCAeSessionCommandLine.ControlStructureNextKeywordCurrentCommand,
            this.ControlStructureNextKeywordCurrentCommand_Executed,
            this.ControlStructureNextKeywordCurrentCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructureDownToNextCmd,
            UCAeSessionCommandLine.ControlStructureDownToNextCommand,
            this.ControlStructureDownToNextCommand_Executed,
            this.ControlStructureDownToNextCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.ControlStructureTopKeywordCurrentCmd,
            UCAeSessionCommandLine.ControlStructureTopKeywordCurrentCommand,
            this.ControlStructureTopKeywordCurrentCommand_Executed,
            this.ControlStructureTopKeywordCurrentCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningToggleAllRegionCmd,
            UCAeSessionCommandLine.OutliningToggleAllRegionCommand,
            this.OutliningToggleAllRegionCommand_Executed,
            this.OutliningToggleAllRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningToggleCurrentRegionCmd,
            UCAeSessionCommandLine.OutliningToggleCurrentRegionCommand,
            this.OutliningToggleCurrentRegionCommand_Executed,
            this.OutliningToggleCurrentRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningCollapseCurrentRegionCmd,
            UCAeSessionCommandLine.OutliningCollapseCurrentRegionCommand,
            this.OutliningCollapseCurrentRegionCommand_Executed,
            this.OutliningCollapseCurrentRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.OutliningExpandCurrentRegionCmd,
            UCAeSessionCommandLine.OutliningExpandCurrentRegionCommand,
            this.OutliningExpandCurrentRegionCommand_Executed,
            this.OutliningExpandCurrentRegionCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.MatchGlyphsCmd,
            UCAeSessionCommandLine.MatchGlyphsCommand,
            this.MatchGlyphsCommand_Executed,
            this.MatchGlyphsCommand_CanExecute
        );
        SetTextAreaCommandBinding(
            textEditorAPL,
            AvalonEditCommands.MatchAndTagGlyphsCmd,
            UCAeSessionCommandLine.MatchAndTagGlyphsCommand,
            this.MatchAndTagGlyphsCommand_Executed,
            this.MatchAndTagGlyphsCommand_CanExecute
        );

        // Class bindings apply to every instance of this control and are searched when a command
        // routes through one. BreakCommand and BreakComboCommand share the same handlers, so the
        // Cancel key and Ctrl+Alt+Shift+B act alike.
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(EventStopsCommand, EventStopsCommand_Executed, EventStopsCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(DebugStopResetCommand, DebugStopResetCommand_Executed, DebugStopResetCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(PauseComboCommand, PauseComboCommand_Executed, PauseComboCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(PauseSuspendCommand, PauseSuspendCommand_Executed, PauseSuspendCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(BreakCommand, BreakCommand_Executed, BreakCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(BreakComboCommand, BreakCommand_Executed, BreakCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(RunResumeCommand, RunResumeCommand_Executed, RunResumeCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(RunWithEventStopsSuppressedCommand, RunWithEventStopsSuppressedCommand_Executed,
                RunWithEventStopsSuppressedCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(StepToNextLineCommand, StepToNextLineCommand_Executed,
                StepToNextLineCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(StepToNextStatementCommand, StepToNextStatementCommand_Executed,
                StepToNextStatementCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(StepOverByPrimitiveCommand, StepOverByPrimitiveCommand_Executed,
                StepOverByPrimitiveCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(StepIntoFunctionCommand, StepIntoFunctionCommand_Executed,
                StepIntoFunctionCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(StepIntoByPrimitiveCommand, StepIntoByPrimitiveCommand_Executed,
                StepIntoByPrimitiveCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(DownOneSILevelCommand, DownOneSILevelCommand_Executed,
                DownOneSILevelCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(UpOneSILevelCommand, UpOneSILevelCommand_Executed, UpOneSILevelCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(TopSILevelCommand, TopSILevelCommand_Executed, TopSILevelCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(BottomSILevelCommand, BottomSILevelCommand_Executed,
                BottomSILevelCommand_CanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(UCAeSessionCommandLine),
            new CommandBinding(JumpToCommand, JumpToCommand_Executed, JumpToCommand_CanExecute));
    }

    /// <summary>
    /// Swaps the editor's built-in binding for a command of the same name with this control's
    /// command and handlers, keeping its position in the list. The match is by RoutedCommand.Name
    /// only. If the editor has no binding of that name, nothing is added.
    /// </summary>
    private void SetTextAreaCommandBinding(TextEditor te, RoutedCommand aecommand, RoutedCommand ctrlcommand,
        ExecutedRoutedEventHandler ereh, CanExecuteRoutedEventHandler cereh)
    {
        var cbIndex = -1;
        for (var i = 0; i < te.TextArea.CommandBindings.Count; i++)
        {
            // Each binding's Command is cast to RoutedCommand before its Name is compared. The
            // first binding with a matching name is the one replaced.
            if (((RoutedCommand)te.TextArea.CommandBindings[i].Command).Name == aecommand.Name)
            {
                cbIndex = i;
                break;
            }
        }

        if (cbIndex > -1)
        {
            // The binding is replaced in place, so it keeps its index in the list and the editor's
            // original binding at that index is gone.
            te.TextArea.CommandBindings[cbIndex] = new CommandBinding(ctrlcommand, ereh, cereh);
        }
    }

    #endregion

    #region Folding Region Commands

    /// <summary>
    /// The target state for UpdateCurrentFoldingSection. The toggled value flips IsFolded
    /// unconditionally, while folded and expanded change it only when it differs.
    /// </summary>
    private enum FoldingSectionTargetStates
    {
        folded = 0,
        expanded = 1,
        toggled = 2,
    }

    /// <summary>
    /// The FoldingManager exists only while the text contains a control structure.
    /// </summary>
    private bool HasRegion() => foldingManager != null;

    /// <summary>
    /// True while the last parse held an End node. Each control-structure navigation command reads
    /// it through HasKey in its CanExecute.
    /// </summary>
    private bool hasKey;

    public bool HasKey
    {
        get => hasKey;
        set
        {
            hasKey = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// This recomputes foldings from the current document with the stored strategy, so both
    /// foldingManager and foldingStrategy must be set. The outlining commands that call it are
    /// enabled only while HasRegion is true.
    /// </summary>
    private void UpdateOutlining()
    {
        foldingStrategy.UpdateFoldings(foldingManager, APLSynContext, textEditorAPL.Document, false);
    }

    /// <summary>
    /// Returns the innermost folding that contains the caret, meaning the shortest one. Both ends
    /// are inclusive, so a caret just after the last character still counts. Ties keep the first
    /// found. Returns null when the caret is in no folding.
    /// </summary>
    private FoldingSection GetCurrentFoldingSection()
    {
        FoldingSection currentSection = null;
        var currOffset = textEditorAPL.CaretOffset;
        // For example, with the caret at 20 and foldings 10..50 and 15..30, both enclose it. Their
        // lengths are 40 and 15, so 15..30 is returned.
        var enclosingSections = foldingManager.AllFoldings
            .Where(fs => fs.StartOffset <= currOffset && currOffset <= fs.EndOffset)
            .ToList();
        if (enclosingSections.Count > 0)
        {
            currentSection = enclosingSections[0];
            foreach (var section in enclosingSections)
            {
                if (section.Length < currentSection.Length)
                {
                    currentSection = section;
                }
            }
        }

        return currentSection;
    }

    /// <summary>
    /// Does nothing when the caret is in no folding. The outlining is refreshed only when the state
    /// actually changes, except for toggle, which always changes it.
    /// </summary>
    private void UpdateCurrentFoldingSection(FoldingSectionTargetStates newState)
    {
        var currentSection = GetCurrentFoldingSection();
        if (currentSection == null)
            return;

        switch (newState)
        {
            case FoldingSectionTargetStates.toggled:
                currentSection.IsFolded = !currentSection.IsFolded;
                UpdateOutlining();
                break;
            case FoldingSectionTargetStates.expanded:
                if (currentSection.IsFolded)
                {
                    currentSection.IsFolded = false;
                    UpdateOutlining();
                }
                break;
            case FoldingSectionTargetStates.folded:
                if (!currentSection.IsFolded)
                {
                    currentSection.IsFolded = true;
                    UpdateOutlining();
                }
                break;
        }
    }

    /// <summary>
    /// Chord gesture: Ctrl+M followed by L.
    /// </summary>
    private static readonly InputGestureCollection OutliningToggleAllRegionCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.L], ModifierKeys.Control, "Ctrl+M,L")
        ];


    private static RoutedCommand _OutliningToggleAllRegionCommand = new RoutedCommand("OutliningToggleAllRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningToggleAllRegionCommandIGC);
    public static RoutedCommand OutliningToggleAllRegionCommand
    {
        get
        {
            return _OutliningToggleAllRegionCommand;
        }
    }

    /// <summary>
    /// Outlining commands are enabled only while a FoldingManager is installed, which requires a
    /// control structure in the text.
    /// </summary>
    private void OutliningToggleAllRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    /// <summary>
    /// Flips each folding on its own, so a mix of open and closed sections stays mixed, only
    /// inverted.
    /// </summary>
    private void OutliningToggleAllRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        foreach (var folding in foldingManager?.AllFoldings)
        {
            folding.IsFolded = !folding.IsFolded;
        }

        // The caret's line is scrolled to after every folding has been flipped, because collapsing
        // or expanding regions above the caret can move that line in the view.
        UpdateOutlining();
        var currLineNumber =
            textEditorAPL.Document
                .GetLineByOffset(
                    textEditorAPL
                        .CaretOffset)
                .LineNumber;
        textEditorAPL.ScrollToLine(currLineNumber);
    }

    private static readonly InputGestureCollection OutliningToggleCurrentRegionCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.M], ModifierKeys.Control, "Ctrl+M,M")
        ];

        
    private static RoutedCommand _OutliningToggleCurrentRegionCommand = new RoutedCommand("OutliningToggleCurrentRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningToggleCurrentRegionCommandIGC);
    public static RoutedCommand OutliningToggleCurrentRegionCommand
    {
        get
        {
            return _OutliningToggleCurrentRegionCommand;
        }
    }

    private void OutliningToggleCurrentRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    private void OutliningToggleCurrentRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        this.UpdateCurrentFoldingSection(FoldingSectionTargetStates.toggled);
        var currLineNumber =
            textEditorAPL.Document
                .GetLineByOffset(
                    textEditorAPL
                        .CaretOffset)
                .LineNumber;
        textEditorAPL.ScrollToLine(currLineNumber);
    }

    private static readonly InputGestureCollection OutliningCollapseAllRegionCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.A], ModifierKeys.Control, "Ctrl+M,A")
        ];


    private static RoutedCommand _OutliningCollapseAllRegionCommand = new RoutedCommand("OutliningCollapseAllRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningCollapseAllRegionCommandIGC);
    public static RoutedCommand OutliningCollapseAllRegionCommand
    {
        get
        {
            return _OutliningCollapseAllRegionCommand;
        }
    }

    private void OutliningCollapseAllRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    private void OutliningCollapseAllRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Every folding is set to folded, whatever its current state. Unlike the expand and toggle
        // commands, no scroll to the caret follows.
        foreach (var folding in foldingManager.AllFoldings)
        {
            folding.IsFolded = true;
        }

        UpdateOutlining();
    }

    private static readonly InputGestureCollection OutliningCollapseCurrentRegionCommandIGC =
            [
                new MultiKeyGesture([Key.M, Key.C], ModifierKeys.Control, "Ctrl+M,C")
            ];

    private static RoutedCommand _OutliningCollapseCurrentRegionCommand = new RoutedCommand("OutliningCollapseCurrentRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningCollapseCurrentRegionCommandIGC);
    public static RoutedCommand OutliningCollapseCurrentRegionCommand
    {
        get
        {
            return _OutliningCollapseCurrentRegionCommand;
        }
    }

    private void OutliningCollapseCurrentRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    private void OutliningCollapseCurrentRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // No scroll to the caret line follows here, unlike the expand-current and toggle-current
        // commands, which both call ScrollToLine.
        this.UpdateCurrentFoldingSection(FoldingSectionTargetStates.folded);
    }

    private static readonly InputGestureCollection OutliningExpandAllRegionCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.X], ModifierKeys.Control, "Ctrl+M,X")
        ];


    private static RoutedCommand _OutliningExpandAllRegionCommand = new RoutedCommand("OutliningExpandAllRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningExpandAllRegionCommandIGC);
    public static RoutedCommand OutliningExpandAllRegionCommand
    {
        get
        {
            return _OutliningExpandAllRegionCommand;
        }
    }

    private void OutliningExpandAllRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    private void OutliningExpandAllRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        foreach (var folding in foldingManager.AllFoldings)
        {
            folding.IsFolded = false;
        }

        UpdateOutlining();
        var currLineNumber =
            textEditorAPL.Document
                .GetLineByOffset(
                    textEditorAPL
                        .CaretOffset)
                .LineNumber;
        textEditorAPL.ScrollToLine(currLineNumber);
    }

    private static readonly InputGestureCollection OutliningExpandCurrentRegionCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.E], ModifierKeys.Control, "Ctrl+M,E")
        ];


    private static RoutedCommand _OutliningExpandCurrentRegionCommand = new RoutedCommand("OutliningExpandCurrentRegionCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.OutliningExpandCurrentRegionCommandIGC);
    public static RoutedCommand OutliningExpandCurrentRegionCommand
    {
        get
        {
            return _OutliningExpandCurrentRegionCommand;
        }
    }

    private void OutliningExpandCurrentRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasRegion();
    }

    private void OutliningExpandCurrentRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        this.UpdateCurrentFoldingSection(FoldingSectionTargetStates.expanded);
        var currLineNumber =
            textEditorAPL.Document
                .GetLineByOffset(
                    textEditorAPL
                        .CaretOffset)
                .LineNumber;
        textEditorAPL.ScrollToLine(currLineNumber);
    }

    #endregion

    #region ControlStructureNavigationCommands

    /// <summary>
    /// Asks the syntax context for the target offset of the given keyword operation. A negative
    /// result means there is no target, which beeps and leaves the caret unmoved. Otherwise the
    /// target line is scrolled into view.
    /// </summary>
    public void SetCaretOffetControlStructureKeyword(TextEditor te, NavKeywordOp nko)
    {
        // NavKeyword receives the full text and the current offset on every call. APLSynContext
        // must be set, and HasKey becomes true only after a parse made with a non-null context.
        var co = APLSynContext.NavKeyword(nko, te.Text, te.CaretOffset);
        if (co < 0)
        {
            System.Media.SystemSounds.Beep.Play();
            return;
        }

        te.CaretOffset = co;
        // The scroll uses textEditorAPL rather than te. Every caller in this class passes
        // textEditorAPL, so both refer to the same editor.
        te.ScrollToLine(textEditorAPL.Document.GetLineByOffset(textEditorAPL.CaretOffset).LineNumber);
    }

    /// <summary>
    /// Each chord is Ctrl+M followed by a letter, with Ctrl held. The gestures travel with the
    /// routed command, so they work in any element that binds it.
    /// </summary>
    private static readonly InputGestureCollection ControlStructureTopKeywordCurrentCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.T], ModifierKeys.Control, "Ctrl+M,T")
        ];


    private static RoutedCommand _ControlStructureTopKeywordCurrentCommand = new RoutedCommand("ControlStructureTopKeywordCurrentCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructureTopKeywordCurrentCommandIGC);
    public static RoutedCommand ControlStructureTopKeywordCurrentCommand
    {
        get
        {
            return _ControlStructureTopKeywordCurrentCommand;
        }
    }

    /// <summary>
    /// Keyword navigation is enabled only while the text contains a control structure; see
    /// TextEditorAPL_OnTextChanged.
    /// </summary>
    private void ControlStructureTopKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructureTopKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.TopCurr);
    }

    private static readonly InputGestureCollection ControlStructureBottomKeywordCurrentCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.B], ModifierKeys.Control, "Ctrl+M,B")
        ];


    private static RoutedCommand _ControlStructureBottomKeywordCurrentCommand = new RoutedCommand("ControlStructureBottomKeywordCurrentCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructureBottomKeywordCurrentCommandIGC);
    public static RoutedCommand ControlStructureBottomKeywordCurrentCommand
    {
        get
        {
            return _ControlStructureBottomKeywordCurrentCommand;
        }
    }

    private void ControlStructureBottomKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructureBottomKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.BottomCurr);
    }

    private static readonly InputGestureCollection ControlStructureNextKeywordCurrentCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.N], ModifierKeys.Control, "Ctrl+M,N")
        ];


    private static RoutedCommand _ControlStructureNextKeywordCurrentCommand = new RoutedCommand("ControlStructureNextKeywordCurrentCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructureNextKeywordCurrentCommandIGC);
    public static RoutedCommand ControlStructureNextKeywordCurrentCommand
    {
        get
        {
            return _ControlStructureNextKeywordCurrentCommand;
        }
    }

    private void ControlStructureNextKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructureNextKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.NextCurr);
    }

    private static readonly InputGestureCollection ControlStructurePreviousKeywordCurrentCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.P], ModifierKeys.Control, "Ctrl+M,P")
        ];


    private static RoutedCommand _ControlStructurePreviousKeywordCurrentCommand = new RoutedCommand("ControlStructurePreviousKeywordCurrentCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructurePreviousKeywordCurrentCommandIGC);
    public static RoutedCommand ControlStructurePreviousKeywordCurrentCommand
    {
        get
        {
            return _ControlStructurePreviousKeywordCurrentCommand;
        }
    }

    private void ControlStructurePreviousKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructurePreviousKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.PrevCurr);
    }

    private static readonly InputGestureCollection ControlStructureUpToPreviousCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.U], ModifierKeys.Control, "Ctrl+M,U")
        ];


    private static RoutedCommand _ControlStructureUpToPreviousCommand = new RoutedCommand("ControlStructureUpToPreviousCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructureUpToPreviousCommandIGC);
    public static RoutedCommand ControlStructureUpToPreviousCommand
    {
        get
        {
            return _ControlStructureUpToPreviousCommand;
        }
    }

    private void ControlStructureUpToPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructureUpToPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.UpNext);
    }

    private static readonly InputGestureCollection ControlStructureDownToNextCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.D], ModifierKeys.Control, "Ctrl+M,D")
        ];


    private static RoutedCommand _ControlStructureDownToNextCommand = new RoutedCommand("ControlStructureDownToNextCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.ControlStructureDownToNextCommandIGC);
    public static RoutedCommand ControlStructureDownToNextCommand
    {
        get
        {
            return _ControlStructureDownToNextCommand;
        }
    }

    private void ControlStructureDownToNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = HasKey;
    }

    private void ControlStructureDownToNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        SetCaretOffetControlStructureKeyword(this.textEditorAPL, NavKeywordOp.DownNext);
    }

    #endregion

    #region MatchingGlyphsCommands

    /// <summary>
    /// This is Ctrl+M then J. The tag variant below uses the same two keys with Shift added, so the
    /// two chords differ only in their modifiers.
    /// </summary>
    private static readonly InputGestureCollection MatchlyphsCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.J], ModifierKeys.Control, "Ctrl+M,J")
        ];


    private static RoutedCommand _MatchGlyphsCommand = new RoutedCommand("MatchGlyphsCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.MatchlyphsCommandIGC);
    public static RoutedCommand MatchGlyphsCommand
    {
        get
        {
            return _MatchGlyphsCommand;
        }
    }

    private void MatchGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Always enabled. When there is no main window, the Executed handler does nothing.
        e.CanExecute = true;
    }

    private void MatchGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        // The arguments are the same as in the tag command below except the first, which is false
        // here and true there.
        mainWindow?.SetCaretOffsetMatchGlyphs(textEditorAPL.TextArea, false, true, false);
    }

    /// <summary>
    /// Shift is part of the chord, so it must be held for both keys.
    /// </summary>
    private static readonly InputGestureCollection MatchAndTagGlyphsCommandIGC =
        [
            new MultiKeyGesture([Key.M, Key.J], ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+M, Ctrl+Shift+J")
        ];


    private static RoutedCommand _MatchAndTagGlyphsCommand = new RoutedCommand("MatchAndTagGlyphsCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.MatchAndTagGlyphsCommandIGC);
    public static RoutedCommand MatchAndTagGlyphsCommand
    {
        get
        {
            return _MatchAndTagGlyphsCommand;
        }
    }

    private void MatchAndTagGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void MatchAndTagGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.SetCaretOffsetMatchGlyphs(textEditorAPL.TextArea, true, true, false);
    }

    #endregion

    #region Debug_MiscCommands

    /// <summary>
    /// A single Ctrl+J gesture. It is registered as a class binding in BindCommands, so it reaches
    /// the main window's jump-to-line dialog from inside this control.
    /// </summary>
    private static RoutedCommand _jumpToCommand = new RoutedCommand("JumpToCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.J, ModifierKeys.Control, "Ctrl+J")]);

    public static RoutedCommand JumpToCommand
    {
        get { return _jumpToCommand; }
    }

    private void JumpToCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    public void JumpToCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ShowJumpToLineDialogue();
    }

    /// <summary>
    /// F8. Like most debugger commands here, it is always enabled and only forwards to the main
    /// window.
    /// </summary>
    private static RoutedCommand _eventStopsCommand = new RoutedCommand("EventStopsCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F8)]);

    public static RoutedCommand EventStopsCommand
    {
        get { return _eventStopsCommand; }
    }

    private void EventStopsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void EventStopsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteEventStopsCommand();
    }

    /// <summary>
    /// No input gesture is attached, so no key press invokes this command through the control.
    /// </summary>
    private static RoutedCommand _DebugStopResetCommand = new RoutedCommand("DebugStopResetCommand",
        typeof(UCAeSessionCommandLine));

    public static RoutedCommand DebugStopResetCommand
    {
        get { return _DebugStopResetCommand; }
    }

    private void DebugStopResetCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void DebugStopResetCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteDebugStopResetCommand();
    }

    #endregion

    #region Debug_RunCommands

    private static RoutedCommand _setWatchPointsCommand = new RoutedCommand("SetWatchPointsCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.W, ModifierKeys.Control)]);

    /// <summary>
    /// The Pause key. PauseComboCommand below, bound to Ctrl+Alt+Shift+S, forwards to the same
    /// ExecutePauseCommand method.
    /// </summary>
    private static RoutedCommand _pauseSuspendCommand = new RoutedCommand("PauseSuspendCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Pause)]);

    public static RoutedCommand PauseSuspendCommand
    {
        get { return _pauseSuspendCommand; }
    }

    private void PauseSuspendCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void PauseSuspendCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecutePauseCommand();
    }

    private static RoutedCommand _breakCommand = new RoutedCommand("BreakCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Cancel)]);

    private static RoutedCommand _breakComboCommand = new RoutedCommand("BreakComboCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift)]);

    public static RoutedCommand BreakCommand
    {
        get { return _breakCommand; }
    }

    public static RoutedCommand BreakComboCommand
    {
        get { return _breakComboCommand; }
    }

    private void BreakCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }


    /// <summary>
    /// Interrupts the interpreter directly rather than going through the main window, so the break
    /// is delivered even while the main window is busy.
    /// </summary>
    private void BreakCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        APLISessToApl.Interrupt(true);
    }


    /// <summary>
    /// Ctrl+Alt+Shift+S. It shares its target with PauseSuspendCommand but has its own CanExecute
    /// and Executed handlers.
    /// </summary>
    private static RoutedCommand _pauseComboCommand = new RoutedCommand("PauseComboCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift)]);

    public static RoutedCommand PauseComboCommand
    {
        get { return _pauseComboCommand; }
    }

    private void PauseComboCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void PauseComboCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecutePauseCommand();
    }

    /// <summary>
    /// F5 resumes. Shift+F5, below, runs with event stops suppressed.
    /// </summary>
    private static RoutedCommand _runResumeCommand = new RoutedCommand("RunResumeCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F5)]);

    public static RoutedCommand RunResumeCommand
    {
        get { return _runResumeCommand; }
    }

    private void RunResumeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void RunResumeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteRunResumeCommand();
    }

    private static RoutedCommand _runWithEventStopsSuppressedCommand = new RoutedCommand(
        "RunwithEventStopsSuppressedCommand", typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F5, ModifierKeys.Shift)]);

    public static RoutedCommand RunWithEventStopsSuppressedCommand
    {
        get { return _runWithEventStopsSuppressedCommand; }
    }

    private void RunWithEventStopsSuppressedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    /// <summary>
    /// A failure is rethrown as a new exception whose message names the command and its key and
    /// appends only the inner Message text.
    /// </summary>
    private void RunWithEventStopsSuppressedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteRunWithEventStopsSuppressedCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Run Resume Event Stops Suppressed - Shift+F5 failed: \r\n" + e1.Message +
                                " ");
        }
    }

    private static RoutedCommand _stepToNextLineCommand = new RoutedCommand("StepToNextLineCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F10, ModifierKeys.Shift)]);

    public static RoutedCommand StepToNextLineCommand
    {
        get { return _stepToNextLineCommand; }
    }

    private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteStepToNextLineCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Step to Next Line - Shift+F10 failed: \r\n" + e1.Message + " ");
        }
    }

    private static RoutedCommand _stepToNextStatementCommand = new RoutedCommand("StepToNextStatementCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F10)]);

    public static RoutedCommand StepToNextStatementCommand
    {
        get { return _stepToNextStatementCommand; }
    }

    private void StepToNextStatementCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void StepToNextStatementCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteStepToNextStatementCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Step to Next Statement - F10 failed: \r\n" + e1.Message + " ");
        }
    }

    private static RoutedCommand _stepOverByPrimitiveCommand = new RoutedCommand("StepOverByPrimitiveCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F10, ModifierKeys.Control)]);

    public static RoutedCommand StepOverByPrimitiveCommand
    {
        get { return _stepOverByPrimitiveCommand; }
    }

    /// <summary>
    /// Unlike the other stepping commands, enablement comes from the main window. Without a main
    /// window the null-conditional result is not true, so the command is disabled.
    /// </summary>
    private void StepOverByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        e.CanExecute = mainWindow?.CanExecuteStepOverByPrimitiveCommand() == true;
    }

    private void StepOverByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteStepOverByPrimitiveCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Step by primitive OVER - Ctrl+F10 failed: \r\n" + e1.Message + " ");
        }
    }

    private static RoutedCommand _stepIntoFunctionCommand = new RoutedCommand("StepIntoFunctionCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F11)]);

    public static RoutedCommand StepIntoFunctionCommand
    {
        get { return _stepIntoFunctionCommand; }
    }

    private void StepIntoFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void StepIntoFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteStepIntoFunctionCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Step INTO function - F11 failed: \r\n" + e1.Message + " ");
        }
    }

    private static RoutedCommand _stepIntoByPrimitiveCommand = new RoutedCommand("StepIntoByPrimitiveCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.F11, ModifierKeys.Control)]);

    public static RoutedCommand StepIntoByPrimitiveCommand
    {
        get { return _stepIntoByPrimitiveCommand; }
    }

    private void StepIntoByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void StepIntoByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.ExecuteStepIntoByPrimitiveCommand();
        }
        catch (Exception e1)
        {
            throw new Exception("Step by primitive INTO - Ctrl+F11 failed: \r\n" + e1.Message + " ");
        }
    }

    /// <summary>
    /// SI-level navigation uses numeric-keypad keys with Ctrl: Multiply for top, Subtract for up
    /// one, Add for down one and Divide for bottom.
    /// </summary>
    private static RoutedCommand _topSILevelCommand = new RoutedCommand("TopSILevelCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Multiply, ModifierKeys.Control)]);

    public static RoutedCommand TopSILevelCommand
    {
        get { return _topSILevelCommand; }
    }

    private void TopSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void TopSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteTopSILevelCommand();
    }

    private static RoutedCommand _upOneSILevelCommand = new RoutedCommand("UpOneSILevelCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Subtract, ModifierKeys.Control)]);

    public static RoutedCommand UpOneSILevelCommand
    {
        get { return _upOneSILevelCommand; }
    }

    private void UpOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void UpOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteUpOneSILevelCommand();
    }

    private static RoutedCommand _downOneSILevelCommand = new RoutedCommand("DownOneSILevelCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Add, ModifierKeys.Control)]);

    public static RoutedCommand DownOneSILevelCommand
    {
        get { return _downOneSILevelCommand; }
    }

    private void DownOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void DownOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteDownOneSILevelCommand();
    }

    private static RoutedCommand _bottomSILevelCommand = new RoutedCommand("BottomSILevelCommand",
        typeof(UCAeSessionCommandLine), [new KeyGesture(Key.Divide, ModifierKeys.Control)]);

    public static RoutedCommand BottomSILevelCommand
    {
        get { return _bottomSILevelCommand; }
    }

    private void BottomSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void BottomSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        mainWindow?.ExecuteBottomSILevelCommand();
    }

    #endregion

    #region Misc

    /// <summary>
    /// When true, the next TextChanged is ignored, and handling it clears the flag.
    /// </summary>
    private bool TextEditorAPL_OnTextChanged_Disabled;

    /// <summary>
    /// Lets the main window know this text area was the most recent one to have keyboard focus.
    /// </summary>
    private void TextArea_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        var theMainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        theMainWindow?.UpdateMostRecentKbdFocusedTextArea(sender as ICSharpCode.AvalonEdit.Editing.TextArea);
    }

    /// <summary>
    /// Reparses the whole command line on every edit and rebuilds the per-line node partitions that
    /// SyntaxHighlightAplExpr reads. Folding exists only while the parse contains an End node. The
    /// FoldingManager is installed on first need and uninstalled, with its strategy, when that node
    /// disappears or the text becomes empty.
    /// </summary>
    private void TextEditorAPL_OnTextChanged(object sender, EventArgs e)
    {
        if (TextEditorAPL_OnTextChanged_Disabled == false)
        {
            // The text is read once, so the parse, the partitioning and the caret clamp below all
            // use the same snapshot.
            var cmdlineText = APLText;
            // Cleared before parsing so that an empty line leaves no stale nodes for the
            // colorizer.
            APLSynNodesPartitioned = null;

            if (!string.IsNullOrEmpty(cmdlineText))
            {
                // The text is parsed as immediate-mode input starting at offset 0. A null context
                // gives null nodes and therefore null partitions.
                var synNodes = APLSynContext?.Parse(cmdlineText, false, 0, SynType.Immediate);
                // The split is on newline, so partition i covers line i + 1.
                // SyntaxHighlightAplExpr relies on that when it indexes with linenumber - 1.
                APLSynNodesPartitioned = synNodes == null ? null : AplLineSynNodes.PartitionSynNodesByNewLineDelimiter(synNodes);

                if ((APLSynContext != null))
                {
                    // An End node marks a control structure. This enables the Ctrl+M
                    // keyword-navigation commands through HasKey and turns on folding.
                    if (synNodes.Exists(s => (s.Type == SynType.End)))
                    {
                        this.HasKey = true;
                        if (this.foldingManager == null)
                        {
                            // The manager is installed only on the first parse that finds an End
                            // node and is then reused. Its strategy is created in the same step.
                            this.foldingManager = FoldingManager.Install(textEditorAPL.TextArea);
                            this.foldingStrategy = new AplFoldingStrategy();
                        }

                        // While an End node remains, foldings are recomputed on every edit, so
                        // regions follow text inserted or removed inside them.
                        this.foldingStrategy.UpdateFoldings(this.foldingManager, this.APLSynContext,
                            textEditorAPL.Document, false);
                    }
                    else
                    {
                        this.HasKey = false;
                        if (this.foldingManager != null)
                        {
                            FoldingManager.Uninstall(this.foldingManager);
                            this.foldingManager = null;
                            this.foldingStrategy = null;
                        }
                    }
                }

                // The redraw makes the colorizer run again over the visible lines, so they are
                // painted from the partitions just built.
                APLTextEditor.TextArea.TextView.Redraw();

                // Keeps the caret within the new text. For example, a caret at 15 after the text
                // shrinks to 10 characters moves to 10.
                APLTextEditor.CaretOffset = Math.Min(APLTextEditor.CaretOffset, cmdlineText.Length);
            }
            else
            {
                // An empty text only uninstalls folding. HasKey keeps its last value here.
                if (this.foldingManager != null)
                {
                    FoldingManager.Uninstall(this.foldingManager);
                    this.foldingManager = null;
                    this.foldingStrategy = null;
                }
            }
        }
        else
        {
            // Consumes the one suppressed event; later edits are handled normally.
            TextEditorAPL_OnTextChanged_Disabled = false;
        }
    }

    /// <summary>
    /// Runs before AvalonEdit handles the key. Bare modifier presses that arrive as system keys
    /// pass through. Tab, Ctrl+Space and Ctrl+/ are handled here, with Shift deleting instead of
    /// inserting. Any other Ctrl combination is left for command bindings. Remaining keys are
    /// mapped to APL glyphs.
    /// </summary>
    private void textEditorAPL_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // For example, pressing Alt on its own arrives as Key.System with SystemKey LeftAlt and
        // returns here, neither handled nor mapped to a glyph.
        if ((e.Key == Key.System) &&
            ((e.SystemKey == Key.LeftAlt) ||
             (e.SystemKey == Key.LeftCtrl) ||
             (e.SystemKey == Key.LeftShift) ||
             (e.SystemKey == Key.RightAlt) ||
             (e.SystemKey == Key.RightCtrl) ||
             (e.SystemKey == Key.RightShift) ||
             (e.SystemKey == Key.Capital)))
            return;

        // Only Tab and Shift+Tab reach the tab helper. Tab with Ctrl or Alt skips this branch.
        if (e.Key == Key.Tab && (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)) &&
            (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)))
        {
            var currTextBox = e.Source as TextEditor;
            // Shift+Tab reverses the tab. Expansion to spaces and the tab width come from the
            // editor options.
            e.Handled = AvalonEditTools.ProcessTabIntoTextEditor(
                ref currTextBox,
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift),
                aplEditorOptions.ExpandTabsInExecutableEditors,
                aplEditorOptions.NumberOfSpacesInTab,
                true);
            return;
        }

        if (e.Key == Key.Space && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
            (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)))
        {
            var currTextBox = e.Source as TextEditor;
            // Shift selects deletion, so Ctrl+Space inserts a space and Ctrl+Shift+Space removes
            // one. The boolean flags are passed through to AvalonEditTools as given.
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                e.Handled = AvalonEditTools.DeleteStringFromTextEditor(
                    ref currTextBox,
                    " ", true, true, true, true);
            }
            else
            {
                e.Handled = AvalonEditTools.InsertStringIntoTextEditor(
                    ref currTextBox,
                    " ", true, true, true, true, false);
            }

            return;
        }

        // Ctrl+/ inserts the APL comment glyph, and Ctrl+Shift+/ removes it.
        if (e.Key == Key.OemQuestion && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
            (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)))
        {
            var currTextBox = e.Source as TextEditor;
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                e.Handled = AvalonEditTools.DeleteStringFromTextEditor(
                    ref currTextBox,
                    "⍝", true, true, true, true);
            }
            else
            {
                e.Handled = AvalonEditTools.InsertStringIntoTextEditor(
                    ref currTextBox,
                    "⍝", true, true, true, true, false);
            }

            return;
        }

        else if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
        {
            // This returns without setting Handled, which leaves every other Ctrl combination,
            // such as Ctrl+J, Ctrl+F and the Ctrl+M chords, to the command bindings.
            return;
        }

        // Shift and Alt come from the event's keyboard device and Ctrl from the global Keyboard
        // state. By this point Ctrl cannot be held, because the branch above has returned.
        var unicodeValue =
            KbdDefn.KeyToDecimalUnicode(e.Key, e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift),
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt),
                Keyboard.Modifiers.HasFlag(ModifierKeys.Control), false);

        // -1 means the key has no glyph in the keyboard definition, so the editor's normal
        // handling applies. A mapped key is inserted as text input and the key is consumed.
        if (unicodeValue != -1)
        {
            // The glyph goes through the text area's normal text-input path, so it is inserted as
            // if it had been typed.
            var sTyped = Convert.ToChar(unicodeValue).ToString();
            this.APLTextEditor.TextArea.PerformTextInput(sTyped);
            e.Handled = true;
        }
    }

    #region ValueTips

    /// <summary>
    /// Shows the value of the name under the mouse as a two-line popup. The handler unsubscribes
    /// itself on entry and is re-attached only by HoverStopped, so a tip is computed at most once
    /// per hover.
    /// </summary>
    private void textEditorAPL_PreviewMouseHover(object sender, MouseEventArgs e)
    {
        // if I understand AvalonEdit/WPF correctly then the preview mouse hover can sometimes trigger on preview mouse move
        // but before an AvalonEdit text editor has a chance to prepare the document for display at the current position.
        // this leads to the possibility that code that accesses the current document will lead to an index out of range exception.
        // this attempts to settle the possibility that the pmp stopped will fire before the preview mouse move finishes and thus an exception
        // due to an updated document that the code can't see.
        textEditorAPL.PreviewMouseHover -= textEditorAPL_PreviewMouseHover;
        // If no tip is shown, for example on a blank line or past the line end, the handler still
        // stays unsubscribed until HoverStopped adds it back.
        if (e.Source is TextEditor te)
        {
            if (e.OriginalSource is TextView docView)
            {
                // The mouse position is relative to the view, and adding ScrollOffset turns it
                // into the document-visual coordinates that the line lookups expect.
                var pos = Mouse.GetPosition(docView) + docView.ScrollOffset;
                var docLine = docView.GetDocumentLineByVisualTop(pos.Y);
                var docText = te.Document.GetText(docLine);
                // Blank or whitespace-only lines are skipped, so hovering over them never calls
                // the interpreter.
                if (!string.IsNullOrWhiteSpace(docText))
                {
                    var vl = docView.GetVisualLineFromVisualTop(pos.Y);
                    if (vl != null)
                    {
                        var textViewPosition = vl.GetTextViewPositionFloor(pos, true);
                        vl.GetTextViewPosition(pos, true);
                        // The visual column is used as the character index. For example, hovering
                        // over the fourth character gives 3, and the test below passes when the
                        // line has at least four characters.
                        var vtpos = textViewPosition.VisualColumn;
                        // Only a column inside the line's text is looked up. Hovering past the end
                        // of the line shows nothing.
                        if (vtpos <= (docText.Length - 1))
                        {
                            // The value is taken at the stack level selected in the main window,
                            // or at level 0 when there is none.
                            var selectedSILevel = 0;
                            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
                            if (mainWindow != null)
                            {
                                selectedSILevel = mainWindow.SelectedSILevel;
                            }

                            // The whole line text and the column are passed to ValueTip. A null
                            // result leaves the popup closed.
                            var vts = this.APLISessToApl.ValueTip(docText, vtpos, selectedSILevel, 1000);
                            if (vts != null)
                            {
                                // The returned tip is split on CRLF into the two popup lines.
                                var vtlines = vts.Split(["\r\n"], StringSplitOptions.None);
                                runValueTipLine0.Text = vtlines[0];
                                runValueTipLine1.Text = vtlines[1];
                                // The popup is placed relative to this control, not to the mouse,
                                // so its position does not follow the hovered token.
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
    /// Closes the tip and re-arms hover detection for the next hover.
    /// </summary>
    private void textEditorAPL_PreviewMouseHoverStopped(object sender, MouseEventArgs e)
    {
        popupValueTip.IsOpen = false;
        textEditorAPL.PreviewMouseHover += textEditorAPL_PreviewMouseHover;
    }

    /// <summary>
    /// Any key closes an open value tip. Escape is consumed only in that case, so it does not also
    /// act on the command line.
    /// </summary>
    private void winAeSessionCommandLine_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (popupValueTip.IsOpen == true)
        {
            popupValueTip.IsOpen = false;
            if (e.Key == Key.Escape)
                e.Handled = true;
        }
    }

    #endregion

    #region PreviewMouseRightButtonUp

    /// <summary>
    /// Moves the caret to the click point so that context-menu actions apply where the user
    /// right-clicked.
    /// </summary>
    private void textEditorAPL_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is TextEditor te)
        {
            // MoveCaretToMousePosition is a static MainWindow method. Its result decides whether
            // the right-button-up event continues to the editor.
            e.Handled = MainWindow.MoveCaretToMousePosition(te);
        }
    }

    #endregion

    #region PreviewMouseDoubleClick

    /// <summary>
    /// Each button opens the object named at the caret only when its own editor option is enabled.
    /// </summary>
    private void TextEditorAPL_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Handled is set only when a main window exists and its open call returns true. Otherwise
        // the double-click continues to the editor's own handling.
        if ((e.ChangedButton == MouseButton.Left) && (aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret))
            e.Handled = PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) == true;
        if ((e.ChangedButton == MouseButton.Right) && (aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret))
            e.Handled = PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) == true;
    }

    #endregion

    #region IsKeyboardFocusWithinChanged

    /// <summary>
    /// Raised through OnPropertyChanged by the plain CLR properties. The dependency-property
    /// setters raise their own per-property events instead.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the name of the calling property, so setters call this with no
    /// argument.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// Refreshes the find/replace bar whenever focus enters the control while the bar is visible.
    /// This keeps the bar pointed at this editor and at the current main window and options.
    /// </summary>
    private void winAeSessionCommandLine_IsKeyboardFocusWithinChanged(object sender,
        DependencyPropertyChangedEventArgs e)
    {
        if (sender is UCAeSessionCommandLine { IsKeyboardFocusWithin: true } &&
            ucMiniFindRepl_CmdLine.Visibility == Visibility.Visible)
        {
            UpdateUcMiniFindRepl();
        }
    }

    /// <summary>
    /// Points the shared find/replace bar at this editor under the "History" key. The find options
    /// are given the same editor so that searches run in this text. Replace is always shown here,
    /// and its command checks editability separately.
    /// </summary>
    private void UpdateUcMiniFindRepl()
    {
        // The main window is looked up on each refresh, so the bar follows whichever main window
        // currently hosts this control.
        this.ucMiniFindRepl_CmdLine.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        this.ucMiniFindRepl_CmdLine.ProductName = MainWindow.ProductName;
        this.ucMiniFindRepl_CmdLine.APLColorSet = this.APLColorSet;
        this.ucMiniFindRepl_CmdLine.aplSessionOptions = this.aplSessionOptions;
        this.ucMiniFindRepl_CmdLine.userControlSource = this;
        this.ucMiniFindRepl_CmdLine.TextEditorKVP = new KeyValuePair<TextEditor, string>(
            this.APLTextEditor, "History");
        this.ucMiniFindRepl_CmdLine.aplFindOptions =  this.aplFindOptions;
        // This writes into the shared find-options object, so the next search that reads
        // FindTextEditor from it uses this command-line editor.
        this.ucMiniFindRepl_CmdLine.aplFindOptions.FindTextEditor = this.ucMiniFindRepl_CmdLine.TextEditorKVP;
        this.ucMiniFindRepl_CmdLine.expanderReplace.Visibility = Visibility.Visible;
    }

    #endregion

    #region UCFindCommand (Ctrl+F)

    private static readonly InputGestureCollection UCFindIGC = [new KeyGesture(Key.F, ModifierKeys.Control)];

    private static RoutedCommand _ucFindCommand = new RoutedCommand("UCFindCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCFindIGC);
    public static RoutedCommand UCFindCommand
    {
        get { return _ucFindCommand; }
    }

    private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // This searches this control's visual subtree for a UcMiniFindRepl rather than using
        // ucMiniFindRepl_CmdLine directly. If none is found, nothing happens.
        var miniFindRepl = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(this);
        miniFindRepl?.FindCmd(null, false);
    }

    #endregion

    #region UCReplaceCommand (Ctrl+H)

    private static readonly InputGestureCollection UCReplaceIGC = [new KeyGesture(Key.H, ModifierKeys.Control)];

    private static RoutedCommand _ucReplaceCommand = new RoutedCommand("UCRreplaceCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCReplaceIGC);
    public static RoutedCommand UCReplaceCommand
    {
        get { return _ucReplaceCommand; }
    }

    private void UCReplaceCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Replacing is allowed only while the classic history is editable.
        e.CanExecute = this.aplSessionOptions.ClassicHistoryIsEditable;
    }

    private void UCReplaceCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Like Ctrl+F, this looks up the find bar in the visual tree, and it runs only when
        // CanExecute has confirmed that the classic history is editable.
        var miniFindRepl = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(this);
        miniFindRepl?.ReplaceCmd(null);
    }
    #endregion

    #region UCFindNextCommand (F3)

    private static readonly InputGestureCollection UCFindNextIGC = [new KeyGesture(Key.F3)];

    private static RoutedCommand _ucFindNextCommand = new RoutedCommand("UCFindNextCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCFindNextIGC);
    public static RoutedCommand UCFindNextCommand
    {
        get { return _ucFindNextCommand; }
    }

    private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // This uses the named find-bar field directly, unlike Ctrl+F and Ctrl+H, which search the
        // visual tree.
        ucMiniFindRepl_CmdLine.FindNextCmd(null);
    }

    #endregion

    #region UCFindPreviousCommand (Shift+F3)

    private static readonly InputGestureCollection UCFindPreviousIGC =
        [new KeyGesture(Key.F3, ModifierKeys.Shift)];

    private static RoutedCommand _ucFindPreviousCommand = new RoutedCommand("UCFindPreviousCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCFindPreviousIGC);
    public static RoutedCommand UCFindPreviousCommand
    {
        get { return _ucFindPreviousCommand; }
    }

    private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // This uses the named field, as F3 does, and searches backwards from the current match or
        // caret.
        ucMiniFindRepl_CmdLine.FindPrevCmd();
    }

    #endregion

    #region UCFindTokenUnderCursorCommand (Ctrl+F3)

    private static readonly InputGestureCollection UCFindTokenUnderCursorIGC =
        [new KeyGesture(Key.F3, ModifierKeys.Control)];

    private static RoutedCommand _ucFindTokenUnderCursorCommand = new RoutedCommand("UCFindTokenUnderCursorCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCFindTokenUnderCursorIGC);
    public static RoutedCommand UCFindTokenUnderCursorCommand
    {
        get { return _ucFindTokenUnderCursorCommand; }
    }

    private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    /// <summary>
    /// Finds the token under the caret in the forward direction. Nothing happens when there is no
    /// main window.
    /// </summary>
    private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        if (mainWindow != null)
        {
            // The find bar needs the interpreter from the main window before it can tokenise the
            // text at the caret.
            ucMiniFindRepl_CmdLine.apl = mainWindow.apl;
            ucMiniFindRepl_CmdLine.FindNextTokenCmd(true);
        }
    }

    #endregion

    #region UCFindPriorTokenUnderCursorCommand (Ctrl+Shift+F3)

    private static readonly InputGestureCollection UCFindPriorTokenUnderCursorIGC =
        [new KeyGesture(Key.F3, ModifierKeys.Control | ModifierKeys.Shift)];

    private static RoutedCommand _ucFindPriorTokenUnderCursorCommand = new RoutedCommand("UCFindPriorTokenUnderCursorCommand",
        typeof(UCAeSessionCommandLine), UCAeSessionCommandLine.UCFindPriorTokenUnderCursorIGC);
    public static RoutedCommand UCFindPriorTokenUnderCursorCommand
    {
        get { return _ucFindPriorTokenUnderCursorCommand; }
    }

    private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    /// <summary>
    /// Same as the forward token search, but searches backwards.
    /// </summary>
    private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        if (mainWindow != null)
        {
            // The interpreter is copied from the main window on every call, as in the forward
            // search, so the bar tokenises with the current main window's interpreter.
            ucMiniFindRepl_CmdLine.apl = mainWindow.apl;
            ucMiniFindRepl_CmdLine.FindNextTokenCmd(false);
        }
    }

    #endregion

    #endregion
}
