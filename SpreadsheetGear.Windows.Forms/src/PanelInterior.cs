/*
 * Edits the fill of a selection's interior in a formatting panel, as no fill, a pattern (solid
 * colour, pattern colour and pattern style) or a gradient (style preset, type, direction, angle
 * and editable stops). BindSelection stores the fill source, passes it to the fill binding that
 * drives the pattern-side controls, and reloads the panel. LoadValues reads the interior into the
 * radio buttons and gradient controls and refills the shared gradientStops list. Event handlers
 * hand the sending control to RefreshValue, and ApplyChange turns a sender plus the current
 * control values into one command. pendingStopIndex carries the stop to reselect from ApplyChange
 * into the next LoadValues, which resets it to -1.
 */
using WorkbookView = SpreadsheetGear.WorkbookView;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Shapes;

partial class PanelInterior : PanelBase
{
    /// <summary>
    /// Created in the constructor. It keeps the solid colour, pattern colour and pattern grid in
    /// step with the fill state given to BindSelection, so LoadValues and ApplyChange only handle
    /// the radio buttons and gradient controls.
    /// </summary>
    private FillBinding fillBinding;
    /// <summary>
    /// GradientAngle and LoadValues read and write the angle box through this validator rather than
    /// through the control's own Value.
    /// </summary>
    private NumericValidator angleValidator;
    /// <summary>
    /// Holds the stop position as a whole percentage, while the gradient stores it as a 0..1
    /// fraction. LoadValues multiplies by 100 and StopPosition divides by 100.
    /// </summary>
    private NumericValidator positionValidator;
    /// <summary>
    /// -1 means no pending stop. ApplyChange sets it for Add, Delete and a successful ModifyStop,
    /// and the gradient branch of LoadValues uses it and then resets it.
    /// </summary>
    private int pendingStopIndex;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private TableLayoutPanel tableLayoutPanelFillType;
    private PanelRadioButton radioButtonFillNone;
    private PanelRadioButton radioButtonFillPattern;
    private PanelRadioButton radioButtonFillGradient;
    private TableLayoutPanel tableLayoutPanelGradient;
    private TableLayoutPanel tableLayoutPanelGradientOptions;
    private Label labelGradientType;
    private ComboBox comboBoxGradientType;
    private Label labelGradientDirection;
    private Label labelGradientAngle;
    private NumericUpDown numericUpDownGradientAngle;
    private TableLayoutPanel tableLayoutPanelGradientStops;
    private ComboBox comboBoxGradientStops;
    private TableLayoutPanel tableLayoutPanelGradientStopButtons;
    private Button buttonGradientStopAdd;
    private Button buttonGradientStopDelete;
    private Label labelGradientStopColor;
    private ColorSwatchSource colorPickerGradientStop;
    private Label labelGradientStopPosition;
    private NumericUpDown numericUpDownGradientStopPosition;
    private LineLabel lineLabelGradientStops;
    private LineLabel lineLabelGradientOptions;
    private TableLayoutPanel tableLayoutPanelPattern;
    private Label labelColor;
    private LineLabel lineLabelPatternOptions;
    private ColorSwatchSource colorPickerColor;
    private Label labelGradientPreset;
    private GradientPresetPicker gradientPresetPicker;
    private GradientDirectionPicker gradientDirectionPicker;
    private PatternPicker patternPicker;
    private ColorSwatchSource colorPickerPatternColor;
    private Label labelPatternColor;
    private Label labelPattern;
    /// <summary>
    /// Builds the panel with a null owner by chaining to the internal constructor.
    /// </summary>
    public PanelInterior()
      : this((PanelOwner)null)
    {
    }
    /// <summary>
    /// The binding and validators need the controls, so InitializeComponent must run first.
    /// </summary>
    internal PanelInterior(PanelOwner owner)
      : base(owner)
    {
        InitializeComponent();
        this.AdjustLayout();
        // The fill binding handles the solid colour, pattern colour and pattern picker; this class
        // handles the gradient controls itself.
        this.fillBinding = new FillBinding(this.GetContext(), this,
          this.colorPickerColor.GetColorSource(), this.colorPickerPatternColor.GetColorSource(), this.patternPicker.Grid(), false);
        FormUtil.SetListItems(this.comboBoxGradientType, FormUtil.GetItemTexts(FormUtil.GradientTypeListCells));
        // Gradient stops need a concrete colour, so None and Automatic are hidden from the stop
        // picker.
        this.colorPickerGradientStop.SetShowNone(false);
        this.colorPickerGradientStop.SetShowAutomatic(false);
        // The angle is limited to whole degrees 0..360 and the stop position to whole percent
        // 0..100.
        this.angleValidator = this.CreateRangeBinding(this.numericUpDownGradientAngle, NumberKind.Integer, 0.0, 360.0);
        this.positionValidator = this.CreateRangeBinding(this.numericUpDownGradientStopPosition, NumberKind.Integer, 0.0, 100.0);
        this.pendingStopIndex = -1;
        this.gradientStops = new List<GradientStop>();
    }
    /// <summary>
    /// The whole panel follows the enabled state of the bound fill source, so fillSource must be
    /// set by BindSelection before this runs.
    /// </summary>
    internal override void UpdateEnabled()
    {
        this.Enabled = fillSource.IsEnabled();
    }
    /// <summary>
    /// The source is stored before SetFillState and UpdatePanel because LoadValues, ApplyChange and
    /// UpdateEnabled all read fillSource.
    /// </summary>
    internal void BindSelection(IFillSource source)
    {
        fillSource = source;
        this.fillBinding.SetFillState(source);
        this.UpdatePanel();
    }
    /// <summary>
    /// Starts from Mixed, so an unavailable source leaves every radio button unchecked and disabled
    /// and hides both option tables. Only a gradient pattern fills the gradient controls. None and
    /// plain patterns leave those controls as they were.
    /// </summary>
    internal override void LoadValues()
    {
        FillKind fillKind = FillKind.Mixed;
        bool enabled;
        // Clearing first means any non-gradient or unavailable selection leaves the list empty.
        // ApplyChange reads an empty list as a request for the default gradient when Gradient is
        // chosen.
        this.gradientStops.Clear();
        if (fillSource.IsAvailable())
        {
            SpreadsheetGear.IInterior interior = fillSource.GetInterior();
            SpreadsheetGear.Pattern pattern = interior.Pattern;
            // For the None pattern, this flag separates an explicit no-fill from a selection whose
            // pattern is not uniform.
            bool patternDefined = interior.PatternDefined;
            if (pattern == SpreadsheetGear.Pattern.None)
            {
                // With no pattern, a defined pattern means an explicit no-fill; an undefined one
                // is shown as Pattern, not None.
                fillKind = patternDefined ? FillKind.None : FillKind.Pattern;
            }
            else if (pattern == SpreadsheetGear.Pattern.LinearGradient || pattern == SpreadsheetGear.Pattern.RectangularGradient)
            {
                fillKind = FillKind.Gradient;
                // The cast assumes the interior is an InteriorImpl; any other IInterior makes this
                // null and the next call throws.
                GradientSource gradient = (interior as InteriorImpl).GetGradient();
                bool linear = SpreadsheetGear.Pattern.LinearGradient == pattern;
                bool gradientDefined = interior.GradientDefined;
                PresetGradientType presetType;
                bool presetEnabled;
                GradientKind gradientKind;
                bool kindEnabled;
                GradientColor rotation;
                GradientDirectionMode directionMode;
                bool directionEnabled;
                double angle;
                bool angleEnabled;
                int stopIndex;
                bool stopsEnabled;
                bool canAddStop;
                bool canDeleteStop;
                double position;
                bool positionEnabled;
                ColorFormat stopColor;
                bool stopColorEnabled;
                if (gradientDefined)
                {
                    // The stop list is refilled from the gradient and later reused by ApplyChange,
                    // so it must match the loaded selection.
                    gradient.GetStops(this.gradientStops);
                    int stopCount = this.gradientStops.Count;
                    List<string> stopNames = new List<string>(stopCount);
                    // Each stop gets one name, "Stop 1" to "Stop N", so combo index i always
                    // refers to gradientStops[i] and to stop i in the gradient.
                    for (int i = 0; i < stopCount; ++i)
                        stopNames.Add("Stop " + (i + 1).ToString());
                    // The stop names are only reset when they change, keeping the combo selection
                    // when the count is the same.
                    FormUtil.SetListItemsIfChanged(this.comboBoxGradientStops, stopNames);
                    // The style preset is worked out from the stop list, so the preset picker
                    // shows whichever preset matches these stops.
                    presetType = GradientPresetFactory.FromStops(this.gradientStops);
                    presetEnabled = true;
                    gradientKind = linear ? GradientKind.Linear : GradientKind.Rectangular;
                    kindEnabled = true;
                    rotation = gradient.GetGradientColor();
                    // A linear gradient is shown in angle mode, where the direction picker holds
                    // an angle. A rectangular one is shown in preset mode, where the picker holds
                    // a rotation.
                    directionMode = linear ? GradientDirectionMode.Angle : GradientDirectionMode.Preset;
                    directionEnabled = true;
                    // Only linear gradients carry an angle; rectangular ones show 0 with the angle
                    // box disabled.
                    angle = linear ? gradient.GetAngle() : 0.0;
                    angleEnabled = linear;
                    // A pending index set by Add, Delete or a successful ModifyStop wins over the
                    // combo selection, so the stop just acted on stays selected after reload; it
                    // is reset to -1 at the end of this branch.
                    stopIndex = (this.pendingStopIndex != -1 ? this.pendingStopIndex : this.SelectedStopIndex);
                    stopsEnabled = true;
                    // Clamp into 0..stopCount-1. With 3 stops, an index of 3 after Add past the
                    // end becomes 2; -1 (nothing selected) becomes 0.
                    if (stopIndex < 0)
                    {
                        stopIndex = 0;
                    }
                    else
                    {
                        if (stopIndex >= stopCount)
                            stopIndex = stopCount - 1;
                    }
                    // At most 10 stops may exist and at least 2 must remain, so Add is off at 10
                    // and Delete is off at 2.
                    canAddStop = stopCount < 10;
                    canDeleteStop = stopCount > 2;
                    // Colour and position are read at the clamped index, so they always belong to
                    // an existing stop. The position is a fraction from 0 to 1.
                    stopColor = gradient.GetStopColor(stopIndex);
                    position = gradient.GetStopPosition(stopIndex);
                    positionEnabled = true;
                    stopColorEnabled = true;
                }
                else
                {
                    // With the gradient undefined, the preset and type controls stay enabled so a
                    // new style or type can be picked. Direction, angle, stops, position and
                    // colour are disabled and cleared.
                    presetType = default(PresetGradientType);
                    presetEnabled = true;
                    gradientKind = default(GradientKind);
                    kindEnabled = true;
                    rotation = default(GradientColor);
                    directionMode = GradientDirectionMode.Angle;
                    directionEnabled = false;
                    angle = 0;
                    angleEnabled = false;
                    stopIndex = 0;
                    stopsEnabled = false;
                    canAddStop = false;
                    canDeleteStop = false;
                    position = 0;
                    positionEnabled = false;
                    stopColor = null;
                    stopColorEnabled = false;
                    this.gradientStops.Clear();
                }
                // Both the preset picker and the stop colour picker are given the workbook from
                // the active validator before their values are set.
                this.gradientPresetPicker.SetWorkbook(this.Workbook);
                this.labelGradientPreset.Enabled = (this.gradientPresetPicker.Enabled = presetEnabled);
                if (gradientDefined)
                    this.gradientPresetPicker.SetGradientType(presetType);
                else
                    this.gradientPresetPicker.ClearSelection();
                this.labelGradientType.Enabled = (this.comboBoxGradientType.Enabled = kindEnabled);
                if (gradientDefined)
                    this.comboBoxGradientType.Text = FormUtil.GradientKindToText(gradientKind);
                else
                    this.comboBoxGradientType.SelectedIndex = -1;
                // The direction picker is given the kind and stops before its value is set, since
                // the choices it offers depend on them.
                this.gradientDirectionPicker.Update(this.Workbook, directionMode, gradientKind, this.gradientStops);
                this.labelGradientDirection.Enabled = (this.gradientDirectionPicker.Enabled = directionEnabled);
                if (gradientDefined)
                {
                    // Only the value that matches the mode is pushed. Angle mode takes the angle
                    // as the picker's zoom, and preset mode takes the rotation.
                    switch (directionMode)
                    {
                        case GradientDirectionMode.Angle:
                            this.gradientDirectionPicker.SetZoom(angle);
                            break;
                        case GradientDirectionMode.Preset:
                            this.gradientDirectionPicker.SetRotation(rotation);
                            break;
                    }
                }
                else
                    this.gradientDirectionPicker.ClearSelection();
                this.labelGradientAngle.Enabled = (this.numericUpDownGradientAngle.Enabled = angleEnabled);
                if (gradientDefined)
                    this.angleValidator.SetText(angle.ToString());
                else
                    this.angleValidator.SetText("");
                this.comboBoxGradientStops.Enabled = stopsEnabled;
                if (gradientDefined)
                    this.comboBoxGradientStops.SelectedIndex = stopIndex;
                else
                    this.comboBoxGradientStops.SelectedIndex = -1;
                this.buttonGradientStopAdd.Enabled = canAddStop;
                this.buttonGradientStopDelete.Enabled = canDeleteStop;
                this.labelGradientStopPosition.Enabled = (this.numericUpDownGradientStopPosition.Enabled = positionEnabled);
                if (gradientDefined)
                    this.positionValidator.SetText((position * 100.0).ToString());
                else
                    this.positionValidator.SetText("");
                this.labelGradientStopColor.Enabled = (this.colorPickerGradientStop.Enabled = stopColorEnabled);
                this.colorPickerGradientStop.SetWorkbook(this.Workbook, false);
                if (gradientDefined)
                    this.colorPickerGradientStop.SetColor(stopColor);
                else
                    this.colorPickerGradientStop.ClearSelection();
                // The reloaded text is accepted as each validator's current value so it is not
                // taken as a pending user edit.
                this.angleValidator.AcceptValue();
                this.positionValidator.AcceptValue();
                this.pendingStopIndex = -1;
            }
            else
            {
                // Any pattern other than None or the two gradients, including a solid fill, counts
                // as Pattern.
                fillKind = FillKind.Pattern;
            }
        }
        // A mixed selection clears and disables all three radio buttons.
        enabled = FillKind.Mixed != fillKind;
        FormUtil.SetRadioChecked(this.radioButtonFillNone, FillKind.None == fillKind, enabled);
        FormUtil.SetRadioChecked(this.radioButtonFillPattern, FillKind.Pattern == fillKind, enabled);
        FormUtil.SetRadioChecked(this.radioButtonFillGradient, FillKind.Gradient == fillKind, enabled);
        // Runs after the radio buttons are set, since the visible option table is chosen from
        // CurrentFillKind.
        this.UpdateLayoutVisibility();
    }
    /// <summary>
    /// Does nothing when the source is unavailable. Otherwise the radio buttons decide between
    /// None, Pattern and Gradient. For Gradient, the sending control decides which gradient command
    /// is built, and each branch reads only the controls that command needs.
    /// </summary>
    internal override void ApplyChange(object sender)
    {
        if (fillSource.IsAvailable())
        {
            SpreadsheetGear.Commands.Command command;
            FillCommandBuilder builder;
            // The builder fills in the command that ExecuteCommand runs later, so every branch
            // below only configures the builder.
            fillSource.CreateCommand(out command, out builder);
            switch (CurrentFillKind)
            {
                case FillKind.None:
                    builder.SetNone();
                    break;
                case FillKind.Pattern:
                    builder.SetPattern();
                    break;
                case FillKind.Gradient:
                    if (sender == this.radioButtonFillGradient)
                    {
                        // With stops already loaded, choosing Gradient resends the current
                        // gradient; with none, for example after coming from a non-gradient fill,
                        // the default gradient is applied.
                        if (this.gradientStops.Count > 0)
                        {
                            // GradientChange.None resends the loaded type, rotation, angle and
                            // stops as a whole gradient rather than as a change to single
                            // properties.
                            builder.SetGradient(GradientCommandKind.Gradient,
                              GradientChange.None, this.SelectedGradientKind, this.SelectedRotation,
                              this.GradientAngle, this.gradientStops);
                        }
                        else
                        {
                            builder.SetGradient(GradientCommandKind.DefaultGradient);
                        }
                    }
                    else if (sender == this.gradientPresetPicker)
                    {
                        // A preset replaces the whole gradient, so only the preset type is passed.
                        builder.SetGradient(GradientCommandKind.Preset, this.SelectedPresetType);
                    }
                    else if (sender == this.comboBoxGradientType || sender == this.gradientDirectionPicker || sender == this.numericUpDownGradientAngle)
                    {
                        GradientCommandKind commandKind = GradientCommandKind.Properties;
                        GradientChange changes = GradientChange.None;
                        // The change flags tell the builder which of kind, rotation, angle and
                        // stops to apply. Fields left at their defaults here are ignored unless
                        // their flag is set.
                        GradientKind kind = default(GradientKind);
                        GradientColor rotation = default(GradientColor);
                        double angle = 0.0;
                        List<GradientStop> stops = null;
                        if (sender == this.comboBoxGradientType)
                        {
                            // Changing the type also resends the current stops, and sets a
                            // type-specific default: angle 90 for linear, default rotation for
                            // rectangular.
                            changes |= GradientChange.Kind | GradientChange.Stops;
                            stops = this.gradientStops;
                            switch (kind = SelectedGradientKind)
                            {
                                case GradientKind.Linear:
                                    angle = 90.0;
                                    changes |= GradientChange.Angle;
                                    break;
                                case GradientKind.Rectangular:
                                    rotation = default(GradientColor);
                                    changes |= GradientChange.Rotation;
                                    break;
                            }
                        }
                        else
                        {
                            // The direction picker carries an angle or a rotation depending on its
                            // layout mode, and only the matching change flag is set.
                            if (sender == this.gradientDirectionPicker)
                            {
                                switch (this.gradientDirectionPicker.GetLayoutMode())
                                {
                                    case GradientDirectionMode.Angle:
                                        angle = this.DirectionAngle;
                                        changes |= GradientChange.Angle;
                                        break;
                                    case GradientDirectionMode.Preset:
                                        rotation = this.SelectedRotation;
                                        changes |= GradientChange.Rotation;
                                        break;
                                }
                            }
                            else
                            {
                                // The angle box is the only sender left in this branch, so only
                                // the angle flag is set.
                                angle = this.GradientAngle;
                                changes |= GradientChange.Angle;
                            }
                        }
                        // stops stays null unless the type changed, because property changes from
                        // the direction picker or angle box keep the existing stops.
                        builder.SetGradient(commandKind, changes, kind, rotation,
                          angle, stops);
                    }
                    else if (sender == this.buttonGradientStopAdd || sender == this.buttonGradientStopDelete ||
                      sender == this.numericUpDownGradientStopPosition || sender == this.colorPickerGradientStop)
                    {
                        GradientCommandKind commandKind;
                        GradientChange changes = GradientChange.None;
                        // Position and colour are read for every stop command, though only the
                        // flagged fields are meant to change.
                        int stopIndex = this.SelectedStopIndex;
                        double position = this.StopPosition;
                        SwatchColor color = this.StopColor;
                        if (sender == this.buttonGradientStopAdd)
                        {
                            commandKind = GradientCommandKind.AddStop;
                            // The new stop goes right after the selected one; from stop 2 (index
                            // 1) the command gets index 2 and the panel reselects index 2 on
                            // reload.
                            this.pendingStopIndex = ++stopIndex;
                        }
                        else
                        {
                            if (sender == this.buttonGradientStopDelete)
                            {
                                commandKind = GradientCommandKind.DeleteStop;
                                // After deleting, the stop before it is reselected; deleting index
                                // 0 gives -1, which means no pending index, so the reload clamps
                                // the combo selection instead.
                                this.pendingStopIndex = stopIndex - 1;
                            }
                            else
                            {
                                if (sender == this.numericUpDownGradientStopPosition)
                                {
                                    commandKind = GradientCommandKind.ModifyStop;
                                    changes |= GradientChange.StopPosition;
                                }
                                else
                                {
                                    commandKind = GradientCommandKind.ModifyStop;
                                    changes |= GradientChange.StopColor;
                                }
                            }
                        }
                        // One overload serves add, delete and modify. The changes flags mark which
                        // of position and colour a ModifyStop applies.
                        builder.SetGradient(commandKind, changes, stopIndex, position,
                          color);
                    }
                    break;
            }
            // On failure the panel is reloaded through UpdatePanel, so the controls show the
            // selection's real state again rather than the rejected edit.
            if (this.ExecuteCommand(command))
            {
                // For ModifyStop, the builder's stop index is taken as the one to reselect, so the
                // selection follows the stop after the command runs.
                if (builder.GetCommandKind() == GradientCommandKind.ModifyStop)
                {
                    // Takes the index back from the builder, so the stop that was modified is the
                    // one reselected on the next load.
                    this.pendingStopIndex = builder.GetStopIndex();
                }
            }
            else
                this.UpdatePanel();
        }
    }
    internal override string HelpText
    {
        get { return "Select interior options"; }
    }
    /// <summary>
    /// Exactly one radio button is checked after LoadValues for None, Pattern or Gradient. Mixed,
    /// with none checked, is the state LoadValues sets for mixed or unavailable selections.
    /// </summary>
    private FillKind CurrentFillKind
    {
        get
        {
            if (this.radioButtonFillNone.Checked)
                return FillKind.None;
            if (this.radioButtonFillPattern.Checked)
                return FillKind.Pattern;
            if (this.radioButtonFillGradient.Checked)
                return FillKind.Gradient;
            return FillKind.Mixed;
        }
    }
    /// <summary>
    /// Gives the validated angle, in whole degrees from 0 to 360.
    /// </summary>
    private double GradientAngle
    {
        get { return this.angleValidator.GetValue(); }
    }
    private double DirectionAngle
    {
        get
        {
            // The zoom value is used as the angle only in Angle mode; any other mode gives 0.
            return this.gradientDirectionPicker.GetLayoutMode() == GradientDirectionMode.Angle
              ? this.gradientDirectionPicker.GetZoom() : 0.0;
        }
    }
    private GradientColor SelectedRotation
    {
        get
        {
            // A rotation only exists in Preset mode; otherwise the default rotation is returned.
            return this.gradientDirectionPicker.GetLayoutMode() == GradientDirectionMode.Preset
              ? this.gradientDirectionPicker.GetRotation() : default(GradientColor);
        }
    }
    /// <summary>
    /// Parses the combo text that LoadValues wrote with GradientKindToText. The two must stay in
    /// step for the round trip to work.
    /// </summary>
    private GradientKind SelectedGradientKind
    {
        get { return FormUtil.ParseGradientKind(this.comboBoxGradientType.Text); }
    }
    /// <summary>
    /// Gives the preset currently chosen in the preset picker. Only the preset branch of
    /// ApplyChange reads it.
    /// </summary>
    private PresetGradientType SelectedPresetType
    {
        get { return this.gradientPresetPicker.GetGradientType(); }
    }
    /// <summary>
    /// Gives the stop colour picker's Outline value. ApplyChange reads it for every stop command,
    /// and only ModifyStop with the colour flag applies it.
    /// </summary>
    private SwatchColor StopColor
    {
        get { return this.colorPickerGradientStop.Outline; }
    }
    /// <summary>
    /// Returns -1 when the stops combo has no selection, for example after LoadValues clears it for
    /// an undefined gradient.
    /// </summary>
    private int SelectedStopIndex
    {
        get { return this.comboBoxGradientStops.SelectedIndex; }
    }
    private double StopPosition
    {
        get
        {
            // The percentage box gives 0..100; dividing by 100 and clamping keeps the position in
            // 0..1, so 150 becomes 1 and -5 becomes 0.
            double position = this.positionValidator.GetValue() / 100.0;
            if (position < 0)
            {
                position = 0;
            }
            else if (position > 1)
            {
                position = 1;
            }
            return position;
        }
    }
    /// <summary>
    /// The as-cast gives null when the active validator is not a WorkbookView, and that null is
    /// then passed on to the pickers' SetWorkbook.
    /// </summary>
    private WorkbookView Workbook
    {
        get { return this.GetActiveValidator().Validator() as WorkbookView; }
    }
    /// <summary>
    /// Suspending and resuming the main table around the changes lets visibility and column widths
    /// be applied in one layout pass.
    /// </summary>
    private void UpdateLayoutVisibility()
    {
        this.tableLayoutPanelMain.SuspendLayout();
        bool showPattern = false;
        bool showGradient = false;
        switch (this.CurrentFillKind)
        {
            case FillKind.Gradient:
                showGradient = true;
                break;
            case FillKind.Pattern:
                showPattern = true;
                break;
        }
        // Visibility is only assigned when it differs, avoiding needless layout work.
        if (this.tableLayoutPanelPattern.Visible != showPattern)
            this.tableLayoutPanelPattern.Visible = showPattern;
        if (this.tableLayoutPanelGradient.Visible != showGradient)
            this.tableLayoutPanelGradient.Visible = showGradient;
        // Column 1 holds the pattern options and column 2 the gradient options; the hidden one
        // gets zero width so the visible one takes the whole space. With Mixed or None both keep
        // their last widths.
        if (showPattern)
        {
            this.tableLayoutPanelMain.ColumnStyles[2].Width = 0;
            this.tableLayoutPanelMain.ColumnStyles[1].Width = 100f;
        }
        else
        {
            if (showGradient)
            {
                this.tableLayoutPanelMain.ColumnStyles[1].Width = 0;
                this.tableLayoutPanelMain.ColumnStyles[2].Width = 100f;
            }
        }
        this.tableLayoutPanelMain.ResumeLayout();
    }
    /// <summary>
    /// Wired only to the Add and Delete stop buttons, which ApplyChange tells apart by sender.
    /// </summary>
    private void OnButtonClick(object sender, EventArgs e)
    {
        this.RefreshValue(sender);
    }
    private void OnFillTypeCheckedChanged(object sender, EventArgs e)
    {
        // CheckedChanged also fires on the button being unchecked; only the newly checked one
        // sends a change, so one command results per switch.
        if (((PanelRadioButton) sender).Checked)
            this.RefreshValue(sender);
    }
    /// <summary>
    /// Shared by the preset picker, the direction picker and the stop colour picker, which are
    /// hooked through AddChanged. ApplyChange tells them apart by sender.
    /// </summary>
    private void OnPickerChanged(object sender, EventArgs e)
    {
        this.RefreshValue(sender);
    }
    private void OnComboSelectedIndexChanged(object sender, EventArgs e)
    {
        // Picking a stop only reloads the panel to show that stop; it changes nothing and sends no
        // command. The refresh check stops the reload from recursing when LoadValues itself sets
        // the selection.
        if (sender == this.comboBoxGradientStops)
        {
            if (!this.IsRefreshing())
                this.UpdatePanel();
        }
        else
            this.RefreshValue(sender);
    }
    /// <summary>
    /// The base adjustment runs first, and then the two numeric boxes get a uniform 3-pixel margin.
    /// </summary>
    protected override void AdjustLayout()
    {
        base.AdjustLayout();
        Padding margin = new Padding(3);
        this.SetMargin(this.numericUpDownGradientAngle, margin);
        this.SetMargin(this.numericUpDownGradientStopPosition, margin);
    }
    /// <summary>
    /// The component container is released only on an explicit dispose. The base call then disposes
    /// the child controls as any Windows Forms control does.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds a three-column main table. Column 0 holds the fill-type radio buttons, column 1 the
    /// pattern table and column 2 the gradient table, with the last two starting at 50% width each
    /// until UpdateLayoutVisibility changes them. The radio buttons hook CheckedChanged, both
    /// combos hook SelectedIndexChanged, the stop buttons hook Click and the three gradient-side
    /// pickers hook AddChanged. The two numeric boxes get no handler here. The angle box steps by
    /// 10 up to 360. Layout stays suspended until every control is placed.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new TableLayoutPanel();
        this.tableLayoutPanelFillType = new TableLayoutPanel();
        this.radioButtonFillNone = new PanelRadioButton();
        this.radioButtonFillPattern = new PanelRadioButton();
        this.radioButtonFillGradient = new PanelRadioButton();
        this.tableLayoutPanelGradient = new TableLayoutPanel();
        this.tableLayoutPanelGradientOptions = new TableLayoutPanel();
        this.labelGradientType = new Label();
        this.comboBoxGradientType = new ComboBox();
        this.labelGradientDirection = new Label();
        this.labelGradientAngle = new Label();
        this.numericUpDownGradientAngle = new NumericUpDown();
        this.labelGradientPreset = new Label();
        this.gradientPresetPicker = new GradientPresetPicker();
        this.gradientDirectionPicker = new GradientDirectionPicker();
        this.tableLayoutPanelGradientStops = new TableLayoutPanel();
        this.labelGradientStopColor = new Label();
        this.colorPickerGradientStop = new ColorSwatchSource();
        this.labelGradientStopPosition = new Label();
        this.numericUpDownGradientStopPosition = new NumericUpDown();
        this.lineLabelGradientStops = new LineLabel();
        this.tableLayoutPanelGradientStopButtons = new TableLayoutPanel();
        this.comboBoxGradientStops = new ComboBox();
        this.buttonGradientStopAdd = new Button();
        this.buttonGradientStopDelete = new Button();
        this.lineLabelGradientOptions = new LineLabel();
        this.tableLayoutPanelPattern = new TableLayoutPanel();
        this.patternPicker = new PatternPicker();
        this.colorPickerPatternColor = new ColorSwatchSource();
        this.labelColor = new Label();
        this.lineLabelPatternOptions = new LineLabel();
        this.colorPickerColor = new ColorSwatchSource();
        this.labelPatternColor = new Label();
        this.labelPattern = new Label();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelFillType.SuspendLayout();
        this.tableLayoutPanelGradient.SuspendLayout();
        this.tableLayoutPanelGradientOptions.SuspendLayout();
        ((ISupportInitialize) (this.numericUpDownGradientAngle)).BeginInit();
        this.tableLayoutPanelGradientStops.SuspendLayout();
        ((ISupportInitialize) (this.numericUpDownGradientStopPosition)).BeginInit();
        this.tableLayoutPanelGradientStopButtons.SuspendLayout();
        this.tableLayoutPanelPattern.SuspendLayout();
        this.SuspendLayout();
        this.tableLayoutPanelMain.ColumnCount = 3;
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelFillType, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGradient, 2, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPattern, 1, 0);
        this.tableLayoutPanelMain.Dock = DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new Point(0, 0);
        this.tableLayoutPanelMain.Margin = new Padding(0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 1;
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.Size = new Size(680, 480);
        this.tableLayoutPanelMain.TabIndex = 0;
        this.tableLayoutPanelFillType.AutoSize = true;
        this.tableLayoutPanelFillType.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelFillType.ColumnCount = 1;
        this.tableLayoutPanelFillType.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillNone, 0, 0);
        this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillPattern, 0, 1);
        this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillGradient, 0, 2);
        this.tableLayoutPanelFillType.Location = new Point(11, 8);
        this.tableLayoutPanelFillType.Name = "tableLayoutPanelFillType";
        this.tableLayoutPanelFillType.RowCount = 3;
        this.tableLayoutPanelFillType.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelFillType.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelFillType.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelFillType.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.tableLayoutPanelFillType.Size = new Size(71, 69);
        this.tableLayoutPanelFillType.TabIndex = 0;
        this.radioButtonFillNone.AutoSize = true;
        this.radioButtonFillNone.Location = new Point(3, 3);
        this.radioButtonFillNone.Name = "radioButtonFillNone";
        this.radioButtonFillNone.Size = new Size(51, 17);
        this.radioButtonFillNone.TabIndex = 0;
        this.radioButtonFillNone.TabStop = true;
        this.radioButtonFillNone.Text = "&None";
        this.radioButtonFillNone.UseVisualStyleBackColor = true;
        this.radioButtonFillNone.CheckedChanged += new EventHandler(this.OnFillTypeCheckedChanged);
        this.radioButtonFillPattern.AutoSize = true;
        this.radioButtonFillPattern.Location = new Point(3, 26);
        this.radioButtonFillPattern.Name = "radioButtonFillPattern";
        this.radioButtonFillPattern.Size = new Size(59, 17);
        this.radioButtonFillPattern.TabIndex = 1;
        this.radioButtonFillPattern.TabStop = true;
        this.radioButtonFillPattern.Text = "&Pattern";
        this.radioButtonFillPattern.UseVisualStyleBackColor = true;
        this.radioButtonFillPattern.CheckedChanged += new EventHandler(this.OnFillTypeCheckedChanged);
        this.radioButtonFillGradient.AutoSize = true;
        this.radioButtonFillGradient.Location = new Point(3, 49);
        this.radioButtonFillGradient.Name = "radioButtonFillGradient";
        this.radioButtonFillGradient.Size = new Size(65, 17);
        this.radioButtonFillGradient.TabIndex = 2;
        this.radioButtonFillGradient.TabStop = true;
        this.radioButtonFillGradient.Text = "&Gradient";
        this.radioButtonFillGradient.UseVisualStyleBackColor = true;
        this.radioButtonFillGradient.CheckedChanged += new EventHandler(this.OnFillTypeCheckedChanged);
        this.tableLayoutPanelGradient.ColumnCount = 2;
        this.tableLayoutPanelGradient.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradient.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientOptions, 0, 1);
        this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientStops, 0, 7);
        this.tableLayoutPanelGradient.Controls.Add(this.lineLabelGradientStops, 0, 3);
        this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientStopButtons, 0, 5);
        this.tableLayoutPanelGradient.Controls.Add(this.lineLabelGradientOptions, 0, 0);
        this.tableLayoutPanelGradient.Dock = DockStyle.Fill;
        this.tableLayoutPanelGradient.Location = new Point(381, 8);
        this.tableLayoutPanelGradient.Name = "tableLayoutPanelGradient";
        this.tableLayoutPanelGradient.RowCount = 8;
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelGradient.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradient.Size = new Size(288, 461);
        this.tableLayoutPanelGradient.TabIndex = 2;
        this.tableLayoutPanelGradientOptions.AutoSize = true;
        this.tableLayoutPanelGradientOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelGradientOptions.ColumnCount = 2;
        this.tableLayoutPanelGradientOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientType, 0, 1);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.comboBoxGradientType, 1, 1);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientDirection, 0, 2);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientAngle, 0, 3);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.numericUpDownGradientAngle, 1, 3);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientPreset, 0, 0);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.gradientPresetPicker, 1, 0);
        this.tableLayoutPanelGradientOptions.Controls.Add(this.gradientDirectionPicker, 1, 2);
        this.tableLayoutPanelGradientOptions.Location = new Point(3, 24);
        this.tableLayoutPanelGradientOptions.Name = "tableLayoutPanelGradientOptions";
        this.tableLayoutPanelGradientOptions.RowCount = 4;
        this.tableLayoutPanelGradientOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientOptions.Size = new Size(184, 107);
        this.tableLayoutPanelGradientOptions.TabIndex = 1;
        this.labelGradientType.Anchor = AnchorStyles.Left;
        this.labelGradientType.AutoSize = true;
        this.labelGradientType.Location = new Point(3, 34);
        this.labelGradientType.Name = "labelGradientType";
        this.labelGradientType.Size = new Size(34, 13);
        this.labelGradientType.TabIndex = 2;
        this.labelGradientType.Text = "T&ype:";
        this.comboBoxGradientType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxGradientType.FormattingEnabled = true;
        this.comboBoxGradientType.Location = new Point(61, 30);
        this.comboBoxGradientType.Name = "comboBoxGradientType";
        this.comboBoxGradientType.Size = new Size(100, 21);
        this.comboBoxGradientType.TabIndex = 3;
        this.comboBoxGradientType.SelectedIndexChanged += new EventHandler(this.OnComboSelectedIndexChanged);
        this.labelGradientDirection.Anchor = AnchorStyles.Left;
        this.labelGradientDirection.AutoSize = true;
        this.labelGradientDirection.Location = new Point(3, 61);
        this.labelGradientDirection.Name = "labelGradientDirection";
        this.labelGradientDirection.Size = new Size(52, 13);
        this.labelGradientDirection.TabIndex = 4;
        this.labelGradientDirection.Text = "&Direction:";
        this.labelGradientAngle.Anchor = AnchorStyles.Left;
        this.labelGradientAngle.AutoSize = true;
        this.labelGradientAngle.Location = new Point(3, 87);
        this.labelGradientAngle.Name = "labelGradientAngle";
        this.labelGradientAngle.Size = new Size(37, 13);
        this.labelGradientAngle.TabIndex = 6;
        this.labelGradientAngle.Text = "Angl&e:";
        this.numericUpDownGradientAngle.Increment = new decimal(new int[]
        {
            10,
            0,
            0,
            0
        });
        this.numericUpDownGradientAngle.Location = new Point(61, 84);
        this.numericUpDownGradientAngle.Maximum = new decimal(new int[]
        {
            360,
            0,
            0,
            0
        });
        this.numericUpDownGradientAngle.Name = "numericUpDownGradientAngle";
        this.numericUpDownGradientAngle.Size = new Size(52, 20);
        this.numericUpDownGradientAngle.TabIndex = 7;
        this.labelGradientPreset.Anchor = AnchorStyles.Left;
        this.labelGradientPreset.AutoSize = true;
        this.labelGradientPreset.Location = new Point(3, 7);
        this.labelGradientPreset.Name = "labelGradientPreset";
        this.labelGradientPreset.Size = new Size(33, 13);
        this.labelGradientPreset.TabIndex = 0;
        this.labelGradientPreset.Text = "Style:";
        this.gradientPresetPicker.Location = new Point(61, 3);
        this.gradientPresetPicker.Name = "gradientPresetPicker";
        this.gradientPresetPicker.Size = new Size(120, 21);
        this.gradientPresetPicker.TabIndex = 1;
        this.gradientPresetPicker.Text = "gradientPresetPickerDropDown1";
        this.gradientPresetPicker.AddChanged(new EventHandler(this.OnPickerChanged));
        this.gradientDirectionPicker.Location = new Point(61, 57);
        this.gradientDirectionPicker.Name = "gradientDirectionPicker";
        this.gradientDirectionPicker.Size = new Size(120, 21);
        this.gradientDirectionPicker.TabIndex = 5;
        this.gradientDirectionPicker.Text = "gradientDirectionPickerDropDown1";
        this.gradientDirectionPicker.AddChanged(new EventHandler(this.OnPickerChanged));
        this.tableLayoutPanelGradientStops.AutoSize = true;
        this.tableLayoutPanelGradientStops.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelGradientStops.ColumnCount = 4;
        this.tableLayoutPanelGradientStops.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientStops.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8f));
        this.tableLayoutPanelGradientStops.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientStops.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8f));
        this.tableLayoutPanelGradientStops.Controls.Add(this.labelGradientStopColor, 0, 1);
        this.tableLayoutPanelGradientStops.Controls.Add(this.colorPickerGradientStop, 2, 1);
        this.tableLayoutPanelGradientStops.Controls.Add(this.labelGradientStopPosition, 0, 0);
        this.tableLayoutPanelGradientStops.Controls.Add(this.numericUpDownGradientStopPosition, 2, 0);
        this.tableLayoutPanelGradientStops.Location = new Point(3, 208);
        this.tableLayoutPanelGradientStops.Name = "tableLayoutPanelGradientStops";
        this.tableLayoutPanelGradientStops.RowCount = 2;
        this.tableLayoutPanelGradientStops.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientStops.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientStops.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.tableLayoutPanelGradientStops.Size = new Size(195, 53);
        this.tableLayoutPanelGradientStops.TabIndex = 4;
        this.labelGradientStopColor.Anchor = AnchorStyles.Left;
        this.labelGradientStopColor.AutoSize = true;
        this.labelGradientStopColor.Location = new Point(3, 33);
        this.labelGradientStopColor.Name = "labelGradientStopColor";
        this.labelGradientStopColor.Size = new Size(34, 13);
        this.labelGradientStopColor.TabIndex = 2;
        this.labelGradientStopColor.Text = "&Color:";
        this.colorPickerGradientStop.Dock = DockStyle.Fill;
        this.colorPickerGradientStop.Location = new Point(64, 29);
        this.colorPickerGradientStop.Name = "colorPickerGradientStop";
        this.colorPickerGradientStop.Size = new Size(120, 21);
        this.colorPickerGradientStop.TabIndex = 3;
        this.colorPickerGradientStop.Text = "colorPickerDropDown1";
        this.colorPickerGradientStop.AddChanged(new EventHandler(this.OnPickerChanged));
        this.labelGradientStopPosition.Anchor = AnchorStyles.Left;
        this.labelGradientStopPosition.AutoSize = true;
        this.labelGradientStopPosition.Location = new Point(3, 6);
        this.labelGradientStopPosition.Name = "labelGradientStopPosition";
        this.labelGradientStopPosition.Size = new Size(47, 13);
        this.labelGradientStopPosition.TabIndex = 0;
        this.labelGradientStopPosition.Text = "P&osition:";
        this.numericUpDownGradientStopPosition.Location = new Point(64, 3);
        this.numericUpDownGradientStopPosition.Name = "numericUpDownGradientStopPosition";
        this.numericUpDownGradientStopPosition.Size = new Size(52, 20);
        this.numericUpDownGradientStopPosition.TabIndex = 1;
        this.tableLayoutPanelGradient.SetColumnSpan(this.lineLabelGradientStops, 2);
        this.lineLabelGradientStops.Dock = DockStyle.Top;
        this.lineLabelGradientStops.Location = new Point(3, 142);
        this.lineLabelGradientStops.Name = "lineLabelGradientStops";
        this.lineLabelGradientStops.Size = new Size(282, 15);
        this.lineLabelGradientStops.TabIndex = 2;
        this.lineLabelGradientStops.Text = "Gradient stops";
        this.tableLayoutPanelGradientStopButtons.AutoSize = true;
        this.tableLayoutPanelGradientStopButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelGradientStopButtons.ColumnCount = 4;
        this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelGradientStopButtons.Controls.Add(this.comboBoxGradientStops, 0, 0);
        this.tableLayoutPanelGradientStopButtons.Controls.Add(this.buttonGradientStopAdd, 2, 0);
        this.tableLayoutPanelGradientStopButtons.Controls.Add(this.buttonGradientStopDelete, 3, 0);
        this.tableLayoutPanelGradientStopButtons.Location = new Point(3, 168);
        this.tableLayoutPanelGradientStopButtons.Name = "tableLayoutPanelGradientStopButtons";
        this.tableLayoutPanelGradientStopButtons.RowCount = 1;
        this.tableLayoutPanelGradientStopButtons.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelGradientStopButtons.Size = new Size(248, 29);
        this.tableLayoutPanelGradientStopButtons.TabIndex = 3;
        this.comboBoxGradientStops.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxGradientStops.FormattingEnabled = true;
        this.comboBoxGradientStops.Location = new Point(3, 3);
        this.comboBoxGradientStops.Name = "comboBoxGradientStops";
        this.comboBoxGradientStops.Size = new Size(75, 21);
        this.comboBoxGradientStops.TabIndex = 0;
        this.comboBoxGradientStops.SelectedIndexChanged += new EventHandler(this.OnComboSelectedIndexChanged);
        this.buttonGradientStopAdd.AutoSize = true;
        this.buttonGradientStopAdd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.buttonGradientStopAdd.Location = new Point(89, 3);
        this.buttonGradientStopAdd.MinimumSize = new Size(75, 0);
        this.buttonGradientStopAdd.Name = "buttonGradientStopAdd";
        this.buttonGradientStopAdd.Size = new Size(75, 23);
        this.buttonGradientStopAdd.TabIndex = 1;
        this.buttonGradientStopAdd.Text = "&Add";
        this.buttonGradientStopAdd.UseVisualStyleBackColor = true;
        this.buttonGradientStopAdd.Click += new EventHandler(this.OnButtonClick);
        this.buttonGradientStopDelete.AutoSize = true;
        this.buttonGradientStopDelete.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.buttonGradientStopDelete.Location = new Point(170, 3);
        this.buttonGradientStopDelete.MinimumSize = new Size(75, 0);
        this.buttonGradientStopDelete.Name = "buttonGradientStopDelete";
        this.buttonGradientStopDelete.Size = new Size(75, 23);
        this.buttonGradientStopDelete.TabIndex = 2;
        this.buttonGradientStopDelete.Text = "De&lete";
        this.buttonGradientStopDelete.UseVisualStyleBackColor = true;
        this.buttonGradientStopDelete.Click += new EventHandler(this.OnButtonClick);
        this.tableLayoutPanelGradient.SetColumnSpan(this.lineLabelGradientOptions, 2);
        this.lineLabelGradientOptions.Dock = DockStyle.Top;
        this.lineLabelGradientOptions.Location = new Point(3, 3);
        this.lineLabelGradientOptions.Name = "lineLabelGradientOptions";
        this.lineLabelGradientOptions.Size = new Size(282, 15);
        this.lineLabelGradientOptions.TabIndex = 0;
        this.lineLabelGradientOptions.Text = "Fill options";
        this.tableLayoutPanelPattern.ColumnCount = 4;
        this.tableLayoutPanelPattern.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8f));
        this.tableLayoutPanelPattern.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.tableLayoutPanelPattern.Controls.Add(this.patternPicker, 2, 6);
        this.tableLayoutPanelPattern.Controls.Add(this.colorPickerPatternColor, 2, 4);
        this.tableLayoutPanelPattern.Controls.Add(this.labelColor, 0, 2);
        this.tableLayoutPanelPattern.Controls.Add(this.lineLabelPatternOptions, 0, 0);
        this.tableLayoutPanelPattern.Controls.Add(this.colorPickerColor, 2, 2);
        this.tableLayoutPanelPattern.Controls.Add(this.labelPatternColor, 0, 4);
        this.tableLayoutPanelPattern.Controls.Add(this.labelPattern, 0, 6);
        this.tableLayoutPanelPattern.Dock = DockStyle.Fill;
        this.tableLayoutPanelPattern.Location = new Point(88, 8);
        this.tableLayoutPanelPattern.Name = "tableLayoutPanelPattern";
        this.tableLayoutPanelPattern.RowCount = 8;
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPattern.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        this.tableLayoutPanelPattern.Size = new Size(287, 461);
        this.tableLayoutPanelPattern.TabIndex = 1;
        this.patternPicker.Dock = DockStyle.Fill;
        this.patternPicker.Location = new Point(87, 93);
        this.patternPicker.Name = "patternPicker";
        this.patternPicker.Size = new Size(120, 21);
        this.patternPicker.TabIndex = 6;
        this.patternPicker.Text = "themeColorPickerDropDown2";
        this.colorPickerPatternColor.Dock = DockStyle.Fill;
        this.colorPickerPatternColor.Location = new Point(87, 61);
        this.colorPickerPatternColor.Name = "colorPickerPatternColor";
        this.colorPickerPatternColor.Size = new Size(120, 21);
        this.colorPickerPatternColor.TabIndex = 4;
        this.colorPickerPatternColor.Text = "colorPickerPatternColor";
        this.labelColor.Anchor = AnchorStyles.Left;
        this.labelColor.AutoSize = true;
        this.labelColor.Location = new Point(3, 33);
        this.labelColor.Name = "labelColor";
        this.labelColor.Size = new Size(34, 13);
        this.labelColor.TabIndex = 1;
        this.labelColor.Text = "&Color:";
        this.tableLayoutPanelPattern.SetColumnSpan(this.lineLabelPatternOptions, 4);
        this.lineLabelPatternOptions.Dock = DockStyle.Top;
        this.lineLabelPatternOptions.Location = new Point(3, 3);
        this.lineLabelPatternOptions.Name = "lineLabelPatternOptions";
        this.lineLabelPatternOptions.Size = new Size(281, 15);
        this.lineLabelPatternOptions.TabIndex = 0;
        this.lineLabelPatternOptions.Text = "Fill options";
        this.colorPickerColor.Dock = DockStyle.Fill;
        this.colorPickerColor.Location = new Point(87, 29);
        this.colorPickerColor.Name = "colorPickerColor";
        this.colorPickerColor.Size = new Size(120, 21);
        this.colorPickerColor.TabIndex = 2;
        this.colorPickerColor.Text = "colorPickerSolid";
        this.labelPatternColor.Anchor = AnchorStyles.Left;
        this.labelPatternColor.AutoSize = true;
        this.labelPatternColor.Location = new Point(3, 65);
        this.labelPatternColor.Name = "labelPatternColor";
        this.labelPatternColor.Size = new Size(70, 13);
        this.labelPatternColor.TabIndex = 3;
        this.labelPatternColor.Text = "&Pattern color:";
        this.labelPattern.Anchor = AnchorStyles.Left;
        this.labelPattern.AutoSize = true;
        this.labelPattern.Location = new Point(3, 97);
        this.labelPattern.Name = "labelPattern";
        this.labelPattern.Size = new Size(44, 13);
        this.labelPattern.TabIndex = 5;
        this.labelPattern.Text = "&Pattern:";
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelInterior";
        this.Size = new Size(680, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelFillType.ResumeLayout(false);
        this.tableLayoutPanelFillType.PerformLayout();
        this.tableLayoutPanelGradient.ResumeLayout(false);
        this.tableLayoutPanelGradient.PerformLayout();
        this.tableLayoutPanelGradientOptions.ResumeLayout(false);
        this.tableLayoutPanelGradientOptions.PerformLayout();
        ((ISupportInitialize) (this.numericUpDownGradientAngle)).EndInit();
        this.tableLayoutPanelGradientStops.ResumeLayout(false);
        this.tableLayoutPanelGradientStops.PerformLayout();
        ((ISupportInitialize) (this.numericUpDownGradientStopPosition)).EndInit();
        this.tableLayoutPanelGradientStopButtons.ResumeLayout(false);
        this.tableLayoutPanelGradientStopButtons.PerformLayout();
        this.tableLayoutPanelPattern.ResumeLayout(false);
        this.tableLayoutPanelPattern.PerformLayout();
        this.ResumeLayout(false);
    }
}
