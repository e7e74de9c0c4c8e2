/*
 * A property-page panel that shows and edits the fill of a selection, as no fill, solid, gradient
 * or automatic. BindModel stores the IFillModel and must run before UpdateData or OnClicked, since
 * both read it. UpdateData reads the fill, rebuilds the gradientStops list and writes values and
 * enabled states into the controls, then sets the fill-type radios. OnClicked turns the changed
 * control into a call on the command's IFillCommandSink and executes the command.
 * gradientStopsIndexForceCombo carries the stop to select across the refresh that follows adding
 * or deleting a stop.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SpreadsheetGear.Shapes;

internal partial class PanelFill : PanelBase
{
    /// <summary>
    /// Keeps the gradient angle box within 0 to 360. UpdateData writes text through it and
    /// CurrentGradientAngle reads the value back from it.
    /// </summary>
    private NumericValidator gradientAngleLimiter;
    /// <summary>
    /// Keeps the stop position box within 0 to 100, a percent. The model holds the position as a
    /// fraction, so UpdateData multiplies by 100 and OnClicked divides: 0.35 shows as 35.
    /// </summary>
    private NumericValidator gradientStopOffsetLimiter;
    /// <summary>
    /// Stop index that the next UpdateData selects instead of the stops combo's own selection; -1
    /// means no override. OnClicked sets it on add or delete, and the gradient branch of UpdateData
    /// resets it to -1 once used.
    /// </summary>
    private int gradientStopsIndexForceCombo;

    public PanelFill() : this(null)
    {
    }

    /// <summary>
    /// InitializeComponent must run first, because every later line uses controls it creates.
    /// </summary>
    internal PanelFill(PropertyPages propertyPages) : base(propertyPages)
    {
        InitializeComponent();
        this.InitializeControls();

        // CurrentGradientStyle maps the combo's Text back to a GradientKind with
        // EnumHelpers.GetEnum, so the texts listed here must parse back to their kinds.
        EnumHelpers.SetListItems(this.comboBoxGradientType, EnumHelpers.GradientKindsToText(EnumHelpers.GradientTypeListShapes));
        // No-fill and automatic are chosen with the fill-type radio buttons, so neither color
        // picker offers those buttons.
        this.colorPickerSolid.CreateNoFillButton = false;
        this.colorPickerSolid.CreateAutomaticButton = false;
        this.colorPickerGradientStop.CreateNoFillButton = false;
        this.colorPickerGradientStop.CreateAutomaticButton = false;

        // Both validators are bound to their NumericUpDown here and used later through SetText,
        // Validate and GetValue.
        this.gradientAngleLimiter = this.CreateRangeBinding(this.numericUpDownGradientAngle, InputKind.Number, 0.0d, 360.0d);
        this.gradientStopOffsetLimiter = this.CreateRangeBinding(this.numericUpDownGradientStopPosition, InputKind.Number, 0.0d, 100.0d);

        this.gradientStopsIndexForceCombo = -1;
        this.gradientStops = new List<GradientStop>();
    }
    /// <summary>
    /// Enables the whole panel only when the model says the fill panel can be shown for the current
    /// selection.
    /// </summary>
    internal override void OnSelectionUpdated()
    {
        this.Enabled = propertyPageData.CanShowFillPanel();
    }
    /// <summary>
    /// Hides the Automatic and Gradient radios when the model does not allow them, then calls
    /// UpdateManual so the controls show the new model's data.
    /// </summary>
    internal void BindModel(IFillModel propertyPageData)
    {
        this.propertyPageData = propertyPageData;

        this.radioButtonFillAuto.Visible = propertyPageData.AllowAutomaticFill();
        this.radioButtonFillGradient.Visible = propertyPageData.AllowFillGradient();

        base.UpdateManual();
    }
    /// <summary>
    /// Works out a FillKind and fills the controls for that kind. fillKind stays Indeterminate when
    /// the model is unavailable, when isUniform is false, when a visible fill has a type other than
    /// gradient or solid, or when the fill is a gradient but the model disallows gradients.
    /// </summary>
    internal override void UpdateData()
    {
        FillKind fillKind = FillKind.Indeterminate;

        if (this.propertyPageData.IsAvailable())
        {
            IFillFormat fillFormat;
            bool isAutomatic;
            bool isUniform;

            this.propertyPageData.GetFillData(out fillFormat, out isAutomatic, out isUniform);

            if (isUniform)
            {
                // Automatic is tested before Visible, so an automatic fill shows as Automatic
                // whatever its Visible value.
                if (isAutomatic)
                {
                    fillKind = FillKind.Automatic;
                }
                else if (fillFormat.Visible)
                {
                    switch (fillFormat.Type)
                    {
                        case FillType.Gradient:
                            if (this.propertyPageData.AllowFillGradient())
                            {
                                fillKind = FillKind.Gradient;

                                // The cast gives access to HasGradient, HasGradientStops and the
                                // kind, variant and angle getters used below. It throws
                                // InvalidCastException if the model returns a different
                                // IFillFormat implementation.
                                FillFormatAdapter gradientFill = (FillFormatAdapter)fillFormat;
                                PresetGradientType presetType;
                                bool presetSet, presetEnabled;
                                GradientKind gradientKind;
                                bool gradientKindSet, gradientKindEnabled;
                                GradientColor variant;
                                MsoGradientStyle gradientStyle;
                                bool directionSet, directionEnabled;
                                double angle;
                                bool angleSet, angleEnabled;

                                // Each control gets a Set flag, which chooses between showing the
                                // value and clearing it, and an Enabled flag. A Mixed preset
                                // clears the preset picker. Direction is available for Linear,
                                // Radial and Rectangular, angle only for Linear. Any kind other
                                // than Linear uses the Radial style: Rectangular gets the Radial
                                // style, direction enabled and angle disabled.
                                if (gradientFill.HasGradient())
                                {
                                    presetType = fillFormat.PresetGradientType;
                                    presetSet = presetType != PresetGradientType.Mixed;
                                    presetEnabled = true;
                                    gradientKind = gradientFill.GetGradientKind();
                                    gradientKindSet = true;
                                    gradientKindEnabled = true;
                                    variant = gradientFill.GetGradientVariant();
                                    gradientStyle = gradientKind == GradientKind.Linear ? MsoGradientStyle.Linear : MsoGradientStyle.Radial;
                                    directionSet = gradientKind == GradientKind.Linear || gradientKind == GradientKind.Radial || gradientKind == GradientKind.Rectangular;
                                    directionEnabled = directionSet;
                                    angle = gradientFill.GetGradientAngle();
                                    angleSet = gradientKind == GradientKind.Linear;
                                    angleEnabled = angleSet;
                                }
                                else
                                {
                                    presetType = default(PresetGradientType);
                                    presetSet = false;
                                    presetEnabled = true;
                                    gradientKind = GradientKind.Linear;
                                    gradientKindSet = false;
                                    gradientKindEnabled = true;
                                    variant = default(GradientColor);
                                    gradientStyle = MsoGradientStyle.Linear;
                                    directionSet = false;
                                    directionEnabled = false;
                                    angle = 0.0d;
                                    angleSet = false;
                                    angleEnabled = false;
                                }

                                int selectedIndex;
                                bool selectedIndexSet, stopsEnabled, positionCanSet, stopRemoveStates;
                                double stopOffset;
                                bool stopOffsetSet, stopOffsetEnabled;
                                ColorFormat stopColor;
                                bool stopColorSet, stopColorEnabled;
                                double transparency;
                                bool transparencySet, transparencyEnabled;

                                if (gradientFill.HasGradientStops())
                                {
                                    // An index forced by a previous add or delete takes priority
                                    // over the combo's current selection.
                                    selectedIndex = this.gradientStopsIndexForceCombo != -1 ? this.gradientStopsIndexForceCombo : this.comboBoxGradientStops.SelectedIndex;
                                    selectedIndexSet = true;
                                    stopsEnabled = true;

                                    IGradientStops stops = fillFormat.GradientStops;
                                    int count = stops.Count;

                                    // The list is rebuilt from the model on every refresh. The
                                    // direction picker uses it below, and OnClicked sends it back
                                    // to restore the gradient when the Gradient radio is chosen
                                    // again.
                                    this.gradientStops.Clear();
                                    this.gradientStops.Capacity = count;

                                    // The names are numbered from 1 and the combo indexes from 0,
                                    // so "Stop 1" is index 0.
                                    List<string> stopNames = new List<string>();
                                    for (int i = 0; i < count; i++)
                                    {
                                        IGradientStop stop = stops[i];

                                        ColorFormat color = ((ColorFormatAdapter)stop.Color).GetColorFormat();
                                        double position = stop.Position;
                                        double transparency1 = stop.Transparency;

                                        this.gradientStops.Add(GradientStop.Create(position, color, transparency1));
                                        stopNames.Add("Stop " + (i + 1).ToString());
                                    }

                                    EnumHelpers.SetListItemsIfChanged(this.comboBoxGradientStops, stopNames);

                                    // Clamps the selection into the list: with 3 stops, index 5
                                    // becomes 2, and -1 (nothing selected) becomes 0.
                                    if (selectedIndex < 0)
                                    {
                                        selectedIndex = 0;
                                    }
                                    else if (selectedIndex >= count)
                                    {
                                        selectedIndex = count - 1;
                                    }

                                    // Add is enabled below 10 stops and Delete above 2. With 2
                                    // stops Add is on and Delete is off; with 10 stops Add is off.
                                    positionCanSet = count < 10;
                                    stopRemoveStates = count > 2;

                                    IGradientStop selectedStop = stops[selectedIndex];
                                    IColorFormat selectedColor = selectedStop.Color;

                                    stopOffset = selectedStop.Position;
                                    stopOffsetSet = true;
                                    stopOffsetEnabled = true;
                                    stopColor = ((ColorFormatAdapter)selectedColor).GetColorFormat();
                                    // The stop's color is shown only when SchemeColorDefined is
                                    // true; otherwise SetColorType clears the picker.
                                    stopColorSet = selectedColor.SchemeColorDefined;
                                    stopColorEnabled = true;
                                    transparency = selectedStop.Transparency;
                                    transparencySet = true;
                                    transparencyEnabled = true;
                                }
                                else
                                {
                                    // Without stops, every stop control is disabled and cleared.
                                    // gradientStops is emptied, so choosing Gradient again in
                                    // OnClicked applies the default gradient rather than a
                                    // restore.
                                    selectedIndex = 0;
                                    selectedIndexSet = false;
                                    stopsEnabled = false;
                                    positionCanSet = false;
                                    stopRemoveStates = false;
                                    stopOffset = 0.0d;
                                    stopOffsetSet = false;
                                    stopOffsetEnabled = false;
                                    stopColor = null;
                                    stopColorSet = false;
                                    stopColorEnabled = false;
                                    transparency = 0.0d;
                                    transparencySet = false;
                                    transparencyEnabled = false;
                                    this.gradientStops.Clear();
                                }

                                this.gradientPresetPickerDropDown1.SetWorkbook(this.GetDlgType());

                                // The label and the picker are enabled together; the same pairing
                                // is used for each control below.
                                this.labelGradientPreset.Enabled = this.gradientPresetPickerDropDown1.Enabled = presetEnabled;

                                if (presetSet)
                                {
                                    this.gradientPresetPickerDropDown1.SetGradientType(presetType);
                                }
                                else
                                {
                                    this.gradientPresetPickerDropDown1.ClearSelection();
                                }

                                this.labelGradientType.Enabled = this.comboBoxGradientType.Enabled = gradientKindEnabled;

                                if (gradientKindSet)
                                {
                                    this.comboBoxGradientType.Text = EnumHelpers.GetString(gradientKind);
                                }
                                else
                                {
                                    this.comboBoxGradientType.SelectedIndex = -1;
                                }

                                // Runs after the stops loop because it is given the rebuilt
                                // gradientStops, together with the style and kind, before its
                                // selection is set below.
                                this.gradientDirectionPicker.Update(this.GetDlgType(), gradientStyle, gradientKind, this.gradientStops);

                                this.labelGradientDirection.Enabled = this.gradientDirectionPicker.Enabled = directionEnabled;
                                if (directionSet)
                                {
                                    // A linear direction is stored as an angle through SetZoom,
                                    // and a radial one as a variant through SetRotation.
                                    // CurrentGradientDirectionAngle and CurrentGradientVariant
                                    // read them back according to GetLayoutMode.
                                    switch (gradientStyle)
                                    {
                                        case MsoGradientStyle.Linear:
                                            this.gradientDirectionPicker.SetZoom(angle);
                                            break;
                                        case MsoGradientStyle.Radial:
                                            this.gradientDirectionPicker.SetRotation(variant);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    this.gradientDirectionPicker.ClearSelection();
                                }

                                this.labelGradientAngle.Enabled = this.numericUpDownGradientAngle.Enabled = angleEnabled;
                                if (angleSet)
                                {
                                    this.gradientAngleLimiter.SetText(angle.ToString());
                                }
                                else
                                {
                                    this.gradientAngleLimiter.SetText("");
                                }

                                this.comboBoxGradientStops.Enabled = stopsEnabled;
                                if (selectedIndexSet)
                                {
                                    this.comboBoxGradientStops.SelectedIndex = selectedIndex;
                                }
                                else
                                {
                                    this.comboBoxGradientStops.SelectedIndex = -1;
                                }

                                this.buttonGradientStopAdd.Enabled = positionCanSet;
                                this.buttonGradientStopDelete.Enabled = stopRemoveStates;

                                this.labelGradientStopPosition.Enabled = this.numericUpDownGradientStopPosition.Enabled = stopOffsetEnabled;
                                if (stopOffsetSet)
                                {
                                    // Fraction to percent for display: a position of 0.35 becomes
                                    // "35".
                                    this.gradientStopOffsetLimiter.SetText((stopOffset * 100.0d).ToString());
                                }
                                else
                                {
                                    this.gradientStopOffsetLimiter.SetText("");
                                }

                                this.labelGradientStopColor.Enabled = this.colorPickerGradientStop.Enabled = stopColorEnabled;
                                this.SetColorType(this.colorPickerGradientStop, stopColor, stopColorSet);

                                this.labelGradientStopTransparency.Enabled = this.trackBarGradientStopTransparency.Enabled = transparencyEnabled;
                                this.SetTransparency(this.trackBarGradientStopTransparency, transparency, transparencySet);

                                // Validation runs after both texts are set. The forced index is
                                // then cleared, so later refreshes follow the combo again.
                                this.gradientAngleLimiter.Validate();
                                this.gradientStopOffsetLimiter.Validate();
                                this.gradientStopsIndexForceCombo = -1;
                            }
                            break;

                        // The color comes from ForeColor, and the transparency is shown only when
                        // TransparencyDefined is true; otherwise the slider goes to its middle
                        // value.
                        case FillType.Solid:
                            fillKind = FillKind.Solid;

                            IColorFormat foreColor = fillFormat.ForeColor;
                            ColorFormat solidColor = ((ColorFormatAdapter)foreColor).GetColorFormat();
                            bool colorSet = foreColor.SchemeColorDefined;
                            double solidTransparency = fillFormat.Transparency;
                            bool solidTransparencySet = fillFormat.TransparencyDefined;

                            this.SetColorType(this.colorPickerSolid, solidColor, colorSet);
                            this.SetTransparency(this.trackBarSolidTransparency, solidTransparency, solidTransparencySet);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // A uniform, non-automatic fill whose Visible is false is shown as no fill.
                    fillKind = FillKind.NoFill;
                }
            }
        }

        // When the kind is Indeterminate no radio is checked, and false is passed as
        // canSetFillType to all four.
        bool canSetFillType = fillKind != FillKind.Indeterminate;

        EnumHelpers.SetRadioChecked(this.radioButtonFillNoFill, fillKind == FillKind.NoFill, canSetFillType);
        EnumHelpers.SetRadioChecked(this.radioButtonFillSolid, fillKind == FillKind.Solid, canSetFillType);
        EnumHelpers.SetRadioChecked(this.radioButtonFillGradient, fillKind == FillKind.Gradient, canSetFillType);
        EnumHelpers.SetRadioChecked(this.radioButtonFillAuto, fillKind == FillKind.Automatic, canSetFillType);

        // Runs after the radios are set, because it reads the fill type back from their Checked
        // states.
        this.OnFillTypeChanged();
    }
    /// <summary>
    /// Handles a change made in the given control. It gets a command and its sink from the model,
    /// calls the sink according to the checked radio and the sender, and executes the command. If
    /// ExecuteCommand returns false, UpdateManual re-reads the model so the controls show the
    /// model's state again. With no radio checked, no sink call is made but the command is still
    /// executed.
    /// </summary>
    internal override void OnClicked(object sender)
    {
        if (this.propertyPageData.IsAvailable())
        {
            SpreadsheetGear.Commands.Command command;
            IFillCommandSink sink;

            this.propertyPageData.GetCommand(out command, out sink);

            switch (this.CurrentFillType())
            {
                case FillKind.Automatic:
                    sink.SetAutomatic();
                    break;
                case FillKind.NoFill:
                    sink.RemoveFill();
                    break;
                case FillKind.Solid:
                    // Flags choosing which of the color and transparency the sink applies; both
                    // values are always passed.
                    FillProperty solidChanges = 0;
                    ColorFormat fillColor = this.colorPickerSolid.Fill;
                    // Slider 0..100 to a fraction: 40 becomes 0.4.
                    double fillTransparency = this.trackBarSolidTransparency.Value / 100.0d;

                    // Switching to Solid with the radio resets transparency to 0 and flags it. The
                    // color is flagged only if the picker has a selection.
                    if (sender == this.radioButtonFillSolid)
                    {
                        if (this.colorPickerSolid.HasSelection())
                        {
                            solidChanges |= FillProperty.Color;
                        }

                        solidChanges |= FillProperty.Transparency;
                        fillTransparency = 0.0d;
                    }
                    else if (sender == this.colorPickerSolid)
                    {
                        solidChanges |= FillProperty.Color;
                    }
                    else if (sender == this.trackBarSolidTransparency)
                    {
                        solidChanges |= FillProperty.Transparency;
                    }

                    sink.Apply(solidChanges, fillColor, fillTransparency);
                    break;
                case FillKind.Gradient:
                    if (sender == this.radioButtonFillGradient)
                    {
                        // Restores the stops last read by UpdateData with the current type,
                        // variant and angle. If none were read, the sink applies its default
                        // gradient.
                        if (this.gradientStops.Count > 0)
                        {
                            sink.Apply(GradientChangeType.Restore, this.CurrentGradientStyle(), this.CurrentGradientVariant(), this.CurrentGradientAngle(), this.gradientStops);
                        }
                        else
                        {
                            sink.Apply(GradientChangeType.Default);
                        }
                    }
                    else if (sender == this.gradientPresetPickerDropDown1)
                    {
                        sink.Apply(GradientChangeType.Preset, this.CurrentGradientPreset());
                    }
                    else if (sender == this.comboBoxGradientType || sender == this.gradientDirectionPicker || sender == this.numericUpDownGradientAngle)
                    {
                        // Kind, variant and angle are all passed; optionChanges marks which one
                        // the sender changed.
                        GradientChangeType changeType = GradientChangeType.Options;
                        FillProperty optionChanges = 0;

                        GradientKind gradientKind = this.CurrentGradientStyle();
                        GradientColor gradientVariant = this.CurrentGradientVariant();
                        double num = this.CurrentGradientAngle();

                        if (sender == this.comboBoxGradientType)
                        {
                            optionChanges |= FillProperty.GradientType;
                        }
                        else if (sender == this.gradientDirectionPicker)
                        {
                            // In Linear mode the angle is replaced by the direction picker's
                            // value. In Radial mode the variant is read again from the picker and
                            // flagged.
                            switch (this.gradientDirectionPicker.GetLayoutMode())
                            {
                                case MsoGradientStyle.Linear:
                                    num = this.CurrentGradientDirectionAngle();
                                    optionChanges |= FillProperty.Angle;
                                    break;
                                case MsoGradientStyle.Radial:
                                    gradientVariant = this.CurrentGradientVariant();
                                    optionChanges |= FillProperty.Direction;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Only the angle box reaches this branch.
                            optionChanges |= FillProperty.Angle;
                        }

                        sink.Apply(changeType, optionChanges, gradientKind, gradientVariant, num);
                    }
                    else if (sender == this.buttonGradientStopAdd || sender == this.buttonGradientStopDelete || sender == this.numericUpDownGradientStopPosition || sender == this.colorPickerGradientStop || sender == this.trackBarGradientStopTransparency)
                    {
                        GradientChangeType stopChangeType;
                        FillProperty stopChanges = 0;

                        // Stop edits pass the selected stop index, the position converted from
                        // percent to a fraction, the stop color and the transparency as a
                        // fraction.
                        int num1 = this.comboBoxGradientStops.SelectedIndex;
                        ColorFormat gradientStopColorItem = this.colorPickerGradientStop.Fill;
                        double num2 = this.gradientStopOffsetLimiter.GetValue() / 100.0d;
                        double num3 = this.trackBarGradientStopTransparency.Value / 100.0d;
                        if (sender == this.buttonGradientStopAdd)
                        {
                            stopChangeType = GradientChangeType.AddStop;
                            stopChanges |= FillProperty.Color | FillProperty.Position | FillProperty.Transparency;
                            // The new stop is inserted after the selected one, and the next
                            // refresh is forced to select it: with stop 1 selected, num1 becomes 2
                            // and stop 2 is shown.
                            this.gradientStopsIndexForceCombo = ++num1;
                        }
                        else if (sender == this.buttonGradientStopDelete)
                        {
                            stopChangeType = GradientChangeType.RemoveStop;
                            // Moves the selection to the previous stop. Deleting stop 0 gives -1,
                            // the no-override value, so the next refresh uses the combo's own
                            // index and clamps it.
                            this.gradientStopsIndexForceCombo = num1 - 1;
                        }
                        else if (sender == this.numericUpDownGradientStopPosition)
                        {
                            stopChangeType = GradientChangeType.UpdateStop;
                            stopChanges |= FillProperty.Position;
                        }
                        else if (sender == this.colorPickerGradientStop)
                        {
                            stopChangeType = GradientChangeType.UpdateStop;
                            stopChanges |= FillProperty.Color;
                        }
                        else
                        {
                            stopChangeType = GradientChangeType.UpdateStop;
                            stopChanges |= FillProperty.Transparency;
                        }

                        sink.Apply(stopChangeType, stopChanges, num1, num2, gradientStopColorItem, num3);
                    }
                    break;
            }
            if (!this.ExecuteCommand(command))
            {
                this.UpdateManual();
            }
        }
    }

    internal override string FormattedName
    {
        get
        {
            return "Select fill options";
        }
    }

    /// <summary>
    /// The radios are checked in a fixed order and the first checked one wins; none checked gives
    /// Indeterminate.
    /// </summary>
    private FillKind CurrentFillType()
    {
        if (this.radioButtonFillNoFill.Checked)
        {
            return FillKind.NoFill;
        }
        if (this.radioButtonFillSolid.Checked)
        {
            return FillKind.Solid;
        }
        if (this.radioButtonFillGradient.Checked)
        {
            return FillKind.Gradient;
        }
        if (this.radioButtonFillAuto.Checked)
        {
            return FillKind.Automatic;
        }

        return FillKind.Indeterminate;
    }
    /// <summary>
    /// The angle comes from the bound validator rather than directly from the NumericUpDown.
    /// </summary>
    private double CurrentGradientAngle()
    {
        return this.gradientAngleLimiter.GetValue();
    }
    /// <summary>
    /// Returns 0 unless the direction picker is in Linear mode.
    /// </summary>
    private double CurrentGradientDirectionAngle()
    {
        if (this.gradientDirectionPicker.GetLayoutMode() == MsoGradientStyle.Linear)
        {
            return this.gradientDirectionPicker.GetZoom();
        }
        return 0.0d;
    }
    /// <summary>
    /// Returns the zero variant unless the direction picker is in Radial mode.
    /// </summary>
    private GradientColor CurrentGradientVariant()
    {
        if (this.gradientDirectionPicker.GetLayoutMode() == MsoGradientStyle.Radial)
        {
            return this.gradientDirectionPicker.GetRotation();
        }
        return 0;
    }
    /// <summary>
    /// Depends on the combo texts set in the constructor parsing back with EnumHelpers.GetEnum.
    /// </summary>
    private GradientKind CurrentGradientStyle()
    {
        return EnumHelpers.GetEnum(this.comboBoxGradientType.Text);
    }
    private PresetGradientType CurrentGradientPreset()
    {
        return this.gradientPresetPickerDropDown1.GetGradientType();
    }
    /// <summary>
    /// The as cast yields null when the active validator's selected item is not a DlgType.
    /// </summary>
    private DlgType GetDlgType()
    {
        return this.GetActiveValidator().GetSelectedItem() as DlgType;
    }

    /// <summary>
    /// Shows the solid or the gradient sub-panel and gives its column 100 width and the other
    /// column 0. For NoFill, Automatic and Indeterminate, both sub-panels are hidden and the column
    /// widths keep their last values. SuspendLayout and ResumeLayout bracket the changes so layout
    /// runs once.
    /// </summary>
    private void OnFillTypeChanged()
    {
        this.tableLayoutPanelMain.SuspendLayout();

        bool isSolidMode = this.CurrentFillType() == FillKind.Solid;
        bool isGradientMode = this.CurrentFillType() == FillKind.Gradient;

        this.tableLayoutPanelSolid.Visible = isSolidMode;
        this.tableLayoutPanelGradient.Visible = isGradientMode;

        if (isSolidMode)
        {
            // Column 1 holds tableLayoutPanelSolid and column 2 holds tableLayoutPanelGradient, as
            // placed in InitializeComponent.
            this.tableLayoutPanelMain.ColumnStyles[2].Width = 0.0f;
            this.tableLayoutPanelMain.ColumnStyles[1].Width = 100.0f;
        }
        else if (isGradientMode)
        {
            this.tableLayoutPanelMain.ColumnStyles[1].Width = 0.0f;
            this.tableLayoutPanelMain.ColumnStyles[2].Width = 100.0f;
        }

        this.tableLayoutPanelMain.ResumeLayout();
    }
    /// <summary>
    /// Prepares the picker's selector with the dialog type, then shows the given color or clears
    /// the selection when typeSet is false.
    /// </summary>
    private void SetColorType(ColorSwatchSource colorPickerDropDown, ColorFormat color, bool typeSet)
    {
        ColorSelector colorSelector = colorPickerDropDown.GetColorSelector();

        colorSelector.SetSelectedColor(this.GetDlgType(), true);

        if (typeSet)
        {
            colorSelector.SetSelectedSpreadsheetColor(color);
        }
        else
        {
            colorSelector.ClearSelection();
        }
    }
    /// <summary>
    /// Converts a fraction to the 0..100 slider, truncating: 0.255 becomes 25. When transparency is
    /// not defined, the slider is set to 50. TrackBar throws ArgumentOutOfRangeException for a
    /// value outside Minimum..Maximum.
    /// </summary>
    private void SetTransparency(TrackBar trackBar, double fill, bool transparencySet)
    {
        if (transparencySet)
        {
            trackBar.Value = (int)(fill * 100.0d);
        }
        else
        {
            trackBar.Value = 50;
        }
    }
    /// <summary>
    /// Handles the Add and Delete stop buttons.
    /// </summary>
    private void buttonClick(object sender, EventArgs e)
    {
        this.RefreshValue(sender);
    }

    /// <summary>
    /// CheckedChanged fires for the radio being unchecked and for the one being checked; only the
    /// checked one is forwarded, so one switch produces one change.
    /// </summary>
    private void fillTypeCheckedChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        if (radioButton.Checked)
        {
            this.RefreshValue(sender);
        }
    }

    private void pickerValueChanged(object sender, EventArgs e)
    {
        this.RefreshValue(sender);
    }

    /// <summary>
    /// Selecting a stop only re-reads the model to show that stop. It is skipped while
    /// IsRefreshing, so the SelectedIndex set inside UpdateData does not start another refresh. A
    /// change to the gradient type combo is forwarded as an edit.
    /// </summary>
    private void comboBoxSelChange(object sender, EventArgs e)
    {
        if (sender == this.comboBoxGradientStops)
        {
            if (!this.IsRefreshing())
            {
                this.UpdateManual();
            }
        }
        else
        {
            this.RefreshValue(sender);
        }
    }

    /// <summary>
    /// Shared by the solid and the gradient stop transparency sliders.
    /// </summary>
    private void sliderValueChanged(object sender, EventArgs e)
    {
        this.RefreshValue(sender);
    }
    /// <summary>
    /// Turns AutoSize off on both sliders so they keep the size set in InitializeComponent.
    /// </summary>
    protected override void InitializeControls()
    {
        base.InitializeControls();

        Padding padding = new Padding(3);
        this.SetMargin(this.numericUpDownGradientAngle, padding);
        this.SetMargin(this.numericUpDownGradientStopPosition, padding);
        this.trackBarSolidTransparency.AutoSize = false;
        this.trackBarGradientStopTransparency.AutoSize = false;
    }

    /// <summary>
    /// Disposes the components container, when there is one, before the base class cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelFillType = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonFillNoFill = new RibbonRadioButton();
            this.radioButtonFillSolid = new RibbonRadioButton();
            this.radioButtonFillGradient = new RibbonRadioButton();
            this.radioButtonFillAuto = new RibbonRadioButton();
            this.tableLayoutPanelGradient = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelGradientOptions = new System.Windows.Forms.TableLayoutPanel();
            this.labelGradientType = new System.Windows.Forms.Label();
            this.comboBoxGradientType = new System.Windows.Forms.ComboBox();
            this.labelGradientDirection = new System.Windows.Forms.Label();
            this.labelGradientAngle = new System.Windows.Forms.Label();
            this.numericUpDownGradientAngle = new System.Windows.Forms.NumericUpDown();
            this.labelGradientPreset = new System.Windows.Forms.Label();
            this.gradientPresetPickerDropDown1 = new GradientPresetPickerDropDown();
            this.gradientDirectionPicker = new GradientDirectionPickerDropDown();
            this.tableLayoutPanelGradientStops = new System.Windows.Forms.TableLayoutPanel();
            this.trackBarGradientStopTransparency = new System.Windows.Forms.TrackBar();
            this.labelGradientStopTransparency = new System.Windows.Forms.Label();
            this.labelGradientStopColor = new System.Windows.Forms.Label();
            this.colorPickerGradientStop = new ColorSwatchSource();
            this.labelGradientStopPosition = new System.Windows.Forms.Label();
            this.numericUpDownGradientStopPosition = new System.Windows.Forms.NumericUpDown();
            this.lineLabelGradientStops = new Line();
            this.tableLayoutPanelGradientStopButtons = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxGradientStops = new System.Windows.Forms.ComboBox();
            this.buttonGradientStopAdd = new System.Windows.Forms.Button();
            this.buttonGradientStopDelete = new System.Windows.Forms.Button();
            this.lineLabelGradientOptions = new Line();
            this.tableLayoutPanelSolid = new System.Windows.Forms.TableLayoutPanel();
            this.trackBarSolidTransparency = new System.Windows.Forms.TrackBar();
            this.labelSolidTransparency = new System.Windows.Forms.Label();
            this.labelSolidColor = new System.Windows.Forms.Label();
            this.lineLabelSolidOptions = new Line();
            this.colorPickerSolid = new ColorSwatchSource();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelFillType.SuspendLayout();
            this.tableLayoutPanelGradient.SuspendLayout();
            this.tableLayoutPanelGradientOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGradientAngle)).BeginInit();
            this.tableLayoutPanelGradientStops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGradientStopTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGradientStopPosition)).BeginInit();
            this.tableLayoutPanelGradientStopButtons.SuspendLayout();
            this.tableLayoutPanelSolid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSolidTransparency)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 3;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelFillType, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGradient, 2, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSolid, 1, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.tableLayoutPanelMain.RowCount = 1;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(680, 480);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // tableLayoutPanelFillType
            // 
            this.tableLayoutPanelFillType.AutoSize = true;
            this.tableLayoutPanelFillType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelFillType.ColumnCount = 1;
            this.tableLayoutPanelFillType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelFillType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelFillType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelFillType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillNoFill, 0, 0);
            this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillSolid, 0, 1);
            this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillGradient, 0, 2);
            this.tableLayoutPanelFillType.Controls.Add(this.radioButtonFillAuto, 0, 3);
            this.tableLayoutPanelFillType.Location = new System.Drawing.Point(11, 8);
            this.tableLayoutPanelFillType.Name = "tableLayoutPanelFillType";
            this.tableLayoutPanelFillType.RowCount = 4;
            this.tableLayoutPanelFillType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelFillType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelFillType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelFillType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelFillType.Size = new System.Drawing.Size(78, 92);
            this.tableLayoutPanelFillType.TabIndex = 0;
            // 
            // radioButtonFillNoFill
            // 
            this.radioButtonFillNoFill.AutoSize = true;
            this.radioButtonFillNoFill.Location = new System.Drawing.Point(3, 3);
            this.radioButtonFillNoFill.Name = "radioButtonFillNoFill";
            this.radioButtonFillNoFill.Size = new System.Drawing.Size(51, 17);
            this.radioButtonFillNoFill.TabIndex = 0;
            this.radioButtonFillNoFill.TabStop = true;
            this.radioButtonFillNoFill.Text = "&None";
            this.radioButtonFillNoFill.UseVisualStyleBackColor = true;
            this.radioButtonFillNoFill.CheckedChanged += new System.EventHandler(this.fillTypeCheckedChanged);
            // 
            // radioButtonFillSolid
            // 
            this.radioButtonFillSolid.AutoSize = true;
            this.radioButtonFillSolid.Location = new System.Drawing.Point(3, 26);
            this.radioButtonFillSolid.Name = "radioButtonFillSolid";
            this.radioButtonFillSolid.Size = new System.Drawing.Size(48, 17);
            this.radioButtonFillSolid.TabIndex = 1;
            this.radioButtonFillSolid.TabStop = true;
            this.radioButtonFillSolid.Text = "&Solid";
            this.radioButtonFillSolid.UseVisualStyleBackColor = true;
            this.radioButtonFillSolid.CheckedChanged += new System.EventHandler(this.fillTypeCheckedChanged);
            // 
            // radioButtonFillGradient
            // 
            this.radioButtonFillGradient.AutoSize = true;
            this.radioButtonFillGradient.Location = new System.Drawing.Point(3, 49);
            this.radioButtonFillGradient.Name = "radioButtonFillGradient";
            this.radioButtonFillGradient.Size = new System.Drawing.Size(65, 17);
            this.radioButtonFillGradient.TabIndex = 2;
            this.radioButtonFillGradient.TabStop = true;
            this.radioButtonFillGradient.Text = "&Gradient";
            this.radioButtonFillGradient.UseVisualStyleBackColor = true;
            this.radioButtonFillGradient.CheckedChanged += new System.EventHandler(this.fillTypeCheckedChanged);
            // 
            // radioButtonFillAuto
            // 
            this.radioButtonFillAuto.AutoSize = true;
            this.radioButtonFillAuto.Location = new System.Drawing.Point(3, 72);
            this.radioButtonFillAuto.Name = "radioButtonFillAuto";
            this.radioButtonFillAuto.Size = new System.Drawing.Size(72, 17);
            this.radioButtonFillAuto.TabIndex = 3;
            this.radioButtonFillAuto.TabStop = true;
            this.radioButtonFillAuto.Text = "A&utomatic";
            this.radioButtonFillAuto.UseVisualStyleBackColor = true;
            this.radioButtonFillAuto.CheckedChanged += new System.EventHandler(this.fillTypeCheckedChanged);
            // 
            // tableLayoutPanelGradient
            // 
            this.tableLayoutPanelGradient.ColumnCount = 2;
            this.tableLayoutPanelGradient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientOptions, 0, 1);
            this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientStops, 0, 7);
            this.tableLayoutPanelGradient.Controls.Add(this.lineLabelGradientStops, 0, 3);
            this.tableLayoutPanelGradient.Controls.Add(this.tableLayoutPanelGradientStopButtons, 0, 5);
            this.tableLayoutPanelGradient.Controls.Add(this.lineLabelGradientOptions, 0, 0);
            this.tableLayoutPanelGradient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGradient.Location = new System.Drawing.Point(385, 8);
            this.tableLayoutPanelGradient.Name = "tableLayoutPanelGradient";
            this.tableLayoutPanelGradient.RowCount = 8;
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelGradient.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradient.Size = new System.Drawing.Size(284, 461);
            this.tableLayoutPanelGradient.TabIndex = 2;
            // 
            // tableLayoutPanelGradientOptions
            // 
            this.tableLayoutPanelGradientOptions.AutoSize = true;
            this.tableLayoutPanelGradientOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelGradientOptions.ColumnCount = 2;
            this.tableLayoutPanelGradientOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientType, 0, 1);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.comboBoxGradientType, 1, 1);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientDirection, 0, 2);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientAngle, 0, 3);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.numericUpDownGradientAngle, 1, 3);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.labelGradientPreset, 0, 0);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.gradientPresetPickerDropDown1, 1, 0);
            this.tableLayoutPanelGradientOptions.Controls.Add(this.gradientDirectionPicker, 1, 2);
            this.tableLayoutPanelGradientOptions.Location = new System.Drawing.Point(3, 24);
            this.tableLayoutPanelGradientOptions.Name = "tableLayoutPanelGradientOptions";
            this.tableLayoutPanelGradientOptions.RowCount = 4;
            this.tableLayoutPanelGradientOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientOptions.Size = new System.Drawing.Size(184, 107);
            this.tableLayoutPanelGradientOptions.TabIndex = 1;
            // 
            // labelGradientType
            // 
            this.labelGradientType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientType.AutoSize = true;
            this.labelGradientType.Location = new System.Drawing.Point(3, 34);
            this.labelGradientType.Name = "labelGradientType";
            this.labelGradientType.Size = new System.Drawing.Size(34, 13);
            this.labelGradientType.TabIndex = 2;
            this.labelGradientType.Text = "T&ype:";
            // 
            // comboBoxGradientType
            // 
            this.comboBoxGradientType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGradientType.FormattingEnabled = true;
            this.comboBoxGradientType.Location = new System.Drawing.Point(61, 30);
            this.comboBoxGradientType.Name = "comboBoxGradientType";
            this.comboBoxGradientType.Size = new System.Drawing.Size(100, 21);
            this.comboBoxGradientType.TabIndex = 3;
            this.comboBoxGradientType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelChange);
            // 
            // labelGradientDirection
            // 
            this.labelGradientDirection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientDirection.AutoSize = true;
            this.labelGradientDirection.Location = new System.Drawing.Point(3, 61);
            this.labelGradientDirection.Name = "labelGradientDirection";
            this.labelGradientDirection.Size = new System.Drawing.Size(52, 13);
            this.labelGradientDirection.TabIndex = 4;
            this.labelGradientDirection.Text = "&Direction:";
            // 
            // labelGradientAngle
            // 
            this.labelGradientAngle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientAngle.AutoSize = true;
            this.labelGradientAngle.Location = new System.Drawing.Point(3, 87);
            this.labelGradientAngle.Name = "labelGradientAngle";
            this.labelGradientAngle.Size = new System.Drawing.Size(37, 13);
            this.labelGradientAngle.TabIndex = 6;
            this.labelGradientAngle.Text = "Angl&e:";
            // 
            // numericUpDownGradientAngle
            // 
            this.numericUpDownGradientAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownGradientAngle.Location = new System.Drawing.Point(61, 84);
            this.numericUpDownGradientAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericUpDownGradientAngle.Name = "numericUpDownGradientAngle";
            this.numericUpDownGradientAngle.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownGradientAngle.TabIndex = 7;
            // 
            // labelGradientPreset
            // 
            this.labelGradientPreset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientPreset.AutoSize = true;
            this.labelGradientPreset.Location = new System.Drawing.Point(3, 7);
            this.labelGradientPreset.Name = "labelGradientPreset";
            this.labelGradientPreset.Size = new System.Drawing.Size(40, 13);
            this.labelGradientPreset.TabIndex = 0;
            this.labelGradientPreset.Text = "P&reset:";
            // 
            // gradientPresetPickerDropDown1
            // 
            this.gradientPresetPickerDropDown1.Location = new System.Drawing.Point(61, 3);
            this.gradientPresetPickerDropDown1.Name = "gradientPresetPicker";
            this.gradientPresetPickerDropDown1.Size = new System.Drawing.Size(120, 21);
            this.gradientPresetPickerDropDown1.TabIndex = 1;
            this.gradientPresetPickerDropDown1.Text = "gradientPresetPickerDropDown1";
            this.gradientPresetPickerDropDown1.AddChanged(new System.EventHandler(this.pickerValueChanged));
            // 
            // gradientDirectionPicker
            // 
            this.gradientDirectionPicker.Location = new System.Drawing.Point(61, 57);
            this.gradientDirectionPicker.Name = "gradientDirectionPicker";
            this.gradientDirectionPicker.Size = new System.Drawing.Size(120, 21);
            this.gradientDirectionPicker.TabIndex = 5;
            this.gradientDirectionPicker.Text = "gradientDirectionPickerDropDown1";
            this.gradientDirectionPicker.AddChanged(new System.EventHandler(this.pickerValueChanged));
            // 
            // tableLayoutPanelGradientStops
            // 
            this.tableLayoutPanelGradientStops.AutoSize = true;
            this.tableLayoutPanelGradientStops.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelGradientStops.ColumnCount = 2;
            this.tableLayoutPanelGradientStops.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientStops.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientStops.Controls.Add(this.trackBarGradientStopTransparency, 1, 3);
            this.tableLayoutPanelGradientStops.Controls.Add(this.labelGradientStopTransparency, 0, 3);
            this.tableLayoutPanelGradientStops.Controls.Add(this.labelGradientStopColor, 0, 1);
            this.tableLayoutPanelGradientStops.Controls.Add(this.colorPickerGradientStop, 1, 1);
            this.tableLayoutPanelGradientStops.Controls.Add(this.labelGradientStopPosition, 0, 0);
            this.tableLayoutPanelGradientStops.Controls.Add(this.numericUpDownGradientStopPosition, 1, 0);
            this.tableLayoutPanelGradientStops.Location = new System.Drawing.Point(3, 208);
            this.tableLayoutPanelGradientStops.Name = "tableLayoutPanelGradientStops";
            this.tableLayoutPanelGradientStops.RowCount = 4;
            this.tableLayoutPanelGradientStops.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientStops.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientStops.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelGradientStops.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientStops.Size = new System.Drawing.Size(244, 114);
            this.tableLayoutPanelGradientStops.TabIndex = 4;
            // 
            // trackBarGradientStopTransparency
            // 
            this.trackBarGradientStopTransparency.Location = new System.Drawing.Point(81, 66);
            this.trackBarGradientStopTransparency.Maximum = 100;
            this.trackBarGradientStopTransparency.Name = "trackBarGradientStopTransparency";
            this.trackBarGradientStopTransparency.Size = new System.Drawing.Size(160, 45);
            this.trackBarGradientStopTransparency.TabIndex = 5;
            this.trackBarGradientStopTransparency.TickFrequency = 10;
            this.trackBarGradientStopTransparency.ValueChanged += new System.EventHandler(this.sliderValueChanged);
            // 
            // labelGradientStopTransparency
            // 
            this.labelGradientStopTransparency.AutoSize = true;
            this.labelGradientStopTransparency.Location = new System.Drawing.Point(3, 71);
            this.labelGradientStopTransparency.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.labelGradientStopTransparency.Name = "labelGradientStopTransparency";
            this.labelGradientStopTransparency.Size = new System.Drawing.Size(75, 13);
            this.labelGradientStopTransparency.TabIndex = 4;
            this.labelGradientStopTransparency.Text = "&Transparency:";
            // 
            // labelGradientStopColor
            // 
            this.labelGradientStopColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientStopColor.AutoSize = true;
            this.labelGradientStopColor.Location = new System.Drawing.Point(3, 33);
            this.labelGradientStopColor.Name = "labelGradientStopColor";
            this.labelGradientStopColor.Size = new System.Drawing.Size(34, 13);
            this.labelGradientStopColor.TabIndex = 2;
            this.labelGradientStopColor.Text = "&Color:";
            // 
            // colorPickerGradientStop
            // 
            this.colorPickerGradientStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorPickerGradientStop.Location = new System.Drawing.Point(81, 29);
            this.colorPickerGradientStop.Name = "colorPickerGradientStop";
            this.colorPickerGradientStop.Size = new System.Drawing.Size(160, 21);
            this.colorPickerGradientStop.TabIndex = 3;
            this.colorPickerGradientStop.Text = "colorPickerDropDown1";
            this.colorPickerGradientStop.AddChanged(new System.EventHandler(this.pickerValueChanged));
            // 
            // labelGradientStopPosition
            // 
            this.labelGradientStopPosition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGradientStopPosition.AutoSize = true;
            this.labelGradientStopPosition.Location = new System.Drawing.Point(3, 6);
            this.labelGradientStopPosition.Name = "labelGradientStopPosition";
            this.labelGradientStopPosition.Size = new System.Drawing.Size(47, 13);
            this.labelGradientStopPosition.TabIndex = 0;
            this.labelGradientStopPosition.Text = "P&osition:";
            // 
            // numericUpDownGradientStopPosition
            // 
            this.numericUpDownGradientStopPosition.Location = new System.Drawing.Point(81, 3);
            this.numericUpDownGradientStopPosition.Name = "numericUpDownGradientStopPosition";
            this.numericUpDownGradientStopPosition.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownGradientStopPosition.TabIndex = 1;
            // 
            // lineLabelGradientStops
            // 
            this.tableLayoutPanelGradient.SetColumnSpan(this.lineLabelGradientStops, 2);
            this.lineLabelGradientStops.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineLabelGradientStops.Location = new System.Drawing.Point(3, 142);
            this.lineLabelGradientStops.Name = "lineLabelGradientStops";
            this.lineLabelGradientStops.Size = new System.Drawing.Size(278, 15);
            this.lineLabelGradientStops.TabIndex = 2;
            this.lineLabelGradientStops.Text = "Gradient stops";
            // 
            // tableLayoutPanelGradientStopButtons
            // 
            this.tableLayoutPanelGradientStopButtons.AutoSize = true;
            this.tableLayoutPanelGradientStopButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelGradientStopButtons.ColumnCount = 4;
            this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientStopButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGradientStopButtons.Controls.Add(this.comboBoxGradientStops, 0, 0);
            this.tableLayoutPanelGradientStopButtons.Controls.Add(this.buttonGradientStopAdd, 2, 0);
            this.tableLayoutPanelGradientStopButtons.Controls.Add(this.buttonGradientStopDelete, 3, 0);
            this.tableLayoutPanelGradientStopButtons.Location = new System.Drawing.Point(3, 168);
            this.tableLayoutPanelGradientStopButtons.Name = "tableLayoutPanelGradientStopButtons";
            this.tableLayoutPanelGradientStopButtons.RowCount = 1;
            this.tableLayoutPanelGradientStopButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGradientStopButtons.Size = new System.Drawing.Size(248, 29);
            this.tableLayoutPanelGradientStopButtons.TabIndex = 3;
            // 
            // comboBoxGradientStops
            // 
            this.comboBoxGradientStops.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGradientStops.FormattingEnabled = true;
            this.comboBoxGradientStops.Location = new System.Drawing.Point(3, 3);
            this.comboBoxGradientStops.Name = "comboBoxGradientStops";
            this.comboBoxGradientStops.Size = new System.Drawing.Size(75, 21);
            this.comboBoxGradientStops.TabIndex = 0;
            this.comboBoxGradientStops.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelChange);
            // 
            // buttonGradientStopAdd
            // 
            this.buttonGradientStopAdd.AutoSize = true;
            this.buttonGradientStopAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGradientStopAdd.Location = new System.Drawing.Point(89, 3);
            this.buttonGradientStopAdd.MinimumSize = new System.Drawing.Size(75, 0);
            this.buttonGradientStopAdd.Name = "buttonGradientStopAdd";
            this.buttonGradientStopAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonGradientStopAdd.TabIndex = 1;
            this.buttonGradientStopAdd.Text = "&Add";
            this.buttonGradientStopAdd.UseVisualStyleBackColor = true;
            this.buttonGradientStopAdd.Click += new System.EventHandler(this.buttonClick);
            // 
            // buttonGradientStopDelete
            // 
            this.buttonGradientStopDelete.AutoSize = true;
            this.buttonGradientStopDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGradientStopDelete.Location = new System.Drawing.Point(170, 3);
            this.buttonGradientStopDelete.MinimumSize = new System.Drawing.Size(75, 0);
            this.buttonGradientStopDelete.Name = "buttonGradientStopDelete";
            this.buttonGradientStopDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonGradientStopDelete.TabIndex = 2;
            this.buttonGradientStopDelete.Text = "De&lete";
            this.buttonGradientStopDelete.UseVisualStyleBackColor = true;
            this.buttonGradientStopDelete.Click += new System.EventHandler(this.buttonClick);
            // 
            // lineLabelGradientOptions
            // 
            this.tableLayoutPanelGradient.SetColumnSpan(this.lineLabelGradientOptions, 2);
            this.lineLabelGradientOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineLabelGradientOptions.Location = new System.Drawing.Point(3, 3);
            this.lineLabelGradientOptions.Name = "lineLabelGradientOptions";
            this.lineLabelGradientOptions.Size = new System.Drawing.Size(278, 15);
            this.lineLabelGradientOptions.TabIndex = 0;
            this.lineLabelGradientOptions.Text = "Fill options";
            // 
            // tableLayoutPanelSolid
            // 
            this.tableLayoutPanelSolid.ColumnCount = 3;
            this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSolid.Controls.Add(this.trackBarSolidTransparency, 1, 4);
            this.tableLayoutPanelSolid.Controls.Add(this.labelSolidTransparency, 0, 4);
            this.tableLayoutPanelSolid.Controls.Add(this.labelSolidColor, 0, 2);
            this.tableLayoutPanelSolid.Controls.Add(this.lineLabelSolidOptions, 0, 0);
            this.tableLayoutPanelSolid.Controls.Add(this.colorPickerSolid, 1, 2);
            this.tableLayoutPanelSolid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSolid.Location = new System.Drawing.Point(95, 8);
            this.tableLayoutPanelSolid.Name = "tableLayoutPanelSolid";
            this.tableLayoutPanelSolid.RowCount = 5;
            this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSolid.Size = new System.Drawing.Size(284, 461);
            this.tableLayoutPanelSolid.TabIndex = 1;
            // 
            // trackBarSolidTransparency
            // 
            this.trackBarSolidTransparency.Location = new System.Drawing.Point(81, 66);
            this.trackBarSolidTransparency.Maximum = 100;
            this.trackBarSolidTransparency.Name = "trackBarSolidTransparency";
            this.trackBarSolidTransparency.Size = new System.Drawing.Size(160, 45);
            this.trackBarSolidTransparency.TabIndex = 4;
            this.trackBarSolidTransparency.TickFrequency = 10;
            this.trackBarSolidTransparency.ValueChanged += new System.EventHandler(this.sliderValueChanged);
            // 
            // labelSolidTransparency
            // 
            this.labelSolidTransparency.AutoSize = true;
            this.labelSolidTransparency.Location = new System.Drawing.Point(3, 71);
            this.labelSolidTransparency.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.labelSolidTransparency.Name = "labelSolidTransparency";
            this.labelSolidTransparency.Size = new System.Drawing.Size(75, 13);
            this.labelSolidTransparency.TabIndex = 3;
            this.labelSolidTransparency.Text = "&Transparency:";
            // 
            // labelSolidColor
            // 
            this.labelSolidColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSolidColor.AutoSize = true;
            this.labelSolidColor.Location = new System.Drawing.Point(3, 33);
            this.labelSolidColor.Name = "labelSolidColor";
            this.labelSolidColor.Size = new System.Drawing.Size(34, 13);
            this.labelSolidColor.TabIndex = 1;
            this.labelSolidColor.Text = "&Color:";
            // 
            // lineLabelSolidOptions
            // 
            this.tableLayoutPanelSolid.SetColumnSpan(this.lineLabelSolidOptions, 3);
            this.lineLabelSolidOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineLabelSolidOptions.Location = new System.Drawing.Point(3, 3);
            this.lineLabelSolidOptions.Name = "lineLabelSolidOptions";
            this.lineLabelSolidOptions.Size = new System.Drawing.Size(278, 15);
            this.lineLabelSolidOptions.TabIndex = 0;
            this.lineLabelSolidOptions.Text = "Fill options";
            // 
            // colorPickerSolid
            // 
            this.colorPickerSolid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorPickerSolid.Location = new System.Drawing.Point(81, 29);
            this.colorPickerSolid.Name = "colorPickerSolid";
            this.colorPickerSolid.Size = new System.Drawing.Size(160, 21);
            this.colorPickerSolid.TabIndex = 2;
            this.colorPickerSolid.Text = "colorPickerSolid";
            this.colorPickerSolid.AddChanged(new System.EventHandler(this.pickerValueChanged));
            // 
            // PanelFill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PanelFill";
            this.Size = new System.Drawing.Size(680, 480);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.tableLayoutPanelFillType.ResumeLayout(false);
            this.tableLayoutPanelFillType.PerformLayout();
            this.tableLayoutPanelGradient.ResumeLayout(false);
            this.tableLayoutPanelGradient.PerformLayout();
            this.tableLayoutPanelGradientOptions.ResumeLayout(false);
            this.tableLayoutPanelGradientOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGradientAngle)).EndInit();
            this.tableLayoutPanelGradientStops.ResumeLayout(false);
            this.tableLayoutPanelGradientStops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGradientStopTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGradientStopPosition)).EndInit();
            this.tableLayoutPanelGradientStopButtons.ResumeLayout(false);
            this.tableLayoutPanelGradientStopButtons.PerformLayout();
            this.tableLayoutPanelSolid.ResumeLayout(false);
            this.tableLayoutPanelSolid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSolidTransparency)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Disposed in Dispose when not null.
    /// </summary>
    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private TableLayoutPanel tableLayoutPanelFillType;
    /// <summary>
    /// The four fill-type radios are declared as RadioButton but created as RibbonRadioButton in
    /// InitializeComponent.
    /// </summary>
    private RadioButton radioButtonFillNoFill;
    private RadioButton radioButtonFillSolid;
    private RadioButton radioButtonFillGradient;
    private RadioButton radioButtonFillAuto;
    private TableLayoutPanel tableLayoutPanelGradient;
    private TableLayoutPanel tableLayoutPanelGradientOptions;
    private Label labelGradientType;
    private ComboBox comboBoxGradientType;
    private Label labelGradientDirection;
    private Label labelGradientAngle;
    private NumericUpDown numericUpDownGradientAngle;
    private TableLayoutPanel tableLayoutPanelGradientStops;
    /// <summary>
    /// Chooses which stop the position, color and transparency controls show; its index is the stop
    /// index passed to the sink.
    /// </summary>
    private ComboBox comboBoxGradientStops;
    private TrackBar trackBarGradientStopTransparency;
    private Label labelGradientStopTransparency;
    private TableLayoutPanel tableLayoutPanelGradientStopButtons;
    private Button buttonGradientStopAdd;
    private Button buttonGradientStopDelete;
    private Label labelGradientStopColor;
    private ColorSwatchSource colorPickerGradientStop;
    private Label labelGradientStopPosition;
    private NumericUpDown numericUpDownGradientStopPosition;
    private Line lineLabelGradientStops;
    private Line lineLabelGradientOptions;
    private TableLayoutPanel tableLayoutPanelSolid;
    private TrackBar trackBarSolidTransparency;
    private Label labelSolidTransparency;
    private Label labelSolidColor;
    private Line lineLabelSolidOptions;
    private ColorSwatchSource colorPickerSolid;
    private Label labelGradientPreset;
    private GradientPresetPickerDropDown gradientPresetPickerDropDown1;
    /// <summary>
    /// Works in Linear or Radial layout mode; GetLayoutMode chooses between its zoom angle and its
    /// rotation variant.
    /// </summary>
    private GradientDirectionPickerDropDown gradientDirectionPicker;
}
