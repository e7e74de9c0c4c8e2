/*
 * A control that cannot be selected. It draws its text and then a horizontal line from the end of
 * the text, through its vertical middle, to the right edge. It repaints when its text or enabled
 * state changes. Its default size and the text drawing both use a 舀 value kept in a field and
 * fetched through 舀.aab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class SeparatorLabel : Control
{
	private 舀 dimensions;

	protected override Size DefaultSize
	{
		get
		{
			舀 obj = GetDimensions();
			return new Size(obj.zv(), obj.zw());
		}
	}

	public SeparatorLabel()
	{
		SetStyle(ControlStyles.Selectable, value: false);
	}

	protected override void OnEnabledChanged(EventArgs e)
	{
		base.OnEnabledChanged(e);
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		bool enabled = base.Enabled;
		Graphics graphics = e.Graphics;
		Rectangle clientRectangle = base.ClientRectangle;
		// The text starts 3 pixels left of the client area.
		int num = clientRectangle.X - 3;
		舀 dimens = GetDimensions();
		Size size = 艙.aac(graphics, dimens, FontStyle.Regular, clientRectangle, Text, base.Enabled, num);
		// The line begins one pixel before the end of the measured text.
		num += size.Width - 1;
		// With a height of 15 the line runs at Y + 7.
		int num2 = clientRectangle.Y + clientRectangle.Height / 2;
		int right = clientRectangle.Right;
		graphics.DrawLine(SystemPens.ControlDark, num, num2, right, num2);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		Invalidate();
	}

	private 舀 GetDimensions()
	{
		return 舀.aab(this, ref dimensions);
	}
}
