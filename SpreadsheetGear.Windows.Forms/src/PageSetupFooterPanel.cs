/*
 * Edits the left, center and right footer texts of a printable item's page setup and lets the user
 * attach a picture to a footer through its "&G" token. SaveValue writes back only the footer whose
 * box is passed in, then adds or deletes that footer's picture. A file picked with Insert Picture
 * waits in pictureFileName until the next save uses it. Focus and text changes keep the Insert
 * Picture button in step with the box that last had focus.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Printing;

internal partial class PageSetupFooterPanel : PanelBase
{
	private IPrintable printable;
	private ControlBinding leftBinding;
	private ControlBinding centerBinding;
	private ControlBinding rightBinding;
	/// <summary>
	/// Footer box that last got focus; Insert Picture writes into it.
	/// </summary>
	private TextBox activeTextBox;
	/// <summary>
	/// File chosen by Insert Picture, held until the next SaveValue call hands it to UpdatePicture;
	/// null or empty means none is pending.
	/// </summary>
	private string pictureFileName;

	public PageSetupFooterPanel() : this((PanelHost)null)
	{
	}

	internal PageSetupFooterPanel(PanelHost host) : base(host)
	{
		InitializeComponent();
		this.InitializePanel();
		leftBinding = CreateBinding(textBoxLeft, false);
		centerBinding = CreateBinding(textBoxCenter, false);
		rightBinding = CreateBinding(textBoxRight, false);
		textBoxLeft.GotFocus += new EventHandler(OnGotFocusTextBox);
		textBoxCenter.GotFocus += new EventHandler(OnGotFocusTextBox);
		textBoxRight.GotFocus += new EventHandler(OnGotFocusTextBox);
		textBoxLeft.TextChanged += new EventHandler(OnTextChangedTextBox);
		textBoxCenter.TextChanged += new EventHandler(OnTextChangedTextBox);
		textBoxRight.TextChanged += new EventHandler(OnTextChangedTextBox);
	}

	internal override void UpdateEnabled()
	{
		base.UpdateEnabled();
		base.Enabled &= HasPrintable;
	}

	internal void SetPrintable(IPrintable printable)
	{
		this.printable = printable;
		base.RefreshPanel();
	}

	internal override void LoadValues()
	{
		string left;
		string center;
		string right;
		if (HasPrintable)
		{
			left = PageSetup.LeftFooter;
			center = PageSetup.CenterFooter;
			right = PageSetup.RightFooter;
		}
		else
		{
			left = center = right = "";
		}
		textBoxLeft.Text = left;
		textBoxCenter.Text = center;
		textBoxRight.Text = right;
		UpdateInsertPicture();
	}

	private void OnGotFocusTextBox(object sender, EventArgs e)
	{
		activeTextBox = sender as TextBox;
		UpdateInsertPicture();
	}

	private void OnTextChangedTextBox(object sender, EventArgs e)
	{
		UpdateInsertPicture();
	}

	private void UpdateInsertPicture()
	{
		// The button stays off until a footer box has had focus and the panel has an active
		// control.
		if (activeTextBox == null || base.ActiveControl == null)
		{
			buttonInsertPicture.Enabled = false;
			return;
		}
		// A footer takes one picture, so a box whose text already holds "&G" disables the button,
		// even if the token was typed by hand.
		buttonInsertPicture.Enabled = !activeTextBox.Text.Contains("&G");
	}

	internal override void SaveValue(object control)
	{
		if (!HasPrintable)
			return;

		if (control == (object)textBoxLeft)
		{
			PageSetup.LeftFooter = textBoxLeft.Text;
			UpdatePicture(PageSetup.LeftFooter, PageSetup.LeftFooterPicture);
		}
		else if (control == (object)textBoxCenter)
		{
			PageSetup.CenterFooter = textBoxCenter.Text;
			UpdatePicture(PageSetup.CenterFooter, PageSetup.CenterFooterPicture);
		}
		else if (control == (object)textBoxRight)
		{
			PageSetup.RightFooter = textBoxRight.Text;
			UpdatePicture(PageSetup.RightFooter, PageSetup.RightFooterPicture);
		}
	}

	private void UpdatePicture(string text, IGraphic picture)
	{
		// Text with "&G" adds the pending file, if one was chosen, to this footer's picture; text
		// without it deletes the picture.
		if (text.Contains("&G"))
		{
			if (!string.IsNullOrEmpty(pictureFileName))
			{
				picture.Add(pictureFileName);
			}
		}
		else
		{
			picture.Delete();
		}
		// Cleared after every save, so a chosen file is added at most once.
		pictureFileName = null;
	}

	internal override bool ValidateValue(object control)
	{
		return true;
	}

	internal override string StatusText
	{
		get { return "Select or enter page setup options"; }
	}

	private bool HasPrintable
	{
		get { return printable != null; }
	}

	private IPageSetup PageSetup
	{
		get { return DialogUtil.GetPageSetup(printable); }
	}

	private void OnClickPrint(object sender, EventArgs e)
	{
		PrintItem(printable, false, true);
	}

	private void OnClickPrintPreview(object sender, EventArgs e)
	{
		PrintItem(printable, true, false);
	}

	private void OnClickInsertPicture(object sender, EventArgs e)
	{
		TextBox textBox = activeTextBox;
		// For example, a selection at 4 with length 3 is replaced by "&G" when a file is chosen,
		// and the caret ends at 6 with nothing selected. If no file is chosen, the old selection
		// comes back unchanged.
		int selectionStart = textBox.SelectionStart;
		int selectionLength = textBox.SelectionLength;
		pictureFileName = DialogUtil.SelectPictureFile();
		if (!string.IsNullOrEmpty(pictureFileName))
		{
			textBox.SelectedText = "&G";
			selectionStart += 2;
			selectionLength = 0;
		}
		activeTextBox = textBox;
		textBox.Focus();
		textBox.SelectionStart = selectionStart;
		textBox.SelectionLength = selectionLength;
	}
}
