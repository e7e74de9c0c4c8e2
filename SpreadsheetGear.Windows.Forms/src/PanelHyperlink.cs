/*
 * Edits the hyperlink of the current range through a link-type combo that shows one of four
 * sections (web, e-mail, file, place in this workbook), plus shared display-text and screen-tip
 * boxes. Data comes in through RefreshText or RestoreStateData, which hand a Hyperlink2 to
 * SetBoundValues to fill the boxes. It goes out through GetBoundValues, which reads the boxes back
 * into a Hyperlink2. Every text box's TextChanged and the combo's SelectedIndexChanged copy the
 * boxes into the cached panelHyperlinkState, so that cache tracks edits as typed. On OK,
 * CanExecute first requires the chosen type's main field, then the boxes are copied with address
 * normalization into a SetHyperlinkCommand's state and executed.
 */
using RENNOTIA.Windows.Forms;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SpreadsheetGear;
using Data = SpreadsheetGear.ControlPanelState;

internal partial class PanelHyperlink : PanelBase
{
	/// <summary>
	/// One validation binding per link type's required field; RevalidateBindings re-runs all four
	/// after text or the link type changes.
	/// </summary>
	private ControlBinding boundAddressHref, boundSubAddressHref, boundExistingFileHref, 
		boundExistingFileScreenTip;
	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private Label labelTextToDisplay;
	private TextBox textBoxTextToDisplay;
	private Label labelScreenTip;
	private TextBox textBoxScreenTip;
	private Label labelLinkTo;
	/// <summary>
	/// Item order defines the index mapping in GetSelectedLinkType and SetLinkType; index -1 means
	/// no hyperlink, while 0 means the None item is chosen.
	/// </summary>
	private ComboBox comboBoxLinkTo;
	private TableLayoutPanel tableLayoutPanelEmailAddress;
	private Label labelEmailAddress;
	private Label labelEmailSubject;
	private TextBox textBoxEmailAddress;
	private TextBox textBoxEmailSubject;
	private TableLayoutPanel tableLayoutPanelExistingFile;
	private TableLayoutPanel tableLayoutPanelCurrentWorkbook;
	private Label labelFilename;
	private TextBox textBoxFilename;
	private Label labelCellReference;
	private TextBox textBoxCellReference;
	private TableLayoutPanel tableLayoutPanelWebAddress;
	private Label labelWebAddress;
	private TextBox textBoxWebAddress;
	private Label labelFilenameBookmark;
	private TextBox textBoxFilenameBookmark;
	private Label labelWebAddressBookmark;
	private TextBox textBoxWebAddressBookmark;
	private TableLayoutPanel tableLayoutPanelOptions;

	public PanelHyperlink() : this(null)
	{
	}

	internal PanelHyperlink(Dialog dialog) : base(dialog)
	{
		// Must run first, because the bindings below take controls that InitializeComponent
		// creates.
		InitializeComponent();

		InitializePanel();

		// Created after InitializePanel and before the bindings, since the designer's TextChanged
		// handlers write into this state.
		panelHyperlinkState = new Hyperlink2();

		// Each binding ties a required field and its label to the other controls of its link type
		// plus the shared text and screen-tip boxes, so those are revalidated together.
		boundAddressHref = CreateLinkedBinding(textBoxWebAddress, labelWebAddress, true);
		boundAddressHref.AddLinkedControl(textBoxWebAddressBookmark);
		boundAddressHref.AddLinkedControl(textBoxTextToDisplay);
		boundAddressHref.AddLinkedControl(textBoxScreenTip);

		boundSubAddressHref = CreateLinkedBinding(textBoxEmailAddress, labelEmailAddress, true);
		boundSubAddressHref.AddLinkedControl(textBoxEmailSubject);
		boundSubAddressHref.AddLinkedControl(textBoxTextToDisplay);
		boundSubAddressHref.AddLinkedControl(textBoxScreenTip);

		boundExistingFileHref = CreateLinkedBinding(textBoxFilename, labelFilename, true);
		boundExistingFileHref.AddLinkedControl(textBoxFilenameBookmark);
		boundExistingFileHref.AddLinkedControl(textBoxTextToDisplay);
		boundExistingFileHref.AddLinkedControl(textBoxScreenTip);

		boundExistingFileScreenTip = CreateLinkedBinding(textBoxCellReference, labelCellReference, true);
		boundExistingFileScreenTip.AddLinkedControl(textBoxTextToDisplay);
		boundExistingFileScreenTip.AddLinkedControl(textBoxScreenTip);
	}

	internal override void RefreshEnabled()
	{
		// Only the whole panel is enabled or disabled here; the per-section enabling is done in
		// RefreshTooltipEtc.
		Enabled = GetSettings().IsEnabled(GetActiveValidator());
	}

	internal override void RefreshText()
	{
		// Fields are rewritten only when the selection's hyperlink differs from the cached state,
		// so user edits survive refreshes that change nothing.
		if (panelHyperlinkState.UpdateFrom(GetContext()))
			SetBoundValues(panelHyperlinkState, true);
	}

	private void SetBoundValues(Hyperlink2 state, bool fromPanel)
	{
		// Every value defaults to null, so a state without a hyperlink, or of type None, clears
		// all the boxes.
		PanelHyperlinkLinkType hlType = PanelHyperlinkLinkType.None;

		// All values are read into locals before any control is touched, because the combo and
		// text-box events below write back into panelHyperlinkState, which is often the very
		// object passed in as state.
		string address = null;
		string addressBookmark = null;
		string mail = null;
		string subject = null;
		string fileName = null;
		string fileBookmark = null;
		string cellRef = null;
		string theText = null;
		string screenTip = null;

		if (state.HasHyperlink)
		{
			hlType = state.LinkType;

			if (hlType != PanelHyperlinkLinkType.None)
			{
				// The default case covers WebAddress and any other non-None value.
				switch (hlType)
				{
					case PanelHyperlinkLinkType.EmailAddress:

						mail = state.Address;
						// Stored e-mail links carry a mailto prefix, which is stripped only when
						// loading from the workbook; saved dialog state already holds the bare
						// address.
						if (fromPanel)
							mail = ImportExportUtil.RemoveMailto(mail);
						subject = state.EmailSubject;
						break;

					case PanelHyperlinkLinkType.ExistingFile:

						fileName = state.Address;
						fileBookmark = state.SubAddress;
						break;

					case PanelHyperlinkLinkType.CurrentWorkbook:

						cellRef = state.SubAddress;
						break;

					default:

						address = state.Address;
						addressBookmark = state.SubAddress;
						break;
				}

				// Display text and screen tip are loaded only for a real link type; type None
				// leaves them null.
				theText = state.TextToDisplay;
				screenTip = state.ScreenTip;
			}
		}

		if (state.HasHyperlink)
		{
			// A hyperlink of type None selects index 0, unlike the -1 used when there is none.
			// When the index changes, HandleLinkTypeSelectedIndexChanged runs before the boxes
			// below are written.
			SetLinkType(hlType);
		}
		else
		{
			// Clearing a selection that is already -1 raises no SelectedIndexChanged, so the
			// refresh is called directly here; otherwise the type-specific sections would keep the
			// layout of the previous link.
			int index = comboBoxLinkTo.SelectedIndex;
			comboBoxLinkTo.SelectedIndex = -1;
			if (index == -1)
				RefreshTooltipEtc();
		}

		// Each assignment that changes text raises TextChanged, so MarkPanelDirty re-reads the
		// boxes into panelHyperlinkState several times while they are only partly filled.
		textBoxWebAddress.Text = address;
		textBoxWebAddressBookmark.Text = addressBookmark;
		textBoxEmailAddress.Text = mail;
		textBoxEmailSubject.Text = subject;
		textBoxFilename.Text = fileName;
		textBoxFilenameBookmark.Text = fileBookmark;
		textBoxCellReference.Text = cellRef;

		textBoxTextToDisplay.Text = theText;
		textBoxScreenTip.Text = screenTip;

		// Bindings are revalidated after all text is set, since each one depends on several of
		// these boxes.
		RevalidateBindings();
	}

	internal override void HandleOKClick(object sender)
	{
		// Without an editable range from the active validator, OK does nothing.
		if (HasRange)
		{
			if (GetSelectedLinkType() != PanelHyperlinkLinkType.None)
			{
				// The command supplies the state object it will apply; the panel's fields are
				// copied into it before it runs.
				SetHyperlinkCommand cmd = new SetHyperlinkCommand(Range);
				Hyperlink2 state = cmd.GetHyperlink();
				// With fromPanel true, web addresses pass through EnsureUri and e-mail addresses
				// are rebuilt with the subject before the command runs.
				GetBoundValues(state, true);
				ExecuteCommand(cmd);
			}
			else
			{
				// Choosing None on OK only issues a command when the range already has hyperlinks,
				// so an empty selection is left untouched.
				if (Hyperlinks.Count > 0)
				{
					SetHyperlinkCommand cmd = new SetHyperlinkCommand(Range);
					// No fields are copied in this case; only the no-hyperlink flag is set on the
					// command's state.
					cmd.GetHyperlink().HasHyperlink = false;
					ExecuteCommand(cmd);
				}
			}
		}
	}

	private void GetBoundValues(Hyperlink2 state, bool fromPanel)
	{
		// An unselected combo (-1) means the selection has no hyperlink, while index 0 ("None")
		// still counts as a chosen link type; GetSelectedLinkType maps both to None.
		state.HasHyperlink = (comboBoxLinkTo.SelectedIndex != -1);
		// Only the properties of the chosen type are written below; every other property keeps
		// whatever the passed state already held.
		state.LinkType = GetSelectedLinkType();

		// For None, neither ScreenTip nor TextToDisplay is written.
		if (state.LinkType != PanelHyperlinkLinkType.None)
		{
			switch (state.LinkType)
			{
				case PanelHyperlinkLinkType.WebAddress:

					state.Address = ControlUtil.GetTextBoxTextTrim(textBoxWebAddress, true);
					state.SubAddress = ControlUtil.GetTextBoxTextTrim(textBoxWebAddressBookmark, true);

					// Only the real OK path normalizes the address; dirty tracking and saved state
					// keep the text as typed so round-tripping does not rewrite it.
					if (fromPanel)
						state.Address = ImportExportUtil.EnsureUri(state.Address);

					break;

				case PanelHyperlinkLinkType.EmailAddress:

					state.Address = ControlUtil.GetTextBoxTextTrim(textBoxEmailAddress, true);
					state.EmailSubject = ControlUtil.GetTextBoxTextTrim(textBoxEmailSubject, true);

					// The subject is read before this call because it is folded into the final
					// mailto address.
					if (fromPanel)
						state.Address = ImportExportUtil.EnsureAbsoluteMailTo(state.Address, state.EmailSubject);

					break;

				case PanelHyperlinkLinkType.ExistingFile:

					state.Address = ControlUtil.GetTextBoxTextTrim(textBoxFilename, true);
					// File name and bookmark are stored trimmed but otherwise as typed, in both
					// modes.
					state.SubAddress = ControlUtil.GetTextBoxTextTrim(textBoxFilenameBookmark, true);
					break;

				case PanelHyperlinkLinkType.CurrentWorkbook:

					state.SubAddress = ControlUtil.GetTextBoxTextTrim(textBoxCellReference, true);
					break;
			}

			// These two shared boxes are read for every non-None type.
			state.ScreenTip = ControlUtil.GetTextBoxTextTrim(textBoxScreenTip, true);
			state.TextToDisplay = ControlUtil.GetTextBoxTextTrim(textBoxTextToDisplay, true);
		}
	}

	internal override bool CanExecute(object sender)
	{
		// None and the unselected -1 both map to None and match no case, leaving canExecute true
		// so OK can still clear existing hyperlinks.
		bool canExecute = true;

		switch (GetSelectedLinkType())
		{
			case PanelHyperlinkLinkType.WebAddress:

				canExecute = (textBoxWebAddress.TextLength > 0);
				break;

			case PanelHyperlinkLinkType.EmailAddress:

				canExecute = (textBoxEmailAddress.TextLength > 0);
				break;

			case PanelHyperlinkLinkType.ExistingFile:

				canExecute = (textBoxFilename.TextLength > 0);
				break;

			case PanelHyperlinkLinkType.CurrentWorkbook:

				canExecute = (textBoxCellReference.TextLength > 0);

				// A non-empty reference must also resolve against the current range; with no
				// editable range only the non-empty check applies.
				if (canExecute && HasRange)
					canExecute = (RangeReference.Resolve(Range,
						textBoxCellReference.Text) != null);
				break;
		}

		return canExecute;
	}

	internal override PanelId Id
	{
		get { return PanelId.InsertHyperlink; }
	}

	internal override string HelpString
	{
		get { return "Select or enter hyperlink options"; }
	}

	void HandleLinkTypeSelectedIndexChanged(object sender, EventArgs e)
	{
		// Layout and validation are refreshed first, so the sections match the new type before
		// RefreshValue and MarkPanelDirty run.
		RefreshTooltipEtc();

		// Switching to None reloads the value from the selection, discarding fields typed for
		// another link type.
		if (GetSelectedLinkType() == PanelHyperlinkLinkType.None)
			RefreshValue(sender);

		MarkPanelDirty(sender, e);
	}

	void MarkPanelDirty(object sender, EventArgs e)
	{
		// fromPanel false keeps the text as typed. This cache is what RefreshText and
		// RestoreStateData compare against.
		GetBoundValues(panelHyperlinkState, false);
	}

	private bool HasRange
	{
		// Queried from the active validator on each access, so it follows the current selection.
		get { return GetActiveValidator().HasEditableRange(); }
	}

	private IHyperlinks Hyperlinks
	{
		// Read only in HandleOKClick, after HasRange has confirmed an editable range.
		get { return this.Range.Hyperlinks; }
	}

	private IRange Range
	{
		get { return GetActiveValidator().GetRange(); }
	}

	/// <summary>
	/// Indexes must match the order of the items added to comboBoxLinkTo in InitializeComponent;
	/// SetLinkType uses the same mapping in reverse.
	/// </summary>
	private PanelHyperlinkLinkType GetSelectedLinkType()
	{
		// For example, index 4 gives CurrentWorkbook, and -1 falls to the final return, giving
		// None.
		switch (comboBoxLinkTo.SelectedIndex)
		{
			case 0:
				return PanelHyperlinkLinkType.None;
			case 1:
				return PanelHyperlinkLinkType.WebAddress;
			case 2:
				return PanelHyperlinkLinkType.EmailAddress;
			case 3:
				return PanelHyperlinkLinkType.ExistingFile;
			case 4:
				return PanelHyperlinkLinkType.CurrentWorkbook;
		}

		return PanelHyperlinkLinkType.None;
	}

	private void SetLinkType(PanelHyperlinkLinkType linkType)
	{
		// Starts at 0, so None and any unlisted type select the None item rather than -1.
		int index = 0;

		switch (linkType)
		{
			case PanelHyperlinkLinkType.WebAddress:
				index = 1;
				break;

			case PanelHyperlinkLinkType.EmailAddress:
				index = 2;
				break;

			case PanelHyperlinkLinkType.ExistingFile:
				index = 3;
				break;

			case PanelHyperlinkLinkType.CurrentWorkbook:
				index = 4;
				break;
		}

		// Assigning a different index raises SelectedIndexChanged, which refreshes the sections
		// and copies the boxes into the cached state.
		comboBoxLinkTo.SelectedIndex = index;
	}

	private void RefreshTooltipEtc()
	{
		PanelHyperlinkLinkType linkType = GetSelectedLinkType();
		bool showControlsOfSelectedType = linkType != PanelHyperlinkLinkType.None;

		// With no type chosen the web-address section stays visible but every section is disabled,
		// so the panel keeps a stable layout instead of collapsing.
		ControlUtil.SetVisibleEnabled(tableLayoutPanelWebAddress, 
			linkType == PanelHyperlinkLinkType.WebAddress || !showControlsOfSelectedType, 
			showControlsOfSelectedType);
		ControlUtil.SetVisibleEnabled(tableLayoutPanelEmailAddress, 
			linkType == PanelHyperlinkLinkType.EmailAddress, showControlsOfSelectedType);
		ControlUtil.SetVisibleEnabled(tableLayoutPanelExistingFile, 
			linkType == PanelHyperlinkLinkType.ExistingFile, showControlsOfSelectedType);
		ControlUtil.SetVisibleEnabled(tableLayoutPanelCurrentWorkbook,
			linkType == PanelHyperlinkLinkType.CurrentWorkbook, showControlsOfSelectedType);
		// The options section is always visible but enabled only when a real type is chosen.
		ControlUtil.SetVisibleEnabled(tableLayoutPanelOptions,  
			true, showControlsOfSelectedType);

		// Runs after the visibility changes, so validation sees the sections as now shown.
		RevalidateBindings();
	}

	private void RevalidateBindings()
	{
		boundAddressHref.RePerformValidating();
		boundSubAddressHref.RePerformValidating();
		boundExistingFileHref.RePerformValidating();
		boundExistingFileScreenTip.RePerformValidating();
	}

	internal override Data CreateStateData()
	{
		// The data is built from a fresh Hyperlink2 with fromPanel false, so the saved text is as
		// typed and restores unchanged through SetBoundValues with fromPanel false.
		Data data = new Data();
		Hyperlink2 state = new Hyperlink2();
		GetBoundValues(state, false);
		data.HyperlinkProperties(state);
		return data;
	}

	internal override void RestoreStateData(Data parameter)
	{
		// A null result means no saved hyperlink properties, and the restore is skipped.
		Hyperlink2 state = parameter.HyperlinkProperties();

		// Restoring is skipped when the saved state equals the current one; refreshing is flagged
		// around the write so the text-change handlers fired by SetBoundValues can tell it is not
		// a user edit.
		if ((state != null) && !state.IsSameAs(panelHyperlinkState))
		{
			SetRefreshing(true);
			try
			{
				// The restored state becomes the cached state before the fields are written, so
				// later comparisons in RefreshText and here use it.
				SetBoundValues(panelHyperlinkState = state, false);
			}
			finally
			{
				SetRefreshing(false);
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Main grid: the combo sits in row 0, and rows 2 to 5 hold the e-mail, file, workbook and web
	/// sections. Options are in row 7, with rows 1 and 6 as fixed gaps. Every text box's
	/// TextChanged goes to MarkPanelDirty, and the combo's SelectedIndexChanged goes to
	/// HandleLinkTypeSelectedIndexChanged.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanelWebAddress = new System.Windows.Forms.TableLayoutPanel();
		this.labelWebAddress = new System.Windows.Forms.Label();
		this.textBoxWebAddress = new System.Windows.Forms.TextBox();
		this.labelWebAddressBookmark = new System.Windows.Forms.Label();
		this.textBoxWebAddressBookmark = new System.Windows.Forms.TextBox();
		this.labelLinkTo = new System.Windows.Forms.Label();
		this.tableLayoutPanelEmailAddress = new System.Windows.Forms.TableLayoutPanel();
		this.labelEmailAddress = new System.Windows.Forms.Label();
		this.labelEmailSubject = new System.Windows.Forms.Label();
		this.textBoxEmailAddress = new System.Windows.Forms.TextBox();
		this.textBoxEmailSubject = new System.Windows.Forms.TextBox();
		this.tableLayoutPanelExistingFile = new System.Windows.Forms.TableLayoutPanel();
		this.labelFilename = new System.Windows.Forms.Label();
		this.textBoxFilename = new System.Windows.Forms.TextBox();
		this.labelFilenameBookmark = new System.Windows.Forms.Label();
		this.textBoxFilenameBookmark = new System.Windows.Forms.TextBox();
		this.tableLayoutPanelCurrentWorkbook = new System.Windows.Forms.TableLayoutPanel();
		this.labelCellReference = new System.Windows.Forms.Label();
		this.textBoxCellReference = new System.Windows.Forms.TextBox();
		this.comboBoxLinkTo = new System.Windows.Forms.ComboBox();
		this.tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
		this.labelTextToDisplay = new System.Windows.Forms.Label();
		this.labelScreenTip = new System.Windows.Forms.Label();
		this.textBoxTextToDisplay = new System.Windows.Forms.TextBox();
		this.textBoxScreenTip = new System.Windows.Forms.TextBox();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelWebAddress.SuspendLayout();
		this.tableLayoutPanelEmailAddress.SuspendLayout();
		this.tableLayoutPanelExistingFile.SuspendLayout();
		this.tableLayoutPanelCurrentWorkbook.SuspendLayout();
		this.tableLayoutPanelOptions.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 2;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelWebAddress, 0, 5);
		this.tableLayoutPanelMain.Controls.Add(this.labelLinkTo, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelEmailAddress, 0, 2);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelExistingFile, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCurrentWorkbook, 0, 4);
		this.tableLayoutPanelMain.Controls.Add(this.comboBoxLinkTo, 1, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOptions, 0, 7);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
		this.tableLayoutPanelMain.RowCount = 8;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// tableLayoutPanelWebAddress
		// 
		this.tableLayoutPanelWebAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelWebAddress.AutoSize = true;
		this.tableLayoutPanelWebAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelWebAddress.ColumnCount = 1;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelWebAddress, 2);
		this.tableLayoutPanelWebAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelWebAddress.Controls.Add(this.labelWebAddress, 0, 0);
		this.tableLayoutPanelWebAddress.Controls.Add(this.textBoxWebAddress, 0, 1);
		this.tableLayoutPanelWebAddress.Controls.Add(this.labelWebAddressBookmark, 0, 3);
		this.tableLayoutPanelWebAddress.Controls.Add(this.textBoxWebAddressBookmark, 0, 4);
		this.tableLayoutPanelWebAddress.Location = new System.Drawing.Point(11, 281);
		this.tableLayoutPanelWebAddress.Name = "tableLayoutPanelWebAddress";
		this.tableLayoutPanelWebAddress.RowCount = 5;
		this.tableLayoutPanelWebAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelWebAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelWebAddress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelWebAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelWebAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelWebAddress.Size = new System.Drawing.Size(458, 88);
		this.tableLayoutPanelWebAddress.TabIndex = 5;
		// 
		// labelWebAddress
		// 
		this.labelWebAddress.AutoSize = true;
		this.labelWebAddress.Location = new System.Drawing.Point(3, 0);
		this.labelWebAddress.Name = "labelWebAddress";
		this.labelWebAddress.Size = new System.Drawing.Size(73, 13);
		this.labelWebAddress.TabIndex = 0;
		this.labelWebAddress.Text = "W&eb address:";
		// 
		// textBoxWebAddress
		// 
		this.textBoxWebAddress.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxWebAddress.Location = new System.Drawing.Point(3, 16);
		this.textBoxWebAddress.Name = "textBoxWebAddress";
		this.textBoxWebAddress.Size = new System.Drawing.Size(452, 20);
		this.textBoxWebAddress.TabIndex = 1;
		this.textBoxWebAddress.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// labelWebAddressBookmark
		// 
		this.labelWebAddressBookmark.AutoSize = true;
		this.labelWebAddressBookmark.Location = new System.Drawing.Point(3, 49);
		this.labelWebAddressBookmark.Name = "labelWebAddressBookmark";
		this.labelWebAddressBookmark.Size = new System.Drawing.Size(58, 13);
		this.labelWebAddressBookmark.TabIndex = 2;
		this.labelWebAddressBookmark.Text = "B&ookmark:";
		// 
		// textBoxWebAddressBookmark
		// 
		this.textBoxWebAddressBookmark.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxWebAddressBookmark.Location = new System.Drawing.Point(3, 65);
		this.textBoxWebAddressBookmark.Name = "textBoxWebAddressBookmark";
		this.textBoxWebAddressBookmark.Size = new System.Drawing.Size(452, 20);
		this.textBoxWebAddressBookmark.TabIndex = 3;
		this.textBoxWebAddressBookmark.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// labelLinkTo
		// 
		this.labelLinkTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelLinkTo.AutoSize = true;
		this.labelLinkTo.Location = new System.Drawing.Point(11, 15);
		this.labelLinkTo.Name = "labelLinkTo";
		this.labelLinkTo.Size = new System.Drawing.Size(53, 13);
		this.labelLinkTo.TabIndex = 0;
		this.labelLinkTo.Text = "&Link type:";
		// 
		// tableLayoutPanelEmailAddress
		// 
		this.tableLayoutPanelEmailAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelEmailAddress.AutoSize = true;
		this.tableLayoutPanelEmailAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelEmailAddress.ColumnCount = 1;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelEmailAddress, 2);
		this.tableLayoutPanelEmailAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelEmailAddress.Controls.Add(this.labelEmailAddress, 0, 0);
		this.tableLayoutPanelEmailAddress.Controls.Add(this.labelEmailSubject, 0, 3);
		this.tableLayoutPanelEmailAddress.Controls.Add(this.textBoxEmailAddress, 0, 1);
		this.tableLayoutPanelEmailAddress.Controls.Add(this.textBoxEmailSubject, 0, 4);
		this.tableLayoutPanelEmailAddress.Location = new System.Drawing.Point(11, 48);
		this.tableLayoutPanelEmailAddress.Name = "tableLayoutPanelEmailAddress";
		this.tableLayoutPanelEmailAddress.RowCount = 5;
		this.tableLayoutPanelEmailAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelEmailAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelEmailAddress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelEmailAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelEmailAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelEmailAddress.Size = new System.Drawing.Size(458, 88);
		this.tableLayoutPanelEmailAddress.TabIndex = 2;
		// 
		// labelEmailAddress
		// 
		this.labelEmailAddress.AutoSize = true;
		this.labelEmailAddress.Location = new System.Drawing.Point(3, 0);
		this.labelEmailAddress.Name = "labelEmailAddress";
		this.labelEmailAddress.Size = new System.Drawing.Size(78, 13);
		this.labelEmailAddress.TabIndex = 0;
		this.labelEmailAddress.Text = "&E-mail address:";
		// 
		// labelEmailSubject
		// 
		this.labelEmailSubject.AutoSize = true;
		this.labelEmailSubject.Location = new System.Drawing.Point(3, 49);
		this.labelEmailSubject.Name = "labelEmailSubject";
		this.labelEmailSubject.Size = new System.Drawing.Size(46, 13);
		this.labelEmailSubject.TabIndex = 2;
		this.labelEmailSubject.Text = "S&ubject:";
		// 
		// textBoxEmailAddress
		// 
		this.textBoxEmailAddress.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxEmailAddress.Location = new System.Drawing.Point(3, 16);
		this.textBoxEmailAddress.Name = "textBoxEmailAddress";
		this.textBoxEmailAddress.Size = new System.Drawing.Size(452, 20);
		this.textBoxEmailAddress.TabIndex = 1;
		this.textBoxEmailAddress.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// textBoxEmailSubject
		// 
		this.textBoxEmailSubject.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxEmailSubject.Location = new System.Drawing.Point(3, 65);
		this.textBoxEmailSubject.Name = "textBoxEmailSubject";
		this.textBoxEmailSubject.Size = new System.Drawing.Size(452, 20);
		this.textBoxEmailSubject.TabIndex = 3;
		this.textBoxEmailSubject.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// tableLayoutPanelExistingFile
		// 
		this.tableLayoutPanelExistingFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelExistingFile.AutoSize = true;
		this.tableLayoutPanelExistingFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelExistingFile.ColumnCount = 1;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelExistingFile, 2);
		this.tableLayoutPanelExistingFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelExistingFile.Controls.Add(this.labelFilename, 0, 0);
		this.tableLayoutPanelExistingFile.Controls.Add(this.textBoxFilename, 0, 1);
		this.tableLayoutPanelExistingFile.Controls.Add(this.labelFilenameBookmark, 0, 3);
		this.tableLayoutPanelExistingFile.Controls.Add(this.textBoxFilenameBookmark, 0, 4);
		this.tableLayoutPanelExistingFile.Location = new System.Drawing.Point(11, 142);
		this.tableLayoutPanelExistingFile.Name = "tableLayoutPanelExistingFile";
		this.tableLayoutPanelExistingFile.RowCount = 5;
		this.tableLayoutPanelExistingFile.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelExistingFile.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelExistingFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelExistingFile.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelExistingFile.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelExistingFile.Size = new System.Drawing.Size(458, 88);
		this.tableLayoutPanelExistingFile.TabIndex = 3;
		// 
		// labelFilename
		// 
		this.labelFilename.AutoSize = true;
		this.labelFilename.Location = new System.Drawing.Point(3, 0);
		this.labelFilename.Name = "labelFilename";
		this.labelFilename.Size = new System.Drawing.Size(55, 13);
		this.labelFilename.TabIndex = 0;
		this.labelFilename.Text = "Fil&e name:";
		// 
		// textBoxFilename
		// 
		this.textBoxFilename.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxFilename.Location = new System.Drawing.Point(3, 16);
		this.textBoxFilename.Name = "textBoxFilename";
		this.textBoxFilename.Size = new System.Drawing.Size(452, 20);
		this.textBoxFilename.TabIndex = 1;
		this.textBoxFilename.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// labelFilenameBookmark
		// 
		this.labelFilenameBookmark.AutoSize = true;
		this.labelFilenameBookmark.Location = new System.Drawing.Point(3, 49);
		this.labelFilenameBookmark.Name = "labelFilenameBookmark";
		this.labelFilenameBookmark.Size = new System.Drawing.Size(58, 13);
		this.labelFilenameBookmark.TabIndex = 2;
		this.labelFilenameBookmark.Text = "B&ookmark:";
		// 
		// textBoxFilenameBookmark
		// 
		this.textBoxFilenameBookmark.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxFilenameBookmark.Location = new System.Drawing.Point(3, 65);
		this.textBoxFilenameBookmark.Name = "textBoxFilenameBookmark";
		this.textBoxFilenameBookmark.Size = new System.Drawing.Size(452, 20);
		this.textBoxFilenameBookmark.TabIndex = 3;
		this.textBoxFilenameBookmark.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// tableLayoutPanelCurrentWorkbook
		// 
		this.tableLayoutPanelCurrentWorkbook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelCurrentWorkbook.AutoSize = true;
		this.tableLayoutPanelCurrentWorkbook.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelCurrentWorkbook.ColumnCount = 1;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelCurrentWorkbook, 2);
		this.tableLayoutPanelCurrentWorkbook.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelCurrentWorkbook.Controls.Add(this.labelCellReference, 0, 0);
		this.tableLayoutPanelCurrentWorkbook.Controls.Add(this.textBoxCellReference, 0, 1);
		this.tableLayoutPanelCurrentWorkbook.Location = new System.Drawing.Point(11, 236);
		this.tableLayoutPanelCurrentWorkbook.Name = "tableLayoutPanelCurrentWorkbook";
		this.tableLayoutPanelCurrentWorkbook.RowCount = 2;
		this.tableLayoutPanelCurrentWorkbook.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelCurrentWorkbook.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelCurrentWorkbook.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelCurrentWorkbook.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelCurrentWorkbook.Size = new System.Drawing.Size(458, 39);
		this.tableLayoutPanelCurrentWorkbook.TabIndex = 4;
		// 
		// labelCellReference
		// 
		this.labelCellReference.AutoSize = true;
		this.labelCellReference.Location = new System.Drawing.Point(3, 0);
		this.labelCellReference.Name = "labelCellReference";
		this.labelCellReference.Size = new System.Drawing.Size(154, 13);
		this.labelCellReference.TabIndex = 0;
		this.labelCellReference.Text = "C&ell reference or defined name:";
		// 
		// textBoxCellReference
		// 
		this.textBoxCellReference.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxCellReference.Location = new System.Drawing.Point(3, 16);
		this.textBoxCellReference.Name = "textBoxCellReference";
		this.textBoxCellReference.Size = new System.Drawing.Size(452, 20);
		this.textBoxCellReference.TabIndex = 1;
		this.textBoxCellReference.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// comboBoxLinkTo
		// 
		this.comboBoxLinkTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxLinkTo.FormattingEnabled = true;
		this.comboBoxLinkTo.Items.AddRange(new object[] {
        "None",
        "Web Address",
        "Email Address",
        "Existing File",
        "Place in This Workbook"});
		this.comboBoxLinkTo.Location = new System.Drawing.Point(70, 11);
		this.comboBoxLinkTo.Name = "comboBoxLinkTo";
		this.comboBoxLinkTo.Size = new System.Drawing.Size(165, 21);
		this.comboBoxLinkTo.TabIndex = 1;
		this.comboBoxLinkTo.SelectedIndexChanged += new System.EventHandler(this.HandleLinkTypeSelectedIndexChanged);
		// 
		// tableLayoutPanelOptions
		// 
		this.tableLayoutPanelOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelOptions.AutoSize = true;
		this.tableLayoutPanelOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelOptions.ColumnCount = 1;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelOptions, 2);
		this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelOptions.Controls.Add(this.labelTextToDisplay, 0, 0);
		this.tableLayoutPanelOptions.Controls.Add(this.labelScreenTip, 0, 3);
		this.tableLayoutPanelOptions.Controls.Add(this.textBoxTextToDisplay, 0, 1);
		this.tableLayoutPanelOptions.Controls.Add(this.textBoxScreenTip, 0, 4);
		this.tableLayoutPanelOptions.Location = new System.Drawing.Point(11, 379);
		this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
		this.tableLayoutPanelOptions.RowCount = 5;
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelOptions.Size = new System.Drawing.Size(458, 88);
		this.tableLayoutPanelOptions.TabIndex = 6;
		// 
		// labelTextToDisplay
		// 
		this.labelTextToDisplay.AutoSize = true;
		this.labelTextToDisplay.Location = new System.Drawing.Point(3, 0);
		this.labelTextToDisplay.Name = "labelTextToDisplay";
		this.labelTextToDisplay.Size = new System.Drawing.Size(78, 13);
		this.labelTextToDisplay.TabIndex = 0;
		this.labelTextToDisplay.Text = "&Text to display:";
		// 
		// labelScreenTip
		// 
		this.labelScreenTip.AutoSize = true;
		this.labelScreenTip.Location = new System.Drawing.Point(3, 49);
		this.labelScreenTip.Name = "labelScreenTip";
		this.labelScreenTip.Size = new System.Drawing.Size(58, 13);
		this.labelScreenTip.TabIndex = 2;
		this.labelScreenTip.Text = "Screen ti&p:";
		// 
		// textBoxTextToDisplay
		// 
		this.textBoxTextToDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxTextToDisplay.Location = new System.Drawing.Point(3, 16);
		this.textBoxTextToDisplay.Name = "textBoxTextToDisplay";
		this.textBoxTextToDisplay.Size = new System.Drawing.Size(452, 20);
		this.textBoxTextToDisplay.TabIndex = 1;
		this.textBoxTextToDisplay.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// textBoxScreenTip
		// 
		this.textBoxScreenTip.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxScreenTip.Location = new System.Drawing.Point(3, 65);
		this.textBoxScreenTip.Name = "textBoxScreenTip";
		this.textBoxScreenTip.Size = new System.Drawing.Size(452, 20);
		this.textBoxScreenTip.TabIndex = 3;
		this.textBoxScreenTip.TextChanged += new System.EventHandler(this.MarkPanelDirty);
		// 
		// PanelHyperlink
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelHyperlink";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelWebAddress.ResumeLayout(false);
		this.tableLayoutPanelWebAddress.PerformLayout();
		this.tableLayoutPanelEmailAddress.ResumeLayout(false);
		this.tableLayoutPanelEmailAddress.PerformLayout();
		this.tableLayoutPanelExistingFile.ResumeLayout(false);
		this.tableLayoutPanelExistingFile.PerformLayout();
		this.tableLayoutPanelCurrentWorkbook.ResumeLayout(false);
		this.tableLayoutPanelCurrentWorkbook.PerformLayout();
		this.tableLayoutPanelOptions.ResumeLayout(false);
		this.tableLayoutPanelOptions.PerformLayout();
		this.ResumeLayout(false);
	}
}
