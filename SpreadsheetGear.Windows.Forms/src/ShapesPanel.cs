/*
 * Keeps an IShapes handed in through SetShapes, creates no child controls, and overrides 鮺 and 鰓
 * with empty bodies.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Shapes;

internal class ShapesPanel : PanelBase
{
	private IShapes shapes;

	private IContainer components;

	internal override string 骯()
	{
		return "Shapes (Debug Build Only)";
	}

	public ShapesPanel()
		: this(null)
	{
	}

	internal ShapesPanel(爂? A_0)
		: base(A_0)
	{
		InitializeComponent();
	}

	internal void SetShapes(IShapes A_0)
	{
		// The field is assigned before the base call so anything that call leads to already sees
		// the new shapes.
		shapes = A_0;
		base.鸩();
	}

	internal override void 鮺()
	{
	}

	internal override void 鰓(object A_0)
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		SuspendLayout();
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoScroll = true;
		Name = "PanelShapes";
		Size = new Size(324, 307);
		ResumeLayout(false);
	}
}
