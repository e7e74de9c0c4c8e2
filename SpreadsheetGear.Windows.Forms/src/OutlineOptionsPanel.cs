/*
 * Panel with two check boxes that set where an outline's summary rows and summary columns sit on
 * one worksheet. SetWorksheet stores the sheet and calls InvokeShow. OnShow maps the sheet's
 * Outline onto the two boxes. Each box's CheckedChanged event calls PropertyChanged, which passes
 * the box to RefreshValue; ProcessGetFormText, given that box as sender, writes the matching enum
 * value back to the Outline. EnableControls disables a box when the sheet's contents are protected
 * and the protection does not allow formatting along that axis. Any path that reads Outline or the
 * protection needs SetWorksheet to have been called first.
 */
using IOutline = SpreadsheetGear.Commands.IOutline;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SpreadsheetGear;
using SummaryColumn = SpreadsheetGear.SummaryColumn;
using SummaryRow = SpreadsheetGear.SummaryRow;

// :class:`OutlineOptionsPanel`_
// implements the "Outline" dialog.
internal partial class OutlineOptionsPanel : PanelBase
{
// The worksheet whose outline is edited.
private IWorksheet _worksheet;


// Constructor
public OutlineOptionsPanel() : this(null) {}


// Constructor
internal OutlineOptionsPanel(PanelOwner panel) : base(panel)
{
	this.InitializeComponent();
	this.BeginInit();
}


// :meth:`PanelBase.EnableControls` override.
internal override void EnableControls()
{
	base.EnableControls();
	// When the panel is disabled, _worksheet is not read, so only an enabled panel needs
	// SetWorksheet called first.
	if (this.Enabled)
	{
		// Each box stays editable on an unprotected sheet, or on a protected one that allows
		// formatting rows or columns respectively.
		_checkBoxSummaryRow.Enabled = !_worksheet.ProtectContents ||
			_worksheet.Protection.AllowFormattingRows;
		// For example, a protected sheet that allows formatting rows but not columns leaves the
		// row box enabled and the column box disabled.
		_checkBoxSummaryColumn.Enabled = !_worksheet.ProtectContents ||
			_worksheet.Protection.AllowFormattingColumns;
	}
}


// Show ``worksheet`` in OutlineOptionsPanel.
internal void SetWorksheet(IWorksheet worksheet)
{
	// The sheet is not checked for null. Outline and EnableControls dereference it, so storing
	// null here makes them throw.
	_worksheet = worksheet;
	this.InvokeShow();
}


// :meth:`PanelBase.OnShow`_
internal override void OnShow()
{
	// Checked means Below or Right; any other stored value shows as unchecked.
	_checkBoxSummaryRow.Checked = (this.Outline.SummaryRow == 
		SummaryRow.Below);
	// In Windows Forms, assigning Checked raises CheckedChanged whenever the value changes, so
	// showing a sheet can reach PropertyChanged for either box. For example, a sheet with
	// SummaryColumn.Left leaves the column box unchecked.
	_checkBoxSummaryColumn.Checked = (this.Outline.SummaryColumn == 
		SummaryColumn.Right);
}


// :meth:`PanelBase.ProcessGetFormText`_
internal override void ProcessGetFormText(object sender)
{
	// Unchecked writes Above or Left, the counterparts of the OnShow mapping.
	if (sender == _checkBoxSummaryRow)
		this.Outline.SummaryRow = _checkBoxSummaryRow.Checked ? 
			SummaryRow.Below : SummaryRow.Above;
	else if (sender == _checkBoxSummaryColumn)
		this.Outline.SummaryColumn = _checkBoxSummaryColumn.Checked ? 
			SummaryColumn.Right : SummaryColumn.Left;
}


internal override string HelpText
{
	get
	{
		return "Select outline options";
	}
}


/// <summary>
/// Both check boxes share this handler; ProcessGetFormText tells them apart by sender.
/// </summary>
private void PropertyChanged(object sender, EventArgs e)
{
	this.RefreshValue(sender);
}


// get the outline property
private IOutline Outline
{
	get
	{
		// The outline is read from _worksheet on every access rather than cached, so a later
		// SetWorksheet takes effect on the next read.
		return _worksheet.Outline;
	}
}


// :meth:`IDisposable.Dispose`_
protected override void Dispose(bool disposing)
{
	if (disposing && _components != null)
		_components.Dispose();
	base.Dispose(disposing);
}


#region [ Designer generated code ]

// Required designer variable.
private System.ComponentModel.IContainer _components;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelMain'
private TableLayoutPanel _tableLayoutPanelMain;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelOutline'
private TableLayoutPanel _tableLayoutPanelOutline;

// :model:`DialogCheckBox` 'checkBoxSummaryColumn'
private DialogCheckBox _checkBoxSummaryColumn;

// :model:`DialogCheckBox` 'checkBoxSummaryRow'
private DialogCheckBox _checkBoxSummaryRow;

// :model:`Line` 'lineLabelDirection'
private Line _lineLabelDirection;


// Initializes the component.
private void InitializeComponent()
{
	this._tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
	this._tableLayoutPanelOutline = new System.Windows.Forms.TableLayoutPanel();
	this._checkBoxSummaryColumn = new DialogCheckBox();
	this._checkBoxSummaryRow = new DialogCheckBox();
	this._lineLabelDirection = new Line();
	this._tableLayoutPanelMain.SuspendLayout();
	this._tableLayoutPanelOutline.SuspendLayout();
	this.SuspendLayout();
	// _tableLayoutPanelMain
	this._tableLayoutPanelMain.ColumnCount = 1;
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelOutline, 0, 1);
	this._tableLayoutPanelMain.Controls.Add(this._lineLabelDirection, 0, 0);
	this._tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
	this._tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
	this._tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
	this._tableLayoutPanelMain.Name = "tableLayoutPanelMain";
	this._tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
	this._tableLayoutPanelMain.RowCount = 2;
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.TabIndex = 0;
	// _tableLayoutPanelOutline
	this._tableLayoutPanelOutline.AutoSize = true;
	this._tableLayoutPanelOutline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	this._tableLayoutPanelOutline.ColumnCount = 1;
	this._tableLayoutPanelOutline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	this._tableLayoutPanelOutline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelOutline.Controls.Add(this._checkBoxSummaryRow, 0, 0);
	this._tableLayoutPanelOutline.Controls.Add(this._checkBoxSummaryColumn, 0, 1);
	this._tableLayoutPanelOutline.Location = new System.Drawing.Point(11, 29);
	this._tableLayoutPanelOutline.Name = "tableLayoutPanelOutline";
	this._tableLayoutPanelOutline.RowCount = 2;
	this._tableLayoutPanelOutline.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelOutline.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelOutline.Size = new System.Drawing.Size(252, 46);
	this._tableLayoutPanelOutline.TabIndex = 8;
	// _checkBoxSummaryColumn
	this._checkBoxSummaryColumn.AutoSize = true;
	this._checkBoxSummaryColumn.Location = new System.Drawing.Point(3, 26);
	this._checkBoxSummaryColumn.Name = "checkBoxSummaryColumn";
	this._checkBoxSummaryColumn.Size = new System.Drawing.Size(246, 17);
	this._checkBoxSummaryColumn.TabIndex = 1;
	this._checkBoxSummaryColumn.Text = "Summary columns to the &right of detail columns";
	this._checkBoxSummaryColumn.UseVisualStyleBackColor = true;
	this._checkBoxSummaryColumn.CheckedChanged += new System.EventHandler(this.PropertyChanged);
	// _checkBoxSummaryRow
	this._checkBoxSummaryRow.AutoSize = true;
	this._checkBoxSummaryRow.Location = new System.Drawing.Point(3, 3);
	this._checkBoxSummaryRow.Name = "checkBoxSummaryRow";
	this._checkBoxSummaryRow.Size = new System.Drawing.Size(178, 17);
	this._checkBoxSummaryRow.TabIndex = 0;
	this._checkBoxSummaryRow.Text = "Summary rows &below detail rows";
	this._checkBoxSummaryRow.UseVisualStyleBackColor = true;
	this._checkBoxSummaryRow.CheckedChanged += new System.EventHandler(this.PropertyChanged);
	// _lineLabelDirection
	this._lineLabelDirection.Dock = System.Windows.Forms.DockStyle.Top;
	this._lineLabelDirection.Location = new System.Drawing.Point(11, 8);
	this._lineLabelDirection.Name = "lineLabelDirection";
	this._lineLabelDirection.Size = new System.Drawing.Size(458, 15);
	this._lineLabelDirection.TabIndex = 7;
	this._lineLabelDirection.TabStop = false;
	this._lineLabelDirection.Text = "Direction";
	// OutlineOptionsPanel
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.Controls.Add(this._tableLayoutPanelMain);
	this.Name = "PanelOutline";
	this.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.ResumeLayout(false);
	this._tableLayoutPanelMain.PerformLayout();
	this._tableLayoutPanelOutline.ResumeLayout(false);
	this._tableLayoutPanelOutline.PerformLayout();
	this.ResumeLayout(false);
}


#endregion


}; // End class OutlineOptionsPanel
