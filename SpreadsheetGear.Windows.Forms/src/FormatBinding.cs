/*
 * Binds the controls of the cell format dialog tabs to formatting commands, with one nested
 * binding per tab: alignment, border, font, fill and number format. Refresh loads the controls
 * from the current source through InternalEnabled and then calls Update to set enabled states.
 * Control events go through HandleChange, or through HandleEvent for binder events, into
 * InternalTextChanged. InternalTextChanged builds a command, runs it with Execute2, and calls
 * Refresh again if the command fails. The loading, applying, validating and event flags keep these
 * paths from feeding back into each other. Each phase is bracketed by BeginEdit and EndEdit on the
 * shared context.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;

#pragma warning disable IDE1006 // 命名样式
internal abstract partial class FormatBinding
#pragma warning restore IDE1006 // 命名样式
{
    #region --------------------Basics--------------------
    /// <summary>
    /// Optional container whose Enabled state each subclass sets in Update. Every Update checks it
    /// for null first, so a binding without it still loads and sends commands.
    /// </summary>
    private Control boundControl;
    /// <summary>
    /// Handed to every binder made by CreateBinder and CreateRangeBinder. It stays null when the
    /// two-argument constructor is used, so those binders then get a null provider.
    /// </summary>
    private ErrorProvider errorProvider;
    /// <summary>
    /// Every phase reports its exceptions to this object and brackets its work with BeginEdit and
    /// EndEdit on it. Commands and Locale are also read from it.
    /// </summary>
    private 爂 context;
    /// <summary>
    /// True only while Refresh runs. HandleChange and OnSelectionChanged return early while it is
    /// set, so the events raised by reloading the controls never send commands.
    /// </summary>
    private bool loadingFlag;
    /// <summary>
    /// True only while HandleValidating runs. Refresh returns at once while it is set, so nothing
    /// reloads the text that is being checked.
    /// </summary>
    private bool validatingFlag;
    /// <summary>
    /// True for the whole of HandleChange, including any Refresh that InternalTextChanged starts
    /// after a failed command. SelectFormat reads it through IsApplying.
    /// </summary>
    private bool applyingFlag;
    /// <summary>
    /// Set only for the duration of HandleEvent, so IsHandlingEvent tells binder-driven changes
    /// apart from changes that come straight from control handlers.
    /// </summary>
    private bool eventFlag;
    /// <summary>
    /// Set by Execute2 when a command is rejected and cleared only at the end of Refresh. Until
    /// then every InternalEnabled override sees IsCommandFailed and reloads all of its controls.
    /// </summary>
    private bool failedFlag;
    /// <summary>
    /// With this overload errorProvider stays null.
    /// </summary>
    internal FormatBinding(爂 context, Control control)
    {
        this.boundControl = control;
        this.context = context;
    }

    internal FormatBinding(爂 context, Control control, ErrorProvider errorProvider)
        : this(context, control)
    {
        this.errorProvider = errorProvider;
    }

    /// <summary>
    /// Workbook, Colors and ActiveWorksheet are all read through this property. They therefore
    /// follow whichever validator the command manager holds at the moment of the read, not at
    /// construction.
    /// </summary>
    internal 㞚 Validator => this.Commands.ActiveValidator;

    internal SpreadsheetGear.Commands.CommandManager Commands => this.Context.㙃();

    internal bool IsCommandFailed => this.failedFlag;

    internal bool IsApplying => this.applyingFlag;

    internal bool IsHandlingEvent => this.eventFlag;

    internal bool IsLoading => this.loadingFlag;

    internal Control BoundControl => this.boundControl;

    internal 爂 Context => this.context;

    /// <summary>
    /// The explicit cast requires the context to also be a 㙃, the same cast that BeginEdit and
    /// EndEdit use. Any other context type throws InvalidCastException here.
    /// </summary>
    internal 爏 Locale => ((㙃)this.Context).__na51d692a2a39900fb89d01f7();

    internal bool IsValidating => this.validatingFlag;

    internal SpreadsheetGear.IWorkbook Workbook => this.Validator.ⲇ();

    /// <summary>
    /// The as cast gives null when there is no workbook or when the workbook is another type.
    /// CurrentFormatSource checks for this null.
    /// </summary>
    internal 勅 WorkbookHost => this.Workbook as 勅;

    internal SpreadsheetGear.IColors Colors => this.Validator.Ⱞ();

    internal SpreadsheetGear.IWorksheet ActiveWorksheet => this.Validator.__nbc0b6466571a030ee443aeda();
    #endregion

    #region --------------------Utility Methods--------------------
    /// <summary>
    /// Given to range binders in the argument position where CreateBinder passes HandleValidating,
    /// so the callback a NumericValidator receives there does nothing.
    /// </summary>
    internal void IgnoreEvent(object sender, EditorEventArgs e)
    {
    }

    /// <summary>
    /// Value changes from this binder come back through HandleEvent, so they count as event-driven
    /// for SelectFormat. Validation comes back through HandleValidating, where InternalCloseEditors
    /// may refuse to let focus leave.
    /// </summary>
    internal ControlBinding CreateBinder(Control control, bool _integer)
    {
        return new ControlBinding(this.Context, this.errorProvider, control, control, new CancelRequestHandler(this.HandleValidating), new GenericEventHandler(this.HandleEvent), _integer);
    }

    /// <summary>
    /// Change events from range binders also arrive through HandleEvent. AlignmentBinding passes
    /// -90 and 90 as the bounds for its rotation spin.
    /// </summary>
    internal NumericValidator CreateRangeBinder(Control control, 腎 decimals, double minimum, double maximum)
    {
        return new NumericValidator(this.Context, this.errorProvider, control, control, new SenderArgsHandler(this.IgnoreEvent), new GenericEventHandler(this.HandleEvent), decimals, minimum, maximum);
    }

    /// <summary>
    /// ConfigureDropDown attaches this to every ComboBox. FontBinding overrides it so that only its
    /// font name box is treated differently.
    /// </summary>
    internal virtual void comboBox_DropDown(object sender, EventArgs e)
    {
        艙.aac(sender as ComboBox, (List<string>)null);
    }

    /// <summary>
    /// Called after InternalEnabled in Refresh and after InternalTextChanged in HandleChange.
    /// Subclasses use it only to set enabled states, so it runs after both loading and sending.
    /// </summary>
    internal virtual void Update()
    {
    }

    /// <summary>
    /// Keeps the result so the next InternalEnabled reloads every control even if the cached values
    /// look unchanged.
    /// </summary>
    internal bool Execute2(SpreadsheetGear.Commands.Command command)
    {
        bool executed = this.Commands.Execute(command);
        // The flag is overwritten on every call, so a later successful command before the next
        // Refresh clears a failure again.
        this.failedFlag = !executed;
        return executed;
    }

    /// <summary>
    /// Only ComboBoxes get a drop-down height and a drop-down handler; other list controls are left
    /// as they are.
    /// </summary>
    internal void ConfigureDropDown(ListControl listControl, int maxDropDownItems)
    {
        // The as cast lets any ListControl be passed. For a ListBox the cast gives null and the
        // call has no effect.
        ComboBox comboBox = listControl as ComboBox;
        if (comboBox != null)
        {
            comboBox.MaxDropDownItems = maxDropDownItems;
            comboBox.DropDown += new EventHandler(this.comboBox_DropDown);
        }
    }


    #endregion

    #region --------------------Update()--------------------
    /// <summary>
    /// Skipped while a Validating handler is running, so reloading the controls cannot change the
    /// text being checked. The loading flag makes HandleChange ignore the change events this reload
    /// raises, and clearing the failed flag in finally means only one reload is forced after each
    /// failed command.
    /// </summary>
    internal void Refresh()
    {
        if (this.IsValidating)
            return;

        // Set before BeginEdit and cleared in finally, so every change event raised while
        // InternalEnabled writes to the controls is ignored by HandleChange.
        this.loadingFlag = true;
        this.BeginEdit();

        try
        {
            this.InternalEnabled();
            this.Update();
        }
        catch (Exception e)
        {
            // Exceptions are handed to the context and not rethrown, so a failing load does not
            // escape into the control event or caller that asked for the refresh. The finally
            // block still resets both flags.
            this.Context.__nd3d5aef8d9089b9a45e08a37(e);
        }
        finally
        {
            this.loadingFlag = false;
            // Clearing the failed flag here means the forced full reload happens once per failure.
            // Later refreshes go back to comparing cached values.
            this.failedFlag = false;
            this.EndEdit();
        }
    }

    internal virtual void InternalEnabled()
    {
    }

    /// <summary>
    /// Ignored while loading so that filling controls from the cells never sends commands back; the
    /// control refresh runs after the command so enabled states follow the new cell state.
    /// </summary>
    internal void HandleChange(object source)
    {
        if (this.IsLoading)
            return;

        // The flag stays on through any Refresh that InternalTextChanged starts after a failed
        // command. That reload therefore sees IsApplying true, and SelectFormat leaves the
        // category alone unless HandleEvent started the change.
        this.applyingFlag = true;
        this.BeginEdit();

        try
        {
            this.InternalTextChanged(source);
            this.Update();
        }
        catch (Exception e)
        {
            // Reported the same way as in Refresh. The finally block still clears applyingFlag and
            // closes the edit bracket.
            this.Context.__nd3d5aef8d9089b9a45e08a37(e);
        }
        finally
        {
            this.applyingFlag = false;
            this.EndEdit();
        }

    }

    internal virtual void InternalTextChanged(object source)
    {
    }

    /// <summary>
    /// Marks the change as coming from a bound editor event; SelectFormat checks this to decide
    /// whether the category selection may be changed.
    /// </summary>
    internal void HandleEvent(object source, EventArgs e)
    {
        // Cleared in finally, so a throwing handler cannot leave later direct changes marked as
        // event-driven.
        this.eventFlag = true;

        try
        {
            this.HandleChange(source);
        }
        finally
        {
            this.eventFlag = false;
        }
    }

    /// <summary>
    /// Cancels focus loss when InternalCloseEditors rejects the editor's value; an exception is
    /// reported and leaves Cancel unset, so focus may move.
    /// </summary>
    internal void HandleValidating(object source, System.ComponentModel.CancelEventArgs e)
    {
        // While this is set, Refresh returns at once. That includes a Refresh started by an event
        // raised during InternalCloseEditors.
        this.validatingFlag = true;
        this.BeginEdit();

        try
        {
            // A true result keeps Cancel false and lets focus move. The base InternalCloseEditors
            // always returns true, so only overrides can block focus.
            e.Cancel = !this.InternalCloseEditors(source);
        }
        catch (Exception ex)
        {
            this.Context.__nd3d5aef8d9089b9a45e08a37(ex);
        }
        finally
        {
            this.validatingFlag = false;
            this.EndEdit();
        }
    }

    /// <summary>
    /// EnumFilterGroup is the only override shown here, and it checks the typed format text.
    /// </summary>
    internal virtual bool InternalCloseEditors(object source)
    {
        return true;
    }

    /// <summary>
    /// Paired with EndEdit in the finally blocks of Refresh, HandleChange and HandleValidating.
    /// Each Begin therefore has a matching End even when a phase throws.
    /// </summary>
    private void BeginEdit()
    {
        ((㙃)this.Context).__nbc987b8a2ef6c371173c3c4c();
    }

    private void EndEdit()
    {
        ((㙃)this.Context).__nd4fe012e34da90638e4e5613();
    }
    #endregion


    internal partial class AlignmentBinding : FormatBinding
    {
        private ListControl horizontalBox;
        private ListControl verticalBox;
        private 茋 wrapCheck;
        private 茋 shrinkCheck;
        private 茋 mergeCheck;
        private 荤 zeroRotationRadio;
        private 荤 ninetyRotationRadio;
        private 荤 minusNinetyRotationRadio;
        private 荤 stackedRotationRadio;
        private NumericUpDown rotationSpin;
        private NumericValidator rotationBinder;
        /// <summary>
        /// These twelve fields cache the last loaded state in the order InternalEnabled compares
        /// them. In order they hold: horizontal value, horizontal defined-flag, vertical value,
        /// vertical defined-flag, wrap and its flag, shrink and its flag, merge and its flag,
        /// degrees and its flag. The names of several do not describe what they hold.
        /// </summary>
        private SpreadsheetGear.HAlign horizontalAlign;
        private bool wrapText;
        private SpreadsheetGear.VAlign verticalAlign;
        private bool cachedFirstCheck;
        private bool cachedSecondCheck;
        private bool cachedThirdCheck;
        private bool cachedFourthCheck;
        private bool cachedFifthCheck;
        private bool cachedAddValue;
        private bool cachedAndValue;
        private int cachedRotation;
        private bool cachedRotationEnabled;
        /// <summary>
        /// Every control is wired to a handler that ends in HandleChange. The rotation spin has no
        /// direct handler; its changes come only through rotationBinder and therefore through
        /// HandleEvent.
        /// </summary>
        internal AlignmentBinding(爂 context, Control control, ErrorProvider errorProvider, ListControl horizontalBox,
            ListControl verticalBox, 荤 zeroRotationRadio, 荤 ninetyRotationRadio,
            荤 minusNinetyRotationRadio, 荤 stackedRotationRadio, NumericUpDown rotationSpin,
            茋 wrapCheck, 茋 shrinkCheck, 茋 mergeCheck)
            : base(context, control, errorProvider)
        {
            this.horizontalBox = horizontalBox;
            this.verticalBox = verticalBox;
            this.wrapCheck = wrapCheck;
            this.shrinkCheck = shrinkCheck;
            this.mergeCheck = mergeCheck;
            this.zeroRotationRadio = zeroRotationRadio;
            this.ninetyRotationRadio = ninetyRotationRadio;
            this.minusNinetyRotationRadio = minusNinetyRotationRadio;
            this.stackedRotationRadio = stackedRotationRadio;
            this.rotationSpin = rotationSpin;
            // Both alignment boxes get a drop-down of eight visible items if they are ComboBoxes.
            this.ConfigureDropDown(this.horizontalBox, 8);
            this.ConfigureDropDown(this.verticalBox, 8);
            this.horizontalBox.SelectedValueChanged += new EventHandler(this.OnComboChanged);
            this.verticalBox.SelectedValueChanged += new EventHandler(this.OnComboChanged);
            this.wrapCheck.CheckStateChanged += new EventHandler(this.OnCheckBoxChanged);
            this.shrinkCheck.CheckStateChanged += new EventHandler(this.OnCheckBoxChanged);
            this.mergeCheck.CheckStateChanged += new EventHandler(this.OnCheckBoxChanged);
            this.zeroRotationRadio.CheckedChanged += new EventHandler(this.OnRadioChecked);
            this.ninetyRotationRadio.CheckedChanged += new EventHandler(this.OnRadioChecked);
            this.minusNinetyRotationRadio.CheckedChanged += new EventHandler(this.OnRadioChecked);
            this.stackedRotationRadio.CheckedChanged += new EventHandler(this.OnRadioChecked);
            // The -90 to 90 bounds cover the zero, ninety and minus-ninety radios but not the
            // stacked value 255.
            this.rotationBinder = this.CreateRangeBinder(rotationSpin, (腎)5, -90, 90);
        }

        internal override void Update()
        {
            if (this.BoundControl != null)
                this.BoundControl.Enabled = this.ahx.㦰();
        }

        /// <summary>
        /// The source is replaced and reloaded at once. The cached fields still hold the previous
        /// source's values, so a new source whose values and flags are all equal leaves the
        /// controls untouched.
        /// </summary>
        internal void SetAlignmentState(參.AlignmentOptions source)
        {
            this.ahx = source;
            this.Refresh();
        }

        internal override void InternalEnabled()
        {
            SpreadsheetGear.HAlign[] hAligns = this.ahx.㳑();
            艙.SetListItemsIfChanged(this.horizontalBox, 艙.aac(hAligns));
            SpreadsheetGear.VAlign[] vAligns = this.ahx.__nd3d5aef8d9089b9a45e08a37();
            艙.SetListItemsIfChanged(this.verticalBox, 艙.aac(vAligns));
            SpreadsheetGear.HAlign hAlignment;
            bool isHAlignmentDefined;
            SpreadsheetGear.VAlign vAlignment;
            bool isVAlignmentDefined;
            bool wrap;
            bool isWrapDefined;
            bool shrink;
            bool isShrinkDefined;
            bool merge;
            bool isMergeDefined;
            int degrees;
            bool isDegreesDefined;
            // When ahx.㥗() is false, fixed defaults are used with every defined-flag true. The
            // controls then show definite values, not blanks.
            if (this.ahx.㥗())
            {
                hAlignment = this.ahx.㰟();
                isHAlignmentDefined = this.ahx.㱸();
                vAlignment = this.ahx.㸵();
                isVAlignmentDefined = this.ahx.㺎();
                wrap = this.ahx.㻧();
                isWrapDefined = this.ahx.㽀();
                shrink = this.ahx.㴪();
                isShrinkDefined = this.ahx.㶃();
                merge = this.ahx.㿲();
                isMergeDefined = this.ahx.䁋();
                degrees = this.ahx.㨉();
                isDegreesDefined = this.ahx.㩢();
            }
            else
            {
                hAlignment = (SpreadsheetGear.HAlign)2;
                isHAlignmentDefined = true;
                vAlignment = (SpreadsheetGear.VAlign)1;
                isVAlignmentDefined = true;
                wrap = false;
                isWrapDefined = true;
                shrink = false;
                isShrinkDefined = true;
                merge = false;
                isMergeDefined = true;
                degrees = 0;
                isDegreesDefined = true;
            }
            // Reloads the controls only when a read value or its defined-flag changed since the
            // last load, so a refresh does not overwrite what the user is typing; a failed command
            // always forces the reload so the controls go back to the real cell state.
            if (this.IsCommandFailed || this.horizontalAlign != hAlignment || this.wrapText != isHAlignmentDefined || this.verticalAlign != vAlignment || this.cachedFirstCheck != isVAlignmentDefined || this.cachedSecondCheck != wrap || this.cachedThirdCheck != isWrapDefined || this.cachedFourthCheck != shrink || this.cachedFifthCheck != isShrinkDefined || this.cachedAddValue != merge || this.cachedAndValue != isMergeDefined || this.cachedRotation != degrees || this.cachedRotationEnabled != isDegreesDefined)
            {
                this.horizontalAlign = hAlignment;
                this.wrapText = isHAlignmentDefined;
                this.verticalAlign = vAlignment;
                this.cachedFirstCheck = isVAlignmentDefined;
                this.cachedSecondCheck = wrap;
                this.cachedThirdCheck = isWrapDefined;
                this.cachedFourthCheck = shrink;
                this.cachedFifthCheck = isShrinkDefined;
                this.cachedAddValue = merge;
                this.cachedAndValue = isMergeDefined;
                this.cachedRotation = degrees;
                this.cachedRotationEnabled = isDegreesDefined;
                艙.aac(this.horizontalBox, 艙.HAlignToText(hAlignment), isHAlignmentDefined);
                艙.aac(this.verticalBox, 艙.VAlignToText(vAlignment), isVAlignmentDefined);
                艙.SetCheckBoxState(this.wrapCheck, wrap, isWrapDefined, true);
                艙.SetCheckBoxState(this.shrinkCheck, shrink, isShrinkDefined, true);
                艙.SetCheckBoxState(this.mergeCheck, merge, isMergeDefined, true);
                // Each radio is checked only for its exact angle; an angle such as 45 leaves all
                // four unchecked and shows only in the spin box.
                艙.SetRadioChecked(this.zeroRotationRadio, degrees == 0, isDegreesDefined);
                艙.SetRadioChecked(this.ninetyRotationRadio, degrees == 90, isDegreesDefined);
                艙.SetRadioChecked(this.minusNinetyRotationRadio, degrees == -90, isDegreesDefined);
                艙.SetRadioChecked(this.stackedRotationRadio, degrees == 255, isDegreesDefined);
                string text = "";
                // Int32.MinValue is treated as "no rotation value" and leaves the spin box empty;
                // 255 is the stacked-text value and shows as 0 in the spin box, since it lies
                // outside the -90..90 range the binder allows.
                if (isDegreesDefined && degrees != -2147483648)
                {
                    if (degrees == 255)
                        degrees = 0;
                    text = degrees.ToString();
                }
                this.rotationBinder.dmf(text);
                this.rotationBinder.dlz();
            }
        }

        internal override void InternalTextChanged(object source)
        {

            // Nothing is sent when ahx.㥗() is false. The same test chooses the defaults branch in
            // InternalEnabled.
            if (this.ahx.㥗())
            {
                SpreadsheetGear.Commands.Command command;
                參.__nd4fe012e34da90638e4e5613 commandCreator;
                // Only the setter for the control that raised the event is called below, so one
                // event puts exactly one alignment property into the command.
                this.ahx.㭭(out command, out commandCreator);


                // Sources are compared by reference. An event from any other control calls no
                // setter, but the command below still runs.
                if (source == this.horizontalBox)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(艙.ParseHAlign(this.horizontalBox.Text));
                else if (source == this.verticalBox)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(艙.ParseVAlign(this.verticalBox.Text));
                else if (source == this.wrapCheck)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.wrapCheck.Checked);
                else if (source == this.shrinkCheck)
                    commandCreator.__nd4fe012e34da90638e4e5613(this.shrinkCheck.Checked);
                else if (source == this.mergeCheck)
                    commandCreator.__nbc987b8a2ef6c371173c3c4c(this.mergeCheck.Checked);
                else if (source == this.zeroRotationRadio)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(0);
                else if (source == this.ninetyRotationRadio)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(90);
                else if (source == this.minusNinetyRotationRadio)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(-90);
                else if (source == this.stackedRotationRadio)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(255);
                else if (source == this.rotationSpin)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.rotationBinder.dmz());

                // On failure the flag Execute2 just set forces a full reload. That Refresh sets
                // loadingFlag, so the control writes it makes come back into HandleChange and
                // return there without sending another command.
                if (!this.Execute2(command))
                    this.Refresh();
            }
        }

        private void OnComboChanged(object source, EventArgs e)
        {
            this.HandleChange(source);
        }

        private void OnCheckBoxChanged(object source, EventArgs e)
        {
            this.HandleChange(source);
        }

        private void OnRadioChecked(object source, EventArgs e)
        {
            // CheckedChanged fires both for the radio being cleared and the one being set; only
            // the newly checked radio may send a command, otherwise every click would send two.
            if (((荤)source).Checked)
                this.HandleChange(source);
        }
    }

    // ---------- BorderTab
    internal partial class BorderBinding : FormatBinding
    {
        /// <summary>
        /// Shared by loading and sending. InternalEnabled fills it from the cells, and
        /// InternalTextChanged edits the same object, so the Has flags from the last load decide
        /// what a change sends.
        /// </summary>
        private BorderState borderState = new BorderState();
        private 碝 lineStyleBox;
        private ColorSelector colorBox;
        private 䁋 borderMask;
        internal BorderBinding(爂 context, Control control, 碝 lineStyleBox, ColorSelector colorBox)
            : base(context, control)
        {

            this.lineStyleBox = lineStyleBox;
            this.lineStyleBox.AddChanged(new EventHandler(this.OnBorderControlChanged));
            this.colorBox = colorBox;
            this.colorBox.SetShowMore(false);
            this.colorBox.SetSelectedFlag(true);
            this.colorBox.AddChanged(new EventHandler(this.OnBorderControlChanged));
            // 63 sets all six bits that ReadBorders tests (1, 2, 4, 8, 16 and 32), so a new
            // binding covers every edge until OnBordersChanged supplies a mask.
            this.borderMask = (䁋)63;
        }

        internal override void Update()
        {
            if (this.BoundControl != null)
                this.BoundControl.Enabled = this.ait.䆯();
        }

        /// <summary>
        /// The mask is stored unfiltered. Diagonal bits that the source does not support are
        /// removed by GetBorderMask each time the mask is used.
        /// </summary>
        internal void OnBordersChanged(吜.BorderSource source, 䁋 borderMask)
        {
            this.ait = source;
            this.borderMask = borderMask;
            this.colorBox.SetSelectedColor(this.WorkbookHost, true);
            this.Refresh();
        }

        internal override void InternalEnabled()
        {
            // With ait.䅖() false, ReadBorders gets a zero mask, which marks colour and style
            // unknown, so both boxes below are cleared.
            if (this.ait.䅖())
            {
                SpreadsheetGear.IBorders borders = this.ait.䃽();
                // Unsupported diagonals are filtered out before reading, so their borders never
                // decide whether the edges agree.
                䁋 mask = this.GetBorderMask(true);
                this.borderState.ReadBorders(borders, mask);
            }
            else
                this.borderState.ReadBorders(null, 0);

            // HasColor is true only when every masked edge had the same defined colour. Any mix
            // leaves the colour box with no selection.
            if (this.borderState.HasColor)
            {
                if (this.borderState.BorderColor.__nc7445d8d9791d5c6b618d16d())
                    this.colorBox.SetSelectedValue(ColorChoice.__nd3d5aef8d9089b9a45e08a37);
                else
                    this.colorBox.SetSelectedValue(this.borderState.BorderColor);
            }
            else
                this.colorBox.ClearSelection();

            // The same rule as the colour applies: a style shows only when all masked edges have
            // the same defined style and weight.
            if (this.borderState.HasLineStyle)
                this.lineStyleBox.SetBorderStyle(this.borderState.LineStyle);
            else
                this.lineStyleBox.ClearSelection();

            // Runs on every load, because this tab has no cached-value check. The preview colour
            // and enabled states therefore always follow the current source and mask.
            this.RefreshControls();
        }

        internal override void InternalTextChanged(object source)
        {
            if (this.ait.䅖())
            {
                // Both values are read from the controls on every change. A command can therefore
                // carry the other box's current value as well, when that box's Has flag is set.
                this.borderState.BorderColor = this.colorBox.SelectedColorValue();
                this.borderState.LineStyle = this.lineStyleBox.GetBorderStyle();
                if (source == this.colorBox)
                {
                    this.borderState.HasColor = true;
                    // Picking a colour while the line style is a known "none" (0) switches to
                    // style 1, so the colour change produces a visible border instead of applying
                    // a colour to an absent line.
                    if (this.borderState.HasLineStyle && this.borderState.LineStyle == 0)
                        this.borderState.LineStyle = (嘿)1;
                }
                else if (source == this.lineStyleBox)
                    this.borderState.HasLineStyle = true;

                SpreadsheetGear.Commands.Command command;
                吜.__nd4fe012e34da90638e4e5613 commandCreator;
                this.ait.䈈(out command, out commandCreator);
                commandCreator.__nd3d5aef8d9089b9a45e08a37(this.GetBorderMask(true));

                // A colour that was mixed at load time and not picked since keeps HasColor false.
                // A style-only change then sends no colour.
                if (this.borderState.HasColor)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.borderState.BorderColor);

                if (this.borderState.HasLineStyle)
                {
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(嚘.__nd4fe012e34da90638e4e5613(this.borderState.LineStyle));
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(嚘.__nd3d5aef8d9089b9a45e08a37(this.borderState.LineStyle));
                }

                // As in the other tabs, a rejected command forces a full reload to put the boxes
                // back to the cell state.
                if (!this.Execute2(command))
                    this.Refresh();
            }
        }

        private void OnBorderControlChanged(object source, EventArgs e)
        {
            this.HandleChange(source);
        }

        private void RefreshControls()
        {
            // The line-style preview uses the chosen border colour, or a fixed fallback when none
            // is set or there is no workbook.
            SpreadsheetGear.Color color = (this.Workbook != null ? this.colorBox.SelectedColorValue().__n3acd49dc108b274cd968b1cf(this.WorkbookHost, true) : SpreadsheetGear.Colors.Transparent);
            if (color.IsEmptyOrTransparent)
                color = 蛫.__n31bf2dd0fe11c38dfb1669b9;

            this.lineStyleBox.SetColor(SpreadsheetGear.Drawing.Color.GetDrawingColor(color));
            // Starts from the same ait.䆯() result that Update uses for the whole tab.
            bool enabled = this.ait.䆯();
            // The unfiltered mask is used, so a mask holding only unsupported diagonals still
            // reaches the checks below. For example, mask 16 with ait.䊺() false disables both
            // boxes.
            䁋 mask = this.GetBorderMask(false);
            // When the mask selects only diagonals, the colour and style boxes are disabled unless
            // the source allows the diagonal(s) in that mask; for 48 either one is enough.
            if (mask != (䁋)63)
            {
                if (mask == (䁋)48)
                {
                    if (!this.ait.䉡() && !this.ait.䊺())
                        enabled = false;
                }
                else if (mask == (䁋)16)
                {
                    if (!this.ait.䊺())
                        enabled = false;
                }
                else if (mask == (䁋)32)
                {
                    if (!this.ait.䉡())
                        enabled = false;
                }
            }
            this.colorBox.Enabled = enabled;
            this.lineStyleBox.Enabled = enabled;
        }

        /// <summary>
        /// With checkDiagonals, diagonal bits the source does not support are removed, so they are
        /// neither read nor sent in a command; for example mask 63 without the 32-direction
        /// diagonal becomes 31.
        /// </summary>
        private 䁋 GetBorderMask(bool checkDiagonals)
        {
            䁋 mask = this.borderMask;
            if (checkDiagonals)
            {
                if (!this.ait.䉡())
                    mask &= ~(䁋)32;

                if (!this.ait.䊺())
                    mask &= ~(䁋)16;
            }

            return mask;
        }

        /// <summary>
        /// Keeps one combined value and one known flag each for colour and line style across all
        /// edges selected by a mask.
        /// </summary>
        internal class BorderState
        {
            internal 嘿 LineStyle;
            internal ColorChoice BorderColor;
            internal bool HasColor;
            internal bool HasLineStyle;
            /// <summary>
            /// True until the first ReadBorderCore call of a ReadBorders run ends. It makes the
            /// first edge seed the values instead of being compared.
            /// </summary>
            private bool firstPass;
            internal void ReadBorders(SpreadsheetGear.IBorders borders, 䁋 mask)
            {
                // Reset on every call, so nothing from an earlier source carries over. With mask 0
                // these defaults stay, hidden by the false Has flags.
                this.BorderColor = ColorChoice.__nd3d5aef8d9089b9a45e08a37;
                this.LineStyle = 0;
                // A zero mask marks both colour and line style as unknown, so the controls show no
                // selection; the borders indexer is then never touched, which is why null is
                // allowed with a zero mask.
                this.HasColor = this.HasLineStyle = mask != 0;
                this.firstPass = true;
                // Edges are read in bit order 2, 1, 4, 8, 16, 32. The order only decides which
                // edge seeds the comparison, since all read edges must agree.
                if (((int)mask & 2) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)3]);

                if (((int)mask & 1) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)5]);

                if (((int)mask & 4) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)2]);

                if (((int)mask & 8) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)4]);

                if (((int)mask & 16) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)7]);

                if (((int)mask & 32) != 0)
                    this.ReadBorder(borders[(SpreadsheetGear.BordersIndex)6]);
            }
            private void ReadBorder(SpreadsheetGear.IBorder border)
            {
                // The explicit cast requires each border to also be a 曯. Any other IBorder
                // implementation throws InvalidCastException.
                this.ReadBorderCore((曯)border);
            }
            private void ReadBorderCore(曯 border)
            {
                // Once HasColor turns false it stays false for the rest of the run, and
                // BorderColor is reset on each later edge. For example, edges red, blue, red end
                // with the colour unknown after the second edge.
                if (this.HasColor)
                {
                    ColorChoice color = border.㽍();
                    // An undefined colour on any one edge makes the colour unknown even if all
                    // other edges agree.
                    this.HasColor = ((SpreadsheetGear.IBorder)border).ColorDefined;
                    // The first border read only seeds the value; each later border keeps HasColor
                    // true only if its colour matches the previous one, so mixed colours across
                    // the masked edges show as undefined.
                    if (!this.firstPass && this.HasColor)
                        this.HasColor = ColorChoice.__nd4fe012e34da90638e4e5613(this.BorderColor, color);

                    this.BorderColor = color;
                }
                else
                    this.BorderColor = ColorChoice.__nd3d5aef8d9089b9a45e08a37;

                if (this.HasLineStyle)
                {
                    嘿 lineStyle = 嚘.__nd3d5aef8d9089b9a45e08a37(((SpreadsheetGear.IBorder)border).LineStyle, ((SpreadsheetGear.IBorder)border).Weight);
                    this.HasLineStyle = ((SpreadsheetGear.IBorder)border).LineStyleDefined && ((SpreadsheetGear.IBorder)border).WeightDefined;
                    // Same rule as the colour: the line style stays known only while every read
                    // border has a defined style and weight and all of them are equal.
                    if (!this.firstPass && this.HasLineStyle)
                        this.HasLineStyle = this.LineStyle == lineStyle;

                    this.LineStyle = lineStyle;
                }
                else
                    this.LineStyle = 0;

                this.firstPass = false;
            }
        }
    }

    // ---------- FontTab
    internal partial class FontBinding : FormatBinding
    {
        private System.Windows.Forms.Label fontNameLabel;
        private System.Windows.Forms.Label fontSizeLabel;
        private ListControl fontNameBox;
        private ListControl fontStyleBox;
        private ListControl fontSizeBox;
        private ListControl underlineBox;
        private ColorSwatchSource fontColorPicker;
        private 茋 strikethroughCheck;
        private 茋 effectCheckB;
        private 茋 effectCheckC;
        /// <summary>
        /// These pairs cache the last loaded value and defined-flag for each font property.
        /// InternalEnabled compares against them to decide whether to reload the controls.
        /// </summary>
        private string fontName;
        private bool fontNameDefined;
        private double fontSize;
        private bool fontSizeDefined;
        private bool isBold;
        private bool boldDefined;
        private bool isItalic;
        private bool italicDefined;
        private SpreadsheetGear.UnderlineStyle underlineStyle;
        private bool underlineDefined;
        private ColorChoice fontColor;
        private bool colorDefined;
        private bool isStrikethrough;
        private bool strikethroughDefined;
        /// <summary>
        /// The name, style and size boxes are set up once here from 艙's lists. The underline box's
        /// items come from the source on every load instead.
        /// </summary>
        internal FontBinding(爂 context, Control control, System.Windows.Forms.Label fontNameLabel, System.Windows.Forms.Label fontSizeLabel,
            ListControl fontNameBox, ListControl fontStyleBox, ListControl fontSizeBox,
            ListControl underlineBox,
            ColorSwatchSource fontColorPicker, 茋 strikethroughCheck,
            茋 effectCheckB, 茋 effectCheckC)
            : base(context, control)
        {
            this.fontNameLabel = fontNameLabel;
            this.fontSizeLabel = fontSizeLabel;
            this.fontNameBox = fontNameBox;
            this.fontStyleBox = fontStyleBox;
            this.fontSizeBox = fontSizeBox;
            this.underlineBox = underlineBox;
            this.fontColorPicker = fontColorPicker;
            this.strikethroughCheck = strikethroughCheck;
            this.effectCheckB = effectCheckB;
            this.effectCheckC = effectCheckC;
            艙.aah(this.fontNameBox, 艙.FontNames);
            this.ConfigureDropDown(this.fontNameBox, 12);
            艙.aah(this.fontStyleBox, 艙.FontStyles);
            // The style box's drop-down height equals its number of styles, so every style is
            // visible without scrolling.
            this.ConfigureDropDown(this.fontStyleBox, 艙.FontStyles.Count);
            艙.aah(this.fontSizeBox, 艙.FontSizes);
            this.ConfigureDropDown(this.fontSizeBox, 8);
            this.ConfigureDropDown(this.underlineBox, 8);
            this.fontColorPicker.dit(false);
            this.fontNameBox.SelectedValueChanged += new EventHandler(this.OnComboValueChanged);
            this.fontStyleBox.SelectedValueChanged += new EventHandler(this.OnComboValueChanged);
            this.fontSizeBox.SelectedValueChanged += new EventHandler(this.OnComboValueChanged);
            this.underlineBox.SelectedValueChanged += new EventHandler(this.OnComboValueChanged);
            this.fontColorPicker.AddChanged(new EventHandler(this.OnFontColorChanged));
            this.strikethroughCheck.CheckStateChanged += new EventHandler(this.OnEffectChecked);
            this.effectCheckB.CheckStateChanged += new EventHandler(this.OnEffectChecked);
            this.effectCheckC.CheckStateChanged += new EventHandler(this.OnEffectChecked);
        }

        /// <summary>
        /// The name and size controls are only set while the tab is enabled. When it is disabled
        /// they keep whatever state they last had.
        /// </summary>
        internal override void Update()
        {
            if (this.BoundControl != null)
            {
                this.BoundControl.Enabled = this.ajf.䚍();

                if (this.BoundControl.Enabled)
                {
                    this.fontNameLabel.Enabled = this.ajf.䞘();
                    this.fontNameBox.Enabled = this.ajf.䞘();
                    this.fontSizeLabel.Enabled = this.ajf.䟱();
                    this.fontSizeBox.Enabled = this.ajf.䟱();
                }
            }
        }

        /// <summary>
        /// As in SetAlignmentState, the cached values from the previous source remain, so equal
        /// values on the new source cause no reload.
        /// </summary>
        internal void SetFontState(唧.FontPanelOptions source)
        {
            this.ajf = source;
            this.fontColorPicker.dit(this.WorkbookHost, true);
            this.Refresh();
        }

        internal override void InternalEnabled()
        {
            SpreadsheetGear.UnderlineStyle[] underlines = this.ajf.䡊();
            艙.SetListItemsIfChanged(this.underlineBox, 艙.aac(underlines));
            string fontName;
            bool fontNameDefined;
            double fontSize;
            bool fontSizeDefined;
            bool bold;
            bool isBoldDefined;
            bool italic;
            bool isItalicDefined;
            SpreadsheetGear.UnderlineStyle underlineStyle;
            bool isUnderlineStyleDefined;
            ColorChoice color;
            bool isColorDefined;
            bool strikethrough;
            bool isStrikethroughDefined;
            if (this.ajf.䘴())
            {
                SpreadsheetGear.IFont font = this.ajf.䛦();
                // The colour is read through this cast, so the font must be a 枡 for the read below
                // to work.
                枡 fontX = font as 枡;
                // When ajf.䞘() is false the name loads as null and undefined, and Update disables
                // the name box. Size follows the same pairing with ajf.䟱().
                if (this.ajf.䞘())
                {
                    fontName = font.Name;
                    fontNameDefined = font.NameDefined;
                }
                else
                {
                    fontName = null;
                    fontNameDefined = false;
                }
                if (this.ajf.䟱())
                {
                    fontSize = font.Size;
                    fontSizeDefined = font.SizeDefined;
                }
                else
                {
                    fontSize = 0;
                    fontSizeDefined = false;
                }
                bold = font.Bold;
                isBoldDefined = font.BoldDefined;
                italic = font.Italic;
                isItalicDefined = font.ItalicDefined;
                underlineStyle = font.Underline;
                isUnderlineStyleDefined = font.UnderlineDefined;
                color = fontX.__nbc987b8a2ef6c371173c3c4c();
                isColorDefined = font.ColorDefined;
                strikethrough = font.Strikethrough;
                isStrikethroughDefined = font.StrikethroughDefined;
            }
            else
            {
                // With no source state the tab shows fixed defaults, all marked defined.
                fontName = "Calibri";
                fontNameDefined = true;
                fontSize = 10;
                fontSizeDefined = true;
                bold = false;
                isBoldDefined = true;
                italic = false;
                isItalicDefined = true;
                underlineStyle = 0;
                isUnderlineStyleDefined = true;
                color = ColorChoice.__nd3d5aef8d9089b9a45e08a37;
                isColorDefined = true;
                strikethrough = false;
                isStrikethroughDefined = true;
            }
            // Same reload rule as AlignmentBinding. Sizes are compared with != on doubles, so only
            // an exact change in size counts.
            if (this.IsCommandFailed || fontName != this.fontName || fontNameDefined != this.fontNameDefined || fontSize != this.fontSize || fontSizeDefined != this.fontSizeDefined || bold != this.isBold || isBoldDefined != this.boldDefined || italic != this.isItalic || isItalicDefined != this.italicDefined || underlineStyle != this.underlineStyle || isUnderlineStyleDefined != this.underlineDefined || ColorChoice.__nd3d5aef8d9089b9a45e08a37(color, this.fontColor) || isColorDefined != this.colorDefined || strikethrough != this.isStrikethrough || isStrikethroughDefined != this.strikethroughDefined)
            {
                this.fontName = fontName;
                this.fontNameDefined = fontNameDefined;
                this.fontSize = fontSize;
                this.fontSizeDefined = fontSizeDefined;
                this.isBold = bold;
                this.boldDefined = isBoldDefined;
                this.isItalic = italic;
                this.italicDefined = isItalicDefined;
                this.underlineStyle = underlineStyle;
                this.underlineDefined = isUnderlineStyleDefined;
                this.fontColor = color;
                this.colorDefined = isColorDefined;
                this.isStrikethrough = strikethrough;
                this.strikethroughDefined = isStrikethroughDefined;
                艙.aac(this.fontNameBox, fontName, fontNameDefined);
                // double.ToString() formats with the current culture, while typed sizes are parsed
                // with the workbook Locale in InternalTextChanged.
                艙.aac(this.fontSizeBox, fontSize.ToString(), fontSizeDefined);
                // The style box shows a known value only when both bold and italic are known.
                艙.aac(this.fontStyleBox, 艙.aac(bold, italic), isBoldDefined & isItalicDefined);
                艙.aac(this.underlineBox, 艙.UnderlineStyleToText(underlineStyle), isUnderlineStyleDefined);

                // An undefined colour clears the picker instead of showing a stale cached colour.
                if (isColorDefined)
                    this.fontColorPicker.dit(color);
                else
                    this.fontColorPicker.ClearSelection();

                艙.SetCheckBoxState(this.strikethroughCheck, strikethrough, isStrikethroughDefined, true);
            }
        }

        internal override void InternalTextChanged(object source)
        {

            if (this.ajf.䘴())
            {
                SpreadsheetGear.Commands.Command command;
                唧.__nd4fe012e34da90638e4e5613 commandCreator;
                this.ajf.䜿(out command, out commandCreator);

                // The name is sent as typed, with no check against the list of font names.
                if (source == this.fontNameBox)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.fontNameBox.Text);
                else if (source == this.fontStyleBox)
                {
                    bool bold, italic;
                    // The style text is split into bold and italic and both are sent. Picking a
                    // style therefore sets both properties even if only one was mixed.
                    艙.aac(this.fontStyleBox.Text, out bold, out italic);
                    commandCreator.__n3acd49dc108b274cd968b1cf(bold);
                    commandCreator.__n21c46a61a5a1bff62d72788a(italic);
                }
                else if (source == this.fontSizeBox)
                {
                    double fontSize;
                    // The size is applied only if the text parses under the workbook locale; bad
                    // text still runs the command without a size change.
                    if (艙.aac(this.Locale, this.fontSizeBox.Text, out fontSize))
                        commandCreator.__nd3d5aef8d9089b9a45e08a37(fontSize);
                }
                else if (source == this.underlineBox)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(艙.ParseUnderlineStyle(this.underlineBox.Text));
                else if (source == this.fontColorPicker)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.fontColorPicker.Outline);
                else if (source == this.strikethroughCheck)
                    commandCreator.__nbc987b8a2ef6c371173c3c4c(this.strikethroughCheck.Checked);

                if (!this.Execute2(command))
                    this.Refresh();
            }
        }

        private void OnComboValueChanged(object sender, EventArgs e)
        {
            this.HandleChange(sender);
        }

        private void OnFontColorChanged(object sender, EventArgs e)
        {
            this.HandleChange(sender);
        }

        private void OnEffectChecked(object sender, EventArgs e)
        {
            this.HandleChange(sender);
        }

        internal override void comboBox_DropDown(object sender, EventArgs e)
        {
            // The font name list is filled again on each drop-down; other combo boxes use the base
            // handler.
            if (sender == this.fontNameBox)
                艙.aac(this.fontNameBox as ComboBox, 艙.FontNames);
            else
                base.comboBox_DropDown(sender, e);
        }
    }

    // ---------- BackgroundTabAndPatternTab
    internal partial class FillBinding : FormatBinding
    {
        private ColorSelector foregroundBox;
        private ColorSelector backgroundBox;
        private 鱬 patternBox;
        /// <summary>
        /// Defined-flags shared by InternalEnabled and InternalTextChanged. A control the user
        /// touches sets its flag true until the next load reads the flags again.
        /// </summary>
        private bool hasBackground;
        private bool hasPatternColor;
        private bool hasPattern;
        /// <summary>
        /// showMore applies only to the foreground box; the background box always has it off.
        /// </summary>
        internal FillBinding(爂 context, Control control, ColorSelector foregroundBox, ColorSelector backgroundBox, 鱬 patternBox, bool showMore)
            : base(context, control)
        {
            this.foregroundBox = foregroundBox;
            this.foregroundBox.SetShowMore(showMore);
            this.backgroundBox = backgroundBox;
            this.patternBox = patternBox;
            this.backgroundBox.SetShowMore(false);
            this.foregroundBox.AddChanged(new EventHandler(this.OnFillControlChanged));
            this.backgroundBox.AddChanged(new EventHandler(this.OnFillControlChanged));
            this.patternBox.AddChanged(new EventHandler(this.OnFillControlChanged));
        }

        internal override void Update()
        {
            if (this.BoundControl != null)
                this.BoundControl.Enabled = this.akc.䣼();
        }

        /// <summary>
        /// Unlike the other tabs, this one also gives the active worksheet to the pattern box
        /// before reloading.
        /// </summary>
        internal void SetFillState(嗙.IFillSource source)
        {
            this.akc = source;
            this.foregroundBox.SetSelectedColor(this.WorkbookHost, false);
            this.backgroundBox.SetSelectedColor(this.WorkbookHost, true);
            this.patternBox.SetWorksheet(this.ActiveWorksheet);
            this.Refresh();
        }

        internal override void InternalEnabled()
        {
            ColorChoice color;
            ColorChoice patternColor;
            SpreadsheetGear.Pattern pattern;
            // With akc.䢣() false all three flags are false, so every box below shows no selection.
            if (this.akc.䢣())
            {
                SpreadsheetGear.IInterior interior = this.akc.䥕();
                this.hasBackground = interior.ColorDefined;
                this.hasPatternColor = interior.PatternColorDefined;
                this.hasPattern = interior.PatternDefined;
                // These casts require the interior to also be a 梬.
                color = ((梬)(object)interior).䂱();
                patternColor = ((梬)(object)interior).䅣();
                pattern = interior.Pattern;
            }
            else
            {
                this.hasBackground = (this.hasPatternColor = this.hasPattern = false);
                color = patternColor = ColorChoice.__nd4fe012e34da90638e4e5613;
                pattern = 0;
            }
            // A defined pattern of 0 means no fill, so the background box is given that colour
            // value instead of the stored colour.
            if (this.hasPattern && pattern == 0)
                color = ColorChoice.__nd4fe012e34da90638e4e5613;
            if (this.hasBackground)
                this.foregroundBox.SetSelectedValue(color);
            else
                this.foregroundBox.ClearSelection();

            if (this.hasPatternColor)
            {
                if (patternColor.__nc7445d8d9791d5c6b618d16d())
                    patternColor = ColorChoice.__nd3d5aef8d9089b9a45e08a37;

                this.backgroundBox.SetSelectedValue(patternColor);
            }
            else
                this.backgroundBox.ClearSelection();

            if (this.hasPattern)
                this.patternBox.SetPattern(pattern);
            else
                this.patternBox.ClearSelection();

            // Runs on every load, like RefreshControls in the border tab, so the preview always
            // matches the boxes.
            this.RefreshPreview();
        }

        internal override void InternalTextChanged(object source)
        {
            if (this.akc.䢣())
            {
                // foregroundBox edits the interior colour and backgroundBox the pattern colour.
                // All three values are read from the controls on every change.
                ColorChoice backgroundColor = this.foregroundBox.SelectedColorValue();
                ColorChoice patternForeground = this.backgroundBox.SelectedColorValue();
                SpreadsheetGear.Pattern pattern = this.patternBox.GetPattern();
                if (source == this.foregroundBox)
                {
                    this.hasBackground = true;

                    // Choosing that colour value in the background box is turned into an explicit
                    // Pattern.None; choosing a real colour while the pattern is a known None turns
                    // it into Solid so the colour becomes visible.
                    if (backgroundColor.__nc7445d8d9791d5c6b618d16d())
                    {
                        this.hasPattern = true;
                        pattern = SpreadsheetGear.Pattern.None;
                        backgroundColor = ColorChoice.__nd3d5aef8d9089b9a45e08a37;
                    }
                    else if (this.hasPattern && pattern == SpreadsheetGear.Pattern.None)
                        pattern = SpreadsheetGear.Pattern.Solid;
                }
                else if (source == this.backgroundBox)
                    this.hasPatternColor = true;
                else if (source == this.patternBox)
                {
                    this.hasPattern = true;
                    // Picking a pattern while the background holds the "no fill" value replaces
                    // it, so the pattern command is not cancelled by a none colour.
                    if (this.hasBackground && backgroundColor.__nc7445d8d9791d5c6b618d16d())
                        backgroundColor = ColorChoice.__nd3d5aef8d9089b9a45e08a37;
                }

                SpreadsheetGear.Commands.Command command;
                椅 commandCreator;
                this.akc.䦮(out command, out commandCreator);

                // Only properties that are known or that the user just touched are put into the
                // command; an undefined (mixed) property is left unchanged on the cells.
                if (this.hasBackground)
                {
                    commandCreator.__nd4fe012e34da90638e4e5613(backgroundColor);
                }

                if (this.hasPatternColor)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(patternForeground);

                if (this.hasPattern)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(pattern);

                if (!this.Execute2(command))
                    this.Refresh();
            }
        }

        private void OnFillControlChanged(object sender, EventArgs e)
        {
            this.HandleChange(sender);
        }

        private void RefreshPreview()
        {
            // Empty or transparent colours are replaced by fixed preview colours, so the pattern
            // preview is still drawn when no fill is set.
            SpreadsheetGear.Color color = (this.Workbook == null) ? SpreadsheetGear.Colors.Transparent : this.foregroundBox.SelectedColorValue().__n3acd49dc108b274cd968b1cf(this.WorkbookHost, false);
            if (color.IsEmptyOrTransparent)
                color = 蛫.__n8ef59e451053c3625cb5d1c4;

            SpreadsheetGear.Color patternColor = (this.Workbook == null) ? SpreadsheetGear.Colors.Transparent : this.backgroundBox.SelectedColorValue().__n3acd49dc108b274cd968b1cf(this.WorkbookHost, true);
            if (patternColor.IsEmptyOrTransparent)
                patternColor = 蛫.__nbc0b6466571a030ee443aeda;

            if (this.patternBox.HasDropDown())
            {
                鳅 dropDown = (鳅)(object)this.patternBox.GetDropDown();
                dropDown.SetForeColor(color);
                dropDown.SetBackColor(patternColor);
                dropDown.SetSelected(this.hasPattern);
            }
            else
            {
                this.patternBox.SetForeColor(color);
                this.patternBox.SetBackColor(patternColor);
            }
        }
    }

    // ---------- NumberTab
    internal partial class EnumFilterGroup : FormatBinding
    {
        private ListControl categoryBox;
        private ListControl formatList;
        private System.Windows.Forms.TextBox formatTextBox;
        private 茋 sourceLinkedCheck;
        private ControlBinding formatErrorBinder;
        /// <summary>
        /// Holds the entry count used by the last category rebuild. It starts at 0, so with no
        /// workbook the computed count is also 0 and no rebuild runs.
        /// </summary>
        private int requiredWidth;
        /// <summary>
        /// Starts empty so the first load of any format, including "General", differs and reloads.
        /// </summary>
        private string currentFormat;
        /// <summary>
        /// These two cache isEnabled and isFormatEditable respectively.
        /// </summary>
        private bool isEnabledState;
        private bool isLinkedState;
        internal EnumFilterGroup(爂 context, Control control, ErrorProvider errorProvider, ListControl categoryBox, ListControl formatList,
            System.Windows.Forms.TextBox formatTextBox, 茋 sourceLinkedCheck)
            : base(context, control, errorProvider)
        {
            this.currentFormat = string.Empty;
            this.categoryBox = categoryBox;
            // CreateCategories assigns aku, so it must run before the ConfigureDropDown call below
            // reads aku.Count.
            this.categoryBox.DataSource = this.CreateCategories();
            this.categoryBox.DisplayMember = "Text";
            this.ConfigureDropDown(this.categoryBox, this.aku.Count);
            this.formatList = formatList;
            this.ConfigureDropDown(this.formatList, 12);
            // Cleared before the handlers are attached, so this clearing raises no
            // OnSelectionChanged call.
            this.ClearSelection();
            this.categoryBox.SelectedValueChanged += new EventHandler(this.OnSelectionChanged);
            this.formatList.SelectedValueChanged += new EventHandler(this.OnSelectionChanged);
            this.formatTextBox = formatTextBox;
            this.sourceLinkedCheck = sourceLinkedCheck;
            this.sourceLinkedCheck.CheckStateChanged += new EventHandler(this.OnLinkChanged);
            // Validation of the format text box goes through HandleValidating, so
            // InternalCloseEditors can stop focus from leaving an invalid format.
            this.formatErrorBinder = this.CreateBinder(formatTextBox, true);
            this.formatErrorBinder.dlx(true);
            this.formatErrorBinder.dmf(ErrorIconAlignment.MiddleLeft);
        }

        internal override void Update()
        {
            if (this.BoundControl != null)
                this.BoundControl.Enabled = this.akk.䰝();
        }

        internal void SetFormatState(嚋.NumberFormatSource source)
        {
            this.akk = source;
            this.Refresh();
        }

        internal override void InternalEnabled()
        {
            string nf;
            bool isEnabled;
            bool isFormatEditable;
            if (this.akk.䯄())
            {
                this.akk.䴨(out nf, out isEnabled, out isFormatEditable);
            }
            else
            {
                // With no source state the tab behaves as if the cells used "General" and the
                // format is editable.
                nf = "General";
                isEnabled = true;
                isFormatEditable = true;
            }
            // The format list and text are rebuilt only when the format or one of the two flags
            // changes, or after a failed command, so typing in the format box is not overwritten
            // by each refresh.
            if (this.IsCommandFailed || nf != this.currentFormat || isEnabled != this.isEnabledState || isFormatEditable != this.isLinkedState)
            {
                this.currentFormat = nf;
                this.isEnabledState = isEnabled;
                this.isLinkedState = isFormatEditable;
                this.UpdateFormatList();
                // When the format is not editable, the text and both list selections are cleared.
                // isFormatEditable is also passed as the check box's defined argument.
                if (isFormatEditable)
                {
                    // SetFormatText must come first, because SelectFormat looks up the category
                    // from FormatText.
                    this.SetFormatText(nf);
                    this.SelectFormat();
                }
                else
                {
                    this.SetFormatText(null);
                    this.ClearSelection();
                }
                艙.SetCheckBoxState(this.sourceLinkedCheck, isEnabled, isFormatEditable, true);
            }
        }


        internal override void InternalTextChanged(object source)
        {
            if (this.akk.䯄())
            {
                SpreadsheetGear.Commands.Command command;
                嚋.__nd4fe012e34da90638e4e5613 commandCreator;
                this.akk.䳏(out command, out commandCreator);

                // Only the linked check box, the format list and the format text box set a value.
                // A list choice arrives after OnSelectionChanged has copied it into the text box,
                // so both of those send FormatText.
                if (source == this.sourceLinkedCheck)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.sourceLinkedCheck.Checked);
                else if (source == this.formatList || source == this.formatTextBox)
                    commandCreator.__nd3d5aef8d9089b9a45e08a37(this.FormatText);

                if (!this.Execute2(command))
                    this.Refresh();
            }
        }

        /// <summary>
        /// Validation blocks leaving the format box only when a workbook format set exists and
        /// rejects the typed text; with no workbook any text is accepted.
        /// </summary>
        internal override bool InternalCloseEditors(object source)
        {
            扪.NumberFormatSet formatSet = this.CurrentFormatSource;
            return formatSet == null || formatSet.__nd3d5aef8d9089b9a45e08a37(this.FormatText);
        }

        private void OnLinkChanged(object source, EventArgs e)
        {
            this.HandleChange(source);
        }

        /// <summary>
        /// Changing the category only refills the format list and sends no command; picking a
        /// format copies it into the text box and then applies it.
        /// </summary>
        private void OnSelectionChanged(object source, EventArgs e)
        {
            // Selections made while loading, such as SelectFormat setting the category, are
            // ignored here. SelectFormat calls RefreshFormatList itself for that reason.
            if (!this.IsLoading)
            {
                if (source == this.categoryBox)
                {
                    this.RefreshFormatList();
                }
                else if (source == this.formatList)
                {
                    // Copied first because InternalTextChanged sends FormatText, not the list's
                    // selected value.
                    this.SetFormatText(this.formatList.Text);
                    this.HandleChange(source);
                }
            }
        }

        private void UpdateFormatList()
        {
            扪.NumberFormatSet formatSet = this.CurrentFormatSource;
            // The format table is always scanned over at least 164 entries, so the built-in
            // formats are listed even when the set reports fewer; with no workbook the count is 0
            // and the categories stay empty.
            int count = (formatSet == null) ? 0 : System.Math.Max(164, formatSet.__n21c46a61a5a1bff62d72788a());
            // Category contents are rebuilt only when the entry count changes, because clearing
            // and refilling every category is costly.
            if (count != this.requiredWidth)
            {
                this.requiredWidth = count;
                // Every category is cleared, then each format text is offered to every category's
                // AddIfMatched together with its kind.
                for (int i = 0; i < this.aku.Count; i++)
                    this.aku[i].ClearValues();

                for (int u = 0; u < count; u++)
                {
                    扪 format = formatSet.__nbc987b8a2ef6c371173c3c4c(u);
                    // Null entries and empty texts are skipped, so gaps in the table add nothing
                    // to any category.
                    if (format != null)
                    {
                        扪.NumberFormatKind kind = format.__n21c46a61a5a1bff62d72788a();
                        string text = format.__nd3d5aef8d9089b9a45e08a37(false);
                        if (text != null && text.Length > 0)
                        {
                            for (int i = 0; i < this.aku.Count; i++)
                                this.aku[i].AddIfMatched(text, kind);
                        }
                    }
                }
            }
        }

        private 扪.NumberFormatSet CurrentFormatSource
        {
            get
            {
                // Null when there is no workbook or the workbook is not a 勅. Both callers treat
                // null as having no format set.
                勅 host = this.WorkbookHost;
                if (host != null)
                    return host.㛵();

                return null;
            }
        }

        private void ClearSelection()
        {
            // An index of -1 means no selection for a ListControl.
            this.categoryBox.SelectedIndex = -1;
            this.formatList.SelectedIndex = -1;
        }

        private void SelectFormat()
        {
            // While a change is being applied from code rather than from a control event, the
            // category selection is left alone so the list the user is working in does not jump.
            if (!this.IsApplying || this.IsHandlingEvent)
            {
                int index = -1;
                FlagEnumFilter category = this.SelectedCategory;
                // The current category is kept when it already contains the format, so the user is
                // not moved out of the category they are browsing.
                if (category != null && category.ContainsValue(this.FormatText))
                {
                    index = this.SelectedCategoryIndex;
                }
                else
                {
                    for (int i = 0; i < this.aku.Count; i++)
                    {
                        // Index 0 is the "All" category, which matches every format, so it is
                        // skipped when looking for the category that holds the current format; if
                        // none matches, nothing is selected.
                        if (i > 0 && this.aku[i].ContainsValue(this.FormatText))
                        {
                            index = i;
                            break;
                        }
                    }
                }
                // Setting the index raises SelectedValueChanged, which OnSelectionChanged ignores
                // while loading. The list is therefore refilled explicitly next.
                this.categoryBox.SelectedIndex = index;
                this.RefreshFormatList();
            }
        }

        private FlagEnumFilter SelectedCategory => (FlagEnumFilter)this.categoryBox.SelectedValue;

        private int SelectedCategoryIndex => this.categoryBox.SelectedIndex;

        private List<string> SelectedFormats
        {
            get
            {
                if (this.SelectedCategory == null)
                    return null;

                return this.SelectedCategory.GetValues();
            }
        }

        private void RefreshFormatList()
        {
            List<string> formats = this.SelectedFormats;
            // Only a ListBox is refilled; any other list control keeps its items.
            if (this.formatList is ListBox listBox)
            {
                listBox.BeginUpdate();
                listBox.Items.Clear();
                if (formats != null)
                {
                    listBox.Items.AddRange(formats.ToArray());
                    // Setting Text selects the item equal to the current format, if one exists.
                    listBox.Text = this.FormatText;
                }

                listBox.EndUpdate();
            }
        }

        private string FormatText => this.formatTextBox.Text;

        private void SetFormatText(string text)
        {
            // InternalEnabled also passes null here, which a TextBox stores as an empty string.
            this.formatTextBox.Text = text;
            this.formatErrorBinder.dlz();
        }

        private List<FlagEnumFilter> CreateCategories()
        {
            // Also assigns aku, so the constructor calls this before anything else reads aku.
            // Every kind except All is a single bit from 1 to 256, and All uses 0.
            this.aku = new List<FlagEnumFilter>(10);
            this.aku.Add(new FlagEnumFilter("All", (扪.NumberFormatKind)0));
            this.aku.Add(new FlagEnumFilter("General", (扪.NumberFormatKind)1));
            this.aku.Add(new FlagEnumFilter("Number", (扪.NumberFormatKind)2));
            this.aku.Add(new FlagEnumFilter("Currency", (扪.NumberFormatKind)4));
            this.aku.Add(new FlagEnumFilter("Date", (扪.NumberFormatKind)128));
            this.aku.Add(new FlagEnumFilter("Time", (扪.NumberFormatKind)256));
            this.aku.Add(new FlagEnumFilter("Percentage", (扪.NumberFormatKind)16));
            this.aku.Add(new FlagEnumFilter("Fraction", (扪.NumberFormatKind)32));
            this.aku.Add(new FlagEnumFilter("Scientific", (扪.NumberFormatKind)8));
            this.aku.Add(new FlagEnumFilter("Text", (扪.NumberFormatKind)64));
            return this.aku;
        }
    }
}
