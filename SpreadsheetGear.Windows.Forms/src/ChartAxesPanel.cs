/*
 * Keeps a chart-options panel in step with the chart's primary category (X) and value (Y) axes:
 * each axis has a show-axis, a major-gridline and a minor-gridline checkbox, and the X axis also
 * has three category-type radio buttons. 鮺 reads the chart and copies its axis state into the
 * controls. 鰓 goes the other way: it turns the changed control into a command and passes it to
 * ExecuteCommand. Both methods reach the chart through GetChart, so the panel keeps no chart state
 * of its own. Checkbox and radio-button events go to RefreshValue with the changed control as the
 * source.
 */
using ToggleAxisCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptionsCommand;
using SetCategoryTypeCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.AxisTypeCommand;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ChartAxesPanel : PanelBase
{
  private IContainer components;
  private TableLayoutPanel tableLayoutPanelMain;
  private TableLayoutPanel tableLayoutPanelPrimaryX;
  private 茋 checkBoxPrimaryXMajorGridlines;
  private 茋 checkBoxPrimaryX;
  private 錉 lineLabelPrimaryX;
  private TableLayoutPanel tableLayoutPanelPrimaryXOptions;
  private TableLayoutPanel tableLayoutPanelPrimaryY;
  private 錉 lineLabelPrimaryY;
  private TableLayoutPanel tableLayoutPanelPrimaryYOptions;
  private 茋 checkBoxPrimaryY;
  private 茋 checkBoxPrimaryYMajorGridlines;
  private 茋 checkBoxPrimaryYMinorGridlines;
  private 茋 checkBoxPrimaryXMinorGridlines;
  private Label labelPrimaryXCategoryType;
  private 荤 radioButtonPrimaryXTypeAuto;
  private 荤 radioButtonPrimaryXTypeCategory;
  private 荤 radioButtonPrimaryXTypeTime;

  /// <summary>
  /// A null owner is passed on to the base class unchanged.
  /// </summary>
  public ChartAxesPanel()
    : this((爂) null)
  {
  }

  internal ChartAxesPanel(爂 owner)
    : base(owner)
  {
    this.InitializeComponent();
    // Runs after InitializeComponent so the controls it may touch already exist.
    this.鬈();
  }

  /// <summary>
  /// Turns the whole panel on or off in one step, using the same validator check that
  /// UpdateAxisControls combines with whether the axis exists.
  /// </summary>
  internal override void 魡() => this.Enabled = this.IsChartEnabled();

  internal override void 鮺()
  {
    // Both axes use axis group 0 here, while commands use AxisGroup.Primary; the two must keep
    // naming the same group.
    this.UpdateAxisControls(0, AxisType.Category, this.tableLayoutPanelPrimaryX, this.lineLabelPrimaryX, this.checkBoxPrimaryX, this.checkBoxPrimaryXMajorGridlines, this.checkBoxPrimaryXMinorGridlines, false);
    this.UpdateAxisControls(0, AxisType.Value, this.tableLayoutPanelPrimaryY, this.lineLabelPrimaryY, this.checkBoxPrimaryY, this.checkBoxPrimaryYMajorGridlines, this.checkBoxPrimaryYMinorGridlines, false);
    // Runs after the two axis updates and fetches the category axis again, rather than reusing the
    // one UpdateAxisControls read.
    this.UpdateCategoryTypeControls(0, AxisType.Category, this.radioButtonPrimaryXTypeAuto, this.radioButtonPrimaryXTypeCategory, this.radioButtonPrimaryXTypeTime);
  }

  internal override void 鰓(object source)
  {
    // All three checkboxes of an axis send their combined current state, so a single
    // ToggleAxisCommand always carries the axis, major and minor gridline flags together,
    // whichever box changed.
    if (source == this.checkBoxPrimaryX || source == this.checkBoxPrimaryXMajorGridlines || source == this.checkBoxPrimaryXMinorGridlines)
    {
      bool hasAxis = this.checkBoxPrimaryX.Checked;
      bool hasMajorGridlines = this.checkBoxPrimaryXMajorGridlines.Checked;
      bool hasMinorGridlines = this.checkBoxPrimaryXMinorGridlines.Checked;
      // Example: the axis is shown and minor gridlines are off, and the user unchecks Major
      // gridlines; the command receives (true, false, false), which is the full target state
      // rather than just the box that changed.
      ToggleAxisCommand command = new ToggleAxisCommand(this.GetChart(), AxisGroup.Primary, AxisType.Category, hasAxis, hasMajorGridlines, hasMinorGridlines);
      this.ExecuteCommand(command);
    }
    else if (source == this.checkBoxPrimaryY || source == this.checkBoxPrimaryYMajorGridlines || source == this.checkBoxPrimaryYMinorGridlines)
    {
      bool hasAxis = this.checkBoxPrimaryY.Checked;
      bool hasMajorGridlines = this.checkBoxPrimaryYMajorGridlines.Checked;
      bool hasMinorGridlines = this.checkBoxPrimaryYMinorGridlines.Checked;
      ToggleAxisCommand command = new ToggleAxisCommand(this.GetChart(), AxisGroup.Primary, AxisType.Value, hasAxis, hasMajorGridlines, hasMinorGridlines);
      this.ExecuteCommand(command);
    }
    else
    {
      // Sources other than the known checkboxes and radio buttons are ignored and run no command.
      if (!(source == this.radioButtonPrimaryXTypeAuto) && !(source == this.radioButtonPrimaryXTypeCategory) && !(source == this.radioButtonPrimaryXTypeTime))
        return;
      CategoryType categoryType;
      // Auto is the fallback when the axis reports any category type other than category or time
      // scale, mirroring the default branch in UpdateCategoryTypeControls.
      if (source == this.radioButtonPrimaryXTypeAuto)
      {
        categoryType = CategoryType.AutomaticScale;
      }
      else if (source == this.radioButtonPrimaryXTypeCategory)
      {
        categoryType = CategoryType.CategoryScale;
      }
      else
      {
        categoryType = CategoryType.TimeScale;
      }
      // Only the chosen category type is passed here; no checkbox state goes with it.
      SetCategoryTypeCommand command = new SetCategoryTypeCommand(this.GetChart(), AxisGroup.Primary, AxisType.Category, categoryType);
      this.ExecuteCommand(command);
    }
  }

  /// <summary>
  /// A fixed literal that does not depend on the chart's state.
  /// </summary>
  internal override string 骯() => "Select axes options";

  /// <summary>
  /// Fetched on every call rather than cached, so the next refresh or command sees any change of
  /// active chart.
  /// </summary>
  private IChart GetChart() => this.GetActiveValidator().䰪();

  private bool IsChartEnabled() => this.GetActiveValidator().䟾();

  /// <summary>
  /// Reads one axis, copies its show, major and minor gridline flags into three checkboxes and its
  /// title into the line label, and sets the panel's Enabled or Visible state from whether the axis
  /// exists and from IsChartEnabled.
  /// </summary>
  private void UpdateAxisControls(
    int axisGroup,
    AxisType axisType,
    TableLayoutPanel panel,
    錉 lineLabel,
    茋 showAxisCheckBox,
    茋 majorGridlinesCheckBox,
    茋 minorGridlinesCheckBox,
    bool hideWhenMissing)
  {
    뭪 axis = (뭪) 艙.aac(this.GetChart(), axisGroup, axisType);
    // The second overload receives the fetched axis, which may be null, plus the same group and
    // type; the string it returns becomes the label text.
    string title = 艙.aac((IAxis) axis, axisGroup, axisType);
    bool hasAxis = axis != null;
    // A missing axis reads as unchecked for all three boxes rather than throwing, since each flag
    // is guarded by hasAxis.
    bool showAxis = hasAxis && axis.__n3dbd8a0ced0f8fcadc81d608();
    bool hasMajorGridlines = hasAxis && axis.HasMajorGridlines;
    bool hasMinorGridlines = hasAxis && axis.HasMinorGridlines;
    // With hideWhenMissing false, as both callers pass, the panel stays visible but is disabled
    // when the chart has no such axis.
    if (hideWhenMissing)
    {
      // A hidden panel still gets the enabled check, so it is already in the right enabled state
      // when it becomes visible again.
      panel.Visible = hasAxis;
      panel.Enabled = this.IsChartEnabled();
    }
    else
      panel.Enabled = hasAxis && this.IsChartEnabled();
    showAxisCheckBox.Checked = showAxis;
    majorGridlinesCheckBox.Checked = hasMajorGridlines;
    minorGridlinesCheckBox.Checked = hasMinorGridlines;
    // Replaces the designer text on every refresh, so "Primary X Axis" or "Primary Y Axis" shows
    // only until the first refresh.
    lineLabel.Text = title;
  }

  /// <summary>
  /// Shows the category-type choice only for an axis that passes SupportsCategoryType, then checks
  /// the radio button that matches the axis's current CategoryType.
  /// </summary>
  private void UpdateCategoryTypeControls(int axisGroup, AxisType axisType, 荤 autoButton, 荤 categoryButton, 荤 timeButton)
  {
    뭪 axis = (뭪) 艙.aac(this.GetChart(), axisGroup, axisType);
    // The label and all three radio buttons are shown or hidden together; when hidden, their
    // checked state is left as it was.
    bool visible = axis != null && this.SupportsCategoryType(axis);
    this.labelPrimaryXCategoryType.Visible = visible;
    this.radioButtonPrimaryXTypeAuto.Visible = visible;
    this.radioButtonPrimaryXTypeCategory.Visible = visible;
    this.radioButtonPrimaryXTypeTime.Visible = visible;
    if (!visible)
      return;
    // Example: an axis reporting TimeScale checks the time button, CategoryScale checks the
    // category button, and AutomaticScale or any other value checks the auto button.
    switch (axis.CategoryType)
    {
      case CategoryType.CategoryScale:
        categoryButton.Checked = true;
        break;
      case CategoryType.TimeScale:
        timeButton.Checked = true;
        break;
      default:
        autoButton.Checked = true;
        break;
    }
  }

  /// <summary>
  /// Called only after UpdateCategoryTypeControls has checked axis for null, so it does not guard
  /// against null itself; both flags it reads must be true.
  /// </summary>
  private bool SupportsCategoryType(뭪 axis)
  {
    return axis.ⲇ().__nc2d5df78c1455fd4954029ed() && axis.__n21c46a61a5a1bff62d72788a(false).__nbc987b8a2ef6c371173c3c4c();
  }

  private void OnCheckBoxCheckedChanged(object sender, EventArgs e)
  {
    // Every checkbox change is routed through RefreshValue, which is expected to reach the
    // source-based dispatch that builds the command.
    this.RefreshValue(sender);
  }

  private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
  {
    // A radio button raises CheckedChanged both when it turns on and when the one it replaces
    // turns off; only the newly checked button issues a command, so one user choice yields one
    // SetCategoryTypeCommand.
    if (!((荤) sender).Checked)
      return;
    this.RefreshValue(sender);
  }

  protected override void Dispose(bool disposing)
  {
    // Disposes the components container only when called with disposing true, then lets the base
    // class release the control tree.
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds the layout: the main table holds the X group in row 0 and the Y group in row 1. Each
  /// group is a title line above an options table. The X options table has three columns:
  /// checkboxes, the Axis type label, then the radio buttons. Layout is suspended on every table
  /// before properties are set and resumed at the end, so sizes are worked out once all the
  /// controls are in place.
  /// </summary>
  private void InitializeComponent()
  {
    this.tableLayoutPanelMain = new TableLayoutPanel();
    this.tableLayoutPanelPrimaryY = new TableLayoutPanel();
    this.lineLabelPrimaryY = new 錉();
    this.tableLayoutPanelPrimaryYOptions = new TableLayoutPanel();
    this.checkBoxPrimaryY = new 茋();
    this.checkBoxPrimaryYMajorGridlines = new 茋();
    this.checkBoxPrimaryYMinorGridlines = new 茋();
    this.tableLayoutPanelPrimaryX = new TableLayoutPanel();
    this.lineLabelPrimaryX = new 錉();
    this.tableLayoutPanelPrimaryXOptions = new TableLayoutPanel();
    this.checkBoxPrimaryX = new 茋();
    this.labelPrimaryXCategoryType = new Label();
    this.checkBoxPrimaryXMajorGridlines = new 茋();
    this.checkBoxPrimaryXMinorGridlines = new 茋();
    this.radioButtonPrimaryXTypeAuto = new 荤();
    this.radioButtonPrimaryXTypeCategory = new 荤();
    this.radioButtonPrimaryXTypeTime = new 荤();
    this.tableLayoutPanelMain.SuspendLayout();
    this.tableLayoutPanelPrimaryY.SuspendLayout();
    this.tableLayoutPanelPrimaryYOptions.SuspendLayout();
    this.tableLayoutPanelPrimaryX.SuspendLayout();
    this.tableLayoutPanelPrimaryXOptions.SuspendLayout();
    this.SuspendLayout();
    this.tableLayoutPanelMain.ColumnCount = 1;
    this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
    this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrimaryY, 0, 1);
    this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrimaryX, 0, 0);
    this.tableLayoutPanelMain.Dock = DockStyle.Fill;
    this.tableLayoutPanelMain.Location = new Point(0, 0);
    this.tableLayoutPanelMain.Margin = new Padding(0);
    this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
    this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
    this.tableLayoutPanelMain.RowCount = 2;
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelMain.Size = new Size(480, 480);
    this.tableLayoutPanelMain.TabIndex = 0;
    this.tableLayoutPanelPrimaryY.AutoSize = true;
    this.tableLayoutPanelPrimaryY.ColumnCount = 1;
    this.tableLayoutPanelPrimaryY.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
    this.tableLayoutPanelPrimaryY.Controls.Add(this.lineLabelPrimaryY, 0, 0);
    this.tableLayoutPanelPrimaryY.Controls.Add(this.tableLayoutPanelPrimaryYOptions, 0, 1);
    this.tableLayoutPanelPrimaryY.Dock = DockStyle.Fill;
    this.tableLayoutPanelPrimaryY.Location = new Point(8, 111);
    this.tableLayoutPanelPrimaryY.Margin = new Padding(0);
    this.tableLayoutPanelPrimaryY.Name = "tableLayoutPanelPrimaryY";
    this.tableLayoutPanelPrimaryY.RowCount = 3;
    this.tableLayoutPanelPrimaryY.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryY.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryY.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
    this.tableLayoutPanelPrimaryY.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryY.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryY.Size = new Size(464, 361);
    this.tableLayoutPanelPrimaryY.TabIndex = 1;
    this.lineLabelPrimaryY.Dock = DockStyle.Top;
    this.lineLabelPrimaryY.Location = new Point(3, 3);
    this.lineLabelPrimaryY.Name = "lineLabelPrimaryY";
    this.lineLabelPrimaryY.Size = new Size(458, 15);
    this.lineLabelPrimaryY.TabIndex = 0;
    this.lineLabelPrimaryY.TabStop = false;
    this.lineLabelPrimaryY.Text = "Primary Y Axis";
    this.tableLayoutPanelPrimaryYOptions.AutoSize = true;
    this.tableLayoutPanelPrimaryYOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelPrimaryYOptions.ColumnCount = 1;
    this.tableLayoutPanelPrimaryYOptions.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelPrimaryYOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryYOptions.Controls.Add(this.checkBoxPrimaryY, 0, 0);
    this.tableLayoutPanelPrimaryYOptions.Controls.Add(this.checkBoxPrimaryYMajorGridlines, 0, 1);
    this.tableLayoutPanelPrimaryYOptions.Controls.Add(this.checkBoxPrimaryYMinorGridlines, 0, 2);
    this.tableLayoutPanelPrimaryYOptions.Location = new Point(3, 24);
    this.tableLayoutPanelPrimaryYOptions.Name = "tableLayoutPanelPrimaryYOptions";
    this.tableLayoutPanelPrimaryYOptions.RowCount = 3;
    this.tableLayoutPanelPrimaryYOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryYOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryYOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryYOptions.Size = new Size(99, 69);
    this.tableLayoutPanelPrimaryYOptions.TabIndex = 1;
    this.checkBoxPrimaryY.AutoSize = true;
    this.checkBoxPrimaryY.Location = new Point(3, 3);
    this.checkBoxPrimaryY.Name = "checkBoxPrimaryY";
    this.checkBoxPrimaryY.Size = new Size(74, 17);
    this.checkBoxPrimaryY.TabIndex = 0;
    this.checkBoxPrimaryY.Text = "&Show axis";
    this.checkBoxPrimaryY.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryY.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.checkBoxPrimaryYMajorGridlines.AutoSize = true;
    this.checkBoxPrimaryYMajorGridlines.Location = new Point(3, 26);
    this.checkBoxPrimaryYMajorGridlines.Name = "checkBoxPrimaryYMajorGridlines";
    this.checkBoxPrimaryYMajorGridlines.Size = new Size(93, 17);
    this.checkBoxPrimaryYMajorGridlines.TabIndex = 1;
    this.checkBoxPrimaryYMajorGridlines.Text = "&Major gridlines";
    this.checkBoxPrimaryYMajorGridlines.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryYMajorGridlines.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.checkBoxPrimaryYMinorGridlines.AutoSize = true;
    this.checkBoxPrimaryYMinorGridlines.Location = new Point(3, 49);
    this.checkBoxPrimaryYMinorGridlines.Name = "checkBoxPrimaryYMinorGridlines";
    this.checkBoxPrimaryYMinorGridlines.Size = new Size(93, 17);
    this.checkBoxPrimaryYMinorGridlines.TabIndex = 2;
    this.checkBoxPrimaryYMinorGridlines.Text = "M&inor gridlines";
    this.checkBoxPrimaryYMinorGridlines.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryYMinorGridlines.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.tableLayoutPanelPrimaryX.AutoSize = true;
    this.tableLayoutPanelPrimaryX.ColumnCount = 1;
    this.tableLayoutPanelPrimaryX.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
    this.tableLayoutPanelPrimaryX.Controls.Add(this.lineLabelPrimaryX, 0, 0);
    this.tableLayoutPanelPrimaryX.Controls.Add(this.tableLayoutPanelPrimaryXOptions, 0, 1);
    this.tableLayoutPanelPrimaryX.Dock = DockStyle.Fill;
    this.tableLayoutPanelPrimaryX.Location = new Point(8, 5);
    this.tableLayoutPanelPrimaryX.Margin = new Padding(0);
    this.tableLayoutPanelPrimaryX.Name = "tableLayoutPanelPrimaryX";
    this.tableLayoutPanelPrimaryX.RowCount = 3;
    this.tableLayoutPanelPrimaryX.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryX.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryX.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
    this.tableLayoutPanelPrimaryX.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryX.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryX.Size = new Size(464, 106);
    this.tableLayoutPanelPrimaryX.TabIndex = 0;
    this.lineLabelPrimaryX.Dock = DockStyle.Top;
    this.lineLabelPrimaryX.Location = new Point(3, 3);
    this.lineLabelPrimaryX.Name = "lineLabelPrimaryX";
    this.lineLabelPrimaryX.Size = new Size(458, 15);
    this.lineLabelPrimaryX.TabIndex = 0;
    this.lineLabelPrimaryX.TabStop = false;
    this.lineLabelPrimaryX.Text = "Primary X Axis";
    this.tableLayoutPanelPrimaryXOptions.AutoSize = true;
    this.tableLayoutPanelPrimaryXOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelPrimaryXOptions.ColumnCount = 3;
    this.tableLayoutPanelPrimaryXOptions.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelPrimaryXOptions.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelPrimaryXOptions.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.checkBoxPrimaryX, 0, 0);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.labelPrimaryXCategoryType, 1, 0);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.checkBoxPrimaryXMajorGridlines, 0, 1);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.checkBoxPrimaryXMinorGridlines, 0, 2);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.radioButtonPrimaryXTypeAuto, 2, 0);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.radioButtonPrimaryXTypeCategory, 2, 1);
    this.tableLayoutPanelPrimaryXOptions.Controls.Add(this.radioButtonPrimaryXTypeTime, 2, 2);
    this.tableLayoutPanelPrimaryXOptions.Location = new Point(3, 24);
    this.tableLayoutPanelPrimaryXOptions.Name = "tableLayoutPanelPrimaryXOptions";
    this.tableLayoutPanelPrimaryXOptions.RowCount = 3;
    this.tableLayoutPanelPrimaryXOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryXOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryXOptions.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelPrimaryXOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
    this.tableLayoutPanelPrimaryXOptions.Size = new Size(346, 69);
    this.tableLayoutPanelPrimaryXOptions.TabIndex = 1;
    this.checkBoxPrimaryX.AutoSize = true;
    this.checkBoxPrimaryX.Location = new Point(3, 3);
    this.checkBoxPrimaryX.Name = "checkBoxPrimaryX";
    this.checkBoxPrimaryX.Size = new Size(74, 17);
    this.checkBoxPrimaryX.TabIndex = 0;
    this.checkBoxPrimaryX.Text = "&Show axis";
    this.checkBoxPrimaryX.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryX.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.labelPrimaryXCategoryType.Anchor = AnchorStyles.Right;
    this.labelPrimaryXCategoryType.AutoSize = true;
    this.labelPrimaryXCategoryType.Location = new Point(105, 5);
    this.labelPrimaryXCategoryType.Margin = new Padding(6, 0, 3, 0);
    this.labelPrimaryXCategoryType.Name = "labelPrimaryXCategoryType";
    this.labelPrimaryXCategoryType.Size = new Size(52, 13);
    this.labelPrimaryXCategoryType.TabIndex = 3;
    this.labelPrimaryXCategoryType.Text = "Axis type:";
    this.checkBoxPrimaryXMajorGridlines.AutoSize = true;
    this.checkBoxPrimaryXMajorGridlines.Location = new Point(3, 26);
    this.checkBoxPrimaryXMajorGridlines.Name = "checkBoxPrimaryXMajorGridlines";
    this.checkBoxPrimaryXMajorGridlines.Size = new Size(93, 17);
    this.checkBoxPrimaryXMajorGridlines.TabIndex = 1;
    this.checkBoxPrimaryXMajorGridlines.Text = "&Major gridlines";
    this.checkBoxPrimaryXMajorGridlines.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryXMajorGridlines.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.checkBoxPrimaryXMinorGridlines.AutoSize = true;
    this.checkBoxPrimaryXMinorGridlines.Location = new Point(3, 49);
    this.checkBoxPrimaryXMinorGridlines.Name = "checkBoxPrimaryXMinorGridlines";
    this.checkBoxPrimaryXMinorGridlines.Size = new Size(93, 17);
    this.checkBoxPrimaryXMinorGridlines.TabIndex = 2;
    this.checkBoxPrimaryXMinorGridlines.Text = "M&inor gridlines";
    this.checkBoxPrimaryXMinorGridlines.UseVisualStyleBackColor = true;
    this.checkBoxPrimaryXMinorGridlines.CheckedChanged += new EventHandler(this.OnCheckBoxCheckedChanged);
    this.radioButtonPrimaryXTypeAuto.AutoSize = true;
    this.radioButtonPrimaryXTypeAuto.Location = new Point(163, 3);
    this.radioButtonPrimaryXTypeAuto.Name = "radioButtonPrimaryXTypeAuto";
    this.radioButtonPrimaryXTypeAuto.Size = new Size(180, 17);
    this.radioButtonPrimaryXTypeAuto.TabIndex = 4;
    this.radioButtonPrimaryXTypeAuto.TabStop = true;
    this.radioButtonPrimaryXTypeAuto.Text = "&Automatically determined by data";
    this.radioButtonPrimaryXTypeAuto.UseVisualStyleBackColor = true;
    this.radioButtonPrimaryXTypeAuto.CheckedChanged += new EventHandler(this.OnRadioButtonCheckedChanged);
    this.radioButtonPrimaryXTypeCategory.AutoSize = true;
    this.radioButtonPrimaryXTypeCategory.Location = new Point(163, 26);
    this.radioButtonPrimaryXTypeCategory.Name = "radioButtonPrimaryXTypeCategory";
    this.radioButtonPrimaryXTypeCategory.Size = new Size(67, 17);
    this.radioButtonPrimaryXTypeCategory.TabIndex = 5;
    this.radioButtonPrimaryXTypeCategory.TabStop = true;
    this.radioButtonPrimaryXTypeCategory.Text = "&Category";
    this.radioButtonPrimaryXTypeCategory.UseVisualStyleBackColor = true;
    this.radioButtonPrimaryXTypeCategory.CheckedChanged += new EventHandler(this.OnRadioButtonCheckedChanged);
    this.radioButtonPrimaryXTypeTime.AutoSize = true;
    this.radioButtonPrimaryXTypeTime.Location = new Point(163, 49);
    this.radioButtonPrimaryXTypeTime.Name = "radioButtonPrimaryXTypeTime";
    this.radioButtonPrimaryXTypeTime.Size = new Size(48, 17);
    this.radioButtonPrimaryXTypeTime.TabIndex = 6;
    this.radioButtonPrimaryXTypeTime.TabStop = true;
    this.radioButtonPrimaryXTypeTime.Text = "&Date";
    this.radioButtonPrimaryXTypeTime.UseVisualStyleBackColor = true;
    this.radioButtonPrimaryXTypeTime.CheckedChanged += new EventHandler(this.OnRadioButtonCheckedChanged);
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add(this.tableLayoutPanelMain);
    this.Name = "PanelChartAxes";
    this.Size = new Size(480, 480);
    this.tableLayoutPanelMain.ResumeLayout(false);
    this.tableLayoutPanelMain.PerformLayout();
    this.tableLayoutPanelPrimaryY.ResumeLayout(false);
    this.tableLayoutPanelPrimaryY.PerformLayout();
    this.tableLayoutPanelPrimaryYOptions.ResumeLayout(false);
    this.tableLayoutPanelPrimaryYOptions.PerformLayout();
    this.tableLayoutPanelPrimaryX.ResumeLayout(false);
    this.tableLayoutPanelPrimaryX.PerformLayout();
    this.tableLayoutPanelPrimaryXOptions.ResumeLayout(false);
    this.tableLayoutPanelPrimaryXOptions.PerformLayout();
    this.ResumeLayout(false);
  }
}
