/*
 * Panel that shows a heading line and a fixed multi-line label of steps for adding a defined name.
 * SetDefinedNames stores the INames it is given and then calls InvokeShow. OnShow and
 * ProcessGetFormText have empty bodies, so nothing on the panel changes with the stored names.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SpreadsheetGear;

// :class:`DefinedNamesHelpPanel`_
// implements a panel that shows the "Defined Names" dialog.
internal partial class DefinedNamesHelpPanel : PanelBase
{
// The defined names shown.
private INames _names;


// Constructor
public DefinedNamesHelpPanel() : this(null) {}


// Constructor
internal DefinedNamesHelpPanel(PanelOwner panel) : base(panel)
{
	// Unlike the other panels, no binding or helper is created; the panel shows only the static
	// notes label.
	this.InitializeComponent();
	// BeginInit comes after InitializeComponent, the same order as in each panel constructor in
	// this document.
	this.BeginInit();
}


// Show ``names``.
internal void SetDefinedNames(INames names)
{
	_names = names;
	this.InvokeShow();
}


internal override string HelpText
{
	get
	{
		// This text needs no state, so it can be read before SetDefinedNames is called.
		return "Right click Defined Names for available actions";
	}
}


// :meth:`PanelBase.OnShow`_
internal override void OnShow()
{
}


// :meth:`PanelBase.ProcessGetFormText`_
internal override void ProcessGetFormText(object sender)
{
}


// :meth:`IDisposable.Dispose`_
protected override void Dispose(bool disposing)
{
	// InitializeComponent never assigns _components, so the null check keeps Dispose from
	// throwing. base.Dispose runs whether or not disposing is true.
	if (disposing && _components != null)
		_components.Dispose();
	base.Dispose(disposing);
}


#region [ Designer generated code ]

// Required designer variable.
private System.ComponentModel.IContainer _components;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelMain'
private TableLayoutPanel _tableLayoutPanelMain;

// :model:`System.Label` 'labelNotes'
private Label _labelNotes;

// :model:`Line` 'lineLabelDefinedNames'
private Line _lineLabelDefinedNames;


// Initializes the component.
private void InitializeComponent()
{
	this._tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
	this._labelNotes = new System.Windows.Forms.Label();
	this._lineLabelDefinedNames = new Line();
	this._tableLayoutPanelMain.SuspendLayout();
	this.SuspendLayout();
	// _tableLayoutPanelMain
	this._tableLayoutPanelMain.ColumnCount = 1;
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelMain.Controls.Add(this._labelNotes, 0, 1);
	this._tableLayoutPanelMain.Controls.Add(this._lineLabelDefinedNames, 0, 0);
	this._tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
	this._tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
	this._tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
	this._tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
	this._tableLayoutPanelMain.Name = "tableLayoutPanelMain";
	this._tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
	this._tableLayoutPanelMain.RowCount = 2;
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
	this._tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.TabIndex = 0;
	// _labelNotes
	this._labelNotes.AutoSize = true;
	this._labelNotes.Location = new System.Drawing.Point(11, 29);
	this._labelNotes.Margin = new System.Windows.Forms.Padding(3);
	this._labelNotes.Name = "labelNotes";
	this._labelNotes.Size = new System.Drawing.Size(353, 26);
	this._labelNotes.TabIndex = 1;
	this._labelNotes.Text = "To Add a Defined Name:\r\n\r\n  Right click on \"Defined Names\",\r\n\r\n  Choose \"New Defined" +
    " Name\".\r\n\r\n  Type the name of the new defined name.\r\n\r\n  Set the defined name form" +
    "ula.";
	// _lineLabelDefinedNames
	this._lineLabelDefinedNames.Dock = System.Windows.Forms.DockStyle.Top;
	this._lineLabelDefinedNames.Location = new System.Drawing.Point(11, 8);
	this._lineLabelDefinedNames.Name = "lineLabelDefinedNames";
	this._lineLabelDefinedNames.Size = new System.Drawing.Size(458, 15);
	this._lineLabelDefinedNames.TabIndex = 0;
	this._lineLabelDefinedNames.TabStop = false;
	this._lineLabelDefinedNames.Text = "Defined names";
	// DefinedNamesHelpPanel
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.Controls.Add(this._tableLayoutPanelMain);
	this.Name = "PanelNames";
	this.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.ResumeLayout(false);
	this._tableLayoutPanelMain.PerformLayout();
	this.ResumeLayout(false);
}


#endregion


}; // End class DefinedNamesHelpPanel
