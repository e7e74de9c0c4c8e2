/*
 * Edits the type and value of one custom document property of a workbook through a Windows Forms
 * panel. SetDocumentProperty stores the property and refreshes the controls. Control events reach
 * Changed, which passes them to the base class's RefreshValue unless caUpdatingUI is set. The
 * Apply overloads turn raw input (text, numbers, dates, booleans) into a value of the kind chosen
 * in the type combo box. The last Apply then either issues a property-change command or only
 * redraws the controls. UpdateControls works in the other direction: it picks the type from the
 * value's runtime type and shows only the matching editor.
 */
using SetDocumentPropertyCommand = SpreadsheetGear.Commands.Implementation.Command.CustomPropertyValueChange;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Commands;

#nullable disable
internal partial class CustomPropertyPanel : PanelBase
{
    /// <summary>
    /// The property being edited. It must be set through SetDocumentProperty before any update or
    /// apply, because Workbook, OnUpdateUI and the Apply overloads read it without a null check.
    /// </summary>
    private DocumentProperty caDocumentProperty;

    private readonly ControlBinding caIntegratedTextBox;

    /// <summary>
    /// True only while UpdateControls writes to the controls, so that Changed ignores the events
    /// those writes raise instead of treating them as user edits.
    /// </summary>
    private bool caUpdatingUI;

    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private LineLabel lineLabelProperty;
    private TableLayoutPanel tableLayoutPanelFormula;
    private ComboBox comboBoxType;
    private Label labelValue;
    private TableLayoutPanel tableLayoutPanelValue;
    private OptionButton radioButtonYes;
    private OptionButton radioButtonNo;
    private DateTimePicker dateTimePickerValue;
    private TextBox textBoxValue;
    private Label labelType;

    public CustomPropertyPanel()
      : this((ControlHost) null)
    {
    }

    internal CustomPropertyPanel(ControlHost ownerControlHost)
      : base(ownerControlHost)
    {
      this.InitializeComponent();
      this.Localize();
      // The text box binding is kept so OnUpdateUI can put the caret at the end after each
      // refresh.
      this.caIntegratedTextBox = this.CreateBinding((Control) this.textBoxValue, true);
      this.textBoxValue.MaxLength = 32767;
      // The picker is held to the same date range that DocumentProperty defines.
      this.dateTimePickerValue.MinDate = DocumentProperty.cxMinDate;
      this.dateTimePickerValue.MaxDate = DocumentProperty.cxMaxDate;
      DateTimeFormatInfo dateTimeFormat = ((ExplorerContext) this.GetContext()).WorkbookSet.Culture.DateTimeFormat;
      // Joins the short date pattern and the long time pattern of the workbook set's culture, so
      // the picker shows both date and time as that culture writes them.
      this.dateTimePickerValue.CustomFormat = dateTimeFormat.ShortDatePattern + " " + dateTimeFormat.LongTimePattern;
    }

    private WorkbookModel Workbook => this.caDocumentProperty.Workbook;

    /// <summary>
    /// The enum value is used directly as the combo index, so the item order in InitializeComponent
    /// must match ValueKind. The setter skips equal values so it does not raise
    /// SelectedIndexChanged for nothing.
    /// </summary>
    private CustomPropertyPanel.ValueKind Type
    {
      get => (CustomPropertyPanel.ValueKind) this.comboBoxType.SelectedIndex;
      set
      {
        if (this.Type == value)
          return;
        this.comboBoxType.SelectedIndex = (int) value;
      }
    }

    /// <summary>
    /// The fallback value for the current type, used when a conversion gives null.
    /// </summary>
    private object DefaultValue
    {
      get
      {
        switch (this.Type)
        {
          case CustomPropertyPanel.ValueKind.Date:
            return (object) DocumentProperty.cxDefaultDate;
          case CustomPropertyPanel.ValueKind.Number:
            return (object) 0;
          case CustomPropertyPanel.ValueKind.YesNo:
            return (object) true;
          default:
            return (object) string.Empty;
        }
      }
    }

    internal void SetDocumentProperty(IDocumentProperty documentProperty)
    {
      this.caDocumentProperty = (DocumentProperty) documentProperty;
      this.UpdateUIInternal();
    }

    internal override void OnUpdateUI()
    {
      this.UpdateControls(this.caDocumentProperty.Value);
      if (!((Control) this.textBoxValue).Visible)
        return;
      this.caIntegratedTextBox.MoveCursorToEnd();
    }

    /// <summary>
    /// Converts a value of any supported runtime type into the current Type. For example, true
    /// becomes 1 under Number and "Yes" under Text. A double 2.5 under Text goes through Default
    /// and then FormatNumber. A date under Number becomes a serial number adjusted for the
    /// workbook's 1904 setting.
    /// </summary>
    private object Apply(object newValue)
    {
      if (newValue is string str)
        newValue = this.Apply(str);
      else if (newValue is DateTime)
      {
        // Dates are made local before they are converted, matching the local kind that Default
        // gives to dates.
        DateTime dateTime = ((DateTime) newValue).ToLocalTime();
        switch (this.Type)
        {
          case CustomPropertyPanel.ValueKind.Number:
            newValue = this.Default(DateTimeUtility.AdjustDateTimeToDate1904(dateTime.Ticks, this.Workbook.Date1904));
            break;
          case CustomPropertyPanel.ValueKind.Text:
            newValue = (object) (dateTime.ToShortDateString() + " " + dateTime.ToLongTimeString());
            break;
          case CustomPropertyPanel.ValueKind.Date:
            break;
          default:
            newValue = (object) true;
            break;
        }
      }
      else if (newValue is int)
        newValue = this.Default((double) (int) newValue);
      else if (newValue is double)
        newValue = this.Default((double) newValue);
      else if (newValue is bool)
      {
        bool flag = (bool) newValue;
        switch (this.Type)
        {
          case CustomPropertyPanel.ValueKind.Text:
            newValue = flag ? (object) "Yes" : (object) "No";
            break;
          case CustomPropertyPanel.ValueKind.Number:
            newValue = (object) (flag ? 1 : 0);
            break;
          case CustomPropertyPanel.ValueKind.Date:
            newValue = (object) DocumentProperty.cxDefaultDate;
            break;
        }
      }
      // A conversion that fails yields the type default. For example, text "abc" switched to
      // Number fails to parse and becomes 0.
      return newValue ?? this.DefaultValue;
    }

    /// <summary>
    /// Builds a candidate value from whichever control changed. A combo change re-converts the
    /// stored value into the newly chosen type. The two option buttons are kept mutually exclusive
    /// by hand, each setting the other to the opposite state.
    /// </summary>
    internal override void ApplyControlChange(object sender)
    {
      object newValue = (object) null;
      if (sender == (object) this.textBoxValue)
        newValue = this.Apply(this.textBoxValue.Text);
      else if (sender == (object) this.comboBoxType)
        newValue = this.Apply(this.caDocumentProperty.Value);
      else if (sender == (object) this.radioButtonNo)
      {
        bool flag = !this.radioButtonNo.Checked;
        this.radioButtonYes.Checked = flag;
        newValue = (object) flag;
      }
      else if (sender == (object) this.radioButtonYes)
      {
        bool isChecked = this.radioButtonYes.Checked;
        this.radioButtonNo.Checked = !isChecked;
        newValue = (object) isChecked;
      }
      else if (sender == (object) this.dateTimePickerValue)
        newValue = (object) this.dateTimePickerValue.Value;
      this.Apply(newValue, true);
    }

    /// <summary>
    /// Parses the text box for the current type and applies the result without redrawing a matching
    /// value. It returns false when the text cannot be converted.
    /// </summary>
    internal override bool ValidateControl(object sender)
    {
      object obj = this.Apply(this.textBoxValue.Text);
      this.Apply(obj, false);
      return obj != null;
    }

    /// <summary>
    /// Converts a number to the current Type. If NumberChecker rejects the number, or
    /// DocumentProperty.ValidateValue fails afterwards, the result is null.
    /// </summary>
    private object Default(double value)
    {
      object newValue = (object) null;
      if (NumberChecker.IsValid(ref value))
      {
        switch (this.Type)
        {
          case CustomPropertyPanel.ValueKind.Text:
            newValue = (object) this.FormatNumber(value);
            break;
          case CustomPropertyPanel.ValueKind.Number:
            int num = (int) value;
            // Whole numbers are stored as int and others as double: 3.0 becomes 3, while 2.5 stays
            // 2.5.
            newValue = (double) num != value ? (object) value : (object) num;
            break;
          case CustomPropertyPanel.ValueKind.Date:
            // A serial number outside the workbook's date range gives null, not a clamped date.
            if (DateTimeUtility.IsDateInTimeSpanRange(value, this.Workbook.Date1904))
            {
              newValue = (object) new DateTime(DateTimeUtility.AdjustDateTimeToDate1904(value, this.Workbook.Date1904), DateTimeKind.Local);
              break;
            }
            break;
          default:
            // Under YesNo, any nonzero number means true.
            newValue = (object) (value != 0.0);
            break;
        }
      }
      if (!DocumentProperty.ValidateValue(ref newValue, false, false))
        return (object) null;
      return newValue;
    }

    /// <summary>
    /// Formats a number with the workbook's own formatter and format provider. The shared builder
    /// is cleared first so that earlier text does not leak into the result.
    /// </summary>
    private string FormatNumber(double value)
    {
      TextFormatter formatter = this.Workbook.TextFormatter;
      formatter.Builder.Clear();
      formatter.Builder.AppendNumber(value, this.Workbook.GetFormatProvider());
      return formatter.Builder.ToString();
    }

    /// <summary>
    /// Parses text according to the current Type. Text is taken as it stands, and a failed parse or
    /// a failed validation gives null.
    /// </summary>
    private object Apply(string text)
    {
      object newValue = (object) null;
      switch (this.Type)
      {
        case CustomPropertyPanel.ValueKind.Text:
          newValue = (object) text;
          break;
        case CustomPropertyPanel.ValueKind.Number:
          double Value;
          if (FormsHelper.TryParseDouble(this.GetDocumentOptions(), text, out Value))
          {
            newValue = this.Default(Value);
            break;
          }
          break;
        case CustomPropertyPanel.ValueKind.Date:
          DateTime dateValue;
          if (FormsHelper.TryParseDateTime(this.Workbook, text, out dateValue))
          {
            newValue = (object) dateValue;
            break;
          }
          break;
        default:
          bool boolValue;
          if (FormsHelper.TryParseBoolean(this.Workbook, text, out boolValue))
          {
            newValue = (object) boolValue;
            break;
          }
          break;
      }
      if (!DocumentProperty.ValidateValue(ref newValue, false, false))
        newValue = (object) null;
      return newValue;
    }

    /// <summary>
    /// Widens ints to double before comparing, so a stored 3 and a candidate 3.0 count as the same
    /// value.
    /// </summary>
    private bool IsCurrentValue(object value)
    {
      object obj = this.caDocumentProperty.Value;
      if (value is int)
        value = (object) (double) (int) value;
      if (obj is int)
        obj = (object) (double) (int) obj;
      return value.Equals(obj);
    }

    /// <summary>
    /// Values that fail validation are dropped silently. A changed value is committed through a
    /// command rather than written to the property directly. An unchanged value only redraws the
    /// controls, and even that is skipped when updateControlState is false.
    /// </summary>
    private void Apply(object newValue, bool updateControlState = true)
    {
      if (!DocumentProperty.ValidateValue(ref newValue, false, false))
        return;
      if (!this.IsCurrentValue(newValue))
      {
        this.ExecuteCommand((Command) new SetDocumentPropertyCommand((IWorkbook) this.Workbook, (IDocumentProperty) this.caDocumentProperty, newValue));
      }
      else
      {
        if (!updateControlState)
          return;
        this.UpdateControls(newValue);
      }
    }

    internal override string HelpText
    {
      get
      {
        return string.Format("Set custom document property options, or right click {0} for available actions", (object) this.caDocumentProperty.NameEx);
      }
    }

    /// <summary>
    /// Sets Type from the value's runtime type and shows only the matching editor. The text box
    /// serves both text and numbers. A value of any other type hides every editor.
    /// </summary>
    private void UpdateControls(object value)
    {
      this.caUpdatingUI = true;
      string str = (string) null;
      bool flag1 = false;
      bool flag2 = false;
      if (value is string)
      {
        this.Type = CustomPropertyPanel.ValueKind.Text;
        str = (string) value;
      }
      else if (value is int)
      {
        this.Type = CustomPropertyPanel.ValueKind.Number;
        str = this.FormatNumber((double) (int) value);
      }
      else if (value is double)
      {
        this.Type = CustomPropertyPanel.ValueKind.Number;
        str = this.FormatNumber((double) value);
      }
      else if (value is bool)
      {
        this.Type = CustomPropertyPanel.ValueKind.YesNo;
        flag1 = true;
        bool flag3 = (bool) value;
        // The option buttons are written only when their state differs, to avoid extra
        // CheckedChanged events.
        if (this.radioButtonYes.Checked != flag3)
          this.radioButtonYes.Checked = flag3;
        if (this.radioButtonNo.Checked != !flag3)
          this.radioButtonNo.Checked = !flag3;
      }
      else if (value is DateTime)
      {
        this.Type = CustomPropertyPanel.ValueKind.Date;
        flag2 = true;
        this.dateTimePickerValue.Value = ((DateTime) value).ToLocalTime();
      }
      FormsHelper.SetVisibleEnabled((Control) this.radioButtonNo, flag1, true);
      FormsHelper.SetVisibleEnabled((Control) this.radioButtonYes, flag1, true);
      FormsHelper.SetVisibleEnabled((Control) this.dateTimePickerValue, flag2, true);
      FormsHelper.SetVisibleEnabled((Control) this.textBoxValue, str != null, true);
      // The text is replaced only when it differs, so a refresh does not disturb text that already
      // matches.
      if (str != null && this.textBoxValue.Text != str)
        this.textBoxValue.Text = str;
      this.caUpdatingUI = false;
    }

    /// <summary>
    /// The order must match the combo items "Text", "Date", "Number", "Yes or no", since Type casts
    /// the selected index.
    /// </summary>
    private enum ValueKind
    {
      Text,
      Date,
      Number,
      YesNo,
    }

    /// <summary>
    /// Handler shared by the combo box, both option buttons and the picker.
    /// </summary>
    private void Changed(object sender, EventArgs e)
    {
      if (this.caUpdatingUI)
        return;
      this.RefreshValue(sender);
    }



    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the nested table layouts. The combo box, both option buttons and the picker are wired
    /// to Changed here, but the text box gets no handler in this method.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new TableLayoutPanel();
      this.lineLabelProperty = new LineLabel();
      this.tableLayoutPanelFormula = new TableLayoutPanel();
      this.comboBoxType = new ComboBox();
      this.labelValue = new Label();
      this.tableLayoutPanelValue = new TableLayoutPanel();
      this.radioButtonYes = new OptionButton();
      this.radioButtonNo = new OptionButton();
      this.textBoxValue = new TextBox();
      this.dateTimePickerValue = new DateTimePicker();
      this.labelType = new Label();
      this.tableLayoutPanelMain.SuspendLayout();
      this.tableLayoutPanelFormula.SuspendLayout();
      this.tableLayoutPanelValue.SuspendLayout();
      this.SuspendLayout();
      this.tableLayoutPanelMain.ColumnCount = 1;
      this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelMain.Controls.Add((Control) this.lineLabelProperty, 0, 0);
      this.tableLayoutPanelMain.Controls.Add((Control) this.tableLayoutPanelFormula, 0, 1);
      this.tableLayoutPanelMain.Dock = DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new Point(0, 0);
      this.tableLayoutPanelMain.Margin = new Padding(0);
      this.tableLayoutPanelMain.MinimumSize = new Size(280, 220);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
      this.tableLayoutPanelMain.RowCount = 2;
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelMain.Size = new Size(420, 320);
      this.tableLayoutPanelMain.TabIndex = 0;
      this.lineLabelProperty.Dock = DockStyle.Top;
      this.lineLabelProperty.Location = new Point(11, 8);
      this.lineLabelProperty.Name = "lineLabelProperty";
      this.lineLabelProperty.Size = new Size(398, 15);
      this.lineLabelProperty.TabIndex = 0;
      this.lineLabelProperty.TabStop = false;
      this.lineLabelProperty.Text = "Custom document property";
      this.tableLayoutPanelFormula.ColumnCount = 2;
      this.tableLayoutPanelFormula.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanelFormula.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelFormula.Controls.Add((Control) this.comboBoxType, 1, 1);
      this.tableLayoutPanelFormula.Controls.Add((Control) this.labelValue, 0, 3);
      this.tableLayoutPanelFormula.Controls.Add((Control) this.tableLayoutPanelValue, 1, 3);
      this.tableLayoutPanelFormula.Controls.Add((Control) this.labelType, 0, 1);
      this.tableLayoutPanelFormula.Dock = DockStyle.Fill;
      this.tableLayoutPanelFormula.Location = new Point(11, 29);
      this.tableLayoutPanelFormula.Name = "tableLayoutPanelFormula";
      this.tableLayoutPanelFormula.RowCount = 5;
      this.tableLayoutPanelFormula.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
      this.tableLayoutPanelFormula.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelFormula.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
      this.tableLayoutPanelFormula.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelFormula.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelFormula.Size = new Size(398, 280);
      this.tableLayoutPanelFormula.TabIndex = 1;
      this.comboBoxType.AutoCompleteSource = AutoCompleteSource.ListItems;
      this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxType.Items.AddRange(new object[4]
      {
        (object) "Text",
        (object) "Date",
        (object) "Number",
        (object) "Yes or no"
      });
      this.comboBoxType.Location = new Point(46, 8);
      this.comboBoxType.MaxDropDownItems = 4;
      this.comboBoxType.Name = "comboBoxType";
      this.comboBoxType.Size = new Size(120, 21);
      this.comboBoxType.TabIndex = 1;
      this.comboBoxType.SelectedIndexChanged += new EventHandler(this.Changed);
      this.labelValue.Anchor = AnchorStyles.Left;
      this.labelValue.AutoSize = true;
      this.labelValue.Location = new Point(3, 48);
      this.labelValue.Name = "labelValue";
      this.labelValue.Size = new Size(37, 13);
      this.labelValue.TabIndex = 2;
      this.labelValue.Text = "&Value:";
      this.tableLayoutPanelValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tableLayoutPanelValue.AutoSize = true;
      this.tableLayoutPanelValue.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanelValue.ColumnCount = 5;
      this.tableLayoutPanelValue.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanelValue.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanelValue.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanelValue.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelValue.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15f));
      this.tableLayoutPanelValue.Controls.Add((Control) this.radioButtonYes, 0, 0);
      this.tableLayoutPanelValue.Controls.Add((Control) this.radioButtonNo, 1, 0);
      this.tableLayoutPanelValue.Controls.Add((Control) this.textBoxValue, 3, 0);
      this.tableLayoutPanelValue.Controls.Add((Control) this.dateTimePickerValue, 2, 0);
      this.tableLayoutPanelValue.Location = new Point(43, 42);
      this.tableLayoutPanelValue.Margin = new Padding(0);
      this.tableLayoutPanelValue.Name = "tableLayoutPanelValue";
      this.tableLayoutPanelValue.RowCount = 1;
      this.tableLayoutPanelValue.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelValue.Size = new Size(355, 26);
      this.tableLayoutPanelValue.TabIndex = 3;
      this.radioButtonYes.Anchor = AnchorStyles.Left;
      this.radioButtonYes.AutoSize = true;
      this.radioButtonYes.Location = new Point(3, 4);
      this.radioButtonYes.Name = "radioButtonYes";
      this.radioButtonYes.Size = new Size(43, 17);
      this.radioButtonYes.TabIndex = 0;
      this.radioButtonYes.TabStop = true;
      this.radioButtonYes.Text = "&Yes";
      this.radioButtonYes.UseVisualStyleBackColor = true;
      this.radioButtonYes.CheckedChanged += new EventHandler(this.Changed);
      this.radioButtonNo.Anchor = AnchorStyles.Left;
      this.radioButtonNo.AutoSize = true;
      this.radioButtonNo.Location = new Point(52, 4);
      this.radioButtonNo.Name = "radioButtonNo";
      this.radioButtonNo.Size = new Size(39, 17);
      this.radioButtonNo.TabIndex = 1;
      this.radioButtonNo.TabStop = true;
      this.radioButtonNo.Text = "&No";
      this.radioButtonNo.UseVisualStyleBackColor = true;
      this.radioButtonNo.CheckedChanged += new EventHandler(this.Changed);
      this.textBoxValue.Dock = DockStyle.Fill;
      this.textBoxValue.Location = new Point(267, 3);
      this.textBoxValue.Name = "textBoxValue";
      this.textBoxValue.Size = new Size(70, 20);
      this.textBoxValue.TabIndex = 3;
      this.dateTimePickerValue.Dock = DockStyle.Fill;
      this.dateTimePickerValue.Format = DateTimePickerFormat.Custom;
      this.dateTimePickerValue.Location = new Point(97, 3);
      this.dateTimePickerValue.Name = "dateTimePickerValue";
      this.dateTimePickerValue.Size = new Size(164, 20);
      this.dateTimePickerValue.TabIndex = 2;
      this.dateTimePickerValue.ValueChanged += new EventHandler(this.Changed);
      this.labelType.Anchor = AnchorStyles.Left;
      this.labelType.AutoSize = true;
      this.labelType.Location = new Point(3, 12);
      this.labelType.Name = "labelType";
      this.labelType.Size = new Size(34, 13);
      this.labelType.TabIndex = 0;
      this.labelType.Text = "Type:";
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.tableLayoutPanelMain);
      this.Name = "PanelCustomDocumentProperty";
      this.Size = new Size(420, 320);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutPanelFormula.ResumeLayout(false);
      this.tableLayoutPanelFormula.PerformLayout();
      this.tableLayoutPanelValue.ResumeLayout(false);
      this.tableLayoutPanelValue.PerformLayout();
      this.ResumeLayout(false);
    }
}
