/*
 * Edits one chart sheet's zoom, hidden state, contents protection and tab color through a Windows
 * Forms panel. SetChartSheet stores the sheet and then refreshes, and OnSheetChanged copies sheet
 * and window state into the controls. Control changes reach InternalHandler or
 * ColorPickerDropDown_Changed. A checked zoom preset only writes the numeric box, and every other
 * change is passed with its sender to the base RefreshValue. OnEvent dispatches by sender: it
 * writes zoom settings straight to the window info and sends visibility, protection and tab color
 * through commands. m_ChartSheet must be set before any refresh or event, because every helper
 * property below reads it.
 */
using WorkbookImpl = SpreadsheetGear.Advanced.Ranges.WorkbookImpl;
using SpreadsheetGear.Windows.Forms;
using RENNOTIA.Windows.Forms;
using SpreadsheetGear;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RENNOTIA.Windows.Forms
{
    /// <summary>
    /// Options panel for a single chart sheet: zoom, visibility, protection and tab color. It
    /// mirrors sheet state in OnSheetChanged and turns user edits into commands in OnEvent.
    /// </summary>
    internal class ChartSheetOptionsPanel : PanelBase
    {
        /// <summary>
        /// The sheet being edited; it is null until SetChartSheet runs.
        /// </summary>
        private IChartSheet m_ChartSheet;
        /// <summary>
        /// OnSheetChanged and OnEvent read and write the zoom text through this binding rather than
        /// through numericUpDownZoom.Value.
        /// </summary>
        private NumericValidator m_ZoomValidator;
        private IContainer components;
        private TableLayoutPanel m_MainTableLayoutPanel;
        private ThemeCheckBox m_CheckBoxProtectContents;
        private ThemeCheckBox m_CheckBoxHidden;
        private ThemeLineLabel m_LineLabelProtection;
        private TableLayoutPanel m_ProtectionTableLayoutPanel;
        private ThemeLineLabel m_LineLabelTabOptions;
        private TableLayoutPanel m_TabColorTableLayoutPanel;
        private Label m_LabelTabColor;
        private ColorSwatchSource m_TabColorDropDown;
        private ThemeLineLabel m_LineLabelWindowOptions;
        private TableLayoutPanel m_WindowOptionsTableLayoutPanel;
        private NumericUpDown numericUpDownZoom;
        private ThemeRadioButton radioButtonZoomCustom;
        private ThemeRadioButton radioButtonZoom50;
        private ThemeRadioButton radioButtonZoom75;
        private ThemeRadioButton radioButtonZoom100;
        private ThemeRadioButton radioButtonZoom200;
        private Label labelZoom;
        private ThemeRadioButton radioButtonZoomToFit;

        /// <summary>
        /// Chains to the internal constructor with a null container panel.
        /// </summary>
        public ChartSheetOptionsPanel() : this(null) { }
        /// <summary>
        /// Creates the controls and runs the base UI setup before binding the zoom box, so
        /// numericUpDownZoom already exists when CreateRangeBinding receives it.
        /// </summary>
        internal ChartSheetOptionsPanel(ContainerPanel panel) : base(panel)
        {
            InitializeComponent();
            InitializeUI();

            // Keep 10 and 400 in line with the Minimum and Maximum set on numericUpDownZoom.
            m_ZoomValidator = CreateRangeBinding(
                numericUpDownZoom, NumericStyle.Percent, 10, 400);
        }

        /// <summary>
        /// While the panel is enabled, the hidden checkbox is disabled whenever the workbook
        /// protects its structure; when the panel is disabled, only the base handling runs.
        /// </summary>
        internal override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            if (Enabled)
                m_CheckBoxHidden.Enabled = !Workbook!.ProtectStructure;
        }

        /// <summary>
        /// Replaces any previous sheet, and the refresh then fills the controls from the new one.
        /// </summary>
        internal void SetChartSheet(IChartSheet chartSheet)
        {
            m_ChartSheet = chartSheet;
            // m_ChartSheet must be assigned before the refresh, because OnSheetChanged reads it.
            base.RefreshPanel();
        }

        internal override void OnSheetChanged()
        {
            // Only Hidden counts as checked; any other visibility value leaves the box clear.
            m_CheckBoxHidden.Checked = ((ISheet)m_ChartSheet).Visible == SpreadsheetGear.SheetVisibility.Hidden;
            m_CheckBoxProtectContents.Checked = CheckBoxProtectContentsCheckedInternal;
            // The dropdown is initialized with this workbook on every refresh, before the no-none
            // rule and the current color are applied.
            m_TabColorDropDown.Initialize((WorkbookImpl)Workbook, false);
            // The tab color picker offers no "none" entry, so a color is always chosen.
            m_TabColorDropDown.SetAllowNone(false);
            // The tab's current color is read through the concrete tab type and shown as the
            // selection.
            m_TabColorDropDown.SetColor(((TabImpl)((ISheet)m_ChartSheet).Tab).GetColor());

            // With zoom to fit on, the numeric box still gets the stored zoom. Switching to Custom
            // then starts from that value.
            if (WindowInfo.ZoomToFit)
            {
                this.radioButtonZoomToFit.Checked = true;
                this.m_ZoomValidator.SetText(this.WindowInfo.Zoom.ToString());
            }
            else
                switch (WindowInfo.Zoom)
                {
                    case 200:
                        this.radioButtonZoom200.Checked = true;
                        break;

                    case 100:
                        this.radioButtonZoom100.Checked = true;
                        break;

                    case 75:
                        this.radioButtonZoom75.Checked = true;
                        break;

                    case 50:
                        this.radioButtonZoom50.Checked = true;
                        break;

                    // Any zoom other than the four presets, such as 130, selects Custom and shows
                    // the number.
                    default:
                        this.radioButtonZoomCustom.Checked = true;
                        this.m_ZoomValidator.SetText(this.WindowInfo.Zoom.ToString());
                        break;
                }

            // Runs after every branch. For a preset such as 100, SetText is skipped here; checking
            // radioButtonZoom100 fires InternalHandler, which sets the box to 100.
            this.m_ZoomValidator.UpdateText();
        }

        /// <summary>
        /// Applies one user edit, chosen by the control that sent it. The two zoom edits write the
        /// window info directly; visibility, protection and tab color go through commands.
        /// </summary>
        internal override void OnEvent(object sender)
        {
            if (sender == this.radioButtonZoomToFit)
            {
                // ZoomToFit takes the radio's current state, whether true or false.
                WindowInfo.ZoomToFit = radioButtonZoomToFit.Checked;
                return;
            }
            else if (sender == this.numericUpDownZoom)
            {
                // GetIntValue reads the validated box, so 130 typed under Custom becomes Zoom 130.
                WindowInfo.Zoom = this.m_ZoomValidator.GetIntValue();
                return;
            }
            else if (sender == m_CheckBoxHidden)
            {
                var visibility = m_CheckBoxHidden.Checked ?
                    SpreadsheetGear.SheetVisibility.Hidden :
                    SpreadsheetGear.SheetVisibility.Visible;

                // If the command is refused, the sheet keeps its old visibility, so the checkbox
                // is re-read from the sheet.
                if (!ExecuteCommand(new SheetCommands.SheetVisibilityCommand((ISheet)m_ChartSheet, visibility)))
                {
                    // If visibility could not be changed, then restore the old value.
                    m_CheckBoxHidden.Checked = ((ISheet)m_ChartSheet).Visible == SpreadsheetGear.SheetVisibility.Hidden;
                    return;
                }
            }
            else if (sender == m_CheckBoxProtectContents)
            {
                // Act only when the checkbox differs from the sheet's real state. The reset below
                // sets Checked again, and this check keeps that second change from reopening the
                // dialog.
                if (CheckBoxProtectContentsCheckedInternal != m_CheckBoxProtectContents.Checked)
                {
                    SheetCommands.SheetProtectionCommand? command = null;
                    if (m_CheckBoxProtectContents.Checked)
                    {
                        var @params = PasswordDialogParams.Create(m_ChartSheet, null, false, false, false, true);
                        // If the dialog is cancelled or returns no info, command stays null and
                        // nothing runs.
                        if (GetContext().ShowDialog(
                            this, typeof(SheetProtectionDialog),
                            @params) is SheetProtectionDialog dlg &&
                            dlg.GetChartSheetInfo(out string password, out Permission permission))
                        {
                            command = new SheetCommands.SheetProtectionCommand(m_ChartSheet);
                            command.Execute(password, permission, this);
                        }
                    }
                    else
                    {
                        // No password required since they already entered previously.
                        command = new SheetCommands.SheetProtectionCommand(m_ChartSheet);
                        // Unprotecting passes a null password and Permission.None.
                        command.Execute(null, Permission.None, this);
                    }
                    if (command != null)
                        ExecuteCommand(command);

                    // Restore the checkbox value to the current sheet state.
                    m_CheckBoxProtectContents.Checked = CheckBoxProtectContentsCheckedInternal;
                    return;
                }
            }
            else if (sender == m_TabColorDropDown && m_TabColorDropDown.HasSelection())
            {
                var command = new SheetCommands.SheetTabColorCommand(
                    (ISheet)m_ChartSheet, m_TabColorDropDown.Outline);
                ExecuteCommand(command);
            }
        }

        /// <summary>
        /// A fixed accessible name for the panel, whichever sheet is shown.
        /// </summary>
        internal override string AccessibleNameInternal
        {
            get { return "Select chart sheet options"; }
        }

        // Tag: Handlers
        private void InternalHandler(object sender, EventArgs e)
        {
            // A checked preset only writes its value into the numeric box. A radio becoming
            // unchecked falls through to RefreshValue.
            if (sender == radioButtonZoom200 && radioButtonZoom200.Checked)
            {
                this.numericUpDownZoom.Value = 200M;
                return;
            }
            if (sender == radioButtonZoom100 && radioButtonZoom100.Checked)
            {
                this.numericUpDownZoom.Value = 100M;
                return;
            }

            if (sender == radioButtonZoom75 && radioButtonZoom75.Checked)
            {
                this.numericUpDownZoom.Value = 75M;
                return;
            }

            if (sender == radioButtonZoom50 && radioButtonZoom50.Checked)
            {
                this.numericUpDownZoom.Value = 50M;
                return;
            }

            if (sender == radioButtonZoomCustom && radioButtonZoomCustom.Checked)
            {
                // Custom changes no value; it only moves focus so the user can type one.
                numericUpDownZoom.Focus();
                return;
            }
            // Reached by zoom to fit, both checkboxes, and any radio that becomes unchecked. For
            // example, picking 75 unchecks radioButtonZoom100, and that event arrives here.
            RefreshValue(sender);
        }

        private void ColorPickerDropDown_Changed(object? sender, EventArgs e)
        {
            // Color changes skip InternalHandler and go straight to RefreshValue, with the
            // dropdown as sender.
            this.RefreshValue(sender);
        }

        // Private
        private bool CheckBoxProtectContentsCheckedInternal => m_ChartSheet.ProtectContents || m_ChartSheet.ProtectDrawingObjects;
        /// <summary>
        /// The cast to ISheet reaches Workbook; if m_ChartSheet is null, reading Workbook throws.
        /// </summary>
        private IWorkbook Workbook => ((ISheet)m_ChartSheet).Workbook;
        /// <summary>
        /// Returns null when the sheet has no workbook.
        /// </summary>
        private IColors Colors => (Workbook != null) ? Workbook.Colors : null!;
        /// <summary>
        /// Zoom and zoom to fit are read and written through this window info.
        /// </summary>
        private IChartSheetWindowInfo WindowInfo => m_ChartSheet.WindowInfo;


        // Tag: Windows - Forms - Designer Code

        protected override void InitializeUI()
        {
            // The base setup runs first, then the 3-pixel margin is applied to the zoom box.
            base.InitializeUI();

            var padding = new Padding(3);
            // Give the numeric up down control a margin of 3 pixels all around.
            SetMargin(this.numericUpDownZoom, padding);
        }

        /// <summary>
        /// Disposes the designer container only when called with disposing true, then always defers
        /// to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The main table holds window options in rows 0 and 1, protection in
        /// rows 3 and 4, and tab color in rows 6 and 7, with 10-pixel spacer rows between them. The
        /// zoom box steps by 5 within 10 to 400 and starts at 10. Each radio and both checkboxes
        /// send CheckedChanged to InternalHandler, and the color dropdown reports to
        /// ColorPickerDropDown_Changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MainTableLayoutPanel = new TableLayoutPanel();
            this.m_CheckBoxProtectContents = new ThemeCheckBox();
            this.m_CheckBoxHidden = new ThemeCheckBox();
            this.m_LineLabelProtection = new ThemeLineLabel();
            this.m_ProtectionTableLayoutPanel = new TableLayoutPanel();
            this.m_LineLabelTabOptions = new ThemeLineLabel();
            this.m_TabColorTableLayoutPanel = new TableLayoutPanel();
            this.m_LabelTabColor = new Label();
            this.m_TabColorDropDown = new ColorSwatchSource();
            this.m_LineLabelWindowOptions = new ThemeLineLabel();
            this.m_WindowOptionsTableLayoutPanel = new TableLayoutPanel();
            this.radioButtonZoomToFit = new ThemeRadioButton();
            this.numericUpDownZoom = new NumericUpDown();
            this.radioButtonZoomCustom = new ThemeRadioButton();
            this.radioButtonZoom50 = new ThemeRadioButton();
            this.radioButtonZoom75 = new ThemeRadioButton();
            this.radioButtonZoom100 = new ThemeRadioButton();
            this.radioButtonZoom200 = new ThemeRadioButton();
            this.labelZoom = new Label();
            this.m_MainTableLayoutPanel.SuspendLayout();
            this.m_WindowOptionsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).BeginInit();
            this.m_ProtectionTableLayoutPanel.SuspendLayout();
            this.m_TabColorTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MainTableLayoutPanel
            // 
            this.m_MainTableLayoutPanel.ColumnCount = 1;
            this.m_MainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.m_MainTableLayoutPanel.Controls.Add(this.m_WindowOptionsTableLayoutPanel, 0, 1);
            this.m_MainTableLayoutPanel.Controls.Add(this.m_LineLabelWindowOptions, 0, 0);
            this.m_MainTableLayoutPanel.Controls.Add(this.m_LineLabelProtection, 0, 3);
            this.m_MainTableLayoutPanel.Controls.Add(this.m_ProtectionTableLayoutPanel, 0, 4);
            this.m_MainTableLayoutPanel.Controls.Add(this.m_LineLabelTabOptions, 0, 6);
            this.m_MainTableLayoutPanel.Controls.Add(this.m_TabColorTableLayoutPanel, 0, 7);
            this.m_MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_MainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_MainTableLayoutPanel.Name = "tableLayoutPanelMain";
            this.m_MainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.m_MainTableLayoutPanel.RowCount = 8;
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_MainTableLayoutPanel.Size = new System.Drawing.Size(480, 480);
            this.m_MainTableLayoutPanel.TabIndex = 0;
            // 
            // m_WindowOptionsTableLayoutPanel
            // 
            this.m_WindowOptionsTableLayoutPanel.AutoSize = true;
            this.m_WindowOptionsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_WindowOptionsTableLayoutPanel.ColumnCount = 3;
            this.m_WindowOptionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_WindowOptionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_WindowOptionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoomToFit, 1, 4);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.numericUpDownZoom, 2, 5);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoomCustom, 1, 5);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoom50, 1, 3);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoom75, 1, 2);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoom100, 1, 1);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.radioButtonZoom200, 1, 0);
            this.m_WindowOptionsTableLayoutPanel.Controls.Add(this.labelZoom, 0, 0);
            this.m_WindowOptionsTableLayoutPanel.Location = new System.Drawing.Point(11, 29);
            this.m_WindowOptionsTableLayoutPanel.Name = "tableLayoutPanelWindowOptions";
            this.m_WindowOptionsTableLayoutPanel.RowCount = 6;
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_WindowOptionsTableLayoutPanel.Size = new System.Drawing.Size(168, 141);
            this.m_WindowOptionsTableLayoutPanel.TabIndex = 1;
            // 
            // radioButtonZoomToFit
            // 
            this.radioButtonZoomToFit.AutoSize = true;
            this.m_WindowOptionsTableLayoutPanel.SetColumnSpan(this.radioButtonZoomToFit, 2);
            this.radioButtonZoomToFit.Location = new System.Drawing.Point(46, 95);
            this.radioButtonZoomToFit.Name = "radioButtonZoomToFit";
            this.radioButtonZoomToFit.Size = new System.Drawing.Size(75, 17);
            this.radioButtonZoomToFit.TabIndex = 5;
            this.radioButtonZoomToFit.TabStop = true;
            this.radioButtonZoomToFit.Text = "&Zoom to fit";
            this.radioButtonZoomToFit.UseVisualStyleBackColor = true;
            this.radioButtonZoomToFit.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // numericUpDownZoom
            // 
            this.numericUpDownZoom.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownZoom.Location = new System.Drawing.Point(115, 118);
            this.numericUpDownZoom.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.numericUpDownZoom.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownZoom.Name = "numericUpDownZoom";
            this.numericUpDownZoom.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownZoom.TabIndex = 7;
            this.numericUpDownZoom.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // radioButtonZoomCustom
            // 
            this.radioButtonZoomCustom.AutoSize = true;
            this.radioButtonZoomCustom.Location = new System.Drawing.Point(46, 118);
            this.radioButtonZoomCustom.Name = "radioButtonZoomCustom";
            this.radioButtonZoomCustom.Size = new System.Drawing.Size(63, 17);
            this.radioButtonZoomCustom.TabIndex = 6;
            this.radioButtonZoomCustom.TabStop = true;
            this.radioButtonZoomCustom.Text = "C&ustom:";
            this.radioButtonZoomCustom.UseVisualStyleBackColor = true;
            this.radioButtonZoomCustom.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // radioButtonZoom50
            // 
            this.radioButtonZoom50.AutoSize = true;
            this.radioButtonZoom50.Location = new System.Drawing.Point(46, 72);
            this.radioButtonZoom50.Name = "radioButtonZoom50";
            this.radioButtonZoom50.Size = new System.Drawing.Size(45, 17);
            this.radioButtonZoom50.TabIndex = 4;
            this.radioButtonZoom50.TabStop = true;
            this.radioButtonZoom50.Text = "&50%";
            this.radioButtonZoom50.UseVisualStyleBackColor = true;
            this.radioButtonZoom50.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // radioButtonZoom75
            // 
            this.radioButtonZoom75.AutoSize = true;
            this.radioButtonZoom75.Location = new System.Drawing.Point(46, 49);
            this.radioButtonZoom75.Name = "radioButtonZoom75";
            this.radioButtonZoom75.Size = new System.Drawing.Size(45, 17);
            this.radioButtonZoom75.TabIndex = 3;
            this.radioButtonZoom75.TabStop = true;
            this.radioButtonZoom75.Text = "&75%";
            this.radioButtonZoom75.UseVisualStyleBackColor = true;
            this.radioButtonZoom75.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // radioButtonZoom100
            // 
            this.radioButtonZoom100.AutoSize = true;
            this.radioButtonZoom100.Location = new System.Drawing.Point(46, 26);
            this.radioButtonZoom100.Name = "radioButtonZoom100";
            this.radioButtonZoom100.Size = new System.Drawing.Size(51, 17);
            this.radioButtonZoom100.TabIndex = 2;
            this.radioButtonZoom100.TabStop = true;
            this.radioButtonZoom100.Text = "&100%";
            this.radioButtonZoom100.UseVisualStyleBackColor = true;
            this.radioButtonZoom100.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // radioButtonZoom200
            // 
            this.radioButtonZoom200.AutoSize = true;
            this.radioButtonZoom200.Location = new System.Drawing.Point(46, 3);
            this.radioButtonZoom200.Name = "radioButtonZoom200";
            this.radioButtonZoom200.Size = new System.Drawing.Size(51, 17);
            this.radioButtonZoom200.TabIndex = 1;
            this.radioButtonZoom200.TabStop = true;
            this.radioButtonZoom200.Text = "20&0%";
            this.radioButtonZoom200.UseVisualStyleBackColor = true;
            this.radioButtonZoom200.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // labelZoom
            // 
            this.labelZoom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelZoom.AutoSize = true;
            this.labelZoom.Location = new System.Drawing.Point(3, 5);
            this.labelZoom.Name = "labelZoom";
            this.labelZoom.Size = new System.Drawing.Size(37, 13);
            this.labelZoom.TabIndex = 0;
            this.labelZoom.Text = "&Zoom:";
            // 
            // m_LineLabelWindowOptions
            // 
            this.m_LineLabelWindowOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_LineLabelWindowOptions.Location = new System.Drawing.Point(11, 8);
            this.m_LineLabelWindowOptions.Name = "lineLabelWindowOptions";
            this.m_LineLabelWindowOptions.Size = new System.Drawing.Size(458, 15);
            this.m_LineLabelWindowOptions.TabIndex = 0;
            this.m_LineLabelWindowOptions.TabStop = false;
            this.m_LineLabelWindowOptions.Text = "Window options";
            // 
            // m_LineLabelProtection
            // 
            this.m_LineLabelProtection.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_LineLabelProtection.Location = new System.Drawing.Point(11, 186);
            this.m_LineLabelProtection.Name = "lineLabelProtection";
            this.m_LineLabelProtection.Size = new System.Drawing.Size(458, 15);
            this.m_LineLabelProtection.TabIndex = 2;
            this.m_LineLabelProtection.TabStop = false;
            this.m_LineLabelProtection.Text = "Protection";
            // 
            // m_ProtectionTableLayoutPanel
            // 
            this.m_ProtectionTableLayoutPanel.AutoSize = true;
            this.m_ProtectionTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_ProtectionTableLayoutPanel.ColumnCount = 2;
            this.m_ProtectionTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_ProtectionTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_ProtectionTableLayoutPanel.Controls.Add(this.m_CheckBoxHidden, 0, 0);
            this.m_ProtectionTableLayoutPanel.Controls.Add(this.m_CheckBoxProtectContents, 0, 0);
            this.m_ProtectionTableLayoutPanel.Location = new System.Drawing.Point(11, 207);
            this.m_ProtectionTableLayoutPanel.Name = "tableLayoutPanelProtection";
            this.m_ProtectionTableLayoutPanel.RowCount = 1;
            this.m_ProtectionTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_ProtectionTableLayoutPanel.Size = new System.Drawing.Size(232, 23);
            this.m_ProtectionTableLayoutPanel.TabIndex = 3;
            // 
            // m_CheckBoxProtectContents
            // 
            this.m_CheckBoxProtectContents.AutoSize = true;
            this.m_CheckBoxProtectContents.Location = new System.Drawing.Point(3, 3);
            this.m_CheckBoxProtectContents.Name = "checkBoxProtectContents";
            this.m_CheckBoxProtectContents.Size = new System.Drawing.Size(116, 17);
            this.m_CheckBoxProtectContents.TabIndex = 0;
            this.m_CheckBoxProtectContents.Text = "Pro&tect chart sheet";
            this.m_CheckBoxProtectContents.UseVisualStyleBackColor = true;
            this.m_CheckBoxProtectContents.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // m_CheckBoxHidden
            // 
            this.m_CheckBoxHidden.AutoSize = true;
            this.m_CheckBoxHidden.Location = new System.Drawing.Point(125, 3);
            this.m_CheckBoxHidden.Name = "checkBoxHidden";
            this.m_CheckBoxHidden.Size = new System.Drawing.Size(104, 17);
            this.m_CheckBoxHidden.TabIndex = 1;
            this.m_CheckBoxHidden.Text = "H&ide chart sheet";
            this.m_CheckBoxHidden.UseVisualStyleBackColor = true;
            this.m_CheckBoxHidden.CheckedChanged += new System.EventHandler(this.InternalHandler);
            // 
            // m_LineLabelTabOptions
            // 
            this.m_LineLabelTabOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_LineLabelTabOptions.Location = new System.Drawing.Point(11, 246);
            this.m_LineLabelTabOptions.Name = "lineLabelTabOptions";
            this.m_LineLabelTabOptions.Size = new System.Drawing.Size(458, 15);
            this.m_LineLabelTabOptions.TabIndex = 4;
            this.m_LineLabelTabOptions.TabStop = false;
            this.m_LineLabelTabOptions.Text = "Tab options";
            // 
            // m_TabColorTableLayoutPanel
            // 
            this.m_TabColorTableLayoutPanel.AutoSize = true;
            this.m_TabColorTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_TabColorTableLayoutPanel.ColumnCount = 2;
            this.m_TabColorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_TabColorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_TabColorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.m_TabColorTableLayoutPanel.Controls.Add(this.m_LabelTabColor, 0, 0);
            this.m_TabColorTableLayoutPanel.Controls.Add(this.m_TabColorDropDown, 1, 0);
            this.m_TabColorTableLayoutPanel.Location = new System.Drawing.Point(11, 267);
            this.m_TabColorTableLayoutPanel.Name = "tableLayoutPanelTabColor";
            this.m_TabColorTableLayoutPanel.RowCount = 1;
            this.m_TabColorTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_TabColorTableLayoutPanel.Size = new System.Drawing.Size(222, 27);
            this.m_TabColorTableLayoutPanel.TabIndex = 5;
            // 
            // m_LabelTabColor
            // 
            this.m_LabelTabColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_LabelTabColor.AutoSize = true;
            this.m_LabelTabColor.Location = new System.Drawing.Point(3, 7);
            this.m_LabelTabColor.Name = "labelTabColor";
            this.m_LabelTabColor.Size = new System.Drawing.Size(55, 13);
            this.m_LabelTabColor.TabIndex = 0;
            this.m_LabelTabColor.Text = "T&ab color:";
            // 
            // m_TabColorDropDown
            // 
            this.m_TabColorDropDown.Location = new System.Drawing.Point(64, 3);
            this.m_TabColorDropDown.Name = "colorPickerDropDownTabs";
            this.m_TabColorDropDown.Size = new System.Drawing.Size(155, 21);
            this.m_TabColorDropDown.TabIndex = 1;
            this.m_TabColorDropDown.Text = "themeColorPickerDropDown1";
            this.m_TabColorDropDown.AddChanged(new System.EventHandler(this.ColorPickerDropDown_Changed));
            // 
            // PanelChartSheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MainTableLayoutPanel);
            this.Name = "PanelChartSheet";
            this.Size = new System.Drawing.Size(480, 480);
            this.m_MainTableLayoutPanel.ResumeLayout(false);
            this.m_MainTableLayoutPanel.PerformLayout();
            this.m_WindowOptionsTableLayoutPanel.ResumeLayout(false);
            this.m_WindowOptionsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).EndInit();
            this.m_ProtectionTableLayoutPanel.ResumeLayout(false);
            this.m_ProtectionTableLayoutPanel.PerformLayout();
            this.m_TabColorTableLayoutPanel.ResumeLayout(false);
            this.m_TabColorTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
