/*
 * A WinForms options panel for one worksheet. It shows the worksheet's window settings (formulas,
 * gridlines, headings, outline symbols, zero values, gridline color and zoom), its content
 * protection, its hidden state and its tab color, and writes the user's changes back. UpdateModel
 * copies the model values into the controls. Control events are forwarded by OnSetterChange and
 * OnPercentageCheckedChange to the base class's RefreshValue. OnUpdateFromUI applies a change
 * according to which control sent it: display settings go straight into window info, while
 * protection, visibility and tab color go through command objects. SetWorksheet must run before
 * any of these, because most properties dereference the worksheet field without a null check.
 */
using WorkbookImpl = SpreadsheetGear.Advanced.Ranges.WorkbookImpl;
using Container = SpreadsheetGear.ContainerPanel;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using SpreadsheetGear;

namespace RENNOTIA.Windows.Forms
{
	internal partial class WorksheetOptionsPanel : PanelBase
    {
		#region Constructor

		/// <summary>
		/// Delegates to the container constructor with a null container.
		/// </summary>
		public WorksheetOptionsPanel() : this(null)
		{
		}

		internal WorksheetOptionsPanel(Container container1)
			: base(container1)
		{
			// The controls must exist before the next two steps, since both use numericUpDownZoom.
			this.InitializeComponent();

			this.InitializeComponentReference();

			// The 10 to 400 percent range matches the Minimum and Maximum that InitializeComponent
			// sets on the control.
			this.numericUpDownZoomController = this.CreateRangeBinding(numericUpDownZoom, NumericKind.Percent, 10d, 400d);
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Stores the sheet every other member reads, then refreshes the controls from it.
        /// </summary>
        internal void SetWorksheet(IWorksheet worksheet)
        {
            this.worksheet = worksheet;
            this.RefreshUI();
        }
		#endregion

		#region Protected Methods

        internal override void UpdateFromModel()
        {
            base.UpdateFromModel();

            // Hiding a sheet is blocked while the workbook structure is protected. The check only
            // runs when the panel itself is enabled.
            if (this.Enabled)
                this.checkBoxHidden.Enabled = !this.Workbook.ProtectStructure;
        }

		/// <summary>
		/// Despite its name, this copies model values into the controls.
		/// </summary>
		internal override void UpdateModel()
		{
			this.checkBoxFormulas.Checked = this.WindowInfo.DisplayFormulas;
			this.checkBoxGridlines.Checked = this.WindowInfo.DisplayGridlines;
			this.checkBoxHeadings.Checked = this.WindowInfo.DisplayHeadings;
            this.checkBoxOutline.Checked = this.WindowInfo.DisplayOutline;
			this.checkBoxZeros.Checked = this.WindowInfo.DisplayZeros;
			this.checkBoxProtectContents.Checked = this.ProtectContents;
			// Only SheetVisibility.Hidden checks the box; any other visibility value shows it
			// unchecked.
			this.checkBoxHidden.Checked = this.worksheet.Visible == SheetVisibility.Hidden ? true : false;
			// The gridline picker receives the automatic color, then the workbook palette, then
			// the flag, and only after that its ColorIndex.
			this.colorPickerDropDownGridlines.SetColors(SpreadsheetGear.Drawing.Color.GetDrawingColor(DefaultColors.Automatic));
			this.colorPickerDropDownGridlines.SetColors(this.Colors);
			this.colorPickerDropDownGridlines.SetColors(false);
			this.colorPickerDropDownGridlines.ColorIndex = this.WindowInfo.GridlineColorIndex;
			this.colorPickerDropDownTabs.SetFont((WorkbookImpl)this.Workbook, false);
			this.colorPickerDropDownTabs.Refresh(false);
			this.colorPickerDropDownTabs.SetFont(((SheetTabImpl)this.worksheet.Tab).GetFont());

			// Zoom 200, 100, 75 or 50 selects the matching preset. Any other value, such as 130,
			// selects Custom and pushes "130" into the validator.
			int zoom = this.WindowInfo.Zoom;
			switch (zoom)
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

				default:
					this.radioButtonZoomCustom.Checked = true;
					this.numericUpDownZoomController.SetAll(this.WindowInfo.Zoom.ToString());
					break;
			}

            // Runs after every case, preset or custom.
            this.numericUpDownZoomController.SetAll();
	    
		}

		/// <summary>
		/// Each display-setting branch writes the value to this sheet's window info. It then copies
		/// the value into the worksheet dialog's window info when GetDialogWindowInfo returns a
		/// separate one.
		/// </summary>
		internal override void OnUpdateFromUI(Object sender)
		{
			if (sender == this.numericUpDownZoom)
			{
				this.WindowInfo.Zoom = this.numericUpDownZoomController.GetValue();
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.Zoom = this.WindowInfo.Zoom;
			}
			else if (sender == this.checkBoxFormulas)
			{
				this.WindowInfo.DisplayFormulas = this.checkBoxFormulas.Checked;
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.DisplayFormulas = this.WindowInfo.DisplayFormulas;
			}
			else if (sender == this.checkBoxHeadings)
			{
				this.WindowInfo.DisplayHeadings = this.checkBoxHeadings.Checked;
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.DisplayHeadings = this.WindowInfo.DisplayHeadings;
			}
			else if (sender == this.checkBoxOutline)
			{
				this.WindowInfo.DisplayOutline = this.checkBoxOutline.Checked;
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.DisplayOutline = this.WindowInfo.DisplayOutline;
			}
			else if (sender == this.checkBoxZeros)
			{
				this.WindowInfo.DisplayZeros = this.checkBoxZeros.Checked;
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.DisplayZeros = this.WindowInfo.DisplayZeros;
			}
			else if (sender == this.checkBoxGridlines)
			{
				this.WindowInfo.DisplayGridlines = this.checkBoxGridlines.Checked;
				IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
				if (windowInfo != null)
					windowInfo.DisplayGridlines = this.WindowInfo.DisplayGridlines;
			}
			else if (sender == this.colorPickerDropDownGridlines)
			{
				// Nothing is written when the picker has no selection.
				if (this.colorPickerDropDownGridlines.HasSelection())
				{
					this.WindowInfo.GridlineColorIndex = this.colorPickerDropDownGridlines.ColorIndex;
					IWorksheetWindowInfo windowInfo = this.GetDialogWindowInfo();
					if (windowInfo != null)
						windowInfo.GridlineColorIndex = this.WindowInfo.GridlineColorIndex;
				}
			}
			else if (sender == this.checkBoxProtectContents)
			{
				// Acts only when the box disagrees with the real protection state. When the box is
				// reset further down, the two already agree, so that reset does nothing here.
				if (this.ProtectContents != this.checkBoxProtectContents.Checked)
				{
					ProtectSheetCommand command = null;
					if (this.checkBoxProtectContents.Checked)
					{
						// Ask the user for the protection settings...
						SheetProtectionDialogProperties props = SheetProtectionDialogProperties.Create(this.worksheet, null, false, false, false, true);
						SheetProtectionDialog dlg = this.GetContext().Show(this, typeof(SheetProtectionDialog), props) as SheetProtectionDialog;
						string password;
						SheetProtection protection;
						EnableSelection enableSelection;
						// If GetWorksheetInfo returns false, command stays null and protection is
						// left unchanged.
						if (dlg.GetWorksheetInfo(out password, out protection, out enableSelection))
						{
							command = new ProtectSheetCommand(this.worksheet);
							command.ExecuteEditAction(password, protection, enableSelection, this);
						}
					}
					else
					{
						// unprotect...
						command = new ProtectSheetCommand(this.worksheet);
						// Unprotects with a null password, no protection flags and no selection
						// restrictions.
						command.ExecuteEditAction(null, SheetProtection.None, EnableSelection.NoRestrictions, this);
					}

					// could be null if the user clicked cancel in the dialog...
					if (command != null)
						this.ExecuteCommand(command);

					// Resyncs the box to the actual state, so a cancelled dialog leaves it
					// unchecked again.
					this.checkBoxProtectContents.Checked = this.ProtectContents;
				}
			}
			else if (sender == this.checkBoxHidden)
			{
				// Checked maps to Hidden and unchecked maps to Visible.
				SheetVisibility visibility = (this.checkBoxHidden.Checked ? SheetVisibility.Hidden : SheetVisibility.Visible);
				SheetVisibilityCommand command = new SheetVisibilityCommand(this.worksheet, visibility);
				if (!this.ExecuteCommand(command))
				{
					// if they checked the checkBox and it wasn't able to make it hidden, 
					// reset the checkBox.
					this.checkBoxHidden.Checked = this.worksheet.Visible == SheetVisibility.Hidden;
				}
			}
			else if (sender == this.colorPickerDropDownTabs)
			{
				if (this.colorPickerDropDownTabs.HasSelection())
				{
					// The tab color comes from the picker's Outline value.
					SheetTabColorCommand command = new SheetTabColorCommand(this.worksheet, this.colorPickerDropDownTabs.Outline);
					this.ExecuteCommand(command);
				}
			}
        }

		internal override string HelpText
		{
			get
			{
				// Falls back to the word "worksheet" when no sheet is set, so this is safe to read
				// before SetWorksheet.
				string name = this.worksheet != null ? this.worksheet.Name : "worksheet";
				return string.Format("Select worksheet options, or right click {0} for available actions", name);
			}
		}

		#endregion

		#region Private Methods
		
        
        //The percentage event handler is a unique case because we may need
		// to update the numericUpDownZoom which is in our custom numericUpDownZoomController.
		#region OnPercentageCheckedChange
        private void OnPercentageCheckedChange(Object sender, System.EventArgs e)
		{
			// A radio change raises CheckedChanged for both the button being unchecked and the one
			// being checked. Only the newly checked preset sets the zoom box. Custom just moves
			// focus to the box so a value can be typed. Unchecked senders fall through to
			// RefreshValue.
			if (sender == this.radioButtonZoom200 && this.radioButtonZoom200.Checked)
				this.numericUpDownZoom.Value = 200;
			else if (sender == this.radioButtonZoom100 && this.radioButtonZoom100.Checked)
				this.numericUpDownZoom.Value = 100;
			else if (sender == this.radioButtonZoom75 && this.radioButtonZoom75.Checked)
				this.numericUpDownZoom.Value = 75;
			else if (sender == this.radioButtonZoom50 && this.radioButtonZoom50.Checked)
				this.numericUpDownZoom.Value = 50;
			else if (sender == this.radioButtonZoomCustom && this.radioButtonZoomCustom.Checked)
                this.numericUpDownZoom.Focus();
			else
				this.RefreshValue(sender);
        }
		#endregion
		
		//This method is used to handle any changes outside of the numericUpDownZoom
        private void OnSetterChange(Object sender, System.EventArgs e)
        {
			// Every checkbox and both color pickers are wired to this handler in
			// InitializeComponent.
			this.RefreshValue(sender);
        }

		private bool ProtectContents
        {
            get { return this.worksheet.ProtectContents; }
        }

		private IWorkbook Workbook
		{
			get { return this.worksheet.Workbook; }
		}

		private IColors Colors
		{
			get
			{
				// Yields null when the workbook is null.
				return this.Workbook == null ? null : this.Workbook.Colors;
			}
		}

		private IWorksheetWindowInfo WindowInfo
		{
            get { return this.worksheet.WindowInfo; }
		}

		/// <summary>
		/// Returns null when there is no worksheet dialog, or when the dialog shares this panel's
		/// window info object. That keeps OnUpdateFromUI from writing the same object twice.
		/// </summary>
		private IWorksheetWindowInfo GetDialogWindowInfo()
		{
			WorksheetDialog dlg = this.GetContext().GetWorksheetDialog(this.worksheet);
			if (dlg != null)
			{
				IWorksheetWindowInfo windowInfo = dlg.WorksheetWindowInfo;
				if (windowInfo != this.WindowInfo)
					return windowInfo;
			}
			
            return null;
		}

		#endregion

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1504:ReviewMethodsForUnconventionalCodingStyle", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Generated code.")]
		private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new TableLayoutPanel();
						this.tableLayoutPanelWindowOptions = new TableLayoutPanel();
						this.numericUpDownZoom = new System.Windows.Forms.NumericUpDown();
						this.checkBoxFormulas = new PanelWorksheetCheckbox();
						this.radioButtonZoomCustom = new PanelWorksheetRadioButton();
						this.radioButtonZoom50 = new PanelWorksheetRadioButton();
						this.radioButtonZoom75 = new PanelWorksheetRadioButton();
						this.radioButtonZoom100 = new PanelWorksheetRadioButton();
						this.radioButtonZoom200 = new PanelWorksheetRadioButton();
						this.labelZoom = new System.Windows.Forms.Label();
						this.checkBoxGridlines = new PanelWorksheetCheckbox();
						this.checkBoxZeros = new PanelWorksheetCheckbox();
						this.checkBoxOutline = new PanelWorksheetCheckbox();
						this.checkBoxHeadings = new PanelWorksheetCheckbox();
						this.tableLayoutPanelProtection = new TableLayoutPanel();
						this.checkBoxHidden = new PanelWorksheetCheckbox();
						this.checkBoxProtectContents = new PanelWorksheetCheckbox();
						this.lineLabelProtection = new PanelLineLabel();
						this.lineLabelTabOptions = new PanelLineLabel();
						this.tableLayoutPanelTabOptions = new TableLayoutPanel();
						this.labelTabColor = new System.Windows.Forms.Label();
						this.tableLayoutPanelGridlineColor = new TableLayoutPanel();
						this.colorPickerDropDownGridlines = new PanelWorksheetColorPickerDropDown();
						this.labelGridlineColor = new System.Windows.Forms.Label();
						this.lineLabelWindowOptions = new PanelLineLabel();
						this.colorPickerDropDownTabs = new ColorSwatchSource();
						this.tableLayoutPanelMain.SuspendLayout();
						this.tableLayoutPanelWindowOptions.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).BeginInit();
						this.tableLayoutPanelProtection.SuspendLayout();
						this.tableLayoutPanelTabOptions.SuspendLayout();
						this.tableLayoutPanelGridlineColor.SuspendLayout();
						this.SuspendLayout();
			
				// 
				// tableLayoutPanelMain
				// 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelWindowOptions, 0, 1);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelProtection, 0, 5);
			this.tableLayoutPanelMain.Controls.Add(this.lineLabelProtection, 0, 4);
			this.tableLayoutPanelMain.Controls.Add(this.lineLabelTabOptions, 0, 7);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelTabOptions, 0, 8);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGridlineColor, 0, 2);
			this.tableLayoutPanelMain.Controls.Add(this.lineLabelWindowOptions, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.tableLayoutPanelMain.RowCount = 9;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
			// tableLayoutPanelWindowOptions
            // 
			this.tableLayoutPanelWindowOptions.AutoSize = true;
			this.tableLayoutPanelWindowOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelWindowOptions.ColumnCount = 5;
			this.tableLayoutPanelWindowOptions.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelWindowOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
			this.tableLayoutPanelWindowOptions.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelWindowOptions.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelWindowOptions.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelWindowOptions.Controls.Add(this.numericUpDownZoom, 4, 4);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.checkBoxFormulas, 0, 0);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.radioButtonZoomCustom, 3, 4);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.radioButtonZoom50, 3, 3);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.radioButtonZoom75, 3, 2);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.radioButtonZoom100, 3, 1);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.radioButtonZoom200, 3, 0);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.labelZoom, 2, 0);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.checkBoxGridlines, 0, 4);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.checkBoxZeros, 0, 1);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.checkBoxOutline, 0, 2);
			this.tableLayoutPanelWindowOptions.Controls.Add(this.checkBoxHeadings, 0, 3);
			this.tableLayoutPanelWindowOptions.Location = new System.Drawing.Point(11, 29);
			this.tableLayoutPanelWindowOptions.Name = "tableLayoutPanelWindowOptions";
			this.tableLayoutPanelWindowOptions.RowCount = 5;
			this.tableLayoutPanelWindowOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelWindowOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelWindowOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelWindowOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelWindowOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelWindowOptions.Size = new System.Drawing.Size(319, 118);
			this.tableLayoutPanelWindowOptions.TabIndex = 1;
			// 
			// numericUpDownZoom
			// 
			this.numericUpDownZoom.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownZoom.Location = new System.Drawing.Point(266, 95);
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
			this.numericUpDownZoom.TabIndex = 11;
			this.numericUpDownZoom.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// checkBoxFormulas
			// 
			this.checkBoxFormulas.AutoSize = true;
			this.checkBoxFormulas.Location = new System.Drawing.Point(3, 3);
			this.checkBoxFormulas.Name = "checkBoxFormulas";
			this.checkBoxFormulas.Size = new System.Drawing.Size(68, 17);
			this.checkBoxFormulas.TabIndex = 0;
			this.checkBoxFormulas.Text = "&Formulas";
			this.checkBoxFormulas.UseVisualStyleBackColor = true;
			this.checkBoxFormulas.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// radioButtonZoomCustom
			// 
			this.radioButtonZoomCustom.AutoSize = true;
			this.radioButtonZoomCustom.Location = new System.Drawing.Point(197, 95);
			this.radioButtonZoomCustom.Name = "radioButtonZoomCustom";
			this.radioButtonZoomCustom.Size = new System.Drawing.Size(63, 17);
			this.radioButtonZoomCustom.TabIndex = 10;
			this.radioButtonZoomCustom.TabStop = true;
			this.radioButtonZoomCustom.Text = "C&ustom:";
			this.radioButtonZoomCustom.UseVisualStyleBackColor = true;
			this.radioButtonZoomCustom.CheckedChanged += new System.EventHandler(this.OnPercentageCheckedChange);
			// 
			// radioButtonZoom50
			// 
			this.radioButtonZoom50.AutoSize = true;
			this.radioButtonZoom50.Location = new System.Drawing.Point(197, 72);
			this.radioButtonZoom50.Name = "radioButtonZoom50";
			this.radioButtonZoom50.Size = new System.Drawing.Size(45, 17);
			this.radioButtonZoom50.TabIndex = 9;
			this.radioButtonZoom50.TabStop = true;
			this.radioButtonZoom50.Text = "&50%";
			this.radioButtonZoom50.UseVisualStyleBackColor = true;
			this.radioButtonZoom50.CheckedChanged += new System.EventHandler(this.OnPercentageCheckedChange);
			// 
			// radioButtonZoom75
			// 
			this.radioButtonZoom75.AutoSize = true;
			this.radioButtonZoom75.Location = new System.Drawing.Point(197, 49);
			this.radioButtonZoom75.Name = "radioButtonZoom75";
			this.radioButtonZoom75.Size = new System.Drawing.Size(45, 17);
			this.radioButtonZoom75.TabIndex = 8;
			this.radioButtonZoom75.TabStop = true;
			this.radioButtonZoom75.Text = "&75%";
			this.radioButtonZoom75.UseVisualStyleBackColor = true;
			this.radioButtonZoom75.CheckedChanged += new System.EventHandler(this.OnPercentageCheckedChange);
			// 
			// radioButtonZoom100
			// 
			this.radioButtonZoom100.AutoSize = true;
			this.radioButtonZoom100.Location = new System.Drawing.Point(197, 26);
			this.radioButtonZoom100.Name = "radioButtonZoom100";
			this.radioButtonZoom100.Size = new System.Drawing.Size(51, 17);
			this.radioButtonZoom100.TabIndex = 7;
			this.radioButtonZoom100.TabStop = true;
			this.radioButtonZoom100.Text = "&100%";
			this.radioButtonZoom100.UseVisualStyleBackColor = true;
			this.radioButtonZoom100.CheckedChanged += new System.EventHandler(this.OnPercentageCheckedChange);
			// 
			// radioButtonZoom200
			// 
			this.radioButtonZoom200.AutoSize = true;
			this.radioButtonZoom200.Location = new System.Drawing.Point(197, 3);
			this.radioButtonZoom200.Name = "radioButtonZoom200";
			this.radioButtonZoom200.Size = new System.Drawing.Size(51, 17);
			this.radioButtonZoom200.TabIndex = 6;
			this.radioButtonZoom200.TabStop = true;
			this.radioButtonZoom200.Text = "20&0%";
			this.radioButtonZoom200.UseVisualStyleBackColor = true;
			this.radioButtonZoom200.CheckedChanged += new System.EventHandler(this.OnPercentageCheckedChange);
			// 
			// labelZoom
			// 
			this.labelZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
			this.labelZoom.AutoSize = true;
			this.labelZoom.Location = new System.Drawing.Point(154, 5);
			this.labelZoom.Name = "labelZoom";
			this.labelZoom.Size = new System.Drawing.Size(37, 13);
			this.labelZoom.TabIndex = 5;
			this.labelZoom.Text = "&Zoom:";
			// 
			// checkBoxGridlines
			// 
			this.checkBoxGridlines.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
			this.checkBoxGridlines.AutoSize = true;
			this.checkBoxGridlines.Location = new System.Drawing.Point(3, 96);
			this.checkBoxGridlines.Name = "checkBoxGridlines";
			this.checkBoxGridlines.Size = new System.Drawing.Size(66, 17);
			this.checkBoxGridlines.TabIndex = 4;
			this.checkBoxGridlines.Text = "&Gridlines";
			this.checkBoxGridlines.UseVisualStyleBackColor = true;
			this.checkBoxGridlines.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// checkBoxZeros
			// 
			this.checkBoxZeros.AutoSize = true;
			this.checkBoxZeros.Location = new System.Drawing.Point(3, 26);
			this.checkBoxZeros.Name = "checkBoxZeros";
			this.checkBoxZeros.Size = new System.Drawing.Size(82, 17);
			this.checkBoxZeros.TabIndex = 1;
			this.checkBoxZeros.Text = "Z&ero values";
			this.checkBoxZeros.UseVisualStyleBackColor = true;
			this.checkBoxZeros.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// checkBoxOutline
			// 
			this.checkBoxOutline.AutoSize = true;
			this.checkBoxOutline.Location = new System.Drawing.Point(3, 49);
			this.checkBoxOutline.Name = "checkBoxOutline";
			this.checkBoxOutline.Size = new System.Drawing.Size(99, 17);
			this.checkBoxOutline.TabIndex = 2;
			this.checkBoxOutline.Text = "&Outline symbols";
			this.checkBoxOutline.UseVisualStyleBackColor = true;
			this.checkBoxOutline.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// checkBoxHeadings
			// 
			this.checkBoxHeadings.AutoSize = true;
			this.checkBoxHeadings.Location = new System.Drawing.Point(3, 72);
			this.checkBoxHeadings.Name = "checkBoxHeadings";
			this.checkBoxHeadings.Size = new System.Drawing.Size(135, 17);
			this.checkBoxHeadings.TabIndex = 3;
			this.checkBoxHeadings.Text = "Row && column &headers";
			this.checkBoxHeadings.UseVisualStyleBackColor = true;
			this.checkBoxHeadings.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// tableLayoutPanelProtection
			// 
			this.tableLayoutPanelProtection.AutoSize = true;
			this.tableLayoutPanelProtection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelProtection.ColumnCount = 2;
			this.tableLayoutPanelProtection.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelProtection.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelProtection.Controls.Add(this.checkBoxHidden, 0, 0);
			this.tableLayoutPanelProtection.Controls.Add(this.checkBoxProtectContents, 0, 0);
			this.tableLayoutPanelProtection.Location = new System.Drawing.Point(11, 214);
			this.tableLayoutPanelProtection.Name = "tableLayoutPanelProtection";
			this.tableLayoutPanelProtection.RowCount = 1;
			this.tableLayoutPanelProtection.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelProtection.Size = new System.Drawing.Size(222, 23);
			this.tableLayoutPanelProtection.TabIndex = 4;
			// 
			// checkBoxHidden
			// 
			this.checkBoxHidden.AutoSize = true;
			this.checkBoxHidden.Location = new System.Drawing.Point(142, 3);
			this.checkBoxHidden.Name = "checkBoxHidden";
			this.checkBoxHidden.Size = new System.Drawing.Size(77, 17);
			this.checkBoxHidden.TabIndex = 1;
			this.checkBoxHidden.Text = "H&ide sheet";
			this.checkBoxHidden.UseVisualStyleBackColor = true;
			this.checkBoxHidden.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// checkBoxProtectContents
			// 
			this.checkBoxProtectContents.AutoSize = true;
			this.checkBoxProtectContents.Location = new System.Drawing.Point(3, 3);
			this.checkBoxProtectContents.Name = "checkBoxProtectContents";
			this.checkBoxProtectContents.Size = new System.Drawing.Size(133, 17);
			this.checkBoxProtectContents.TabIndex = 0;
			this.checkBoxProtectContents.Text = "Pro&tect sheet contents";
			this.checkBoxProtectContents.UseVisualStyleBackColor = true;
			this.checkBoxProtectContents.CheckedChanged += new System.EventHandler(this.OnSetterChange);
			// 
			// lineLabelProtection
			// 
			this.lineLabelProtection.Dock = System.Windows.Forms.DockStyle.Top;
			this.lineLabelProtection.Location = new System.Drawing.Point(11, 193);
			this.lineLabelProtection.Name = "lineLabelProtection";
			this.lineLabelProtection.Size = new System.Drawing.Size(458, 15);
			this.lineLabelProtection.TabIndex = 3;
			this.lineLabelProtection.TabStop = false;
			this.lineLabelProtection.Text = "Protection";
			// 
			// lineLabelTabOptions
			// 
			this.lineLabelTabOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lineLabelTabOptions.Location = new System.Drawing.Point(11, 253);
			this.lineLabelTabOptions.Name = "lineLabelTabOptions";
			this.lineLabelTabOptions.Size = new System.Drawing.Size(458, 15);
			this.lineLabelTabOptions.TabIndex = 5;
			this.lineLabelTabOptions.TabStop = false;
			this.lineLabelTabOptions.Text = "Tab options";
			// 
			// tableLayoutPanelTabOptions
			// 
			this.tableLayoutPanelTabOptions.AutoSize = true;
			this.tableLayoutPanelTabOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelTabOptions.ColumnCount = 2;
			this.tableLayoutPanelTabOptions.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tableLayoutPanelTabOptions.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tableLayoutPanelTabOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanelTabOptions.Controls.Add(this.labelTabColor, 0, 0);
			this.tableLayoutPanelTabOptions.Controls.Add(this.colorPickerDropDownTabs, 1, 0);
			this.tableLayoutPanelTabOptions.Location = new System.Drawing.Point(11, 274);
			this.tableLayoutPanelTabOptions.Name = "tableLayoutPanelTabOptions";
			this.tableLayoutPanelTabOptions.RowCount = 1;
			this.tableLayoutPanelTabOptions.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelTabOptions.Size = new System.Drawing.Size(228, 27);
			this.tableLayoutPanelTabOptions.TabIndex = 6;
			// 
			// labelTabColor
			// 
			this.labelTabColor.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Left)));
			this.labelTabColor.AutoSize = true;
			this.labelTabColor.Location = new System.Drawing.Point(3, 7);
			this.labelTabColor.Name = "labelTabColor";
			this.labelTabColor.Size = new System.Drawing.Size(55, 13);
			this.labelTabColor.TabIndex = 0;
			this.labelTabColor.Text = "T&ab color:";
			// 
			// tableLayoutPanelGridlineColor
			// 
			this.tableLayoutPanelGridlineColor.AutoSize = true;
			this.tableLayoutPanelGridlineColor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelGridlineColor.ColumnCount = 2;
			this.tableLayoutPanelGridlineColor.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelGridlineColor.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelGridlineColor.Controls.Add(this.colorPickerDropDownGridlines, 1, 0);
			this.tableLayoutPanelGridlineColor.Controls.Add(this.labelGridlineColor, 0, 0);
			this.tableLayoutPanelGridlineColor.Location = new System.Drawing.Point(11, 153);
			this.tableLayoutPanelGridlineColor.Name = "tableLayoutPanelGridlineColor";
			this.tableLayoutPanelGridlineColor.RowCount = 1;
			this.tableLayoutPanelGridlineColor.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelGridlineColor.Size = new System.Drawing.Size(225, 27);
			this.tableLayoutPanelGridlineColor.TabIndex = 2;
			// 
			// colorPickerDropDownGridlines
			// 
			this.colorPickerDropDownGridlines.Location = new System.Drawing.Point(80, 3);
			this.colorPickerDropDownGridlines.Name = "colorPickerDropDownGridlines";
			this.colorPickerDropDownGridlines.Size = new System.Drawing.Size(142, 21);
			this.colorPickerDropDownGridlines.TabIndex = 1;
			this.colorPickerDropDownGridlines.AddChanged(new System.EventHandler(this.OnSetterChange));
			// 
			// labelGridlineColor
			// 
			this.labelGridlineColor.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Left)));
			this.labelGridlineColor.AutoSize = true;
			this.labelGridlineColor.Location = new System.Drawing.Point(3, 7);
			this.labelGridlineColor.Name = "labelGridlineColor";
			this.labelGridlineColor.Size = new System.Drawing.Size(71, 13);
			this.labelGridlineColor.TabIndex = 0;
			this.labelGridlineColor.Text = "Gridline &color:";
			// 
			// lineLabelWindowOptions
			// 
			this.lineLabelWindowOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lineLabelWindowOptions.Location = new System.Drawing.Point(11, 8);
			this.lineLabelWindowOptions.Name = "lineLabelWindowOptions";
			this.lineLabelWindowOptions.Size = new System.Drawing.Size(458, 15);
			this.lineLabelWindowOptions.TabIndex = 0;
			this.lineLabelWindowOptions.TabStop = false;
			this.lineLabelWindowOptions.Text = "Window options";
			// 
			// colorPickerDropDownTabs
			// 
			this.colorPickerDropDownTabs.Location = new System.Drawing.Point(64, 3);
			this.colorPickerDropDownTabs.Name = "colorPickerDropDownTabs";
			this.colorPickerDropDownTabs.Size = new System.Drawing.Size(161, 21);
			this.colorPickerDropDownTabs.TabIndex = 2;
			this.colorPickerDropDownTabs.Text = "themeColorPickerDropDown1";
			this.colorPickerDropDownTabs.AddChanged(new System.EventHandler(this.OnSetterChange));
			// 
			// Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PanelWorksheet";
            this.Size = new System.Drawing.Size(480, 480);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelWindowOptions.ResumeLayout(false);
			this.tableLayoutPanelWindowOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).EndInit();
			this.tableLayoutPanelProtection.ResumeLayout(false);
			this.tableLayoutPanelProtection.PerformLayout();
			this.tableLayoutPanelTabOptions.ResumeLayout(false);
			this.tableLayoutPanelTabOptions.PerformLayout();
			this.tableLayoutPanelGridlineColor.ResumeLayout(false);
			this.tableLayoutPanelGridlineColor.PerformLayout();
			this.ResumeLayout(false);
        }
        #endregion

		#region Protected Methods
		/// <summary>
		/// Runs the base setup first, then gives the zoom box a uniform 3-pixel margin.
		/// </summary>
		protected override void InitializeComponentReference()
		{
			base.InitializeComponentReference();

			Padding padding = new Padding(3);
			this.SetMargin(this.numericUpDownZoom, padding);
		}

		protected override void Dispose(bool disposing)
		{
			// components is null unless something assigns it, so the guard skips disposal in that
			// case.
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Private Fields

		/// <summary>
		/// Null until SetWorksheet is called.
		/// </summary>
		private IWorksheet worksheet;
		/// <summary>
		/// Binds numericUpDownZoom; UpdateModel fills it and OnUpdateFromUI reads the zoom back
		/// through GetValue.
		/// </summary>
		private NumericValidator numericUpDownZoomController;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelWindowOptions;
		private PanelWorksheetCheckbox checkBoxFormulas;
		private PanelWorksheetCheckbox checkBoxGridlines;
		private PanelWorksheetCheckbox checkBoxZeros;
		private PanelWorksheetCheckbox checkBoxOutline;
		private PanelWorksheetCheckbox checkBoxHeadings;
		private PanelWorksheetRadioButton radioButtonZoomCustom;
		private PanelWorksheetRadioButton radioButtonZoom50;
		private PanelWorksheetRadioButton radioButtonZoom75;
		private PanelWorksheetRadioButton radioButtonZoom100;
		private PanelWorksheetRadioButton radioButtonZoom200;
		private System.Windows.Forms.Label labelZoom;
		private System.Windows.Forms.NumericUpDown numericUpDownZoom;
		private System.Windows.Forms.Label labelTabColor;
		/// <summary>
		/// Tab color picker. UpdateModel sets its font from the workbook and the sheet tab, and
		/// OnUpdateFromUI reads its Outline value.
		/// </summary>
		private ColorSwatchSource colorPickerDropDownTabs;
		private PanelWorksheetCheckbox checkBoxProtectContents;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProtection;
		/// <summary>
		/// Enabled only while the workbook structure is unprotected, as set by UpdateFromModel.
		/// </summary>
		private PanelWorksheetCheckbox checkBoxHidden;
		/// <summary>
		/// Reads and writes the gridline ColorIndex of the sheet's window info.
		/// </summary>
		private PanelWorksheetColorPickerDropDown colorPickerDropDownGridlines;
		private System.Windows.Forms.Label labelGridlineColor;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGridlineColor;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTabOptions;
		private PanelLineLabel lineLabelWindowOptions;
		private PanelLineLabel lineLabelProtection;
		private PanelLineLabel lineLabelTabOptions;
		#endregion
	}
}
