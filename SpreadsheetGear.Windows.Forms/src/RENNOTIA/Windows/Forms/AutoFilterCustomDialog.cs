/*
 * Implements the custom AutoFilter dialog, where the user picks up to two comparison operators and
 * values joined by And or Or. The constructor fills both operator combo boxes with the same
 * operator texts. InitEx takes an AutoFilterInfo from the activation selection, stores it through
 * InitFields, fills both value lists with its visible values and presets the operators, values and
 * And/Or choice. SetEx turns each operator and value pair into a criteria string and executes an
 * AutoFilterCommand on the active validator's range. MakeCommand reads the stored AutoFilterInfo,
 * so InitFields must have stored one before a command is built.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows.Controls;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RENNOTIA.Windows.Forms;
internal partial class AutoFilterCustomDialog : Dialog
{
  /// <summary>
  /// Designer container for components; Dispose releases it when it is non-null.
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  internal AutoFilterCustomDialog(SpreadsheetGear.IWorkbookSet workbookSet)
    : base(workbookSet)
  {
    this.InitializeComponent();
    this.InitializeHighDpi();

    // One list of operator texts is built and shared by both operator boxes, so the two boxes
    // always offer the same operators in the same order.
    List<string> operators = OperatorHelpers.ToOperatorText(OperatorHelpers.AllOperators);
    int count = operators.Count;
    Util.FillComboBox(this.comboBoxCriteria1Op, operators);
    this.ResizeComboBoxDropDownListWidth(this.comboBoxCriteria1Op, count);
    Util.FillComboBox(this.comboBoxCriteria2Op, operators);
    this.ResizeComboBoxDropDownListWidth(this.comboBoxCriteria2Op, count);
  }

  /// <summary>
  /// Initial focus goes to the first value box, not the first operator box.
  /// </summary>
  internal override Control FocusControl 
  {
    get
    {
      return this.comboBoxCriteria1;
    }
  }

  /// <summary>
  /// The dialog size is read from and written to the application settings key
  /// AutoFilterCustomDialogSize, so it carries over between showings.
  /// </summary>
  internal override Size SettingSize 
  {
    get
    {
      return SpreadsheetGear.Windows.Forms.Properties.Settings.Default.AutoFilterCustomDialogSize;
    }
    set
    {
      SpreadsheetGear.Windows.Forms.Properties.Settings.Default.AutoFilterCustomDialogSize = value;
    }
  }

  /// <summary>
  /// Both radio buttons sit in the same operator panel, so checking one unchecks the other.
  /// </summary>
  private bool IsCheckedAnd
  {
    get
    {
      return this.radioButtonAnd.Checked;
    }
    set
    {
      this.radioButtonAnd.Checked = value;
    }
  }
  private bool IsCheckedOr
  {
    get
    {
      return this.radioButtonOr.Checked;
    }
    set
    {
      this.radioButtonOr.Checked = value;
    }
  }

  /// <summary>
  /// Raw display text of the operator boxes; Operator1 and Operator2 convert it to and from
  /// ComparisonOperator through OperatorHelpers.
  /// </summary>
  private string OperatorText1
  {
    get
    {
      return this.comboBoxCriteria1Op.Text;
    }
    set
    {
      this.comboBoxCriteria1Op.Text = value;
    }
  }
  private string OperatorText2
  {
    get
    {
      return this.comboBoxCriteria2Op.Text;
    }
    set
    {
      this.comboBoxCriteria2Op.Text = value;
    }
  }

  /// <summary>
  /// The value boxes keep the default editable style, so the user can type a value that is not in
  /// the visible-values list.
  /// </summary>
  private string ValueText1
  {
    get
    {
      return (string)this.comboBoxCriteria1.Text;
    }
    set
    {
      this.comboBoxCriteria1.Text = value;
    }
  }
  private string ValueText2
  {
    get
    {
      return (string)this.comboBoxCriteria2.Text;
    }
    set
    {
      this.comboBoxCriteria2.Text = value;
    }
  }

  /// <summary>
  /// Both value lists are cleared and refilled from the same items in the same order. An empty list
  /// leaves both boxes with no entries.
  /// </summary>
  private void AddCriteriaItems(AutoFilterValues.StringList items)
  {
    this.comboBoxCriteria1.Items.Clear();
    this.comboBoxCriteria2.Items.Clear();
    for (int i = 0, count = items.Count; i < count; i++)
    {
      string text = items[i].Text;
      this.comboBoxCriteria1.Items.Add(text);
      this.comboBoxCriteria2.Items.Add(text);
    }
  }

  /// <summary>
  /// OK and Filter differ only in the flag they pass to CheckStateSet.
  /// </summary>
  private void OK_Click(object sender, EventArgs e)
  {
    this.CheckStateSet(sender, true);
  }
  private void Filter_Click(object sender, EventArgs e)
  {
    this.CheckStateSet(sender, false);
  }
  /// <summary>
  /// Closes without building or executing a command.
  /// </summary>
  private void Close_Click(object sender, EventArgs e)
  {
    this.Close();
  }
  /// <summary>
  /// Matches the MinimumSize set in InitializeComponent, so the default size is also the smallest
  /// allowed size.
  /// </summary>
  internal override Size SettingDefaultSize
  {
    get
    {
      return new Size(380, 270);
    }
  }
  internal override bool SettingScaleDPI
  {
    get { return true; }
  }

  /// <summary> 
  /// Clean up any resources being used.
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
    this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
    this.buttonFilter = new System.Windows.Forms.Button();
    this.buttonOK = new System.Windows.Forms.Button();
    this.buttonClose = new System.Windows.Forms.Button();
    this.tableLayoutPanelCriteria = new System.Windows.Forms.TableLayoutPanel();
    this.comboBoxCriteria1Op = new System.Windows.Forms.ComboBox();
    this.lineLabelCriteria1 = new LineLabel();
    this.comboBoxCriteria1 = new System.Windows.Forms.ComboBox();
    this.comboBoxCriteria2Op = new System.Windows.Forms.ComboBox();
    this.comboBoxCriteria2 = new System.Windows.Forms.ComboBox();
    this.lineLabelCriteria2 = new LineLabel();
    this.tableLayoutPanelOperator = new System.Windows.Forms.TableLayoutPanel();
    this.radioButtonAnd = new RadioButtonEx();
    this.radioButtonOr = new RadioButtonEx();
    this.tableLayoutPanelMain.SuspendLayout();
    this.tableLayoutPanelButtons.SuspendLayout();
    this.tableLayoutPanelCriteria.SuspendLayout();
    this.tableLayoutPanelOperator.SuspendLayout();
    this.SuspendLayout();
    // 
    // tableLayoutPanelMain
    // 
    this.tableLayoutPanelMain.ColumnCount = 1;
    this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
    this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 2);
    this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCriteria, 0, 0);
    this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
    this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
    this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
    this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
    this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(10);
    this.tableLayoutPanelMain.RowCount = 3;
    this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
    this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelMain.Size = new System.Drawing.Size(372, 241);
    this.tableLayoutPanelMain.TabIndex = 0;
    // 
    // tableLayoutPanelButtons
    // 
    this.tableLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    this.tableLayoutPanelButtons.AutoSize = true;
    this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelButtons.ColumnCount = 3;
    this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelButtons.Controls.Add(this.buttonFilter, 0, 0);
    this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
    this.tableLayoutPanelButtons.Controls.Add(this.buttonClose, 2, 0);
    this.tableLayoutPanelButtons.Location = new System.Drawing.Point(119, 199);
    this.tableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
    this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
    this.tableLayoutPanelButtons.RowCount = 1;
    this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelButtons.Size = new System.Drawing.Size(243, 29);
    this.tableLayoutPanelButtons.TabIndex = 1;
    // 
    // buttonFilter
    // 
    this.buttonFilter.AutoSize = true;
    this.buttonFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.buttonFilter.Location = new System.Drawing.Point(84, 3);
    this.buttonFilter.MinimumSize = new System.Drawing.Size(75, 0);
    this.buttonFilter.Name = "buttonFilter";
    this.buttonFilter.Size = new System.Drawing.Size(75, 23);
    this.buttonFilter.TabIndex = 1;
    this.buttonFilter.Text = "&Filter";
    this.buttonFilter.UseVisualStyleBackColor = true;
    this.buttonFilter.Click += new System.EventHandler(this.Filter_Click);
    // 
    // buttonOK
    // 
    this.buttonOK.AutoSize = true;
    this.buttonOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.buttonOK.Location = new System.Drawing.Point(3, 3);
    this.buttonOK.MinimumSize = new System.Drawing.Size(75, 0);
    this.buttonOK.Name = "buttonOK";
    this.buttonOK.Size = new System.Drawing.Size(75, 23);
    this.buttonOK.TabIndex = 0;
    this.buttonOK.Text = "OK";
    this.buttonOK.UseVisualStyleBackColor = true;
    this.buttonOK.Click += new System.EventHandler(this.OK_Click);
    // 
    // buttonClose
    // 
    this.buttonClose.AutoSize = true;
    this.buttonClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.buttonClose.Location = new System.Drawing.Point(165, 3);
    this.buttonClose.MinimumSize = new System.Drawing.Size(75, 0);
    this.buttonClose.Name = "buttonClose";
    this.buttonClose.Size = new System.Drawing.Size(75, 23);
    this.buttonClose.TabIndex = 2;
    this.buttonClose.Text = "Close";
    this.buttonClose.UseVisualStyleBackColor = true;
    this.buttonClose.Click += new System.EventHandler(this.Close_Click);
    // 
    // tableLayoutPanelCriteria
    // 
    this.tableLayoutPanelCriteria.AutoSize = true;
    this.tableLayoutPanelCriteria.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelCriteria.ColumnCount = 2;
    this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
    this.tableLayoutPanelCriteria.Controls.Add(this.comboBoxCriteria1Op, 0, 1);
    this.tableLayoutPanelCriteria.Controls.Add(this.lineLabelCriteria1, 0, 0);
    this.tableLayoutPanelCriteria.Controls.Add(this.comboBoxCriteria1, 1, 1);
    this.tableLayoutPanelCriteria.Controls.Add(this.comboBoxCriteria2Op, 0, 4);
    this.tableLayoutPanelCriteria.Controls.Add(this.comboBoxCriteria2, 1, 4);
    this.tableLayoutPanelCriteria.Controls.Add(this.lineLabelCriteria2, 0, 3);
    this.tableLayoutPanelCriteria.Controls.Add(this.tableLayoutPanelOperator, 0, 2);
    this.tableLayoutPanelCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
    this.tableLayoutPanelCriteria.Location = new System.Drawing.Point(13, 13);
    this.tableLayoutPanelCriteria.Name = "tableLayoutPanelCriteria";
    this.tableLayoutPanelCriteria.RowCount = 5;
    this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelCriteria.Size = new System.Drawing.Size(346, 125);
    this.tableLayoutPanelCriteria.TabIndex = 0;
    // 
    // comboBoxCriteria1Op
    // 
    this.comboBoxCriteria1Op.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.comboBoxCriteria1Op.FormattingEnabled = true;
    this.comboBoxCriteria1Op.Location = new System.Drawing.Point(3, 24);
    this.comboBoxCriteria1Op.Name = "comboBoxCriteria1Op";
    this.comboBoxCriteria1Op.Size = new System.Drawing.Size(144, 21);
    this.comboBoxCriteria1Op.TabIndex = 1;
    // 
    // lineLabelCriteria1
    // 
    this.tableLayoutPanelCriteria.SetColumnSpan(this.lineLabelCriteria1, 2);
    this.lineLabelCriteria1.Dock = System.Windows.Forms.DockStyle.Top;
    this.lineLabelCriteria1.Location = new System.Drawing.Point(3, 3);
    this.lineLabelCriteria1.Name = "lineLabelCriteria1";
    this.lineLabelCriteria1.Size = new System.Drawing.Size(340, 15);
    this.lineLabelCriteria1.TabIndex = 0;
    this.lineLabelCriteria1.Text = "Criteria 1";
    // 
    // comboBoxCriteria1
    // 
    this.comboBoxCriteria1.Dock = System.Windows.Forms.DockStyle.Top;
    this.comboBoxCriteria1.FormattingEnabled = true;
    this.comboBoxCriteria1.Location = new System.Drawing.Point(153, 24);
    this.comboBoxCriteria1.Name = "comboBoxCriteria1";
    this.comboBoxCriteria1.Size = new System.Drawing.Size(190, 21);
    this.comboBoxCriteria1.TabIndex = 2;
    // 
    // comboBoxCriteria2Op
    // 
    this.comboBoxCriteria2Op.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.comboBoxCriteria2Op.FormattingEnabled = true;
    this.comboBoxCriteria2Op.Location = new System.Drawing.Point(3, 101);
    this.comboBoxCriteria2Op.Name = "comboBoxCriteria2Op";
    this.comboBoxCriteria2Op.Size = new System.Drawing.Size(144, 21);
    this.comboBoxCriteria2Op.TabIndex = 5;
    // 
    // comboBoxCriteria2
    // 
    this.comboBoxCriteria2.Dock = System.Windows.Forms.DockStyle.Top;
    this.comboBoxCriteria2.FormattingEnabled = true;
    this.comboBoxCriteria2.Location = new System.Drawing.Point(153, 101);
    this.comboBoxCriteria2.Name = "comboBoxCriteria2";
    this.comboBoxCriteria2.Size = new System.Drawing.Size(190, 21);
    this.comboBoxCriteria2.TabIndex = 6;
    // 
    // lineLabelCriteria2
    // 
    this.tableLayoutPanelCriteria.SetColumnSpan(this.lineLabelCriteria2, 2);
    this.lineLabelCriteria2.Dock = System.Windows.Forms.DockStyle.Top;
    this.lineLabelCriteria2.Location = new System.Drawing.Point(3, 80);
    this.lineLabelCriteria2.Name = "lineLabelCriteria2";
    this.lineLabelCriteria2.Size = new System.Drawing.Size(340, 15);
    this.lineLabelCriteria2.TabIndex = 4;
    this.lineLabelCriteria2.Text = "Criteria 2";
    // 
    // tableLayoutPanelOperator
    // 
    this.tableLayoutPanelOperator.AutoSize = true;
    this.tableLayoutPanelOperator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelOperator.ColumnCount = 3;
    this.tableLayoutPanelCriteria.SetColumnSpan(this.tableLayoutPanelOperator, 2);
    this.tableLayoutPanelOperator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
    this.tableLayoutPanelOperator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelOperator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    this.tableLayoutPanelOperator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
    this.tableLayoutPanelOperator.Controls.Add(this.radioButtonAnd, 1, 0);
    this.tableLayoutPanelOperator.Controls.Add(this.radioButtonOr, 2, 0);
    this.tableLayoutPanelOperator.Location = new System.Drawing.Point(3, 51);
    this.tableLayoutPanelOperator.Name = "tableLayoutPanelOperator";
    this.tableLayoutPanelOperator.RowCount = 1;
    this.tableLayoutPanelOperator.RowStyles.Add(new System.Windows.Forms.RowStyle());
    this.tableLayoutPanelOperator.Size = new System.Drawing.Size(102, 23);
    this.tableLayoutPanelOperator.TabIndex = 3;
    // 
    // radioButtonAnd
    // 
    this.radioButtonAnd.AutoSize = true;
    this.radioButtonAnd.Location = new System.Drawing.Point(13, 3);
    this.radioButtonAnd.Name = "radioButtonAnd";
    this.radioButtonAnd.Size = new System.Drawing.Size(44, 17);
    this.radioButtonAnd.TabIndex = 0;
    this.radioButtonAnd.TabStop = true;
    this.radioButtonAnd.Text = "&And";
    this.radioButtonAnd.UseVisualStyleBackColor = true;
    // 
    // radioButtonOr
    // 
    this.radioButtonOr.AutoSize = true;
    this.radioButtonOr.Location = new System.Drawing.Point(63, 3);
    this.radioButtonOr.Name = "radioButtonOr";
    this.radioButtonOr.Size = new System.Drawing.Size(36, 17);
    this.radioButtonOr.TabIndex = 1;
    this.radioButtonOr.TabStop = true;
    this.radioButtonOr.Text = "&Or";
    this.radioButtonOr.UseVisualStyleBackColor = true;
    // 
    // AutoFilterCustomDialog
    // 
    this.AcceptButton = this.buttonOK;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.buttonClose;
    this.ClientSize = new System.Drawing.Size(372, 241);
    this.Controls.Add(this.tableLayoutPanelMain);
    this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "AutoFilterCustomDialogLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
    this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.AutoFilterCustomDialogLocation;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.MinimumSize = new System.Drawing.Size(380, 270);
    this.Name = "AutoFilterCustomDialog";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    this.Text = "Custom Filter";
    this.tableLayoutPanelMain.ResumeLayout(false);
    this.tableLayoutPanelMain.PerformLayout();
    this.tableLayoutPanelButtons.ResumeLayout(false);
    this.tableLayoutPanelButtons.PerformLayout();
    this.tableLayoutPanelCriteria.ResumeLayout(false);
    this.tableLayoutPanelCriteria.PerformLayout();
    this.tableLayoutPanelOperator.ResumeLayout(false);
    this.tableLayoutPanelOperator.PerformLayout();
    this.ResumeLayout(false);

  }

  #endregion

  private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
  private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
  private System.Windows.Forms.Button buttonOK;
  private System.Windows.Forms.Button buttonClose;
  private System.Windows.Forms.Button buttonFilter;
  private LineLabel lineLabelCriteria1;
  private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCriteria;
  private System.Windows.Forms.ComboBox comboBoxCriteria1Op;
  private System.Windows.Forms.ComboBox comboBoxCriteria1;
  private System.Windows.Forms.ComboBox comboBoxCriteria2Op;
  private System.Windows.Forms.ComboBox comboBoxCriteria2;
  private LineLabel lineLabelCriteria2;
  private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOperator;
  private RadioButtonEx radioButtonAnd;
  private RadioButtonEx radioButtonOr;

  #region Members

  /// <summary>
  /// Set only by InitFields. It stays null until InitEx finds an AutoFilterInfo selection, and
  /// HasAutoFilterInfo tests for that.
  /// </summary>
  private AutoFilterInfo _autoFilterInfo;

  #endregion

  #region Properties

  internal AutoFilterInfo AutoFilterInfo 
  { 
    get 
    { 
      return _autoFilterInfo; 
    } 
  }
  internal bool HasAutoFilterInfo 
  { 
    get 
    { 
      return this.AutoFilterInfo != null; 
    } 
  }

  #endregion

  #region Dialog Overrides

  /// <summary>
  /// Always reports no state change.
  /// </summary>
  internal override bool CheckStateChange(StateEventArgs e)
  {
    return false;
  }

  internal override void InitEx()
  {
    // If there is no activation info or its selection is not an AutoFilterInfo, _autoFilterInfo
    // keeps whatever value it already had, and the fields below are reset from that value.
    if (this.ActivateInfo != null)
    {
      AutoFilterInfo autoFilterInfo = this.ActivateInfo.Selection as AutoFilterInfo;
      if (autoFilterInfo != null)
        this.InitFields(autoFilterInfo);
    }

    if (this.HasAutoFilterInfo)
    {
      // Initialize AND / OR state.
      if (this.AutoFilterInfo.Operator == SpreadsheetGear.AutoFilterOperator.Or)
        this.IsCheckedOr = true;
      else
        this.IsCheckedAnd = true;

      // We don't yet handle things like cell formatting, CellColor, and Icons so try to set rational defaults here.
      ComparisonOperator op1 = this.AutoFilterInfo.DefaultOp1;
      // The defaults are replaced by the stored criteria only when the operator is None, And or
      // Or, Criterea1 is non-null, and the filter is top-10 or both stored operators equal the
      // defaults. For example, a non-top-10 filter whose Op1 differs from DefaultOp1 shows the
      // default operators with empty values.
      ComparisonOperator op2 = this.AutoFilterInfo.DefaultOp2;
      string val1 = "";
      string val2 = "";
      SpreadsheetGear.AutoFilterOperator op = this.AutoFilterInfo.Operator;
      if (op == SpreadsheetGear.AutoFilterOperator.None || op == SpreadsheetGear.AutoFilterOperator.And || op == SpreadsheetGear.AutoFilterOperator.Or)
      {
        if (this.AutoFilterInfo.Criterea1 != null)
        {
          if (this.AutoFilterInfo.IsTop10 || ((this.AutoFilterInfo.Op1 == op1) && (this.AutoFilterInfo.Op2 == op2)))
          {
            op1 = this.AutoFilterInfo.Op1;
            op2 = this.AutoFilterInfo.Op2;
            val1 = this.AutoFilterInfo.Criterea1;
            val2 = this.AutoFilterInfo.Criterea2;
          }
        }
      }
      // Setting Operator1 and Operator2 writes the operator text into the operator boxes through
      // OperatorHelpers.ToOperatorText.
      this.Operator1 = op1;
      this.Operator2 = op2;
      this.ValueText1 = val1;
      this.ValueText2 = val2;
    }
  }

  #endregion

  #region Private Methods

  private void InitFields(AutoFilterInfo autoFilterInfo)
  {
    _autoFilterInfo = autoFilterInfo;
    // The caption is the fixed prefix followed by the column header or caption text.
    this.Title = "Custom Filter - " + this.AutoFilterInfo.HeaderColumnOrCaptionText;
    AddCriteriaItems(this.AutoFilterInfo.VisibleValues);
  }

  internal override void SetEx(object sender)
  {
    // Create the set AutoFilter command and execute it - that's it.
    this.Execute(this.MakeCommand(this.ActiveValidator.Range));
  }

  /// <summary>
  /// criteria2 is null when the second operator is None. The join is Or only when the Or button is
  /// checked, otherwise And, including when neither button is checked.
  /// </summary>
  private SpreadsheetGear.Commands.Command MakeCommand(SpreadsheetGear.IRange range)
  {
    string criteria1 = this.MakeCriteria(this.Operator1, this.ValueText1);
    object criteria2 = this.MakeCriteria(this.Operator2, this.ValueText2);
    SpreadsheetGear.AutoFilterOperator op = this.IsCheckedOr ? SpreadsheetGear.AutoFilterOperator.Or : SpreadsheetGear.AutoFilterOperator.And;

    return new AutoFilterCommand(range, this.AutoFilterInfo.AutoFilterMode, criteria1, criteria2, op);
  }

  #endregion

  #region Working With Criteria

  /// <summary>
  /// No validation is performed here.
  /// </summary>
  internal override void ValidateStateEx()
  { }
  /// <summary>
  /// Gets or sets the currently selected comparison operator.
  /// </summary>
  private ComparisonOperator Operator1
  {
    get 
    {
      return OperatorHelpers.ComparisonOperatorFromOperatorText(this.OperatorText1); 
    }
    set 
    { 
      this.OperatorText1 = OperatorHelpers.ToOperatorText(value); 
    }
  }
  private ComparisonOperator Operator2
  {
    get
    {
      return OperatorHelpers.ComparisonOperatorFromOperatorText(this.OperatorText2);
    }
    set
    {
      this.OperatorText2 = OperatorHelpers.ToOperatorText(value);
    }
  }
  
  /// <summary>
  /// Builds the symbol, an optional leading '*', the value, and an optional trailing '*'. For
  /// example, EqualsBegins with "abc" gives "=abc*", NotEqualEnds with "x" gives "&lt;&gt;*x", and
  /// None returns null with no criteria.
  /// </summary>
  private string MakeCriteria(ComparisonOperator op, string val)
  {
    if (op == ComparisonOperator.None)
      return null;

    // We support:
    // =val, =val*, =*val, =*val*
    // <>val, <>val*, <>*val, <>*val*
    // <val, <=val
    // >val, >=val

    string ret = this.OperatorToSymbol(op);
    bool symbolBegin, symbolEnd;
    this.OperatorToWildcards(op, out symbolBegin, out symbolEnd);
    if (symbolBegin)
      ret += '*';
    ret += val;
    if (symbolEnd)
      ret += '*';
    return ret;
  }

  /// <summary>
  /// The Begins, Ends and BeginsAndEnds variants share the plain "=" or "&lt;&gt;" symbol, and
  /// OperatorToWildcards adds their stars. Any other operator returns null, which string
  /// concatenation in MakeCriteria treats as empty.
  /// </summary>
  private string OperatorToSymbol(ComparisonOperator op)
  {
    switch (op)
    {
      case ComparisonOperator.Equals:
      case ComparisonOperator.EqualsBegins:
      case ComparisonOperator.EqualsEnds:
      case ComparisonOperator.EqualsBeginsAndEnds:
        return "=";
      case ComparisonOperator.NotEqual:
      case ComparisonOperator.NotEqualBegins:
      case ComparisonOperator.NotEqualEnds:
      case ComparisonOperator.NotEqualBeginsAndEnds:
        return "<>";
      case ComparisonOperator.Greater:
        return ">";
      case ComparisonOperator.GreaterOrEqual:
        return ">=";
      case ComparisonOperator.Less:
        return "<";
      case ComparisonOperator.LessOrEqual:
        return "<=";
      default:
        return null;
    }
  }

  /// <summary>
  /// An "Ends" operator puts the star before the value, because any text may precede the matched
  /// ending. A "Begins" operator puts it after. Other operators get no stars.
  /// </summary>
  private void OperatorToWildcards(ComparisonOperator op, out bool symbolBegin, out bool symbolEnd)
  {
    symbolBegin = false;
    symbolEnd = false;
    switch (op)
    {
      case ComparisonOperator.EqualsEnds:
      case ComparisonOperator.NotEqualEnds:
        symbolBegin = true;
        break;
      case ComparisonOperator.EqualsBegins:
      case ComparisonOperator.NotEqualBegins:
        symbolEnd = true;
        break;
      case ComparisonOperator.EqualsBeginsAndEnds:
      case ComparisonOperator.NotEqualBeginsAndEnds:
        symbolBegin = symbolEnd = true;
        break;
    }
  }

  #endregion
}
