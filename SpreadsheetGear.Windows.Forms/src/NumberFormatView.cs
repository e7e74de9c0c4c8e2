/*
 * Number format panel with a category list and a format list side by side, a format text box under
 * the format list, and a "linked to source" check box under the categories. The format column and
 * the middle row take 100 percent, so the format list grows with the panel while the auto-sized
 * category column keeps its width. The constructor hands all these controls to a single
 * EnumFilterGroup, which handles the lists and the text. ApplyState only sets the check box's
 * visibility and then passes the NumberFormatSource on to that helper, so the panel must be
 * constructed before ApplyState is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

// :class:`NumberFormatView`_
// implements the number format panel.
internal partial class NumberFormatView : PanelBase
{
// Handles the category and format lists.
private EnumFilterGroup _cathelper;


// Constructor
public NumberFormatView() : this(null) {}


// Constructor
internal NumberFormatView(PanelOwner panel) : base(panel)
{
	this.InitializeComponent();
	this.BeginInit();
	// Created after InitializeComponent because it receives the list boxes, text box and check box
	// built there.
	_cathelper = new EnumFilterGroup(
		this.GetContext(), this, 
		this.GetErrorProvider(), 
		_listBoxCategory, 
		_listBoxFormat, _textBoxFormat, 
		_checkBoxLinkedToSource);
}


// Show ``numberFormat`` in the panel.
internal void ApplyState(NumberFormatSource numberFormat)
{
	// Visibility follows numberFormat.LinkToSource; when that is false the check box is hidden,
	// not just unchecked.
	_checkBoxLinkedToSource.Visible = numberFormat.LinkToSource;
	// There is no OnShow or ProcessGetFormText override here; format state goes only through
	// _cathelper.
	_cathelper.SetFormatState(numberFormat);
}


/// <summary>
/// The prompt is a fixed string and does not change with the chosen category or format.
/// </summary>
internal override string HelpText
{
	get
	{
		return "Select or enter a number format";
	}
}


// :meth:`IDisposable.Dispose`_
protected override void Dispose(bool disposing)
{
	// InitializeComponent never assigns _components, so this check skips it. base.Dispose runs in
	// both the disposing and finalizing cases.
	if (disposing && _components != null)
		_components.Dispose();
	base.Dispose(disposing);
}


#region [ Designer generated code ]

// Required designer variable.
private System.ComponentModel.IContainer _components;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelMain'
private TableLayoutPanel _tableLayoutPanelMain;

// :model:`System.Label` 'labelCategory'
private Label _labelCategory;

// :model:`System.Label` 'labelFormat'
private Label _labelFormat;

// :model:`System.ListBox` 'listBoxFormat'
private ListBox _listBoxFormat;

// :model:`System.TextBox` 'textBoxFormat'
private TextBox _textBoxFormat;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelLeft'
private TableLayoutPanel _tableLayoutPanelLeft;

// :model:`System.ListBox` 'listBoxCategory'
private ListBox _listBoxCategory;

// :model:`DialogCheckBox` 'checkBoxLinkedToSource'
private DialogCheckBox _checkBoxLinkedToSource;


// Initializes the component.
private void InitializeComponent()
{
	this._tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
	this._labelCategory = new System.Windows.Forms.Label();
	this._labelFormat = new System.Windows.Forms.Label();
	this._listBoxFormat = new System.Windows.Forms.ListBox();
	this._textBoxFormat = new System.Windows.Forms.TextBox();
	this._tableLayoutPanelLeft = new System.Windows.Forms.TableLayoutPanel();
	this._listBoxCategory = new System.Windows.Forms.ListBox();
	this._checkBoxLinkedToSource = new DialogCheckBox();
	this._tableLayoutPanelMain.SuspendLayout();
	this._tableLayoutPanelLeft.SuspendLayout();
	this.SuspendLayout();
	// _tableLayoutPanelMain
	this._tableLayoutPanelMain.ColumnCount = 3;
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelMain.Controls.Add(this._labelCategory, 0, 0);
	this._tableLayoutPanelMain.Controls.Add(this._labelFormat, 2, 0);
	this._tableLayoutPanelMain.Controls.Add(this._listBoxFormat, 2, 1);
	this._tableLayoutPanelMain.Controls.Add(this._textBoxFormat, 2, 2);
	this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelLeft, 0, 1);
	this._tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
	this._tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
	this._tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
	this._tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
	this._tableLayoutPanelMain.Name = "tableLayoutPanelMain";
	this._tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
	this._tableLayoutPanelMain.RowCount = 3;
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.TabIndex = 0;
	// _labelCategory
	this._labelCategory.AutoSize = true;
	this._labelCategory.Location = new System.Drawing.Point(11, 8);
	this._labelCategory.Name = "labelCategory";
	this._labelCategory.Size = new System.Drawing.Size(52, 13);
	this._labelCategory.TabIndex = 0;
	this._labelCategory.Text = "C&ategory:";
	// _labelFormat
	this._labelFormat.AutoSize = true;
	this._labelFormat.Location = new System.Drawing.Point(130, 8);
	this._labelFormat.Name = "labelFormat";
	this._labelFormat.Size = new System.Drawing.Size(42, 13);
	this._labelFormat.TabIndex = 2;
	this._labelFormat.Text = "&Format:";
	// _listBoxFormat
	this._listBoxFormat.Dock = System.Windows.Forms.DockStyle.Fill;
	this._listBoxFormat.FormattingEnabled = true;
	this._listBoxFormat.IntegralHeight = false;
	this._listBoxFormat.Location = new System.Drawing.Point(130, 24);
	this._listBoxFormat.Name = "listBoxFormat";
	this._listBoxFormat.ScrollAlwaysVisible = true;
	this._listBoxFormat.Size = new System.Drawing.Size(339, 419);
	this._listBoxFormat.TabIndex = 3;
	// _textBoxFormat
	this._textBoxFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
	this._textBoxFormat.Location = new System.Drawing.Point(130, 449);
	this._textBoxFormat.Name = "textBoxFormat";
	this._textBoxFormat.Size = new System.Drawing.Size(339, 20);
	this._textBoxFormat.TabIndex = 4;
	// _tableLayoutPanelLeft
	this._tableLayoutPanelLeft.AutoSize = true;
	this._tableLayoutPanelLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	this._tableLayoutPanelLeft.ColumnCount = 1;
	this._tableLayoutPanelLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	this._tableLayoutPanelLeft.Controls.Add(this._listBoxCategory, 0, 0);
	this._tableLayoutPanelLeft.Controls.Add(this._checkBoxLinkedToSource, 0, 2);
	this._tableLayoutPanelLeft.Location = new System.Drawing.Point(8, 21);
	this._tableLayoutPanelLeft.Margin = new System.Windows.Forms.Padding(0);
	this._tableLayoutPanelLeft.Name = "tableLayoutPanelLeft";
	this._tableLayoutPanelLeft.RowCount = 3;
	this._tableLayoutPanelLeft.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
	this._tableLayoutPanelLeft.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelLeft.Size = new System.Drawing.Size(114, 171);
	this._tableLayoutPanelLeft.TabIndex = 1;
	// _listBoxCategory
	this._listBoxCategory.FormattingEnabled = true;
	this._listBoxCategory.Location = new System.Drawing.Point(3, 3);
	this._listBoxCategory.Name = "listBoxCategory";
	this._listBoxCategory.Size = new System.Drawing.Size(108, 134);
	this._listBoxCategory.TabIndex = 0;
	// _checkBoxLinkedToSource
	this._checkBoxLinkedToSource.AutoSize = true;
	this._checkBoxLinkedToSource.Location = new System.Drawing.Point(3, 151);
	this._checkBoxLinkedToSource.Name = "checkBoxLinkedToSource";
	this._checkBoxLinkedToSource.Size = new System.Drawing.Size(105, 17);
	this._checkBoxLinkedToSource.TabIndex = 1;
	this._checkBoxLinkedToSource.Text = "&Linked to source";
	this._checkBoxLinkedToSource.UseVisualStyleBackColor = true;
	// NumberFormatView
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.Controls.Add(this._tableLayoutPanelMain);
	this.Name = "PanelNumberFormat";
	this.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.ResumeLayout(false);
	this._tableLayoutPanelMain.PerformLayout();
	this._tableLayoutPanelLeft.ResumeLayout(false);
	this._tableLayoutPanelLeft.PerformLayout();
	this.ResumeLayout(false);
}


#endregion


}; // End class NumberFormatView
