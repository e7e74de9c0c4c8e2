internal abstract partial class PaneViewBase : 阷.__nd3d5aef8d9089b9a45e08a37
{
	[System.Runtime.CompilerServices.SpecialName]
	internal 鄀 ㆾ()
	{
		return aem;
	}

	/// <summary>
	/// The getters ㅥ, ㄌ, コ, ず, aep and aeq all read from aem. They therefore reflect whatever aem
	/// was last set to here or in __nbe1680df9203ab893ddfd616.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal void aeo(鄀 A_0)
	{
		aem = A_0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int ㅥ()
	{
		return aem.__nc7445d8d9791d5c6b618d16d();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int ㄌ()
	{
		return aem.__nb1fc52e581a17bb45e0b942f();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int コ()
	{
		return aem.__nc2d5df78c1455fd4954029ed();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int ず()
	{
		return aem.__na51d692a2a39900fb89d01f7();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int aep()
	{
		return aem.__nd4fe012e34da90638e4e5613();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int aeq()
	{
		return aem.__n21c46a61a5a1bff62d72788a();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 劸 aer()
	{
		return aew().fzk();
	}

	/// <summary>
	/// ⲇ and aex depend on this check and return null when ael is unset.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal bool aes()
	{
		return (object)aez() != null;
	}

	/// <summary>
	/// This is a reference comparison against this pane object, not a value comparison.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal bool aet()
	{
		return (object)Ⱞ().ⲇ() == this;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 憫 aeu()
	{
		return aey().埼();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal __n03bc9369f9184ab0da6a86e4 aev()
	{
		return Ⱞ().Ⳡ();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal MouseTracker ⶒ()
	{
		return aey().塕();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 汲 ⴹ()
	{
		return aen;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 浽 Ⳡ()
	{
		return aey().奠();
	}

	/// <summary>
	/// Both strings default to empty unless a derived pane overrides them.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal virtual string __n6022c2d042df4e0753f5b009()
	{
		return "";
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal virtual string __n5b03e7c0351d631ac059eb59()
	{
		return "";
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal SpreadsheetGear.ISheet ⲇ()
	{
		if (!aes())
		{
			return null;
		}
		return aez().__nbc0b6466571a030ee443aeda();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 澓 Ⱞ()
	{
		return aek;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 爂 aew()
	{
		return Ⱞ().Ⱞ();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal SpreadsheetGear.IWorkbook aex()
	{
		if (!aes())
		{
			return null;
		}
		return aez().__nc7445d8d9791d5c6b618d16d();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 廣 aey()
	{
		return Ⱞ().fsc();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 㛵 aez()
	{
		return ael;
	}

	/// <summary>
	/// aen is computed once here from 琘() and is never reassigned. ⴹ returns that stored value.
	/// </summary>
	protected PaneViewBase(澓 A_0)
	{
		aek = A_0;
		aen = 琘();
	}

	/// <summary>
	/// Two helpers pass values from aem to 伾.cjs: afa passes ㅥ() and aeq() around A_0, while
	/// aeo(int) passes ㄌ() and aep().
	/// </summary>
	internal int afa(int A_0)
	{
		return 伾.cjs(ㅥ(), A_0, aeq());
	}

	internal int aeo(int A_0)
	{
		return 伾.cjs(ㄌ(), A_0, aep());
	}

	internal virtual void __n3060f5b4c9c59bb48bfcc406()
	{
	}

	internal 詥 afb()
	{
		return ((コ)aey()).䈕();
	}

	internal void afc()
	{
	}

	internal void afa()
	{
		aey().嶌();
	}

	/// <summary>
	/// By default both out flags are false and no range is returned.
	/// </summary>
	internal virtual SpreadsheetGear.IRange 榪(out bool A_0, out bool A_1)
	{
		A_1 = (A_0 = false);
		return null;
	}

	internal virtual SpreadsheetGear.IRange 樃(SheetGrid.__nd3d5aef8d9089b9a45e08a37 A_0)
	{
		return null;
	}

	/// <summary>
	/// ⶒ().etu() runs before ael and aem are replaced, so it still sees the previous values.
	/// </summary>
	internal virtual void __nbe1680df9203ab893ddfd616(㛵 A_0, 鄀 A_1)
	{
		ⶒ().etu();
		ael = A_0;
		aem = A_1;
	}

	internal void aeo(__nd7c2d6609dfc1f24263e80b6 A_0)
	{
		Ⱞ().fsi(A_0);
	}

	internal void aeo(__nd7c2d6609dfc1f24263e80b6 A_0, __ne2c4a7e98e584d0e1f7442a7 A_1)
	{
		Ⱞ().fsj(A_0, A_1);
	}

	internal virtual void __nc6efa8b2882f965b790f3f06(__ne2c4a7e98e584d0e1f7442a7 A_0)
	{
	}

	internal virtual void __n57e8050262b181debc0a827a(곐 A_0, 鞛 A_1, 齁 A_2)
	{
	}

	internal virtual void Ⱑ()
	{
	}

	internal virtual void ⱺ()
	{
	}

	internal virtual void 橜()
	{
	}

	internal virtual void 檵()
	{
	}

	internal virtual void 欎(int A_0, int A_1, int A_2, int A_3, bool A_4, bool A_5)
	{
	}

	/// <summary>
	/// By default the out flag and the result are both false.
	/// </summary>
	internal virtual bool 歧(int A_0, int A_1, out bool A_2)
	{
		A_2 = false;
		return false;
	}

	internal virtual void ⳓ()
	{
	}

	/// <summary>
	/// On this base type the operation throws; only overriding panes supply a result.
	/// </summary>
	internal virtual SpreadsheetGear.IRange 毀(int A_0, int A_1)
	{
		throw new System.InvalidOperationException("Operation is only valid on worksheets.");
	}

	/// <summary>
	/// This throws the same exception as 毀 unless it is overridden.
	/// </summary>
	internal virtual void 氙(double A_0, double A_1, out double A_2, out double A_3, SpreadsheetGear.Controls.RangeLocationFlags A_4)
	{
		throw new System.InvalidOperationException("Operation is only valid on worksheets.");
	}

	internal virtual void 汲(double A_0, double A_1, out double A_2, out double A_3, SpreadsheetGear.Controls.RangeLocationFlags A_4)
	{
		throw new System.InvalidOperationException("Operation is only valid on worksheets.");
	}

	/// <summary>
	/// aeo() forwards to aey().彉(), while afa() forwards to aey().嶌().
	/// </summary>
	internal void aeo()
	{
		aey().彉();
	}
}
