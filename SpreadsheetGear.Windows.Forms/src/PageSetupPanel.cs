/*
 * Edits the page setup of one printable object in a Windows Forms panel: orientation, zoom or
 * fit-to-pages scaling, and first page number, with buttons that print or preview it. SetPrintable
 * stores the target in the shared printable field and calls the base 鸩. 鮺 copies the current page
 * setup, or neutral defaults when there is none, into the controls. 鰓 writes back the one setting
 * whose control is passed as its source. 魡 turns the panel off while no printable is set.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SpreadsheetGear;

using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;

internal class PageSetupPanel : PanelBase
{
	/// <summary>
	/// Null until SetPrintable gets a target; 鮺 and 鰓 check it through HasPrintable before reading
	/// or writing page setup, while the print handlers pass it on as it is.
	/// </summary>
	private IPrintable printable;
	private NumericValidator zoomValidator, fitWideValidator, fitTallValidator, firstPageNumberValidator;

	public PageSetupPanel() : this(null) { }
	internal PageSetupPanel(爂 host) : base(host)
	{
		// InitializeComponent has to run before 鬈 and the range bindings, because both use control
		// fields that stay null until it creates them.
		this.InitializeComponent();
		this.鬈();

		// Ranges match the controls' own limits, e.g. zoom 10 to 400 percent; fit counts allow 0
		// up to 32767, and the first page number up to 65535.
		zoomValidator = this.CreateRangeBinding(this.numericUpDownZoom, 腎.Integer, 10, 400);
		fitWideValidator = this.CreateRangeBinding(this.numericUpDownFitToPagesWide, 腎.Integer, 0, 32767);
		fitTallValidator = this.CreateRangeBinding(this.numericUpDownFitToPagesTall, 腎.Integer, 0, 32767);
		firstPageNumberValidator = this.CreateRangeBinding(this.textBoxFirstPageNumber, 腎.Integer, 0, 65535);
	}

	/// <summary>
	/// For example, a chart printable on a panel the base left enabled gives Enabled true and the
	/// scaling group false, while a null printable gives both false.
	/// </summary>
	internal override void 魡()
	{
		base.魡();
		// The &= keeps any disable decided by the base and adds one more: without a printable
		// there is no page setup to edit.
		Enabled &= this.HasPrintable();
		// Charts cannot be scaled, so the whole scaling group stays disabled for a chart even when
		// the panel is enabled.
		this.tableLayoutPanelScaling.Enabled = Enabled && !(this.printable is SpreadsheetGear.Charts.IChart);
	}

	/// <summary>
	/// Passing null clears the target, after which 鮺 shows the defaults and 魡 leaves the panel
	/// disabled.
	/// </summary>
	internal void SetPrintable(IPrintable printable)
	{
		// Stores the target first so that the base refresh, and the enabling logic that checks for
		// a printable, see the new value.
		this.printable = printable;
		base.鸩();
	}

	internal override void 鮺()
	{
		PageOrientation orientation;
		bool fitToPages;
		int zoom;
		int fitToPagesWide;
		int fitToPagesTall;
		int firstPageNumber;

		if (this.HasPrintable())
		{
			IPageSetup pageSetup = this.GetPageSetup();
			orientation = pageSetup.Orientation;
			fitToPages = pageSetup.FitToPages;
			zoom = pageSetup.Zoom;
			fitToPagesWide = pageSetup.FitToPagesWide;
			fitToPagesTall = pageSetup.FitToPagesTall;
			firstPageNumber = pageSetup.FirstPageNumber;
		}
		else
		{
			orientation = PageOrientation.Portrait;
			fitToPages = false;
			zoom = 100;
			// With no printable, the controls show neutral defaults (portrait, zoom 100, one page
			// each way, first page 1) instead of keeping stale values.
			fitToPagesWide = fitToPagesTall = firstPageNumber = 1;
		}

		// An orientation other than Portrait or Landscape matches no case and leaves both radio
		// buttons as they were.
		switch (orientation)
		{
			case PageOrientation.Portrait:
				this.radioButtonPortrait.Checked = true;
				break;

			case PageOrientation.Landscape:
				this.radioButtonLandscape.Checked = true;
				break;
		}

		if (fitToPages)
			this.radioButtonFitToPages.Checked = true;
		else
			this.radioButtonZoom.Checked = true;

		// The text is set on all four validators first and the argument-less calls run afterwards,
		// so every field holds its new value before any of them is processed.
		this.zoomValidator.dmf(zoom.ToString());
		this.fitWideValidator.dmf(fitToPagesWide.ToString());
		this.fitTallValidator.dmf(fitToPagesTall.ToString());
		this.firstPageNumberValidator.dmf(firstPageNumber.ToString());

		this.zoomValidator.dmf();
		this.fitWideValidator.dmf();
		this.fitTallValidator.dmf();
		this.firstPageNumberValidator.dmf();
	}

	/// <summary>
	/// Writes back only the setting whose control raised the change; other page setup values are
	/// left untouched.
	/// </summary>
	internal override void 鰓(object source)
	{
		if (this.HasPrintable())
		{
			IPageSetup pageSetup = this.GetPageSetup();
			// Sources are matched by reference against the panel's own controls; a source that
			// matches none writes nothing, as does any source while no printable is set.
			if (source == this.numericUpDownZoom)
				pageSetup.Zoom = this.zoomValidator.dmz();
			else if (source == this.numericUpDownFitToPagesWide)
				pageSetup.FitToPagesWide = this.fitWideValidator.dmz();
			else if (source == this.numericUpDownFitToPagesTall)
				pageSetup.FitToPagesTall = this.fitTallValidator.dmz();
			else if (source == this.textBoxFirstPageNumber)
				pageSetup.FirstPageNumber = this.firstPageNumberValidator.dmz();
			else if (source == this.radioButtonZoom || source == this.radioButtonFitToPages)
			{
				// Both radio buttons of a pair raise CheckedChanged on one click, so the state is
				// read from Checked rather than from which sender fired.
				if (this.radioButtonZoom.Checked)
					pageSetup.FitToPages = false;
				else if (this.radioButtonFitToPages.Checked)
					pageSetup.FitToPages = true;
			}
			else if (source == this.radioButtonPortrait || source == this.radioButtonLandscape)
			{
				// If neither orientation button is checked, Orientation is left as it is; the
				// scaling pair above behaves the same way.
				if (this.radioButtonPortrait.Checked)
					pageSetup.Orientation = PageOrientation.Portrait;
				else if (this.radioButtonLandscape.Checked)
					pageSetup.Orientation = PageOrientation.Landscape;
			}
		}
	}

	internal override string 骯()
	{
		return "Select or enter page setup options";
	}

	private bool HasPrintable()
	{
		return this.printable != null;
	}

	/// <summary>
	/// Both callers in this class check HasPrintable first, so 艙.aac is never handed a null
	/// printable from here.
	/// </summary>
	private IPageSetup GetPageSetup()
	{
		return 艙.aac(this.printable);
	}

	/// <summary>
	/// InitializeComponent attaches this handler to CheckedChanged of the four radio buttons only;
	/// it forwards the sender unchanged to RefreshValue.
	/// </summary>
	private void OnOptionChanged(object sender, EventArgs e)
	{
		this.RefreshValue(sender);
	}

	private void OnPrintClick(object sender, EventArgs e)
	{
		// Print and preview pass opposite flags; preview passes true first, print passes true
		// second.
		PrintItem(this.printable, false, true);
	}

	/// <summary>
	/// Preview passes true then false, the reverse of OnPrintClick.
	/// </summary>
	private void OnPrintPreviewClick(object sender, EventArgs e)
	{
		PrintItem(this.printable, true, false);
	}

	protected override void 鬈()
	{
		base.鬈();
		// Only the numeric up-down boxes get the 3-pixel margin; the first page text box keeps its
		// designer margin.
		Padding margin = new Padding(3);
		this.SetMargin(this.numericUpDownZoom, margin);
		this.SetMargin(this.numericUpDownFitToPagesWide, margin);
		this.SetMargin(this.numericUpDownFitToPagesTall, margin);
	}

	/// <summary>
	/// components is disposed only when disposing is true and it exists; the base Dispose runs in
	/// every case.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
			this.components.Dispose();

		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the controls with layout suspended. The main table has a stretching content column, a
	/// 5-pixel gap and a print-button column spanning all eight rows; rows 2 and 5 are 10-pixel
	/// spacers between the orientation, scaling and options groups. The zoom box starts at 10 and
	/// steps by 5, and the fit boxes start at 1.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new TableLayoutPanel();
		this.lineLabelOrientation = new 錉();
		this.tableLayoutPanelOrientation = new TableLayoutPanel();
		this.radioButtonPortrait = new 荤();
		this.radioButtonLandscape = new 荤();
		this.lineLabelScaling = new 錉();
		this.tableLayoutPanelScaling = new TableLayoutPanel();
		this.radioButtonZoom = new 荤();
		this.radioButtonFitToPages = new 荤();
		this.labelWide = new System.Windows.Forms.Label();
		this.numericUpDownFitToPagesWide = new System.Windows.Forms.NumericUpDown();
		this.numericUpDownZoom = new System.Windows.Forms.NumericUpDown();
		this.numericUpDownFitToPagesTall = new System.Windows.Forms.NumericUpDown();
		this.labelTall = new System.Windows.Forms.Label();
		this.lineLabelOptions = new 錉();
		this.tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
		this.labelFirstPageNumber = new System.Windows.Forms.Label();
		this.textBoxFirstPageNumber = new System.Windows.Forms.TextBox();
		this.tableLayoutPanelPrint = new System.Windows.Forms.TableLayoutPanel();
		this.buttonPrint = new System.Windows.Forms.Button();
		this.buttonPrintPreview = new System.Windows.Forms.Button();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelOrientation.SuspendLayout();
		this.tableLayoutPanelScaling.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownFitToPagesWide)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownFitToPagesTall)).BeginInit();
		this.tableLayoutPanelOptions.SuspendLayout();
		this.tableLayoutPanelPrint.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 3;
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelOrientation, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOrientation, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelScaling, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelScaling, 0, 4);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelOptions, 0, 6);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOptions, 0, 7);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrint, 2, 0);
		this.tableLayoutPanelMain.Dock = DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 8;
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// lineLabelOrientation
		// 
		this.lineLabelOrientation.Dock = DockStyle.Top;
		this.lineLabelOrientation.Location = new System.Drawing.Point(11, 8);
		this.lineLabelOrientation.Name = "lineLabelOrientation";
		this.lineLabelOrientation.Size = new System.Drawing.Size(361, 13);
		this.lineLabelOrientation.TabIndex = 0;
		this.lineLabelOrientation.TabStop = false;
		this.lineLabelOrientation.Text = "Orientation";
		// 
		// tableLayoutPanelOrientation
		// 
		this.tableLayoutPanelOrientation.AutoSize = true;
		this.tableLayoutPanelOrientation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelOrientation.ColumnCount = 3;
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonPortrait, 0, 0);
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonLandscape, 2, 0);
		this.tableLayoutPanelOrientation.Location = new System.Drawing.Point(11, 27);
		this.tableLayoutPanelOrientation.Name = "tableLayoutPanelOrientation";
		this.tableLayoutPanelOrientation.RowCount = 1;
		this.tableLayoutPanelOrientation.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOrientation.Size = new System.Drawing.Size(173, 23);
		this.tableLayoutPanelOrientation.TabIndex = 1;
		// 
		// radioButtonPortrait
		// 
		this.radioButtonPortrait.AutoSize = true;
		this.radioButtonPortrait.Location = new System.Drawing.Point(3, 3);
		this.radioButtonPortrait.Name = "radioButtonPortrait";
		this.radioButtonPortrait.Size = new System.Drawing.Size(58, 17);
		this.radioButtonPortrait.TabIndex = 0;
		this.radioButtonPortrait.TabStop = true;
		this.radioButtonPortrait.Text = "Por&trait";
		this.radioButtonPortrait.UseVisualStyleBackColor = true;
		this.radioButtonPortrait.CheckedChanged += new EventHandler(this.OnOptionChanged);
		// 
		// radioButtonLandscape
		// 
		this.radioButtonLandscape.AutoSize = true;
		this.radioButtonLandscape.Location = new System.Drawing.Point(92, 3);
		this.radioButtonLandscape.Name = "radioButtonLandscape";
		this.radioButtonLandscape.Size = new System.Drawing.Size(78, 17);
		this.radioButtonLandscape.TabIndex = 1;
		this.radioButtonLandscape.TabStop = true;
		this.radioButtonLandscape.Text = "&Landscape";
		this.radioButtonLandscape.UseVisualStyleBackColor = true;
		this.radioButtonLandscape.CheckedChanged += new EventHandler(this.OnOptionChanged);
		// 
		// lineLabelScaling
		// 
		this.lineLabelScaling.Dock = DockStyle.Top;
		this.lineLabelScaling.Location = new System.Drawing.Point(11, 66);
		this.lineLabelScaling.Name = "lineLabelScaling";
		this.lineLabelScaling.Size = new System.Drawing.Size(361, 13);
		this.lineLabelScaling.TabIndex = 2;
		this.lineLabelScaling.TabStop = false;
		this.lineLabelScaling.Text = "Scaling";
		// 
		// tableLayoutPanelScaling
		// 
		this.tableLayoutPanelScaling.AutoSize = true;
		this.tableLayoutPanelScaling.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelScaling.ColumnCount = 3;
		this.tableLayoutPanelScaling.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelScaling.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelScaling.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelScaling.Controls.Add(this.radioButtonZoom, 0, 0);
		this.tableLayoutPanelScaling.Controls.Add(this.radioButtonFitToPages, 0, 2);
		this.tableLayoutPanelScaling.Controls.Add(this.labelWide, 2, 2);
		this.tableLayoutPanelScaling.Controls.Add(this.numericUpDownFitToPagesWide, 1, 2);
		this.tableLayoutPanelScaling.Controls.Add(this.numericUpDownZoom, 1, 0);
		this.tableLayoutPanelScaling.Controls.Add(this.numericUpDownFitToPagesTall, 1, 3);
		this.tableLayoutPanelScaling.Controls.Add(this.labelTall, 2, 3);
		this.tableLayoutPanelScaling.Location = new System.Drawing.Point(11, 85);
		this.tableLayoutPanelScaling.Name = "tableLayoutPanelScaling";
		this.tableLayoutPanelScaling.RowCount = 4;
		this.tableLayoutPanelScaling.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelScaling.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tableLayoutPanelScaling.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelScaling.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelScaling.Size = new System.Drawing.Size(190, 83);
		this.tableLayoutPanelScaling.TabIndex = 3;
		// 
		// radioButtonZoom
		// 
		this.radioButtonZoom.AutoSize = true;
		this.radioButtonZoom.Location = new System.Drawing.Point(3, 3);
		this.radioButtonZoom.Name = "radioButtonZoom";
		this.radioButtonZoom.Size = new System.Drawing.Size(55, 17);
		this.radioButtonZoom.TabIndex = 0;
		this.radioButtonZoom.TabStop = true;
		this.radioButtonZoom.Text = "&Zoom:";
		this.radioButtonZoom.UseVisualStyleBackColor = true;
		this.radioButtonZoom.CheckedChanged += new EventHandler(this.OnOptionChanged);
		// 
		// radioButtonFitToPages
		// 
		this.radioButtonFitToPages.AutoSize = true;
		this.radioButtonFitToPages.Location = new System.Drawing.Point(3, 34);
		this.radioButtonFitToPages.Name = "radioButtonFitToPages";
		this.radioButtonFitToPages.Size = new System.Drawing.Size(83, 17);
		this.radioButtonFitToPages.TabIndex = 2;
		this.radioButtonFitToPages.TabStop = true;
		this.radioButtonFitToPages.Text = "&Fit to pages:";
		this.radioButtonFitToPages.UseVisualStyleBackColor = true;
		this.radioButtonFitToPages.CheckedChanged += new EventHandler(this.OnOptionChanged);
		// 
		// labelWide
		// 
		this.labelWide.Anchor = AnchorStyles.Left;
		this.labelWide.AutoSize = true;
		this.labelWide.Location = new System.Drawing.Point(158, 37);
		this.labelWide.Name = "labelWide";
		this.labelWide.Size = new System.Drawing.Size(29, 13);
		this.labelWide.TabIndex = 4;
		this.labelWide.Text = "wide";
		// 
		// numericUpDownFitToPagesWide
		// 
		this.numericUpDownFitToPagesWide.Location = new System.Drawing.Point(92, 34);
		this.numericUpDownFitToPagesWide.Maximum = new decimal(new int[]
		{32767,0,0,0});
		this.numericUpDownFitToPagesWide.Name = "numericUpDownFitToPagesWide";
		this.numericUpDownFitToPagesWide.Size = new System.Drawing.Size(60, 20);
		this.numericUpDownFitToPagesWide.TabIndex = 3;
		this.numericUpDownFitToPagesWide.Value = new decimal(new int[]
		{1,0,0,0});
		// 
		// numericUpDownZoom
		// 
		this.numericUpDownZoom.Increment = new decimal(new int[]
		{5,0,0,0});
		this.numericUpDownZoom.Location = new System.Drawing.Point(92, 3);
		this.numericUpDownZoom.Maximum = new decimal(new int[]
		{400,0,0,0});
		this.numericUpDownZoom.Minimum = new decimal(new int[]
		{10,0,0,0});
		this.numericUpDownZoom.Name = "numericUpDownZoom";
		this.numericUpDownZoom.Size = new System.Drawing.Size(60, 20);
		this.numericUpDownZoom.TabIndex = 1;
		this.numericUpDownZoom.Value = new decimal(new int[]
		{10,0,0,0});
		// 
		// numericUpDownFitToPagesTall
		// 
		this.numericUpDownFitToPagesTall.Location = new System.Drawing.Point(92, 60);
		this.numericUpDownFitToPagesTall.Maximum = new decimal(new int[]
		{32767,0,0,0});
		this.numericUpDownFitToPagesTall.Name = "numericUpDownFitToPagesTall";
		this.numericUpDownFitToPagesTall.Size = new System.Drawing.Size(60, 20);
		this.numericUpDownFitToPagesTall.TabIndex = 5;
		this.numericUpDownFitToPagesTall.Value = new decimal(new int[]
		{1,0,0,0});
		// 
		// labelTall
		// 
		this.labelTall.Anchor = AnchorStyles.Left;
		this.labelTall.AutoSize = true;
		this.labelTall.Location = new System.Drawing.Point(158, 63);
		this.labelTall.Name = "labelTall";
		this.labelTall.Size = new System.Drawing.Size(20, 13);
		this.labelTall.TabIndex = 6;
		this.labelTall.Text = "tall";
		// 
		// lineLabelOptions
		// 
		this.lineLabelOptions.Dock = DockStyle.Top;
		this.lineLabelOptions.Location = new System.Drawing.Point(11, 184);
		this.lineLabelOptions.Name = "lineLabelOptions";
		this.lineLabelOptions.Size = new System.Drawing.Size(361, 13);
		this.lineLabelOptions.TabIndex = 4;
		this.lineLabelOptions.TabStop = false;
		this.lineLabelOptions.Text = "Options";
		// 
		// tableLayoutPanelOptions
		// 
		this.tableLayoutPanelOptions.AutoSize = true;
		this.tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelOptions.ColumnCount = 3;
		this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelOptions.Controls.Add(this.labelFirstPageNumber, 0, 0);
		this.tableLayoutPanelOptions.Controls.Add(this.textBoxFirstPageNumber, 1, 0);
		this.tableLayoutPanelOptions.Location = new System.Drawing.Point(11, 203);
		this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
		this.tableLayoutPanelOptions.RowCount = 1;
		this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOptions.Size = new System.Drawing.Size(186, 26);
		this.tableLayoutPanelOptions.TabIndex = 5;
		// 
		// labelFirstPageNumber
		// 
		this.labelFirstPageNumber.Anchor = AnchorStyles.Left;
		this.labelFirstPageNumber.AutoSize = true;
		this.labelFirstPageNumber.Location = new System.Drawing.Point(3, 6);
		this.labelFirstPageNumber.Name = "labelFirstPageNumber";
		this.labelFirstPageNumber.Size = new System.Drawing.Size(94, 13);
		this.labelFirstPageNumber.TabIndex = 0;
		this.labelFirstPageNumber.Text = "Fi&rst page number:";
		// 
		// textBoxFirstPageNumber
		// 
		this.textBoxFirstPageNumber.Anchor = AnchorStyles.Left;
		this.textBoxFirstPageNumber.Location = new System.Drawing.Point(103, 3);
		this.textBoxFirstPageNumber.Name = "textBoxFirstPageNumber";
		this.textBoxFirstPageNumber.Size = new System.Drawing.Size(60, 20);
		this.textBoxFirstPageNumber.TabIndex = 1;
		// 
		// tableLayoutPanelPrint
		// 
		this.tableLayoutPanelPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.tableLayoutPanelPrint.AutoSize = true;
		this.tableLayoutPanelPrint.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrint.ColumnCount = 1;
		this.tableLayoutPanelPrint.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrint, 0, 0);
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrintPreview, 0, 2);
		this.tableLayoutPanelPrint.Location = new System.Drawing.Point(383, 8);
		this.tableLayoutPanelPrint.Name = "tableLayoutPanelPrint";
		this.tableLayoutPanelPrint.RowCount = 3;
		this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelPrint, 8);
		this.tableLayoutPanelPrint.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelPrint.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tableLayoutPanelPrint.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelPrint.Size = new System.Drawing.Size(86, 63);
		this.tableLayoutPanelPrint.TabIndex = 6;
		// 
		// buttonPrint
		// 
		this.buttonPrint.AutoSize = true;
		this.buttonPrint.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.buttonPrint.Location = new System.Drawing.Point(3, 3);
		this.buttonPrint.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrint.Name = "buttonPrint";
		this.buttonPrint.Size = new System.Drawing.Size(80, 23);
		this.buttonPrint.TabIndex = 0;
		this.buttonPrint.Text = "&Print...";
		this.buttonPrint.UseVisualStyleBackColor = true;
		this.buttonPrint.Click += new EventHandler(this.OnPrintClick);
		// 
		// buttonPrintPreview
		// 
		this.buttonPrintPreview.AutoSize = true;
		this.buttonPrintPreview.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.buttonPrintPreview.Location = new System.Drawing.Point(3, 37);
		this.buttonPrintPreview.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrintPreview.Name = "buttonPrintPreview";
		this.buttonPrintPreview.Size = new System.Drawing.Size(80, 23);
		this.buttonPrintPreview.TabIndex = 1;
		this.buttonPrintPreview.Text = "Print Previe&w";
		this.buttonPrintPreview.UseVisualStyleBackColor = true;
		this.buttonPrintPreview.Click += new EventHandler(this.OnPrintPreviewClick);
		// 
		// PanelPageSetupPage
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelPageSetupPage";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelOrientation.ResumeLayout(false);
		this.tableLayoutPanelOrientation.PerformLayout();
		this.tableLayoutPanelScaling.ResumeLayout(false);
		this.tableLayoutPanelScaling.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownFitToPagesWide)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownZoom)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownFitToPagesTall)).EndInit();
		this.tableLayoutPanelOptions.ResumeLayout(false);
		this.tableLayoutPanelOptions.PerformLayout();
		this.tableLayoutPanelPrint.ResumeLayout(false);
		this.tableLayoutPanelPrint.PerformLayout();
		this.ResumeLayout(false);
	}

	// private definitions
	#region Private Definitions
	private System.ComponentModel.IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private 錉 lineLabelOrientation;
	private TableLayoutPanel tableLayoutPanelOrientation;
	private 荤 radioButtonPortrait;
	private 荤 radioButtonLandscape;
	private 錉 lineLabelScaling;
	private TableLayoutPanel tableLayoutPanelScaling;
	private 荤 radioButtonZoom;
	private 荤 radioButtonFitToPages;
	private System.Windows.Forms.Label labelWide;
	private System.Windows.Forms.NumericUpDown numericUpDownFitToPagesWide;
	private System.Windows.Forms.NumericUpDown numericUpDownZoom;
	private System.Windows.Forms.NumericUpDown numericUpDownFitToPagesTall;
	private System.Windows.Forms.Label labelTall;
	private 錉 lineLabelOptions;
	private TableLayoutPanel tableLayoutPanelOptions;
	private System.Windows.Forms.Label labelFirstPageNumber;
	/// <summary>
	/// Unlike the three up-down boxes, this plain text box has no numeric limits of its own; only
	/// CreateRangeBinding receives its 0 to 65535 range.
	/// </summary>
	private System.Windows.Forms.TextBox textBoxFirstPageNumber;
	private TableLayoutPanel tableLayoutPanelPrint;
	private System.Windows.Forms.Button buttonPrint;
	private System.Windows.Forms.Button buttonPrintPreview;
	#endregion
}
