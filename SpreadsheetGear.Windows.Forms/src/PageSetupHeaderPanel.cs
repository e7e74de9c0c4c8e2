/*
 * Edits the left, center and right page header text of a printable item in three text boxes, and
 * offers print, print preview and picture insertion. SetPrintable stores the item and refreshes,
 * LoadValues copies the headers into the boxes (or blanks when no item is set), and HandleChange
 * writes an edited box back to its header and syncs that section's picture. The last focused box,
 * held in tmp, is the target of Insert Picture and decides whether that button is enabled. A path
 * chosen by Insert Picture waits in picturePath until the next header write uses it.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SpreadsheetGear;
using SpreadsheetGear.Printing;

internal partial class PageSetupHeaderPanel : PanelBase
{
	IPrintable ipr;
	ControlBinding tmpl;
	ControlBinding tmpc;
	ControlBinding tmpr;
	/// <summary>
	/// Header box that last received focus; stays set after focus moves to a button so Insert
	/// Picture still knows its target.
	/// </summary>
	TextBox tmp;
	/// <summary>
	/// Set by InsertPicture_Click and cleared by UpdatePicture after any header change, so a chosen
	/// path applies to the next write only.
	/// </summary>
	string picturePath;
	System.ComponentModel.IContainer components = null;
	TableLayoutPanel tl;
	TableLayoutPanel tl_r;
	Button b_pd;
	Button b_p;
	Label label_l;
	Label label_c;
	Label label_r;
	TextBox tbl;
	TextBox tbc;
	TextBox tbr;
	Button b_IP;

	public PageSetupHeaderPanel() : this(null)
	{
	}

	internal PageSetupHeaderPanel(PanelPageSetup prior) : base(prior)
	{
		this.InitializeComponent();
		this.SetControlSizes();
		tmpl = CreateBinding(this.tbl, false);
		tmpc = CreateBinding(this.tbc, false);
		tmpr = CreateBinding(this.tbr, false);
		this.tbl.GotFocus += new EventHandler(GotFocus);
		this.tbc.GotFocus += new EventHandler(GotFocus);
		this.tbr.GotFocus += new EventHandler(GotFocus);
		this.tbl.TextChanged += new EventHandler(TextChanged);
		this.tbc.TextChanged += new EventHandler(TextChanged);
		this.tbr.TextChanged += new EventHandler(TextChanged);
	}

	/// <inheritdoc/>
	internal override void UpdateEnabledState()
	{
		base.UpdateEnabledState();
		// Keeps the panel disabled until SetPrintable supplies a non-null item.
		Enabled &= HasPageSetup;
	}

	internal void SetPrintable(IPrintable pr)
	{
		ipr = pr;
		base.RefreshPanel();
	}

	internal override void LoadValues()
	{
		string left;
		string right;
		string center;
		if (HasPageSetup)
		{
			left = PageSetup.LeftHeader;
			center = PageSetup.CenterHeader;
			right = PageSetup.RightHeader;
		}
		else
		{
			left = "";
			right = "";
			center = "";
		}
		this.tbl.Text = left;
		this.tbc.Text = center;
		this.tbr.Text = right;
		// Setting Text from code must still refresh the Insert Picture button.
		TextChanged();
	}

	void GotFocus(object sender, EventArgs e)
	{
		tmp = sender as TextBox;
		TextChanged();
	}

	void TextChanged(object sender, EventArgs e)
	{
		TextChanged();
	}

	void TextChanged()
	{
		if (tmp == null || ActiveControl == null)
		{
			this.b_IP.Enabled = false;
			return;
		}
		// Turns the button off once the focused box already contains "&G". For example, "Page &P"
		// leaves it on, while "&G Title" turns it off.
		this.b_IP.Enabled = !this.tmp.Text.Contains("&G");
	}

	internal override void HandleChange(object sender)
	{
		if (HasPageSetup)
		{
			if (sender == tbl)
			{
				PageSetup.LeftHeader = this.tbl.Text;
				UpdatePicture(PageSetup.LeftHeader, PageSetup.LeftHeaderPicture);
			}
			else if (sender == tbc)
			{
				PageSetup.CenterHeader = this.tbc.Text;
				UpdatePicture(PageSetup.CenterHeader, PageSetup.CenterHeaderPicture);
			}
			else if (sender == tbr)
			{
				PageSetup.RightHeader = this.tbr.Text;
				UpdatePicture(PageSetup.RightHeader, PageSetup.RightHeaderPicture);
			}
		}
	}

	private void UpdatePicture(string header, IGraphic graphic)
	{
		// A header with "&G" gets the chosen picture added when one was just picked. A header
		// without "&G" has its section graphic deleted.
		if (header.Contains("&G"))
		{
			if (!string.IsNullOrEmpty(picturePath))
			{
				graphic.Add(picturePath);
			}
		}
		else
		{
			graphic.Delete();
		}
		picturePath = null;
	}

	internal override bool SatisfiesVisibilety(object obj)
	{
		return true;
	}

	internal override string Title
	{
		get
		{
			return "Select or enter page setup options";
		}
	}

	bool HasPageSetup
	{
		get
		{
			return this.ipr != null;
		}
	}

	IPageSetup PageSetup
	{
		get
		{
			return PageSetupHelper.GetPageSetup(ipr);
		}
	}

	void b_p_Click(object sender, EventArgs e)
	{
		PrintItem(ipr, true, false);
	}

	void b_pd_Click(object sender, EventArgs e)
	{
		PrintItem(ipr, false, true);
	}

	void InsertPicture_Click(object sender, System.EventArgs e)
	{
		TextBox tb = this.tmp;
		// The selection is saved because the dialog takes focus. After an insertion, the caret
		// lands after the two added characters with nothing selected, so a caret at 5 becomes 7.
		int n1 = tb.SelectionStart, n2 = tb.SelectionLength;
		picturePath = PageSetupHelper.SelectPicturePath();
		if (!string.IsNullOrEmpty(picturePath))
		{
			tb.SelectedText = "&G";
			n1 += 2;
			n2 = 0;
		}
		this.tmp = tb;
		tb.Focus();
		tb.SelectionStart = n1;
		tb.SelectionLength = n2;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.tl = new TableLayoutPanel();
		this.tbl = new TextBox();
		this.label_l = new Label();
		this.label_c = new Label();
		this.tbr = new TextBox();
		this.tbc = new TextBox();
		this.label_r = new Label();
		this.tl_r = new TableLayoutPanel();
		this.b_p = new Button();
		this.b_pd = new Button();
		this.b_IP = new Button();
		this.tl.SuspendLayout();
		this.tl_r.SuspendLayout();
		base.SuspendLayout();

		//tableLayoutPanelMain
		this.tl.ColumnCount = 3;
		this.tl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
		this.tl.ColumnStyles.Add(new ColumnStyle());
		this.tl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
		this.tl.Controls.Add(this.tbl, 0, 1);
		this.tl.Controls.Add(this.label_l, 0, 0);
		this.tl.Controls.Add(this.label_c, 0, 3);
		this.tl.Controls.Add(this.tbr, 0, 7);
		this.tl.Controls.Add(this.tbc, 0, 4);
		this.tl.Controls.Add(this.label_r, 0, 6);
		this.tl.Controls.Add(this.tl_r, 2, 0);
		this.tl.Dock = DockStyle.Fill;
		this.tl.Location = new Point(0, 0);
		this.tl.Margin = new Padding(0);
		this.tl.MinimumSize = new Size(320, 220);
		this.tl.Name = "tableLayoutPanelMain";
		this.tl.Padding = new Padding(8);
		this.tl.RowCount = 7;
		this.tl.RowStyles.Add(new RowStyle());
		this.tl.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
		this.tl.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tl.RowStyles.Add(new RowStyle());
		this.tl.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
		this.tl.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tl.RowStyles.Add(new RowStyle());
		this.tl.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
		this.tl.Size = new Size(490, 480);
		this.tl.TabIndex = 0;
		// 
		// textBoxLeft
		// 
		this.tbl.Dock = DockStyle.Fill;
		this.tbl.Location = new Point(11, 24);
		this.tbl.Multiline = true;
		this.tbl.Name = "textBoxLeft";
		this.tbl.Size = new Size(361, 132);
		this.tbl.TabIndex = 1;
		// 
		// labelLeft
		// 
		this.label_l.AutoSize = true;
		this.label_l.Location = new Point(11, 8);
		this.label_l.Name = "labelLeft";
		this.label_l.Size = new Size(63, 13);
		this.label_l.TabIndex = 0;
		this.label_l.Text = "&Left Header";
		// 
		// labelCenter
		// 
		this.label_c.AutoSize = true;
		this.label_c.Location = new Point(11, 164);
		this.label_c.Name = "labelCenter";
		this.label_c.Size = new Size(76, 13);
		this.label_c.TabIndex = 2;
		this.label_c.Text = "&Center Header";
		// 
		// textBoxRight
		// 
		this.tbr.Dock = DockStyle.Fill;
		this.tbr.Location = new Point(11, 336);
		this.tbr.Multiline = true;
		this.tbr.Name = "textBoxRight";
		this.tbr.Size = new Size(361, 133);
		this.tbr.TabIndex = 5;
		// 
		// textBoxCenter
		// 
		this.tbc.Dock = DockStyle.Fill;
		this.tbc.Location = new Point(11, 180);
		this.tbc.Multiline = true;
		this.tbc.Name = "textBoxCenter";
		this.tbc.Size = new Size(361, 132);
		this.tbc.TabIndex = 3;
		// 
		// labelRight
		// 
		this.label_r.AutoSize = true;
		this.label_r.Location = new Point(11, 320);
		this.label_r.Name = "labelRight";
		this.label_r.Size = new Size(70, 13);
		this.label_r.TabIndex = 4;
		this.label_r.Text = "&Right Header";
		//
		// tableLayoutPanelPrint
		//
		this.tl_r.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		this.tl_r.AutoSize = true;
		this.tl_r.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tl_r.ColumnCount = 1;
		this.tl_r.ColumnStyles.Add(new ColumnStyle());
		this.tl_r.Controls.Add(this.b_p, 0, 2);
		this.tl_r.Controls.Add(this.b_pd, 0, 0);
		this.tl_r.Controls.Add(this.b_IP, 0, 4);
		this.tl_r.Location = new Point(383, 11);
		this.tl_r.Name = "tableLayoutPanelPrint";
		this.tl_r.RowCount = 5;
		this.tl.SetRowSpan(this.tl_r, 6);
		this.tl_r.RowStyles.Add(new RowStyle());
		this.tl_r.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tl_r.RowStyles.Add(new RowStyle());
		this.tl_r.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tl_r.RowStyles.Add(new RowStyle());
		this.tl_r.Size = new Size(96, 97);
		this.tl_r.TabIndex = 6;
		//
		// buttonPrintPreview
		//
		this.b_p.AutoSize = true;
		this.b_p.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.b_p.Location = new Point(3, 37);
		this.b_p.MinimumSize = new Size(90, 0);
		this.b_p.Name = "buttonPrintPreview";
		this.b_p.Size = new Size(90, 23);
		this.b_p.TabIndex = 1;
		this.b_p.Text = "Print Previe&w";
		this.b_p.UseVisualStyleBackColor = true;
		this.b_p.Click += this.b_p_Click;
		//
		// buttonPrint
		//
		this.b_pd.AutoSize = true;
		this.b_pd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.b_pd.Location = new Point(3, 3);
		this.b_pd.MinimumSize = new Size(90, 0);
		this.b_pd.Name = "buttonPrint";
		this.b_pd.Size = new Size(90, 23);
		this.b_pd.TabIndex = 0;
		this.b_pd.Text = "&Print...";
		this.b_pd.UseVisualStyleBackColor = true;
		this.b_pd.Click += this.b_pd_Click;
		//
		//buttonInsertPicture
		//
		this.b_IP.AutoSize = true;
		this.b_IP.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.b_IP.Enabled = false;
		this.b_IP.Location = new Point(3, 71);
		this.b_IP.MinimumSize = new Size(90, 0);
		this.b_IP.Name = "buttonInsertPicture";
		this.b_IP.Size = new Size(90, 23);
		this.b_IP.TabIndex = 2;
		this.b_IP.Text = "Insert Picture...";
		this.b_IP.UseVisualStyleBackColor = true;
		this.b_IP.Click += this.InsertPicture_Click;
		//
		//PanelPageSetupHeader
		//
		base.AutoScaleDimensions = new SizeF(6F, 13F);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.tl);
		base.Name = "PanelPageSetupHeader";
		base.Size = new Size(490, 480);
		this.tl.ResumeLayout(false);
		this.tl.PerformLayout();
		this.tl_r.ResumeLayout(false);
		this.tl_r.PerformLayout();
		base.ResumeLayout(false);
	}
}
