/*
 * A Windows Forms panel that edits the sheet-level page setup of one IPrintable: print area and
 * title ranges, gridlines, black and white, headings, comment placement and page order, plus print
 * and preview buttons. Every PageSetup access goes through the printable field, which SetPrintable
 * replaces before reloading all controls. LoadValues copies settings into the controls, and
 * StoreValue and ValidateValue write them back. Both key off the control passed to them, so each
 * control must map to exactly one setting. The constructor builds the controls first, then calls
 * Init, then wraps the three range text boxes in bindings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;

internal partial class PanelPageSetupSheet : PanelBase
{
	/// <summary>
	/// Source of every PageSetup read and write. It stays null until SetPrintable is called, and
	/// HasPrintable tests it.
	/// </summary>
	private IPrintable printable;

	private ControlBinding spreadsheetTextBoxPrintArea;

	private ControlBinding spreadsheetTextBoxPrintRows;

	private ControlBinding spreadsheetTextBoxPrintColumns;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;

	private NoSelectionTextBox lineLabelPrintOptions;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrintOptions;

	private AutosizingCheckBox checkBoxGridlines;

	private AutosizingCheckBox checkBoxBlackWhite;

	private AutosizingCheckBox checkBoxHeaders;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrint;

	private System.Windows.Forms.Button buttonPrint;

	private System.Windows.Forms.Button buttonPrintPreview;

	private NoSelectionTextBox lineLabelPageOrder;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPageOrder;

	private AutosizingRadioButton radioButtonDownThenOver;

	private AutosizingRadioButton radioButtonOverThenDown;

	private NoSelectionTextBox lineLabelPrintArea;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrintArea;

	private System.Windows.Forms.TextBox textBoxPrintArea;

	private System.Windows.Forms.TextBox textBoxPrintTitleRows;

	private System.Windows.Forms.TextBox textBoxPrintTitleColumns;

	private System.Windows.Forms.Label labelPrintArea;

	private System.Windows.Forms.Label labelPrintTitleRows;

	private System.Windows.Forms.Label labelPrintTitleColumns;

	private System.Windows.Forms.Label labelComments;

	private System.Windows.Forms.ComboBox comboBoxComments;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelComments;

	/// <summary>
	/// Chains to the internal constructor with no owning PanelPageSetup.
	/// </summary>
	public PanelPageSetupSheet()
		: this(null)
	{
	}

	internal PanelPageSetupSheet(PanelPageSetup A_0)
		: base(A_0)
	{
		// Creates every control field and hooks its events. Init and the CreateBinding calls below
		// run after it, so those fields are already set.
		InitializeComponent();
		Init();
		// Bindings are created after Init so they wrap controls that already exist and are set up.
		spreadsheetTextBoxPrintArea = CreateBinding(textBoxPrintArea, true);
		spreadsheetTextBoxPrintRows = CreateBinding(textBoxPrintTitleRows, true);
		spreadsheetTextBoxPrintColumns = CreateBinding(textBoxPrintTitleColumns, true);
	}

	internal override void UpdateEnabled()
	{
		// The base runs first, so this line can only narrow its result, never re-enable a panel
		// the base turned off.
		base.UpdateEnabled();
		// The panel stays disabled while no printable is set, since PageSetup reads through it.
		base.Enabled &= HasPrintable;
	}

	internal void SetPrintable(IPrintable A_0)
	{
		printable = A_0;
		// Reloads every control from the new printable's page setup.
		base.RefreshControls();
	}

	internal override void LoadValues()
	{
		textBoxPrintArea.Text = PageSetup.PrintArea;
		textBoxPrintTitleRows.Text = PageSetup.PrintTitleRows;
		textBoxPrintTitleColumns.Text = PageSetup.PrintTitleColumns;
		checkBoxGridlines.Checked = PageSetup.PrintGridlines;
		checkBoxBlackWhite.Checked = PageSetup.BlackAndWhite;
		checkBoxHeaders.Checked = PageSetup.PrintHeadings;
		// A comment location not listed here leaves the previous selection in place.
		switch (PageSetup.PrintComments)
		{
		case PrintLocation.NoComments:
			comboBoxComments.SelectedIndex = 0;
			break;
		case PrintLocation.SheetEnd:
			comboBoxComments.SelectedIndex = 1;
			break;
		case PrintLocation.InPlace:
			comboBoxComments.SelectedIndex = 2;
			break;
		}
		// An Order value other than these two leaves both radio buttons as they were.
		switch (PageSetup.Order)
		{
		case Order.DownThenOver:
			radioButtonDownThenOver.Checked = true;
			break;
		case Order.OverThenDown:
			radioButtonOverThenDown.Checked = true;
			break;
		}
		// The bindings refresh their own display only after the raw range text has been written to
		// the boxes above.
		spreadsheetTextBoxPrintArea.SetText();
		spreadsheetTextBoxPrintRows.SetText();
		spreadsheetTextBoxPrintColumns.SetText();
	}

	internal override void StoreValue(object A_0)
	{
		// Each branch writes only the one setting whose control raised the change, so other
		// settings stay as loaded.
		if (A_0 == textBoxPrintArea)
		{
			PageSetup.PrintArea = textBoxPrintArea.Text;
			return;
		}
		if (A_0 == textBoxPrintTitleRows)
		{
			PageSetup.PrintTitleRows = textBoxPrintTitleRows.Text;
			return;
		}
		if (A_0 == textBoxPrintTitleColumns)
		{
			PageSetup.PrintTitleColumns = textBoxPrintTitleColumns.Text;
			return;
		}
		if (A_0 == checkBoxGridlines)
		{
			PageSetup.PrintGridlines = checkBoxGridlines.Checked;
			return;
		}
		if (A_0 == checkBoxBlackWhite)
		{
			PageSetup.BlackAndWhite = checkBoxBlackWhite.Checked;
			return;
		}
		if (A_0 == checkBoxHeaders)
		{
			PageSetup.PrintHeadings = checkBoxHeaders.Checked;
			return;
		}
		if (A_0 == comboBoxComments)
		{
			// The three item positions here must match the order of the Items list built in
			// InitializeComponent; LoadValues uses the same index mapping, so reordering the list
			// means changing both switches.
			switch (comboBoxComments.SelectedIndex)
			{
			// A SelectedIndex of -1, meaning nothing is selected, matches no case, so
			// PrintComments keeps its value.
			case 0:
				PageSetup.PrintComments = PrintLocation.NoComments;
				break;
			case 1:
				PageSetup.PrintComments = PrintLocation.SheetEnd;
				break;
			case 2:
				PageSetup.PrintComments = PrintLocation.InPlace;
				break;
			}
		}
		else if (A_0 == radioButtonDownThenOver || A_0 == radioButtonOverThenDown)
		{
			// Both radio buttons share this branch, and the value comes from whichever one is
			// checked, not from the sender. When the user switches, the handler fires for the
			// button losing its check and for the one gaining it, and each call stores the same
			// checked state.
			if (radioButtonDownThenOver.Checked)
			{
				PageSetup.Order = Order.DownThenOver;
			}
			else if (radioButtonOverThenDown.Checked)
			{
				PageSetup.Order = Order.OverThenDown;
			}
		}
	}

	internal override bool ValidateValue(object A_0)
	{
		// A TextBox other than the three range boxes matches no branch and is reported valid.
		bool result = true;
		try
		{
			// A non-TextBox sender makes textBox null and Text throws; the catch then reports the
			// value as invalid.
			TextBox textBox = A_0 as TextBox;
			string text = textBox.Text;
			if (textBox == textBoxPrintArea)
			{
				// Writing only when the text differs avoids pushing an unchanged value back
				// through the setter, which can throw on text it does not parse as a range.
				if (!string.Equals(PageSetup.PrintArea, text))
				{
					PageSetup.PrintArea = text;
				}
			}
			else if (textBox == textBoxPrintTitleRows)
			{
				if (!string.Equals(PageSetup.PrintTitleRows, text))
				{
					PageSetup.PrintTitleRows = text;
				}
			}
			else if (textBox == textBoxPrintTitleColumns && !string.Equals(PageSetup.PrintTitleColumns, text))
			{
				PageSetup.PrintTitleColumns = text;
			}
		}
		catch (Exception)
		{
			result = false;
		}
		// True whenever no setter threw, which includes text equal to the current value.
		return result;
	}

	internal override string Description
	{
		get
		{
			// Fixed text returned for this panel, the same for every printable.
			return "Select or enter page setup options";
		}
	}

	private bool HasPrintable
	{
		get
		{
			return printable != null;
		}
	}

	private IPageSetup PageSetup
	{
		get
		{
			// Evaluated on each access, so it follows the printable most recently passed to
			// SetPrintable.
			return ExtensionMethods.GetPageSetup(printable);
		}
	}

	private void buttonPrintPreview_Click(object sender, EventArgs e)
	{
		// Preview is the second argument; the print button passes the reverse pair.
		PrintItem(printable, true, false);
	}

	private void buttonPrint_Click(object sender, EventArgs e)
	{
		PrintItem(printable, false, true);
	}

	private void comboBoxComments_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Passes the combo box itself along, matching the comboBoxComments check in StoreValue.
		RefreshValue(sender);
	}

	private void checkBox_CheckedChanged(object sender, EventArgs e)
	{
		// Shared by all three check boxes and both radio buttons; the sender tells them apart.
		RefreshValue(sender);
	}

	protected override void Dispose(bool disposing)
	{
		// InitializeComponent never assigns components, so this check stops a null dereference.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Lays out a three-column main table: a stretching column, a 5-pixel gap, and the print
	/// buttons, which span all ten rows. Sections sit in rows 0–1, 3–4, 6 and 8–9, and rows 2, 5
	/// and 7 are fixed spacers. The comment items are added as None, At end of worksheet, As
	/// displayed on worksheet, giving the indexes 0, 1 and 2 that LoadValues and StoreValue rely
	/// on.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.lineLabelPrintArea = new NoSelectionTextBox();
		this.tableLayoutPanelPrintArea = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxPrintArea = new System.Windows.Forms.TextBox();
		this.textBoxPrintTitleRows = new System.Windows.Forms.TextBox();
		this.textBoxPrintTitleColumns = new System.Windows.Forms.TextBox();
		this.labelPrintArea = new System.Windows.Forms.Label();
		this.labelPrintTitleRows = new System.Windows.Forms.Label();
		this.lineLabelPrintOptions = new NoSelectionTextBox();
		this.tableLayoutPanelPrintOptions = new System.Windows.Forms.TableLayoutPanel();
		this.checkBoxGridlines = new AutosizingCheckBox();
		this.checkBoxBlackWhite = new AutosizingCheckBox();
		this.checkBoxHeaders = new AutosizingCheckBox();
		this.tableLayoutPanelPrint = new System.Windows.Forms.TableLayoutPanel();
		this.buttonPrint = new System.Windows.Forms.Button();
		this.buttonPrintPreview = new System.Windows.Forms.Button();
		this.lineLabelPageOrder = new NoSelectionTextBox();
		this.tableLayoutPanelPageOrder = new System.Windows.Forms.TableLayoutPanel();
		this.radioButtonDownThenOver = new AutosizingRadioButton();
		this.radioButtonOverThenDown = new AutosizingRadioButton();
		this.labelPrintTitleColumns = new System.Windows.Forms.Label();
		this.labelComments = new System.Windows.Forms.Label();
		this.tableLayoutPanelComments = new System.Windows.Forms.TableLayoutPanel();
		this.comboBoxComments = new System.Windows.Forms.ComboBox();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelPrintOptions.SuspendLayout();
		this.tableLayoutPanelPrint.SuspendLayout();
		this.tableLayoutPanelPageOrder.SuspendLayout();
		this.tableLayoutPanelPrintArea.SuspendLayout();
		this.tableLayoutPanelComments.SuspendLayout();
		base.SuspendLayout();
		this.tableLayoutPanelMain.ColumnCount = 3;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelPrintOptions, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrintOptions, 0, 4);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrint, 2, 0);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelPageOrder, 0, 8);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPageOrder, 0, 9);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelPrintArea, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrintArea, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelComments, 0, 6);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 10;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6f));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		this.lineLabelPrintArea.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelPrintArea.Location = new System.Drawing.Point(11, 8);
		this.lineLabelPrintArea.Name = "lineLabelPrintArea";
		this.lineLabelPrintArea.Size = new System.Drawing.Size(361, 15);
		this.lineLabelPrintArea.TabIndex = 0;
		this.lineLabelPrintArea.TabStop = false;
		this.lineLabelPrintArea.Text = "Print area and titles";
		this.tableLayoutPanelPrintArea.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.tableLayoutPanelPrintArea.AutoSize = true;
		this.tableLayoutPanelPrintArea.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrintArea.ColumnCount = 3;
		this.tableLayoutPanelPrintArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrintArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		this.tableLayoutPanelPrintArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15f));
		this.tableLayoutPanelPrintArea.Controls.Add(this.textBoxPrintArea, 1, 0);
		this.tableLayoutPanelPrintArea.Controls.Add(this.textBoxPrintTitleRows, 1, 1);
		this.tableLayoutPanelPrintArea.Controls.Add(this.textBoxPrintTitleColumns, 1, 2);
		this.tableLayoutPanelPrintArea.Controls.Add(this.labelPrintArea, 0, 0);
		this.tableLayoutPanelPrintArea.Controls.Add(this.labelPrintTitleRows, 0, 1);
		this.tableLayoutPanelPrintArea.Controls.Add(this.labelPrintTitleColumns, 0, 2);
		this.tableLayoutPanelPrintArea.Location = new System.Drawing.Point(11, 29);
		this.tableLayoutPanelPrintArea.Name = "tableLayoutPanelPrintArea";
		this.tableLayoutPanelPrintArea.RowCount = 3;
		this.tableLayoutPanelPrintArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintArea.Size = new System.Drawing.Size(361, 78);
		this.tableLayoutPanelPrintArea.TabIndex = 1;
		this.textBoxPrintArea.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxPrintArea.Location = new System.Drawing.Point(101, 3);
		this.textBoxPrintArea.Name = "textBoxPrintArea";
		this.textBoxPrintArea.Size = new System.Drawing.Size(242, 20);
		this.textBoxPrintArea.TabIndex = 1;
		this.textBoxPrintTitleRows.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxPrintTitleRows.Location = new System.Drawing.Point(101, 29);
		this.textBoxPrintTitleRows.Name = "textBoxPrintTitleRows";
		this.textBoxPrintTitleRows.Size = new System.Drawing.Size(242, 20);
		this.textBoxPrintTitleRows.TabIndex = 3;
		this.textBoxPrintTitleColumns.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxPrintTitleColumns.Location = new System.Drawing.Point(101, 55);
		this.textBoxPrintTitleColumns.Name = "textBoxPrintTitleColumns";
		this.textBoxPrintTitleColumns.Size = new System.Drawing.Size(242, 20);
		this.textBoxPrintTitleColumns.TabIndex = 5;
		this.labelPrintArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelPrintArea.AutoSize = true;
		this.labelPrintArea.Location = new System.Drawing.Point(3, 6);
		this.labelPrintArea.Name = "labelPrintArea";
		this.labelPrintArea.Size = new System.Drawing.Size(55, 13);
		this.labelPrintArea.TabIndex = 0;
		this.labelPrintArea.Text = "Print &area:";
		this.labelPrintTitleRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelPrintTitleRows.AutoSize = true;
		this.labelPrintTitleRows.Location = new System.Drawing.Point(3, 32);
		this.labelPrintTitleRows.Name = "labelPrintTitleRows";
		this.labelPrintTitleRows.Size = new System.Drawing.Size(75, 13);
		this.labelPrintTitleRows.TabIndex = 2;
		this.labelPrintTitleRows.Text = "Print title &rows:";
		this.lineLabelPrintOptions.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelPrintOptions.Location = new System.Drawing.Point(11, 123);
		this.lineLabelPrintOptions.Name = "lineLabelPrintOptions";
		this.lineLabelPrintOptions.Size = new System.Drawing.Size(361, 15);
		this.lineLabelPrintOptions.TabIndex = 2;
		this.lineLabelPrintOptions.TabStop = false;
		this.lineLabelPrintOptions.Text = "Print options";
		this.tableLayoutPanelPrintOptions.AutoSize = true;
		this.tableLayoutPanelPrintOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrintOptions.ColumnCount = 2;
		this.tableLayoutPanelPrintOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrintOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrintOptions.Controls.Add(this.checkBoxGridlines, 0, 0);
		this.tableLayoutPanelPrintOptions.Controls.Add(this.checkBoxBlackWhite, 0, 1);
		this.tableLayoutPanelPrintOptions.Controls.Add(this.checkBoxHeaders, 1, 1);
		this.tableLayoutPanelPrintOptions.Location = new System.Drawing.Point(11, 144);
		this.tableLayoutPanelPrintOptions.Name = "tableLayoutPanelPrintOptions";
		this.tableLayoutPanelPrintOptions.RowCount = 2;
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		this.tableLayoutPanelPrintOptions.Size = new System.Drawing.Size(261, 46);
		this.tableLayoutPanelPrintOptions.TabIndex = 3;
		this.checkBoxGridlines.AutoSize = true;
		this.checkBoxGridlines.Location = new System.Drawing.Point(3, 3);
		this.checkBoxGridlines.Name = "checkBoxGridlines";
		this.checkBoxGridlines.Size = new System.Drawing.Size(66, 17);
		this.checkBoxGridlines.TabIndex = 0;
		this.checkBoxGridlines.Text = "&Gridlines";
		this.checkBoxGridlines.UseVisualStyleBackColor = true;
		this.checkBoxGridlines.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		this.checkBoxBlackWhite.AutoSize = true;
		this.checkBoxBlackWhite.Location = new System.Drawing.Point(3, 26);
		this.checkBoxBlackWhite.Name = "checkBoxBlackWhite";
		this.checkBoxBlackWhite.Size = new System.Drawing.Size(102, 17);
		this.checkBoxBlackWhite.TabIndex = 1;
		this.checkBoxBlackWhite.Text = "&Black and white";
		this.checkBoxBlackWhite.UseVisualStyleBackColor = true;
		this.checkBoxBlackWhite.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		this.checkBoxHeaders.AutoSize = true;
		this.checkBoxHeaders.Location = new System.Drawing.Point(111, 26);
		this.checkBoxHeaders.Name = "checkBoxHeaders";
		this.checkBoxHeaders.Size = new System.Drawing.Size(147, 17);
		this.checkBoxHeaders.TabIndex = 2;
		this.checkBoxHeaders.Text = "Row and column &headers";
		this.checkBoxHeaders.UseVisualStyleBackColor = true;
		this.checkBoxHeaders.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		this.tableLayoutPanelPrint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.tableLayoutPanelPrint.AutoSize = true;
		this.tableLayoutPanelPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrint.ColumnCount = 1;
		this.tableLayoutPanelPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrint, 0, 0);
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrintPreview, 0, 2);
		this.tableLayoutPanelPrint.Location = new System.Drawing.Point(383, 8);
		this.tableLayoutPanelPrint.Name = "tableLayoutPanelPrint";
		this.tableLayoutPanelPrint.RowCount = 3;
		this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelPrint, 10);
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.Size = new System.Drawing.Size(86, 63);
		this.tableLayoutPanelPrint.TabIndex = 7;
		this.buttonPrint.AutoSize = true;
		this.buttonPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrint.Location = new System.Drawing.Point(3, 3);
		this.buttonPrint.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrint.Name = "buttonPrint";
		this.buttonPrint.Size = new System.Drawing.Size(80, 23);
		this.buttonPrint.TabIndex = 0;
		this.buttonPrint.Text = "&Print...";
		this.buttonPrint.UseVisualStyleBackColor = true;
		this.buttonPrint.Click += new System.EventHandler(buttonPrint_Click);
		this.buttonPrintPreview.AutoSize = true;
		this.buttonPrintPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrintPreview.Location = new System.Drawing.Point(3, 37);
		this.buttonPrintPreview.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrintPreview.Name = "buttonPrintPreview";
		this.buttonPrintPreview.Size = new System.Drawing.Size(80, 23);
		this.buttonPrintPreview.TabIndex = 1;
		this.buttonPrintPreview.Text = "Print Previe&w";
		this.buttonPrintPreview.UseVisualStyleBackColor = true;
		this.buttonPrintPreview.Click += new System.EventHandler(buttonPrintPreview_Click);
		this.lineLabelPageOrder.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelPageOrder.Location = new System.Drawing.Point(11, 245);
		this.lineLabelPageOrder.Name = "lineLabelPageOrder";
		this.lineLabelPageOrder.Size = new System.Drawing.Size(361, 15);
		this.lineLabelPageOrder.TabIndex = 5;
		this.lineLabelPageOrder.TabStop = false;
		this.lineLabelPageOrder.Text = "Page order";
		this.tableLayoutPanelPageOrder.AutoSize = true;
		this.tableLayoutPanelPageOrder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPageOrder.ColumnCount = 2;
		this.tableLayoutPanelPageOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPageOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPageOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		this.tableLayoutPanelPageOrder.Controls.Add(this.radioButtonDownThenOver, 0, 0);
		this.tableLayoutPanelPageOrder.Controls.Add(this.radioButtonOverThenDown, 1, 0);
		this.tableLayoutPanelPageOrder.Location = new System.Drawing.Point(11, 266);
		this.tableLayoutPanelPageOrder.Name = "tableLayoutPanelPageOrder";
		this.tableLayoutPanelPageOrder.RowCount = 1;
		this.tableLayoutPanelPageOrder.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPageOrder.Size = new System.Drawing.Size(214, 23);
		this.tableLayoutPanelPageOrder.TabIndex = 6;
		this.radioButtonDownThenOver.AutoSize = true;
		this.radioButtonDownThenOver.Location = new System.Drawing.Point(3, 3);
		this.radioButtonDownThenOver.Name = "radioButtonDownThenOver";
		this.radioButtonDownThenOver.Size = new System.Drawing.Size(101, 17);
		this.radioButtonDownThenOver.TabIndex = 0;
		this.radioButtonDownThenOver.TabStop = true;
		this.radioButtonDownThenOver.Text = "&Down then over";
		this.radioButtonDownThenOver.UseVisualStyleBackColor = true;
		this.radioButtonDownThenOver.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		this.radioButtonOverThenDown.AutoSize = true;
		this.radioButtonOverThenDown.Location = new System.Drawing.Point(110, 3);
		this.radioButtonOverThenDown.Name = "radioButtonOverThenDown";
		this.radioButtonOverThenDown.Size = new System.Drawing.Size(101, 17);
		this.radioButtonOverThenDown.TabIndex = 1;
		this.radioButtonOverThenDown.TabStop = true;
		this.radioButtonOverThenDown.Text = "O&ver then down";
		this.radioButtonOverThenDown.UseVisualStyleBackColor = true;
		this.radioButtonOverThenDown.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		this.labelPrintTitleColumns.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelPrintTitleColumns.AutoSize = true;
		this.labelPrintTitleColumns.Location = new System.Drawing.Point(3, 58);
		this.labelPrintTitleColumns.Name = "labelPrintTitleColumns";
		this.labelPrintTitleColumns.Size = new System.Drawing.Size(92, 13);
		this.labelPrintTitleColumns.TabIndex = 4;
		this.labelPrintTitleColumns.Text = "Print title &columns:";
		this.labelComments.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.labelComments.AutoSize = true;
		this.labelComments.Location = new System.Drawing.Point(3, 7);
		this.labelComments.Name = "labelComments";
		this.labelComments.Size = new System.Drawing.Size(59, 13);
		this.labelComments.TabIndex = 0;
		this.labelComments.Text = "Co&mments:";
		this.tableLayoutPanelComments.AutoSize = true;
		this.tableLayoutPanelComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelComments.ColumnCount = 2;
		this.tableLayoutPanelComments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelComments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelComments.Controls.Add(this.labelComments, 0, 0);
		this.tableLayoutPanelComments.Controls.Add(this.comboBoxComments, 1, 0);
		this.tableLayoutPanelComments.Location = new System.Drawing.Point(11, 202);
		this.tableLayoutPanelComments.Name = "tableLayoutPanelComments";
		this.tableLayoutPanelComments.RowCount = 1;
		this.tableLayoutPanelComments.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelComments.Size = new System.Drawing.Size(251, 27);
		this.tableLayoutPanelComments.TabIndex = 4;
		this.comboBoxComments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxComments.FormattingEnabled = true;
		this.comboBoxComments.Items.AddRange(new object[3] { "None", "At end of worksheet", "As displayed on worksheet" });
		this.comboBoxComments.Location = new System.Drawing.Point(68, 3);
		this.comboBoxComments.Name = "comboBoxComments";
		this.comboBoxComments.Size = new System.Drawing.Size(180, 21);
		this.comboBoxComments.TabIndex = 1;
		this.comboBoxComments.SelectedIndexChanged += new System.EventHandler(comboBoxComments_SelectedIndexChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.tableLayoutPanelMain);
		base.Name = "PanelPageSetupSheet";
		base.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelPrintOptions.ResumeLayout(false);
		this.tableLayoutPanelPrintOptions.PerformLayout();
		this.tableLayoutPanelPrint.ResumeLayout(false);
		this.tableLayoutPanelPrint.PerformLayout();
		this.tableLayoutPanelPageOrder.ResumeLayout(false);
		this.tableLayoutPanelPageOrder.PerformLayout();
		this.tableLayoutPanelPrintArea.ResumeLayout(false);
		this.tableLayoutPanelPrintArea.PerformLayout();
		this.tableLayoutPanelComments.ResumeLayout(false);
		this.tableLayoutPanelComments.PerformLayout();
		base.ResumeLayout(false);
	}
}
