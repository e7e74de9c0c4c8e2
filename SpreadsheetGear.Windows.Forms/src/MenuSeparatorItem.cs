/*
 * A ToolStripSeparator that implements the same 尛 interface as the menu items but ignores most
 * writes. Setting enabled, name, tag, text or drop-down items does nothing, and the checked query
 * always returns false. Only visibility is passed through in both directions. The enabled, name
 * and tag getters read the base separator, and the text getter returns null.
 */
using System.Windows.Forms;

internal class MenuSeparatorItem : ToolStripSeparator, 尛
{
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
	bool 尛.Ⱞ()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private void SetChecked(bool P_0)
	{
	}

	/// <summary>
	/// The setter calls an empty method, so Enabled never changes through the interface.
	/// </summary>
	bool 尛.IsEnabled { get => base.Enabled; set => ((尛)this).Ⱞ(value); }

	[System.Runtime.CompilerServices.SpecialName]
	void 尛.Ⱞ(bool P_0)
	{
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
	}

	string 尛.Text
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	private void SetDropDownItems(尛[] P_0)
	{
	}

	void 尛.Dispose()
	{
	}
}
