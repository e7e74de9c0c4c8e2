/*
 * A ToolStripMenuItem that also implements the 尛 interface and passes most of that interface's
 * members straight through to the base item. The checked state lives in a private flag and is
 * shown by setting or clearing the item's image. Text set through the interface has ampersands
 * removed before it reaches the base item. SetDropDownItems replaces every child item and then
 * sets this item's checked state from a value computed over the new items.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear.Windows.Forms.Properties;

internal class CheckMenuItem : ToolStripMenuItem, 尛
{
	private bool isChecked;

	[System.Runtime.CompilerServices.SpecialName]
	private object GetValue()
	{
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private void SetValue(object P_0)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	private bool IsChecked()
	{
		return isChecked;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private void SetChecked(bool P_0)
	{
		// The image is touched only on a real change, so setting the same value twice does not
		// reload the resource.
		if (isChecked != P_0)
		{
			isChecked = P_0;
			if (P_0)
			{
				base.Image = (System.Drawing.Image)Resources.check_Image;
				// Black pixels in the check bitmap are drawn transparent.
				base.ImageTransparentColor = System.Drawing.Color.Black;
			}
			else if (base.Image != null)
			{
				base.Image = null;
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	bool 尛.Ⱞ()
	{
		return IsChecked();
	}

	[System.Runtime.CompilerServices.SpecialName]
	private void ApplyChecked(bool P_0)
	{
		SetChecked(P_0);
	}

	/// <summary>
	/// The setter goes through the explicit interface method, which writes Enabled only when the
	/// value differs.
	/// </summary>
	bool 尛.IsEnabled { get => base.Enabled; set => ((尛)this).Ⱞ(value); }

	[System.Runtime.CompilerServices.SpecialName]
	void 尛.Ⱞ(bool P_0)
	{
		if (base.Enabled != P_0)
		{
			base.Enabled = P_0;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	bool 尛.ⲇ()
	{
		return base.Visible;
	}

	[System.Runtime.CompilerServices.SpecialName]
	void 尛.ⲇ(bool P_0)
	{
		base.Visible = P_0;
	}

	string 尛.Name
	{
		get
		{
			return base.Name;
		}
		set
		{
			base.Name = value;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	object 尛.Ⳡ()
	{
		return base.Tag;
	}

	[System.Runtime.CompilerServices.SpecialName]
	void 尛.Ⱞ(object P_0)
	{
		base.Tag = P_0;
	}

	string 尛.Text
	{
		get
		{
			// The getter returns null whatever the base item's text is.
			return null;
		}
		set
		{
			// Every ampersand is dropped, so "&Open" is shown as "Open" and the item has no
			// mnemonic underline.
			string text = value.Replace("&", "");
			base.Text = text;
		}
	}

	private void SetDropDownItems(尛[] P_0)
	{
		ToolStripItemCollection dropDownItems = base.DropDownItems;
		// The old children are cleared first, so the new array replaces them rather than being
		// appended.
		dropDownItems.Clear();
		伾.__nd3d5aef8d9089b9a45e08a37((System.Collections.IList)dropDownItems, P_0);
		// The checked state is taken from the same array just added, after the items are in place.
		ApplyChecked(伾.__nd3d5aef8d9089b9a45e08a37(P_0));
	}

	void 尛.Dispose()
	{
	}
}
