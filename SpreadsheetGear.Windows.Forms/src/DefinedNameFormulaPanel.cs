/*
 * Shows and edits the RefersTo formula of one IName in a panel with a single label and text box.
 * SetDefinedName stores the name and requests a show. OnShow copies the formula into the text box,
 * and ProcessGetFormText or ProcessInputEvent write edited text back to the name. A name must be
 * set before these members or HelpText run, since they dereference _name.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SpreadsheetGear;

// :class:`DefinedNameFormulaPanel`_
// implements a panel that edits the formula of a defined name.
internal partial class DefinedNameFormulaPanel : PanelBase
{
// The defined name being edited.
private IName _name;

// Binding of the "Refers to" text box.
private ControlBinding _tbRefersTo;


// Constructor
public DefinedNameFormulaPanel() : this(null) {}


// Constructor
internal DefinedNameFormulaPanel(PanelOwner panel) : base(panel)
{
	this.InitializeComponent();
	this.BeginInit();
	_tbRefersTo = 
		this.CreateBinding(_textBoxRefersTo, true);
}


// Show ``name`` in the panel.
internal void SetDefinedName(IName name)
{
	// The name is stored before the show request so that anything the request triggers reads the
	// new name.
	_name = name;
	this.InvokeShow();
}


internal override string HelpText
{
	get
	{
		return string.Format(
			"Set defined name options, or right click {0} for available " +
			"actions", _name.Name);
	}
}


// :meth:`PanelBase.OnShow`_
internal override void OnShow()
{
	_textBoxRefersTo.Text = _name.RefersTo;
	// Called after the text box is filled, so the binding's original text is the loaded formula.
	_tbRefersTo.SetOriginalText();
}


// :meth:`PanelBase.ProcessGetFormText`_
internal override void ProcessGetFormText(object sender)
{
	// Other senders are ignored, and unlike ProcessInputEvent the text is written even when
	// unchanged.
	if (sender == _textBoxRefersTo)
		_name.RefersTo = _textBoxRefersTo.Text;
}


// :meth:`PanelBase.ProcessInputEvent`_
internal override bool ProcessInputEvent(object sender)
{
	bool ret = true;
	
	try
	{
		// If sender is not a TextBox, control is null and reading Text throws, so the catch
		// returns false.
		Control control = sender as TextBox;
		string text = control.Text;
		// Equal text leaves RefersTo untouched, so an unedited box causes no reassignment.
		if (control == _textBoxRefersTo && !string.Equals(_name.RefersTo, text))
			_name.RefersTo = text;
	}
	catch (Exception)
	{
		// Any exception, including one from assigning RefersTo, is reported as false instead of
		// propagating.
		ret = false;
	}
	return ret;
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

// :model:`Line` 'lineLabelFormula'
private Line _lineLabelFormula;

// :model:`System.TableLayoutPanel` 'tableLayoutPanelFormula'
private TableLayoutPanel _tableLayoutPanelFormula;

// :model:`System.Label` 'labelRefersTo'
private Label _labelRefersTo;

// :model:`System.TextBox` 'textBoxRefersTo'
private TextBox _textBoxRefersTo;


// Initializes the component.
private void InitializeComponent()
{
	this._tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
	this._lineLabelFormula = new Line();
	this._tableLayoutPanelFormula = new System.Windows.Forms.TableLayoutPanel();
	this._labelRefersTo = new System.Windows.Forms.Label();
	this._textBoxRefersTo = new System.Windows.Forms.TextBox();
	this._tableLayoutPanelMain.SuspendLayout();
	this._tableLayoutPanelFormula.SuspendLayout();
	this.SuspendLayout();
	// _tableLayoutPanelMain
	this._tableLayoutPanelMain.ColumnCount = 1;
	this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelMain.Controls.Add(this._lineLabelFormula, 0, 0);
	this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelFormula, 0, 1);
	this._tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
	this._tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
	this._tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
	this._tableLayoutPanelMain.Name = "tableLayoutPanelMain";
	this._tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
	this._tableLayoutPanelMain.RowCount = 2;
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.TabIndex = 0;
	// _lineLabelFormula
	this._lineLabelFormula.Dock = System.Windows.Forms.DockStyle.Top;
	this._lineLabelFormula.Location = new System.Drawing.Point(11, 8);
	this._lineLabelFormula.Name = "lineLabelFormula";
	this._lineLabelFormula.Size = new System.Drawing.Size(458, 15);
	this._lineLabelFormula.TabIndex = 0;
	this._lineLabelFormula.TabStop = false;
	this._lineLabelFormula.Text = "Defined name formula";
	// _tableLayoutPanelFormula
	this._tableLayoutPanelFormula.ColumnCount = 2;
	this._tableLayoutPanelFormula.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
	this._tableLayoutPanelFormula.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelFormula.Controls.Add(this._labelRefersTo, 0, 0);
	this._tableLayoutPanelFormula.Controls.Add(this._textBoxRefersTo, 1, 0);
	this._tableLayoutPanelFormula.Dock = System.Windows.Forms.DockStyle.Fill;
	this._tableLayoutPanelFormula.Location = new System.Drawing.Point(11, 29);
	this._tableLayoutPanelFormula.Name = "tableLayoutPanelFormula";
	this._tableLayoutPanelFormula.RowCount = 2;
	this._tableLayoutPanelFormula.RowStyles.Add(new System.Windows.Forms.RowStyle());
	this._tableLayoutPanelFormula.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
	this._tableLayoutPanelFormula.Size = new System.Drawing.Size(458, 440);
	this._tableLayoutPanelFormula.TabIndex = 1;
	// _labelRefersTo
	this._labelRefersTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
	this._labelRefersTo.AutoSize = true;
	this._labelRefersTo.Location = new System.Drawing.Point(3, 6);
	this._labelRefersTo.Name = "labelRefersTo";
	this._labelRefersTo.Size = new System.Drawing.Size(53, 13);
	this._labelRefersTo.TabIndex = 0;
	this._labelRefersTo.Text = "&Refers to:";
	// _textBoxRefersTo
	this._textBoxRefersTo.Dock = System.Windows.Forms.DockStyle.Fill;
	this._textBoxRefersTo.Location = new System.Drawing.Point(62, 3);
	this._textBoxRefersTo.Name = "textBoxRefersTo";
	this._textBoxRefersTo.Size = new System.Drawing.Size(393, 20);
	this._textBoxRefersTo.TabIndex = 1;
	// DefinedNameFormulaPanel
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.Controls.Add(this._tableLayoutPanelMain);
	this.Name = "PanelName";
	this.Size = new System.Drawing.Size(480, 480);
	this._tableLayoutPanelMain.ResumeLayout(false);
	this._tableLayoutPanelFormula.ResumeLayout(false);
	this._tableLayoutPanelFormula.PerformLayout();
	this.ResumeLayout(false);
}


#endregion


}; // End class DefinedNameFormulaPanel
