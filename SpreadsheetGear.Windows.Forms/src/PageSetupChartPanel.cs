/*
 * Shows the black-and-white print setting of a printable item's page setup and starts print or
 * print preview for that item. SetPrintable stores the item and calls RefreshPanel. LoadValues
 * copies BlackAndWhite into the check box, and SaveValue writes it back. With no item set, the box
 * reads unchecked and UpdateEnabled turns the panel off.
 */
using System;
using SpreadsheetGear;

internal partial class PageSetupChartPanel : PanelBase
{
	private IPrintable printable;

	public PageSetupChartPanel() : this((PanelHost)null)
	{
	}

	internal PageSetupChartPanel(PanelHost host) : base(host)
	{
		InitializeComponent();
		this.InitializePanel();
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
		bool blackAndWhite = HasPrintable ? PageSetup.BlackAndWhite : false;
		checkBoxBlackWhite.Checked = blackAndWhite;
	}

	internal override void SaveValue(object control)
	{
		// Only the check box maps to a page setup value, and nothing is written while no item is
		// set.
		if (HasPrintable && control == (object)checkBoxBlackWhite)
		{
			PageSetup.BlackAndWhite = checkBoxBlackWhite.Checked;
		}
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

	private void OnCheckedChangedBlackWhite(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}
}
